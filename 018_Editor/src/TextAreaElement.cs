/// <summary>
/// A fixed-name element with no content category. PrependText passes the incoming node, its own
/// name and the Flow category to HtmlNode.ValidateCategory. Create clones it with every attribute,
/// and Validate does nothing.
/// </summary>
internal sealed class TextAreaElement : Element3
{
    #region Constructors

    public TextAreaElement()
    {
    }

    #endregion Constructors

    #region Properties

    public override string GetReference => StringResolver.GetString(-1069089894);

    public override ElementCategory GetLogicGroup => ElementCategory.None;

    #endregion Properties

    #region Methods

    protected internal override void PrependText<T>(T element)
    {
        // The name passed here matches GetReference, so the validation reports this element by its
        // own name.
        HtmlNode.ValidateCategory(StringResolver.GetString(-1069089894), element, ElementCategory.Flow);
    }

    protected internal override void Validate(ISerializationOptions attributes) { }

    public override HtmlNode Create()
    {
        var handler = new TextAreaElement();
        AttributeCollection.CopyAttributesExcept(GetAttributes(), handler.GetAttributes(), null);
        return handler;
    }

    #endregion Methods
}
