/// <summary>
/// Defines what text should be highlighted. Remark: XmlHighlightOptions type achieves this goal.
/// </summary>
internal enum XmlHighlightKind : byte
{
    /// <summary>
    /// One member per XmlHighlightOptions Font/Color pair; declaration order does not match the
    /// property order there.
    /// </summary>
    InnerText,
    HtmlComments,
    CData,
    XmlTags,
    AttributeNames,
    AttributeValues,
}
