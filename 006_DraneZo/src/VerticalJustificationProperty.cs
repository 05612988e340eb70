/*
 * Holds one vertical justification value. It exposes the value as a single described entry with no
 * link entries, and renders it into an RTF container as one TextDefaults item built from a pair of
 * decoded strings. Rendering is chosen purely by the enum value.
 */
using System.ComponentModel;

internal sealed class VerticalJustificationProperty : IResources
{
    private WverticalJustificationValue verticalJustificationValue;
    internal VerticalJustificationProperty(WverticalJustificationValue verticalJustificationValue)
    {
        this.verticalJustificationValue = verticalJustificationValue;
    }
    public ItemDescriptor2[] BuildEntries()
    {
        var list = new ItemDescriptor2[1];

        list[0] = ItemDescriptor2.CreateDescribed<WverticalJustificationValue>(StringDecoder2.GetString(1580719538), this.verticalJustificationValue);
        return list;
    }
    public ItemDescriptor4[] BuildLinkEntries()
    {
        // This property has no link entries, so the array is always empty.
        return new ItemDescriptor4[0];
    }
    /// <summary>
    /// Each member's Description attribute gives its lowercase text form.
    /// </summary>
    internal enum WverticalJustificationValue
    {
        [Description("top")]
        Top,
        [Description("center")]
        Center,
        [Description("both")]
        Both,
        [Description("bottom")]
        Bottom,
        [Description("null value")]
        NullValue,
    }
    internal void Render(RtfContainer builder, StyleCatalog2 State)
    {
        // Top and Bottom share the same first string and differ in the second. Center uses its own
        // first string with Top's second. Both, NullValue and any other value fall to the default
        // pair.
        switch (this.verticalJustificationValue)
        {
            case WverticalJustificationValue.Top:
                builder.AddItem(new TextDefaults(StringDecoder2.GetString(1580716886), StringDecoder2.GetString(1580674625)));
                break;
            case WverticalJustificationValue.Center:
                builder.AddItem(new TextDefaults(StringDecoder2.GetString(1580718322), StringDecoder2.GetString(1580674625)));
                break;
            case WverticalJustificationValue.Bottom:
                builder.AddItem(new TextDefaults(StringDecoder2.GetString(1580716886), StringDecoder2.GetString(1580716898)));
                break;
            case WverticalJustificationValue.Both:
            default:
                builder.AddItem(new TextDefaults(StringDecoder2.GetString(1580716886), StringDecoder2.GetString(1580722351)));
                break;
        }
    }
}
