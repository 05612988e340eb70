/*
 * Holds table-positioning values read from property modifiers (sprms). ApplySprm decodes each
 * handled code into anchors, absolute positions and distances from text, and GetSheets reports all
 * of these as named pairs. GetRules returns no rules and Render writes nothing.
 */
using Aspose.Doc.ML;
using System;
using System.Collections.Generic;

internal sealed class TablePositionProperties : IStyleCatalog
{
    private EastAsianLayoutProperty distanceLeft;
    private EastAsianLayoutProperty distanceRight;
    private EastAsianLayoutProperty distanceTop;
    private EastAsianLayoutProperty distanceBottom;
    /// <summary>
    /// ApplySprm never assigns horizontalAlign or verticalAlign, so in this code they keep
    /// NullValue.
    /// </summary>
    private WAnchorValue verticalAnchor = WAnchorValue.NullValue;
    private WAnchorValue horizontalAnchor = WAnchorValue.NullValue;
    private WxAlignType horizontalAlign = WxAlignType.NullValue;
    private ScaledValue horizontalPosition;
    private WyAlignType verticalAlign = WyAlignType.NullValue;
    private ScaledValue verticalPosition;
    /// <summary>
    /// Default constructor.
    /// </summary>
    public TablePositionProperties()
    {
    }

    /// <summary>
    /// Returns true when the sprm code is one of the seven handled below. Any other code returns
    /// false and leaves every field unchanged.
    /// </summary>
    internal bool ApplySprm(BlockItem sprmItem)
    {
        var sprm = sprmItem.cidc();
        switch ((SprmCode)sprm.ezvn())
        {
            case SprmCode.sprmTPc:
                {
                    // Only the first operand byte is read. Its top two bits choose the horizontal
                    // anchor and the next two bits the vertical anchor; the low four bits are
                    // ignored.
                    byte ptVal = sprmItem.cide()[0];
                    int v1 = (ptVal & 192) >> 6; //1100 0000
                    // 0 is Text, 1 Margin and 2 Page, while 3 leaves the current anchor unchanged.
                    // For example, 0x60 (0110 0000) gives v1 = 1, Margin, and v2 = 2, Text.
                    switch (v1)
                    {
                        case 0:
                            horizontalAnchor = WAnchorValue.Text;
                            break;
                        case 1:
                            horizontalAnchor = WAnchorValue.Margin;
                            break;
                        case 2:
                            horizontalAnchor = WAnchorValue.Page;
                            break;
                    }

                    int v2 = (ptVal & 48) >> 4; //0011 0000
                    // The vertical order differs: 0 is Margin, 1 Page and 2 Text. 3 leaves the
                    // anchor unchanged and still returns true below.
                    switch (v2)
                    {
                        case 0:
                            verticalAnchor = WAnchorValue.Margin;
                            return true;
                        case 1:
                            verticalAnchor = WAnchorValue.Page;
                            return true;
                        case 2:
                            verticalAnchor = WAnchorValue.Text;
                            return true;
                    }
                }

                return true;
            case SprmCode.sprmTDxaAbs:
                // The first two operand bytes are read as a signed 16-bit value in machine byte
                // order; the distance cases below read them as an unsigned 16-bit value.
                horizontalPosition = new ScaledValue(BitConverter.ToInt16(sprmItem.cide(), 0));
                return true;
            case SprmCode.sprmTDyaAbs:
                verticalPosition = new ScaledValue(BitConverter.ToInt16(sprmItem.cide(), 0));
                return true;
            case SprmCode.sprmTDxaFromText:
                // Read as unsigned, so the distance ranges from 0 to 65535 and is never negative.
                distanceLeft = new EastAsianLayoutProperty(BitConverter.ToUInt16(sprmItem.cide(), 0));
                return true;
            case SprmCode.sprmTDxaFromTextRight:
                distanceRight = new EastAsianLayoutProperty(BitConverter.ToUInt16(sprmItem.cide(), 0));
                return true;
            case SprmCode.sprmTDyaFromText:
                distanceTop = new EastAsianLayoutProperty(BitConverter.ToUInt16(sprmItem.cide(), 0));
                return true;
            case SprmCode.sprmTDyaFromTextBottom:
                distanceBottom = new EastAsianLayoutProperty(BitConverter.ToUInt16(sprmItem.cide(), 0));
                return true;
        }

        return false;
    }

    /// <summary>
    /// Defines formatting properties.
    /// </summary>
    public NameValuePair2[] GetSheets()
    {
        var list = new List<NameValuePair2>();

        // Always returns ten pairs in this fixed order, including fields no sprm has set. Enum
        // values go through NameValuePair2.fbvt and the others through the constructor.
        list.Add(new NameValuePair2(StringTable5.Lookup(-844717563), distanceLeft));
        list.Add(new NameValuePair2(StringTable5.Lookup(-844717550), distanceRight));
        list.Add(new NameValuePair2(StringTable5.Lookup(-844717522), distanceTop));
        list.Add(new NameValuePair2(StringTable5.Lookup(-844717508), distanceBottom));
        list.Add(NameValuePair2.fbvt(StringTable5.Lookup(-844717353), verticalAnchor));
        list.Add(NameValuePair2.fbvt(StringTable5.Lookup(-844717339), horizontalAnchor));
        list.Add(NameValuePair2.fbvt(StringTable5.Lookup(-844717324), horizontalAlign));
        list.Add(new NameValuePair2(StringTable5.Lookup(-844717438), horizontalPosition));
        list.Add(NameValuePair2.fbvt(StringTable5.Lookup(-844717418), verticalAlign));
        list.Add(new NameValuePair2(StringTable5.Lookup(-844717403), verticalPosition));

        return list.ToArray();
    }

    /// <summary>
    /// Identifies formatting properties.
    /// </summary>
    public ChildNode2[] GetRules()
    {
        // Returns a new empty array on each call.
        return new ChildNode2[0];
    }

    internal void Render(ContentWriter prl, DocumentContext3 options)
    {
    }
}
