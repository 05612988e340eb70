/// <summary>
/// Builds a column from an XML node's attributes: FromXml creates an empty column, then
/// ParseAttributes matches each attribute's local name case-insensitively to set either the
/// unsigned id or the alignment. Attributes with other names are ignored, and an id that fails to
/// parse leaves the id at its previous value, zero by default.
/// </summary>
internal sealed class ReportColumn
{
    private uint columnId;
    internal uint GetColumnId()
    {
        return this.columnId;
    }
    internal void SetColumnId(uint value)
    {
        this.columnId = value;
    }
    private ColumnFlag alignment;
    internal ColumnFlag GetAlignment()
    {
        return this.alignment;
    }
    internal void SetAlignment(ColumnFlag value)
    {
        this.alignment = value;
    }

    #region Parsing

    internal static ReportColumn FromXml(System.Xml.XmlNode node)
    {
        ReportColumn column = new ReportColumn();
        ParseAttributes(node, column);
        return column;
    }

    /// <summary>
    /// Only two values are recognized, compared ignoring case; any other value leaves the alignment
    /// unchanged, so it keeps its default.
    /// </summary>
    private static void ParseAlignment(ReportColumn column, System.Xml.XmlAttribute attribute)
    {
        if (attribute.Value.Equals(StringDecoder2.GetString(1580723001), System.StringComparison.OrdinalIgnoreCase))
        {
            column.SetAlignment(ColumnFlag.Left);
            return;
        }
        if (attribute.Value.Equals(StringDecoder2.GetString(1580953524), System.StringComparison.OrdinalIgnoreCase))
        {
            column.SetAlignment(ColumnFlag.Right);
        }
    }

    private static void ParseAttributes(System.Xml.XmlNode info, ReportColumn column)
    {
        foreach (System.Xml.XmlAttribute attribute in info.Attributes)
        {
            if (attribute.LocalName.Equals(StringDecoder2.GetString(1580951757), System.StringComparison.OrdinalIgnoreCase))
            {
                uint val;
                // A negative, non-numeric or too-large id is skipped instead of throwing, so one
                // bad attribute does not stop parsing the rest.
                if (!uint.TryParse(attribute.Value, out val))
                {
                    continue;
                }
                column.SetColumnId(val);
            }
            else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580953159), System.StringComparison.OrdinalIgnoreCase))
            {
                ParseAlignment(column, attribute);
            }
        }
    }
    #endregion
}
