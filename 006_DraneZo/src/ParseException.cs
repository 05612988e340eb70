/*
 * Abstract SystemException whose subclasses expose a related value through GetValue.
 */
using System;

internal abstract class ParseException : SystemException
{
    public abstract Object GetValue();
}
