/*
 * Pairs a Code2 value with a text label that is looked up once, when the object is built, in a
 * static table. The table maps each listed Code2 member to a string from StringDecoder2.GetString.
 * The constructor fills both fields through LookupLabel, and Code() and Label() then return only
 * the stored pair.
 */
using System.Collections.Generic;

internal sealed class CodeLabel
{
    private readonly Code2 code;

    private readonly string label;

    /// <summary>
    /// Built once, when the type is first used, so every GetString call here runs at that point
    /// rather than on each construction. A Code2 value that is not listed here has no label.
    /// </summary>
    private static readonly Dictionary<Code2, string> Labels = new Dictionary<Code2, string>
    {
        {
            Code2.Symbol,
            StringDecoder2.GetString(1580727622)
        },
        {
            Code2.Served,
            StringDecoder2.GetString(1580727643)
        },
        {
            Code2.Opentype,
            StringDecoder2.GetString(1580727635)
        },
        {
            Code2.Rupee,
            StringDecoder2.GetString(1580727652)
        },
        {
            Code2.Tracked,
            StringDecoder2.GetString(1580727673)
        },
        {
            Code2.Ttf,
            StringDecoder2.GetString(1580727666)
        },
        {
            Code2.Arrow,
            StringDecoder2.GetString(1580727562)
        },
        {
            Code2.Book,
            StringDecoder2.GetString(1580727554)
        },
        {
            Code2.Career,
            StringDecoder2.GetString(1580727573)
        },
        {
            Code2.Detail,
            StringDecoder2.GetString(1580727598)
        },
        {
            Code2.CheckBook,
            StringDecoder2.GetString(1580727584)
        },
        {
            Code2.Dewey,
            StringDecoder2.GetString(1580727605)
        },
        {
            Code2.Av,
            StringDecoder2.GetString(1580722849)
        },
        {
            Code2.NovaFlat,
            StringDecoder2.GetString(1580725593)
        },
        {
            Code2.Voyantphase1,
            StringDecoder2.GetString(1580727752)
        },
        {
            Code2.Youthgoth500,
            StringDecoder2.GetString(1580727772)
        },
        {
            Code2.Youthgoth300,
            StringDecoder2.GetString(1580727766)
        },
        {
            Code2.Youthgoth100,
            StringDecoder2.GetString(1580727784)
        },
        {
            Code2.Youthgoth700,
            StringDecoder2.GetString(1580727779)
        },
        {
            Code2.Youthgoth100Italic,
            StringDecoder2.GetString(1580727802)
        },
        {
            Code2.Reaver900,
            StringDecoder2.GetString(1580727693)
        },
        {
            Code2.Reaver800,
            StringDecoder2.GetString(1580727684)
        },
        {
            Code2.Reaver600,
            StringDecoder2.GetString(1580727711)
        },
        {
            Code2.Reaver700,
            StringDecoder2.GetString(1580727697)
        },
        {
            Code2.Reaver500,
            StringDecoder2.GetString(1580727722)
        },
        {
            Code2.MysteryQuest,
            StringDecoder2.GetString(1580727742)
        },
        {
            Code2.WebfontMissing,
            StringDecoder2.GetString(1580727373)
        }
    };

    /// <summary>
    /// The label is resolved right away, so a value missing from Labels fails here in the
    /// constructor rather than later when Label() is called.
    /// </summary>
    public CodeLabel(Code2 value)
    {
        code = value;
        label = LookupLabel(value);
    }

    public Code2 Code()
    {
        return code;
    }

    public string Label()
    {
        return label;
    }

    /// <summary>
    /// Uses the dictionary indexer, which throws KeyNotFoundException for an unlisted value instead
    /// of returning null.
    /// </summary>
    private static string LookupLabel(Code2 value)
    {
        return Labels[value];
    }
}
