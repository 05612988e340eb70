/*
 * Holds a shading pattern plus foreground and background colors read from a binary record, and
 * exposes them as name/value pairs and as writer attributes. A static table translates source
 * pattern codes into WshdValues, whose Description texts carry the serialized names. The binary
 * constructor picks between two record layouts by length, or marks the shading as none. The
 * parameterless constructor leaves the colors null and the pattern at NullValue.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

internal sealed class ShadingPattern : IStyleCatalog
{
    /// <summary>
    /// Description attributes hold each value's text form; NullValue marks a pattern never
    /// assigned, and PatternMap never maps to it.
    /// </summary>
    internal enum WshdValues
    {
        [Description("nil")]
        Nil = 0,
        [Description("clear")]
        Clear = 1,
        [Description("solid")]
        Solid = 2,
        [Description("horzStripe")]
        Horz_stripe = 3,
        [Description("vertStripe")]
        Vert_stripe = 4,
        [Description("reverseDiagStripe")]
        Reverse_diag_stripe = 5,
        [Description("diagStripe")]
        Diag_stripe = 6,
        [Description("horzCross")]
        Horz_cross = 7,
        [Description("diagCross")]
        Diag_cross = 8,
        [Description("thinHorzStripe")]
        Thin_horz_stripe = 9,
        [Description("thinVertStripe")]
        Thin_vert_stripe = 10,
        [Description("thinReverseDiagStripe")]
        Thin_reverse_diag_stripe = 11,
        [Description("thinDiagStripe")]
        Thin_diag_stripe = 12,
        [Description("thinHorzCross")]
        Thin_horz_cross = 13,
        [Description("thinDiagCross")]
        Thin_diag_cross = 14,
        [Description("pct5")]
        Pct_5 = 15,
        [Description("pct10")]
        Pct_10 = 16,
        [Description("pct12")]
        Pct_12 = 17,
        [Description("pct15")]
        Pct_15 = 18,
        [Description("pct20")]
        Pct_20 = 19,
        [Description("pct25")]
        Pct_25 = 20,
        [Description("pct30")]
        Pct_30 = 21,
        [Description("pct35")]
        Pct_35 = 22,
        [Description("pct37")]
        Pct_37 = 23,
        [Description("pct40")]
        Pct_40 = 24,
        [Description("pct45")]
        Pct_45 = 25,
        [Description("pct50")]
        Pct_50 = 26,
        [Description("pct55")]
        Pct_55 = 27,
        [Description("pct60")]
        Pct_60 = 28,
        [Description("pct62")]
        Pct_62 = 29,
        [Description("pct65")]
        Pct_65 = 30,
        [Description("pct70")]
        Pct_70 = 31,
        [Description("pct75")]
        Pct_75 = 32,
        [Description("pct80")]
        Pct_80 = 33,
        [Description("pct85")]
        Pct_85 = 34,
        [Description("pct87")]
        Pct_87 = 35,
        [Description("pct90")]
        Pct_90 = 36,
        [Description("pct95")]
        Pct_95 = 37,
        [Description("null value")]
        NullValue = 38
    }

    /// <summary>
    /// Filled once in the static constructor and shared by all instances; a code absent from it
    /// makes the binary constructor throw KeyNotFoundException.
    /// </summary>
    internal static Dictionary<tyz, WshdValues> PatternMap;

    private ColorProperty foreground;

    private ColorProperty background;

    private bool isNone;

    static ShadingPattern()
    {
        PatternMap = new Dictionary<tyz, WshdValues>();
        // The mapping is many-to-one, with in-between percentages going to a neighbouring shade.
        // For example, Percent2Pt5 maps to Pct_5, Percent22Pt5 to Pct_20 and Percent27Pt5 to
        // Pct_30, while Percent15 and Percent17Pt5 share Pct_15.
        PatternMap.Add(tyz.Clear, WshdValues.Clear);
        PatternMap.Add(tyz.Solid, WshdValues.Solid);
        PatternMap.Add(tyz.Percent5, WshdValues.Pct_5);
        PatternMap.Add(tyz.Percent10, WshdValues.Pct_10);
        PatternMap.Add(tyz.Percent20, WshdValues.Pct_20);
        PatternMap.Add(tyz.Percent25, WshdValues.Pct_25);
        PatternMap.Add(tyz.Percent30, WshdValues.Pct_30);
        PatternMap.Add(tyz.Percent40, WshdValues.Pct_40);
        PatternMap.Add(tyz.Percent50, WshdValues.Pct_50);
        PatternMap.Add(tyz.Percent60, WshdValues.Pct_60);
        PatternMap.Add(tyz.Percent70, WshdValues.Pct_70);
        PatternMap.Add(tyz.Percent75, WshdValues.Pct_75);
        PatternMap.Add(tyz.Percent80, WshdValues.Pct_80);
        PatternMap.Add(tyz.Percent90, WshdValues.Pct_90);
        PatternMap.Add(tyz.DarkHorizontal, WshdValues.Thin_horz_stripe);
        PatternMap.Add(tyz.DarkVertical, WshdValues.Thin_vert_stripe);
        // Patterns with no counterpart map to Nil. These are the forward, backward and plain cross
        // variants, in both dark and normal form.
        PatternMap.Add(tyz.DarkForwardDiagonal, WshdValues.Nil);
        PatternMap.Add(tyz.DarkBackwardDiagonal, WshdValues.Nil);
        PatternMap.Add(tyz.DarkCross, WshdValues.Nil);
        PatternMap.Add(tyz.DarkDiagonalCross, WshdValues.Thin_diag_cross);
        PatternMap.Add(tyz.Horizontal, WshdValues.Horz_stripe);
        PatternMap.Add(tyz.Vertical, WshdValues.Vert_stripe);
        PatternMap.Add(tyz.ForwardDiagonal, WshdValues.Nil);
        PatternMap.Add(tyz.BackwardDiagonal, WshdValues.Nil);
        PatternMap.Add(tyz.Cross, WshdValues.Nil);
        PatternMap.Add(tyz.DiagonalCross, WshdValues.Diag_cross);
        PatternMap.Add(tyz.Percent2Pt5, WshdValues.Pct_5);
        PatternMap.Add(tyz.Percent7Pt5, WshdValues.Pct_10);
        PatternMap.Add(tyz.Percent12Pt5, WshdValues.Pct_12);
        PatternMap.Add(tyz.Percent15, WshdValues.Pct_15);
        PatternMap.Add(tyz.Percent17Pt5, WshdValues.Pct_15);
        PatternMap.Add(tyz.Percent22Pt5, WshdValues.Pct_20);
        PatternMap.Add(tyz.Percent27Pt5, WshdValues.Pct_30);
        PatternMap.Add(tyz.Percent32Pt5, WshdValues.Pct_35);
        PatternMap.Add(tyz.Percent35, WshdValues.Pct_35);
        PatternMap.Add(tyz.Percent37Pt5, WshdValues.Pct_37);
        PatternMap.Add(tyz.Percent42Pt5, WshdValues.Pct_40);
        PatternMap.Add(tyz.Percent45, WshdValues.Pct_45);
        PatternMap.Add(tyz.Percent47Pt5, WshdValues.Pct_45);
        PatternMap.Add(tyz.Percent52Pt5, WshdValues.Pct_50);
        PatternMap.Add(tyz.Percent55, WshdValues.Pct_55);
        PatternMap.Add(tyz.Percent57Pt5, WshdValues.Pct_55);
        PatternMap.Add(tyz.Percent62Pt5, WshdValues.Pct_60);
        PatternMap.Add(tyz.Percent65, WshdValues.Pct_65);
        PatternMap.Add(tyz.Percent67Pt5, WshdValues.Pct_65);
        PatternMap.Add(tyz.Percent72Pt5, WshdValues.Pct_70);
        PatternMap.Add(tyz.Percent77Pt5, WshdValues.Pct_75);
        PatternMap.Add(tyz.Percent82Pt5, WshdValues.Pct_80);
        PatternMap.Add(tyz.Percent85, WshdValues.Pct_85);
        PatternMap.Add(tyz.Percent87Pt5, WshdValues.Pct_87);
        PatternMap.Add(tyz.Percent92Pt5, WshdValues.Pct_90);
        PatternMap.Add(tyz.Percent95, WshdValues.Pct_95);
        PatternMap.Add(tyz.Percent97Pt5, WshdValues.Pct_95);
        PatternMap.Add(tyz.Nil, WshdValues.Nil);
    }

    /// <summary>
    /// Stays NullValue unless a record is parsed, including when the record marks the shading as
    /// none.
    /// </summary>
    private WshdValues pattern = WshdValues.NullValue;

    internal ShadingPattern()
    {
    }

    internal ShadingPattern(byte[] data)
    {
        // A 4-byte record skips its first byte and is read through the mjo wrapper, which yields
        // the shading values.
        if (data.Length == 4)
        {
            BinaryReader binaryReader = new BinaryReader(new MemoryStream(data));
            binaryReader.ReadByte();
            mjo reader = new mjo();
            reader.__ncc97784028a2a2ffc65b1930(binaryReader);
            ibr shading = reader.cyzs();
            pattern = PatternMap[shading.cbyh()];
            // Each color takes three component values from the corresponding record color.
            foreground = new ColorProperty(shading.cbyd().dmqh(), shading.cbyd().dmqj(), shading.cbyd().dmql());
            background = new ColorProperty(shading.cbyf().dmqh(), shading.cbyf().dmqj(), shading.cbyf().dmql());
            return;
        }

        // Any other length needs at least 8 bytes, because bytes 4 to 7 are read as an unsigned
        // 32-bit value and shorter arrays make BitConverter throw. If all four bytes are 0xFF, the
        // shading is none: the colors stay null and the pattern stays NullValue.
        if (BitConverter.ToUInt32(data, 4) == uint.MaxValue)
        {
            isNone = true;
        }
        else
        {
            // Otherwise the first byte is skipped and the shading is read directly, then
            // translated the same way as on the 4-byte path.
            BinaryReader binaryReader2 = new BinaryReader(new MemoryStream(data));
            binaryReader2.ReadByte();
            ibr shading = new ibr();
            shading.__ncc97784028a2a2ffc65b1930(binaryReader2);
            pattern = PatternMap[shading.cbyh()];
            foreground = new ColorProperty(shading.cbyd().dmqh(), shading.cbyd().dmqj(), shading.cbyd().dmql());
            background = new ColorProperty(shading.cbyf().dmqh(), shading.cbyf().dmqj(), shading.cbyf().dmql());
        }
    }

    public ColorProperty GetForeground()
    {
        return foreground;
    }

    public void SetForeground(ColorProperty value)
    {
        foreground = value;
    }

    public ColorProperty GetBackground()
    {
        return background;
    }

    public void SetBackground(ColorProperty value)
    {
        background = value;
    }

    public NameValuePair2[] GetSheets()
    {
        List<NameValuePair2> list = new List<NameValuePair2>();
        // The pattern goes through a factory helper while both colors are wrapped directly. Colors
        // still null after the none case or the parameterless constructor are handed over as null
        // values.
        list.Add(NameValuePair2.fbvt(StringTable5.Lookup(-844727135), pattern));
        list.Add(new NameValuePair2(StringTable5.Lookup(-844749415), (IValueHolder)foreground));
        list.Add(new NameValuePair2(StringTable5.Lookup(-844722672), (IValueHolder)background));
        return list.ToArray();
    }

    public ChildNode2[] GetRules()
    {
        // Shading has no nested rules, so an empty array is returned.
        return new ChildNode2[0];
    }

    internal void WriteShading(ContentWriter writer)
    {
        // Background is written before foreground, each only when set, and each value gets the
        // same looked-up prefix. The pattern and the none flag are not written here.
        if (GetBackground() != null)
        {
            writer.bmmb(new XmlAttribute2(StringTable5.Lookup(-844737079), StringTable5.Lookup(-844751025) + background.__n168f61d6d443b2d11432b7ee()));
        }

        if (GetForeground() != null)
        {
            writer.bmmb(new XmlAttribute2(StringTable5.Lookup(-844737079), StringTable5.Lookup(-844751025) + foreground.__n168f61d6d443b2d11432b7ee()));
        }
    }
}
