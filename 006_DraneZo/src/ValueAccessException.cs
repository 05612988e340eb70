/*
 * Abstract SystemException whose subclasses expose a value through GetValue.
 */
using System;
internal abstract class ValueAccessException : System.SystemException
{
    public abstract object GetValue();
}
