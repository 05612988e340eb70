/// <summary>
/// A fixed-name StyleBase element in both the Flow and Phrasing categories. Create clones it by
/// copying every attribute onto a fresh instance, and Validate does nothing.
/// </summary>
internal sealed class FlowElement : StyleBase
{
    #region Methods

    public FlowElement()
    {
    }

    public override string GetReference => StringResolver.GetString(-1069087716);

    public override ElementCategory GetLogicGroup => ElementCategory.Flow | ElementCategory.Phrasing;

    public override HtmlNode Create()
    {
        FlowElement handler = new FlowElement();
        AttributeCollection.CopyAttributesExcept(GetAttributes(), handler.GetAttributes(), null);
        return handler;
    }

    protected internal override void Validate(ISerializationOptions attributes) { }

    #endregion Methods
}
