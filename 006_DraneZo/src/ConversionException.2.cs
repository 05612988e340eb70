/*
 * Abstract SystemException subtype whose subclasses must supply an object through GetValue.
 */
using System;

internal abstract class ConversionException : SystemException
{
    public abstract object GetValue();
}
