using System;

///<summary>Represents the HTML &lt;h1-6&gt; element.</summary>
internal sealed partial class HeadingElement : Element3
{
    #region m
    ///<summary>Initializes a new instance of the HeadingElement class.</summary>
    ///
    ///<param name="a">The level (1 to 6) of the heading.</param>
    public HeadingElement(byte a) : base()
    {
        // Levels outside 1 to 6 fail here, so GetTagName can only reach its default branch if the
        // field is set some other way.
        if (a < 1 || a > 6)
        {
            throw new ArgumentOutOfRangeException(StringResolver.GetString(-1069089441), (object)a, StringResolver.GetString(-1069089452));
        }
        _level = a;
    }

    #endregion m
    #region o

    ///<summary>Gets the level of the heading.</summary>
    ///
    ///<value>The level (1 to 6) of the heading.</value>
    public byte Level()
    {
        return _level;
    }

    ///<summary>Sets the level of the heading.</summary>
    ///
    ///<param name="a">The level (1 to 6) of the heading.</param>
    public void Level(byte a)
    {
        if (a < 1 || a > 6)
        {
            throw new ArgumentOutOfRangeException(StringResolver.GetString(-1069089513));
        }
        _level = a;
    }

    #endregion o
    #region u

    ///<summary>Gets the tag name of this DOM element.</summary>
    ///
    ///<value>The tag name of this DOM element.</value>
    public override string GetTagName()
    {
        switch (_level)
        {
        case 1: return StringResolver.GetString(-1069089492);
        case 2: return StringResolver.GetString(-1069089477);
        case 3: return StringResolver.GetString(-1069089486);
        case 4: return StringResolver.GetString(-1069089591);
        case 5: return StringResolver.GetString(-1069089600);
        case 6: return StringResolver.GetString(-1069089569);
        default: throw new System.InvalidOperationException(string.Format(StringResolver.GetString(-1069089578), _level));
        }
    }

    ///<summary>Gets the type of this element as defined by the HTML5 specification.</summary>
    ///
    ///<value>The type of this element as defined by the HTML5 specification.</value>
    public override ElementCategory GetCategory()
    {
        return ElementCategory.Flow | ElementCategory.Heading;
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
            throw new System.ArgumentNullException(StringResolver.GetString(-1069089728));
        }

        // Only phrasing content is allowed in a heading; anything else is rejected with a message
        // naming both tags and the category.
        if ((a.GetCategory() & ElementCategory.Phrasing) != ElementCategory.Phrasing)
        {
            throw new System.ArgumentException(string.Format(
                StringResolver.GetString(-1069104717),
                StringResolver.GetString(-1069104363),
                string.Concat(StringResolver.GetString(-1069089699), this.GetTagName().ToUpperInvariant(), StringResolver.GetString(-1069084235)),
                a.GetTagName().ToUpperInvariant(),
                a.GetCategory()),
                StringResolver.GetString(-1069089683));
        }
    }

    ///<summary>Writes the state of this element into its attribute collection.</summary>
    ///<param name="a">The serialization options.</param>
    protected internal override void SyncAttributes(ISerializationOptions a) { }

    ///<summary>Creates a copy of this DOM element.</summary>
    ///
    ///<returns>An element that is a copy of this element.</returns>
    public override HtmlNode CloneNode()
    {
        // The level goes through the constructor and is checked again; all attributes are copied
        // because a heading has no typed attribute fields.
        HeadingElement clone = new HeadingElement(_level);
        AttributeCollection.CopyAttributesExcept(GetAttributes(), clone.GetAttributes(), null);
        return clone;
    }
    #endregion u
    #region y

    ///<summary>Creates a new HeadingElement object from a tag name.</summary>
    ///
    ///<param name="tokenizedAttributes">The tag name.</param>
    ///
    ///<returns>An initialized HeadingElement object, or null if the tag name is not a heading.</returns>
    internal static HeadingElement FromTagName(string tokenizedAttributes)
    {
        if (StringHelpers.IsBlank(tokenizedAttributes))
        {
            return null;
        }

        // Matching ignores surrounding spaces and letter case, so " H2 " gives level 2; any other
        // name gives null rather than an error.
        var name = tokenizedAttributes.Trim().ToLowerInvariant();

        if (name == StringResolver.GetString(-1069089492)) return new HeadingElement(1);
        if (name == StringResolver.GetString(-1069089477)) return new HeadingElement(2);
        if (name == StringResolver.GetString(-1069089486)) return new HeadingElement(3);
        if (name == StringResolver.GetString(-1069089591)) return new HeadingElement(4);
        if (name == StringResolver.GetString(-1069089600)) return new HeadingElement(5);
        if (name == StringResolver.GetString(-1069089569)) return new HeadingElement(6);
        return null;
    }

    #endregion y
}
