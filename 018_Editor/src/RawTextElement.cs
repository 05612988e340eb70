/// <summary>
/// A fixed-name element with no content category. PrependText passes the incoming node, its own
/// name and the Flow category to HtmlNode.ValidateCategory. Create clones it with every attribute,
/// and Validate does nothing.
/// </summary>
internal sealed class RawTextElement : Element3
{
    #region Constructors

    public RawTextElement()
    {
    }

    #endregion Constructors

    #region Properties

    public override string GetReference => StringResolver.GetString(-1069103220);

    public override ElementCategory GetLogicGroup => ElementCategory.None;

    #endregion Properties

    #region Methods

    protected internal override void PrependText<T>(T element)
    {
        // The name lookup is the same one GetReference uses, so the validation names this element.
        HtmlNode.ValidateCategory(StringResolver.GetString(-1069103220), element, ElementCategory.Flow);
    }

    protected internal override void Validate(ISerializationOptions attributes) { }

    public override HtmlNode Create()
    {
        var handler = new RawTextElement();
        AttributeCollection.CopyAttributesExcept(GetAttributes(), handler.GetAttributes(), null);
        return handler;
    }

    #endregion Methods
}
