/*
 * Parses a value of one or three parts: a non-negative number token of kind 13 or 14, which may be
 * followed by a kind-4 identifier and a second non-negative number. The result is the length
 * alone, or length, identifier value and length. A negative number throws, as does a wrong kind in
 * the first or third place or an identifier with nothing after it.
 */
using System;

internal abstract class FloatPairReader : PropertyHandlerBase
{
    public override CssValue3 ComputeValue(IMeasurement a, StyleEngine b)
    {
        CssValueList c = new CssValueList();
        if (a.GetInt16() != 13)
        {
            if (a.GetInt16() != 14)
            {
                throw CreateShort(a.GetInt16());
            }
        }

        float d = a.GetSingle();
        if (d < 0f)
        {
            throw CharUtils.DuplicateName(d.ToString((IFormatProvider)Resources2.Culture));
        }

        c.AddItem(new CssLength3(d, 1));
        a = a.Floor();
        if (a == null)
        {
            return c;
        }

        if (a.GetInt16() != 4)
        {
            return c;
        }

        c.AddItem(ColorParser.FromIdentifier(a.GetLabel()));
        a = a.Floor();
        if (a == null)
        {
            throw CharUtils.DuplicateName(GetKeyName());
        }

        if (a.GetInt16() != 13 && a.GetInt16() != 14)
        {
            throw CreateShort(a.GetInt16());
        }

        d = a.GetSingle();
        if (d < 0f)
        {
            throw CharUtils.DuplicateName(d.ToString((IFormatProvider)Resources2.Culture));
        }

        c.AddItem(new CssLength3(d, 1));
        return c;
    }
}
