/*
 * Base for property handlers, with abstract metadata, computation and initial-value members.
 * ResolveValue falls back to the initial value when a value is null, and ApplyValue rejects use
 * unless a subclass overrides it. Static helpers create CSS exceptions and expand one to three
 * values into four slots.
 */
using System;
using System.Collections.Generic;

internal abstract class PropertyHandlerBase
{
    public abstract string GetKeyName();

    public abstract ValueKind2 GetValueType();

    public abstract bool IsInherited();

    public abstract CssValue3 ComputeValue(IMeasurement measurement, StyleEngine engine);

    public abstract CssValue3 GetInitialValue();

    public virtual CssValue3 ResolveValue(Element6 element, StyleEngine engine, TextBoundary boundary, CssStyleDeclaration declaration, CssValue3 value, int index)
    {
        if (value == null)
        {
            return GetInitialValue();
        }

        return value;
    }

    public virtual CssValue3 ApplyValue(CssValue3 value, int index, StyleEngine engine)
    {
        // Subclasses that support indexed application must override this; the default always
        // throws.
        throw new NotSupportedException(StringDecoder2.GetString(1580381785));
    }

    protected static CssException CreateIdent(string name)
    {
        return CharUtils.InvalidName(name);
    }

    protected static CssException CreateShort(short value)
    {
        return CharUtils.InvalidValue(value);
    }

    protected static CssException CreateFromToken(IMeasurement token)
    {
        return CharUtils.DuplicateName(token.ToString());
    }

    protected static CssException CreateFromToken(string text)
    {
        return CharUtils.DuplicateName(text);
    }

    protected static CssException CreateString(string text)
    {
        return CharUtils.InvalidFormat(text);
    }

    protected bool HasPrimitiveType(CssValue3 value)
    {
        // Checking the value type first keeps the cast below from running on non-primitive values.
        if (value.CSSValueType != 1)
        {
            return false;
        }

        return ((CssPrimitiveValue)value).PrimitiveType == 23;
    }

    protected bool HasPrimitiveTypeOf(CssValue3 value, short primitiveType)
    {
        if (value.CSSValueType != 1)
        {
            return false;
        }

        return ((CssPrimitiveValue)value).PrimitiveType == primitiveType;
    }

    protected static IList<T> CopyToFixedArray<T>(IList<T> values)
    {
        // More than four values makes CopyTo fail. An empty list returns four default entries.
        T[] result = new T[4];
        values.CopyTo(result, 0);
        // Expansion pattern: [a] becomes a,a,a,a; [a,b] becomes a,b,a,b; [a,b,c] becomes a,b,c,b.
        // Four values are copied unchanged, since CopyTo has already filled slots 0 to 3.
        switch (values.Count)
        {
            case 1:
                T first = values[0];
                result[3] = first;
                result[2] = first;
                result[1] = first;
                break;
            case 2:
                result[2] = values[0];
                result[3] = values[1];
                break;
            case 3:
                result[3] = values[1];
                break;
        }

        return result;
    }
}
