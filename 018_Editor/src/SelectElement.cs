///<summary>Represents an interactive, form-associated element that only accepts empty and option elements as children.</summary>
internal sealed class SelectElement : Element3
{
    #region Public Methods
    ///<summary>Initializes a new instance of the SelectElement class.</summary>
    public SelectElement() : base()
    {
    }
    #endregion Public Methods
    #region o

    ///<summary>Gets the tag name of this DOM element.</summary>
    ///
    ///<value>The tag name of this DOM element.</value>
    public override string GetTagName()
    {
        return StringResolver.GetString(-1069094538);
    }

    ///<summary>Gets the type of this element as defined by the HTML5 specification.</summary>
    ///
    ///<value>The type of this element as defined by the HTML5 specification.</value>
    public override ElementCategory GetCategory()
    {
        return ElementCategory.Flow | ElementCategory.Phrasing | ElementCategory.Interactive | ElementCategory.FormAssociated;
    }

    ///<summary>When overridden in the derived class, allows subclasses to check if the specified element can be added to this DOM element.</summary>
    ///
    ///<typeparam name="T">Type of elements contained in the collection.</typeparam>
    ///
    ///<param name="a">The element to validate.</param>
    ///
    ///<exception cref="T:System.ArgumentNullException">
    ///            <para>Argument <paramref name="a" /> is null (Nothing in Visual Basic).</para>
    ///        </exception>
    ///<exception cref="T:System.ArgumentException">
    ///            <para>Element <paramref name="a" /> is not valid for this DOM element.</para>
    ///        </exception>
    protected internal override void PrependText<T>(T a)
    {
        if (ValueValidator2.IsNull(a))
        {
            throw new System.ArgumentNullException(StringResolver.GetString(-1069094655));
        }

        System.Type t = a.GetType();

        // Only exact EmptyElement or OptionElement types are allowed; subclasses and every other
        // element are rejected.
        if (t != typeof(EmptyElement) && t != typeof(OptionElement))
        {
            throw new System.ArgumentException(
                string.Format(StringResolver.GetString(-1069094626), a.GetTagName(), a.GetType().Name),
                StringResolver.GetString(-1069094759));
        }
    }
    #endregion o

    #region p
    ///<summary>Writes the state of this element into its attribute collection.</summary>
    ///<param name="a">The serialization options.</param>
    protected internal override void SyncAttributes(ISerializationOptions a)
    {
    }

    ///<summary>Creates a copy of this DOM element.</summary>
    ///
    ///<returns>An element that is a copy of this element.</returns>
    public override HtmlNode CloneNode()
    {
        SelectElement clone = new SelectElement();
        // Only attributes are copied, not the option children.
        AttributeCollection.CopyAttributesExcept(GetAttributes(), clone.GetAttributes(), null);
        return clone;
    }
    #endregion p

    #region u

    ///<summary>Gets a Boolean value that represents whether this element accepts children.</summary>
    ///
    ///<value>false.</value>
    public override bool AllowsChildren()
    {
        return false;
    }
    #endregion u

    #region x

    ///<summary>Adds the specified comment to this DOM element.</summary>
    ///
    ///<param name="a">The comment to append.</param>
    ///
    ///<exception cref="T:System.InvalidOperationException">
    ///            <para>This element does not allow direct children.</para>
    ///        </exception>
    public override Element3 AppendComment(string a)
    {
        throw new System.InvalidOperationException(StringResolver.GetString(-1069094762));
    }

    ///<summary>Adds the specified text to this DOM element.</summary>
    ///<param name="a">The text to append.</param>
    ///<exception cref="T:System.InvalidOperationException">
    ///            <para>This element does not allow direct children.</para>
    ///        </exception>
    public override Element3 Append(string a)
    {
        throw new System.InvalidOperationException(StringResolver.GetString(-1069094762));
    }
    #endregion x
}
