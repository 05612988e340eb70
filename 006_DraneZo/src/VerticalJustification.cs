/*
 * Holds one vertical justification value and exposes it as a single named sheet with no rules. It
 * writes the value to a content writer as one XML attribute whose name and value depend on the
 * setting.
 */
using System.ComponentModel;

internal sealed class VerticalJustification : IStyleCatalog
{
    #region Private field

    private WverticalJustificationValue verticalJustificationValue;

    #endregion

    #region internal constructor

    internal VerticalJustification(WverticalJustificationValue verticalJustificationValue)
    {
        this.verticalJustificationValue = verticalJustificationValue;
    }

    #endregion

    #region Public Method

    public NameValuePair2[] GetSheets()
    {
        NameValuePair2[] sheets = new NameValuePair2[1];
        sheets[0] = NameValuePair2.fbvt<WverticalJustificationValue>(StringTable5.Lookup(-844727135), verticalJustificationValue);
        return sheets;
    }

    public ChildNode2[] GetRules()
    {
        return new ChildNode2[0];
    }

    #endregion

    #region Utility Function

    /// <summary>
    /// Top and Bottom share an attribute name and differ in value, while Center uses another name
    /// with Top's value. Both, NullValue and any unlisted value take the default pair, so exactly
    /// one attribute is written per call.
    /// </summary>
    internal void ApplyVerticalJustification(ContentWriter writer, DocumentContext3 context)
    {
        switch (verticalJustificationValue)
        {
            case WverticalJustificationValue.Top:
                writer.bmmb(new XmlAttribute2(StringTable5.Lookup(-844729787), StringTable5.Lookup(-844722508)));
                return;
            case WverticalJustificationValue.Center:
                writer.bmmb(new XmlAttribute2(StringTable5.Lookup(-844727839), StringTable5.Lookup(-844722508)));
                return;
            case WverticalJustificationValue.Bottom:
                writer.bmmb(new XmlAttribute2(StringTable5.Lookup(-844729787), StringTable5.Lookup(-844729775)));
                return;
            case WverticalJustificationValue.Both:
            default:
                writer.bmmb(new XmlAttribute2(StringTable5.Lookup(-844729787), StringTable5.Lookup(-844740210)));
                return;
        }
    }

    #endregion

    #region Internal Enum

    /// <summary>
    /// Each member carries its text form in Description. NullValue has no case of its own in
    /// ApplyVerticalJustification and falls to the default branch.
    /// </summary>
    internal enum WverticalJustificationValue
    {
        [Description("top")]
        Top = 0,
        [Description("center")]
        Center = 1,
        [Description("both")]
        Both = 2,
        [Description("bottom")]
        Bottom = 3,
        [Description("null value")]
        NullValue = 4
    }

    #endregion
}
