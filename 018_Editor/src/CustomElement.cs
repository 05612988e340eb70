/// <summary>
/// An element whose tag name is given at construction and stored lower-cased, with a category that
/// defaults to ElementCategory.None. Its PrependText and Validate hooks do nothing. Create clones
/// it with the same name, the same category and every attribute.
/// </summary>
internal sealed class CustomElement : Element3
{
    #region Constructors

    public CustomElement(string reference)
    {
        // Invariant lower-casing makes "DIV" and "div" give the same name under any current
        // culture. A null reference throws here, before anything is stored.
        this.GetReference = reference.ToLowerInvariant();
        this.GetLogicGroup = ElementCategory.None;
    }

    public CustomElement(string reference, ElementCategory logicGroup)
    {
        this.GetReference = reference.ToLowerInvariant();
        this.GetLogicGroup = logicGroup;
    }

    #endregion Constructors

    #region Properties

    public override string GetReference { get; }

    public override ElementCategory GetLogicGroup { get; }

    #endregion Properties

    #region Methods

    protected internal override void PrependText<T>(T element) { }

    protected internal override void Validate(ISerializationOptions attributes) { }

    public override HtmlNode Create()
    {
        // The name is already lower-case, so passing it back through the constructor leaves it
        // unchanged.
        var handler = new CustomElement(this.GetReference, this.GetLogicGroup);
        AttributeCollection.CopyAttributesExcept(GetAttributes(), handler.GetAttributes(), null);
        return handler;
    }

    #endregion Methods
}
