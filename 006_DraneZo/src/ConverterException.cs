/*
 * Abstract SystemException base whose subclasses each supply a value through GetValue, typed as
 * object.
 */
using System;
using System.Security.Permissions;

internal abstract class ConverterException : SystemException
{
    public abstract object GetValue();
}
