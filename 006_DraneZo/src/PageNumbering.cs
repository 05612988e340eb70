/*
 * Collects four page-numbering settings from property records passed one at a time to
 * ApplyPageNumberSprm, then exposes them through GetSheets as a fixed, ordered list of name/value
 * pairs; GetRules contributes nothing. A setting that no record has set keeps its initial value:
 * NullValue for the two enum fields and null for the two ExtensionList fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Aspose.Doc.ML;

internal sealed class PageNumbering : IStyleCatalog
{
    private ExtensionList startNumber;

    private ExtensionList headingLevel;

    private WnumberFormatValue numberFormat = WnumberFormatValue.NullValue;

    private WchapterSepValue chapterSeparator = WchapterSepValue.NullValue;

    public PageNumbering()
    {
    }

    /// <summary>
    /// Returns true only when the record's code is one of the four page-numbering codes stored
    /// here, so a caller can pass the record to other handlers on false. A repeated code overwrites
    /// the earlier value.
    /// </summary>
    internal bool ApplyPageNumberSprm(BlockItem item)
    {
        SprmCode code = (SprmCode)item.cidc().ezvn();
        switch (code)
        {
            case SprmCode.sprmScnsPgn:
                // The first byte is cast directly, so 0 gives Hyphen through 4 for En_dash and 5
                // for NullValue; a larger byte gives an enum value with no named member.
                chapterSeparator = (WchapterSepValue)item.cide()[0];
                return true;
            case SprmCode.sprmSiHeadingPgn:
                headingLevel = new ExtensionList(item.cide()[0]);
                return true;
            case SprmCode.sprmSNfcPgn:
                numberFormat = NumberingProperties2.GetNumberFormat(item.cide()[0]);
                return true;
            case SprmCode.sprmSPgnStart:
                // Reads the first two bytes as a signed 16-bit integer in the platform's byte
                // order, so bytes 05 00 give 5 on little-endian hardware. BitConverter throws if
                // fewer than two bytes are present.
                startNumber = new ExtensionList(BitConverter.ToInt16(item.cide(), 0));
                return true;
            default:
                return false;
        }
    }

    public NameValuePair2[] GetSheets()
    {
        List<NameValuePair2> values = new List<NameValuePair2>();
        values.Add(NameValuePair2.fbvt<WnumberFormatValue>(StringTable5.Lookup(-844726149), numberFormat));
        values.Add(new NameValuePair2(StringTable5.Lookup(-844727532), (IValueHolder)startNumber));
        values.Add(new NameValuePair2(StringTable5.Lookup(-844726271), (IValueHolder)headingLevel));
        values.Add(NameValuePair2.fbvt<WchapterSepValue>(StringTable5.Lookup(-844726255), chapterSeparator));
        return values.ToArray();
    }

    public ChildNode2[] GetRules()
    {
        return new ChildNode2[0];
    }

    internal enum WchapterSepValue
    {
        [Description("hyphen")]
        Hyphen,
        [Description("period")]
        Period,
        [Description("colon")]
        Colon,
        [Description("emDash")]
        Em_dash,
        [Description("enDash")]
        En_dash,
        [Description("null value")]
        NullValue
    }
}
