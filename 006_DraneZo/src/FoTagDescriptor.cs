/// <summary>
/// Pairs a style layer with an integer property id and renders the pair as text, mapping the id to
/// a tag name when it is one of the listed table-related ids. A shared default instance uses the
/// default style layer and id 75.
/// </summary>
internal sealed class FoTagDescriptor
{
    private static FoTagDescriptor defaultDescriptor;

    private StyleSpec.StyleLayer target;
    private int propertyId;

    public FoTagDescriptor(StyleSpec.StyleLayer target, int propertyId)
    {

        this.target = target;

        this.propertyId = propertyId;

    }

    internal static FoTagDescriptor GetDefault()
    {
        // The default is created on the first call, and later calls return that same instance.
        if (defaultDescriptor == null)
            defaultDescriptor = new FoTagDescriptor(StyleSpec.GetDefaultLayer(), 75);
        return defaultDescriptor;
    }

    public StyleSpec.StyleLayer GetTarget()
    {
        return target;
    }

    public int GetResolution()
    {
        return propertyId;
    }

    public override string ToString()
    {
        // Ids outside the switch, and the table-and-caption and table-caption cases, leave the tag
        // name empty, so the text holds only the fixed parts and the target.
        string tagName = string.Empty;
        switch ((PropertyId)propertyId)
        {
            case PropertyId.FO_TABLE: tagName = StringDecoder2.GetString(1580663181); break;
            case PropertyId.FO_TABLE_COLUMN: tagName = StringDecoder2.GetString(1580719780); break;
            case PropertyId.FO_TABLE_HEADER: tagName = StringDecoder2.GetString(1580663169); break;
            case PropertyId.FO_TABLE_FOOTER: tagName = StringDecoder2.GetString(1580693594); break;
            case PropertyId.FO_TABLE_BODY: tagName = StringDecoder2.GetString(1580663186); break;
            case PropertyId.FO_TABLE_ROW: tagName = StringDecoder2.GetString(1580666196); break;
            case PropertyId.FO_TABLE_CELL: tagName = StringDecoder2.GetString(1580663370); break;
            case PropertyId.FO_TABLE_AND_CAPTION: break;
            case PropertyId.FO_TABLE_CAPTION: break;
        }
        // target?.ToString() yields null for a null target, and string concatenation treats null
        // as empty, so a missing layer does not throw.
        return StringDecoder2.GetString(1580711842) + target?.ToString() + StringDecoder2.GetString(1580704150) + tagName + StringDecoder2.GetString(1580711058);
    }
}
