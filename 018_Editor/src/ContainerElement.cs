/// <summary>
/// An element that carries a column and row span. The instance Create clones it by copying both
/// spans as fields and every attribute except those in SpanAttributes. The static Create builds a
/// new one from parsed attributes through SpannedCell.ReadAttributes.
/// </summary>
internal sealed class ContainerElement : SpannedCell
{
    #region Constructors

    internal ContainerElement()
    {
    }

    #endregion Constructors

    #region Properties

    public override string GetReference => StringResolver.GetString(-1069092978);

    #endregion Properties

    #region Methods

    public override HtmlNode Create()
    {
        var handler = new ContainerElement();
        handler.colSpan = colSpan;
        handler.rowSpan = rowSpan;
        AttributeCollection.CopyAttributesExcept(GetAttributes(), handler.GetAttributes(), SpanAttributes);
        return handler;
    }

    internal static ContainerElement Create(AttributeCollection attributes)
    {
        var element = new ContainerElement();
        SpannedCell.ReadAttributes(element, attributes);
        return element;
    }

    #endregion Methods
}
