/*
 * Parses a value into a StyledTextSequence of colors, returning null when the input or any of its
 * parts does not report the expected token kind, or when no colors are found.
 */
using System.Collections.Generic;

/// <summary>
/// Parses a list of colors
/// </summary>
internal sealed class TypeListParser : PropertyHandlerBase
{
    public override CssValue3 ComputeValue(IMeasurement value, StyleEngine engine)
    {
        if (value.GetInt16() != 65)
        {
            return null;
        }
        List<CssValue3> colors = new List<CssValue3>();
        foreach (IMeasurement token in TokenSplitter.Split(value.Invert()))
        {
            if (token.GetInt16() != 35)
            {
                return null;
            }
            CssValue3 color = ColorParser.Parse(token.GetLabel());
            // CurrentColorValue and NoneValue are rejected with an error naming the token rather
            // than with null.
            if (color == ValueCatalog.Palette.CurrentColorValue || color == ValueCatalog.Palette.NoneValue)
            {
                throw PropertyHandlerBase.CreateIdent(token.GetLabel());
            }
            colors.Add(color);
        }
        if (colors.Count == 0)
        {
            return null;
        }
        return new StyledTextSequence(StringDecoder2.GetString(1580709942), colors.ToArray());
    }
}
