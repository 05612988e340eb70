using System;

/// <summary>
/// A leaf node with a fixed name and no category that refuses content. Parent, As and FirstChild
/// return null, and AllowsChildren is false. Every add, insert, append, attach, adopt,
/// remove-children or write-parent call throws NotSupportedException. PrependText accepts only
/// EncodedTextElement and SectionElement2 and throws for null or anything else. Create clones it
/// with every attribute.
/// </summary>
internal sealed class UnsupportedNode : Element3 
{
    #region Methods

    public UnsupportedNode()
    {
    }

    public override string GetReference => StringResolver.GetString(-1069087602);

    public override ElementCategory GetLogicGroup => ElementCategory.None;

    protected internal override void PrependText<T>(T element)
    {
        if (ValueValidator2.IsNull(element))
        {
            throw new ArgumentNullException(StringResolver.GetString(-1069089670));
        }

        // The test compares exact runtime types, so subclasses of either accepted type are
        // rejected as well.
        if (element.GetType() != typeof(EncodedTextElement) && element.GetType() != typeof(SectionElement2))
        {
            throw new ArgumentException(string.Format(StringResolver.GetString(-1069089673),
                ((HtmlNode)(object)element).GetReference), StringResolver.GetString(-1069088811));
        }
    }

    /// <summary>
    /// These overrides return null without reading any state, whatever the node has been attached
    /// to.
    /// </summary>
    public override Element3 Parent => null;

    public override NodeWrapper As => null;

    public override NodeWrapper FirstChild => null;

    /// <summary>
    /// The throw expression converts to any type, so this expression body satisfies the generic T
    /// return while never producing a value.
    /// </summary>
    public override T Add<T>(T element) =>
        throw new NotSupportedException(string.Format(StringResolver.GetString(-1069088798),
            StringResolver.GetString(-1069088865), StringResolver.GetString(-1069088855), StringResolver.GetString(-1069113650)));

    /// <summary>
    /// This uses the same message template as Add but with a different first and last part, so the
    /// two operations report differently.
    /// </summary>
    public override T InsertChild<T>(T element) =>
        throw new NotSupportedException(string.Format(StringResolver.GetString(-1069088798),
            StringResolver.GetString(-1069088837), StringResolver.GetString(-1069088855), StringResolver.GetString(-1069113639)));

    public override bool AllowsChildren => false;

    /// <summary>
    /// AppendComment and Append reuse the Add and InsertChild template, with a different middle
    /// part from the one those two pass.
    /// </summary>
    public override Element3 AppendComment(string text)
    {
        throw new NotSupportedException(string.Format(StringResolver.GetString(-1069088798),
            StringResolver.GetString(-1069088865), StringResolver.GetString(-1069087364), StringResolver.GetString(-1069113650)));
    }

    public override Element3 Append(string text)
    {
        throw new NotSupportedException(string.Format(StringResolver.GetString(-1069088798),
            StringResolver.GetString(-1069088837), StringResolver.GetString(-1069087364), StringResolver.GetString(-1069113639)));
    }

    /// <summary>
    /// Each remaining structural operation throws with its own looked-up message instead of the
    /// shared template.
    /// </summary>
    public override void WriteParent()
    {
        throw new NotSupportedException(StringResolver.GetString(-1069088842));
    }

    public override void RemoveChildren()
    {
        throw new NotSupportedException(StringResolver.GetString(-1069088917));
    }

    public override NodeWrapper AttachTo<T>(T element)
    {
        throw new NotSupportedException(StringResolver.GetString(-1069089009));
    }

    public override T Adopt<T>(T element)
    {
        throw new NotSupportedException(StringResolver.GetString(-1069089084));
    }

    /// <summary>
    /// No attribute checks apply, so serialization options are ignored.
    /// </summary>
    protected internal override void Validate(ISerializationOptions attributes){}
    public override HtmlNode Create()
    {
        var handler = new UnsupportedNode();
        AttributeCollection.CopyAttributesExcept(GetAttributes(), handler.GetAttributes(), null);
        return handler;
    }

    #endregion Methods
}
