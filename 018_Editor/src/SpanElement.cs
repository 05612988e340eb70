using System;

/// <summary>
/// A fixed-name element in the Flow and Phrasing categories that accepts only phrasing content.
/// PrependText rejects null and any node without the Phrasing bit. Create clones it with every
/// attribute, and Validate does nothing.
/// </summary>
internal sealed class SpanElement : Element3
{
    #region Constructors
    public SpanElement()
    {
    }
    #endregion Constructors
    #region Properties

    public override string GetReference => StringResolver.GetString(-1069104384);

    public override ElementCategory GetLogicGroup => ElementCategory.Flow | ElementCategory.Phrasing;

    #endregion Properties

    #region Methods

    protected internal override void PrependText<T>(T element)
    {
        if (ValueValidator2.IsNull(element))
        {
            throw new ArgumentNullException(StringResolver.GetString(-1069104360));
        }
        // Masking keeps only the Phrasing bit. A Flow-only node yields 0 and is rejected, while a
        // Flow|Phrasing node passes.
        if ((((HtmlNode)(object)element).GetLogicGroup & ElementCategory.Phrasing) != ElementCategory.Phrasing)
        {
            // The message includes the child's name in upper case and its category value.
            throw new ArgumentException(string.Format(StringResolver.GetString(-1069104717),
                StringResolver.GetString(-1069104363), StringResolver.GetString(-1069146632),
                ((HtmlNode)(object)element).GetReference.ToUpperInvariant(),
                ((HtmlNode)(object)element).GetLogicGroup), StringResolver.GetString(-1069104346));
        }
    }

    protected internal override void Validate(ISerializationOptions attributes)
    {
    }

    public override HtmlNode Create()
    {
        var handler = new SpanElement();
        AttributeCollection.CopyAttributesExcept(GetAttributes(), handler.GetAttributes(), null);
        return handler;
    }

    #endregion Methods
}
