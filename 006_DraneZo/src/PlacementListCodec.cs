/*
 * Parses a property value that is a list of lengths, each tagged with a unit code; the initial
 * value is a single zero length in unit 15.
 */
using System.Collections.Generic;

// this class is immutable and thread-safe
internal sealed class PlacementListCodec : PropertyHandlerBase
{
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580381187);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.PlacementList;
    }

    public override bool CanContainComplexGlyphs()
    {
        return false;
    }

    public override CssValue3 GetInitialValue()
    {
        return new CssValueList(true, new CssValue3[] { new CssLength3(0f, 15) });
    }

    public override CssValue3 ComputeValue(IMeasurement token, StyleEngine styleEngine)
    {
        var values = new List<CssValue3>();

        // Tokens alternate between value and separator. A value token's Int16 picks the unit (31
        // gives 14, 32 gives 15) and its Single gives the amount, and the separator that follows
        // must have Int16 0. For 31, separator, 32 the result holds two lengths, with units 14
        // then 15. Parsing ends when Floor returns null after a value token.
        while (true)
        {
            short next = token.GetInt16();
            ushort code;
            if (next == 31)
            {
                code = 14;
            }
            else if (next == 32)
            {
                code = 15;
            }
            else
            {
                throw PropertyHandlerBase.CreateShort(token.GetInt16());
            }
            values.Add(new CssLength3(token.GetSingle(), code));

            token = token.Floor();
            if (token == null)
                break;
            next = token.GetInt16();
            if (next != 0)
                throw PropertyHandlerBase.CreateShort(token.GetInt16());
            token = token.Floor();
        } // while

        return new CssValueList(true, values);
    }
}
