using System;
using System.Globalization;

///<summary>Represents an image element.</summary>
internal sealed partial class ImageElement : StyleBase
{
    #region Public Methods
    ///<summary>Initializes a new instance of the ImageElement class.</summary>
    public ImageElement() : base()
    {
    }
    #endregion Public Methods
    #region L

    ///<summary>Gets the tag name of this DOM element.</summary>
    ///
    ///<value>The tag name of this DOM element.</value>
    public override string GetTagName()
    {
        return StringResolver.GetString(-1069086773);
    }

    ///<summary>Gets the type of this element as defined by the HTML5 specification.</summary>
    ///
    ///<value>The type of this element as defined by the HTML5 specification.</value>
    public override ElementCategory GetCategory()
    {
        return ElementCategory.Flow | ElementCategory.Phrasing | ElementCategory.Embedded | ElementCategory.Interactive;
    }

    #endregion L

    #region m

    ///<summary>Writes the state of this element into its attribute collection.</summary>
    ///<param name="a">The serialization options.</param>
    protected internal override void SyncAttributes(ISerializationOptions a)
    {
        // Once the attribute exists it is always rewritten, even with a null source, so clearing
        // the source never drops the attribute; a fresh element gets it only when a source is set.
        if (_source != null || Attributes.Contains(StringResolver.GetString(-1069087735)))
        {
            Attributes.SetAttribute(StringResolver.GetString(-1069087735), _source);
        }

        // Alternate text behaves differently from source: a blank value removes an existing
        // attribute instead of leaving it in place.
        if (StringHelpers.IsBlank(_alternateText) && Attributes.Contains(StringResolver.GetString(-1069073420)))
        {
            Attributes.Remove(StringResolver.GetString(-1069073420));
        }
        else if (!StringHelpers.IsBlank(_alternateText))
        {
            Attributes.SetAttribute(StringResolver.GetString(-1069073420), _alternateText);
        }

        // A zero width is written as "0" when the attribute already exists; otherwise zero means
        // "unset" and nothing is added.
        if (_width > 0 || Attributes.Contains(StringResolver.GetString(-1069045917)))
        {
            Attributes.SetAttribute(StringResolver.GetString(-1069045917), _width.ToString());
        }

        if (_height > 0 || Attributes.Contains(StringResolver.GetString(-1069046483)))
        {
            Attributes.SetAttribute(StringResolver.GetString(-1069046483), _height.ToString());
        }
    }

    #endregion m

    #region V

    ///<summary>Creates a copy of this DOM element.</summary>
    ///
    ///<returns>An element that is a copy of this element.</returns>
    public override HtmlNode CloneNode()
    {
        // The four typed fields are copied directly and their attributes are excluded from the
        // bulk copy, so SyncAttributes alone decides how they are written on the clone.
        ImageElement clone = new ImageElement();
        clone._source = _source;
        clone._alternateText = _alternateText;
        clone._height = _height;
        clone._width = _width;
        AttributeCollection.CopyAttributesExcept(GetAttributes(), clone.GetAttributes(), new string[] { StringResolver.GetString(-1069087735), StringResolver.GetString(-1069073420), StringResolver.GetString(-1069045917), StringResolver.GetString(-1069046483) });
        return clone;
    }
    #endregion V

    #region u

    ///<summary>Gets the source of the image.</summary>
    ///
    ///<value>The source of the image.</value>
    internal string Source()
    {
        return _source;
    }

    ///<summary>Sets the source of the image.</summary>
    ///
    ///<param name="a">The source of the image; a blank value clears it.</param>
    internal void Source(string a)
    {
        _source = StringHelpers.IsBlank(a) ? null : a;
    }

    ///<summary>Gets the alternate text of the image.</summary>
    ///
    ///<value>The alternate text of the image.</value>
    internal string AlternateText()
    {
        return _alternateText;
    }

    ///<summary>Sets the alternate text of the image.</summary>
    ///
    ///<param name="a">The alternate text of the image; a blank value clears it.</param>
    internal void AlternateText(string a)
    {
        _alternateText = StringHelpers.IsBlank(a) ? null : a;
    }

    ///<summary>Gets the width of the image.</summary>
    ///
    ///<value>The width of the image.</value>
    internal ushort Width()
    {
        return _width;
    }

    ///<summary>Sets the width of the image.</summary>
    ///
    ///<param name="a">The width of the image.</param>
    internal void Width(ushort a)
    {
        _width = a;
    }

    ///<summary>Gets the height of the image.</summary>
    ///
    ///<value>The height of the image.</value>
    internal ushort Height()
    {
        return _height;
    }

    ///<summary>Sets the height of the image.</summary>
    ///
    ///<param name="a">The height of the image.</param>
    internal void Height(ushort a)
    {
        _height = a;
    }

    #endregion u

    #region y

    ///<summary>Initializes a new ImageElement object by tokenized attributes.</summary>
    ///
    ///<param name="tokenizedAttributes">Tokenized attribute collection.</param>
    ///
    ///<returns>An initialized ImageElement object.</returns>
    internal static ImageElement ReadAttributes(AttributeCollection tokenizedAttributes)
    {
        ImageElement a = new ImageElement();
        // With no attributes the element keeps its defaults: null source and text, and zero width
        // and height.
        if (CollectionHelpers.IsEmpty<INamedValue>(tokenizedAttributes))
        {
            return a;
        }

        string source = tokenizedAttributes.GetAttributeValue(StringResolver.GetString(-1069087735));
        if (source != null)
        {
            a.Source(source);
        }

        string alternateText = tokenizedAttributes.GetAttributeValue(StringResolver.GetString(-1069073420));
        if (alternateText != null)
        {
            a.AlternateText(alternateText);
        }

        ushort width;
        // Only positive whole numbers that fit a ushort are accepted, with surrounding spaces
        // allowed; " 640 " gives 640, while "0", "-5", "70000" or "50%" leave the width at 0.
        if (ushort.TryParse(tokenizedAttributes.GetAttributeValue(StringResolver.GetString(-1069045917)), NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite, CultureInfo.InvariantCulture, out width) && width > 0)
        {
            a.Width(width);
        }

        ushort height;
        if (ushort.TryParse(tokenizedAttributes.GetAttributeValue(StringResolver.GetString(-1069046483)), NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite, CultureInfo.InvariantCulture, out height) && height > 0)
        {
            a.Height(height);
        }

        // The handled names are skipped so that the typed fields stay the single source for them
        // until SyncAttributes writes them back.
        AttributeCollection.CopyAttributesExcept(tokenizedAttributes, a.GetAttributes(), new string[] { StringResolver.GetString(-1069087735), StringResolver.GetString(-1069073420), StringResolver.GetString(-1069045917), StringResolver.GetString(-1069046483) });
        return a;
    }

    #endregion y
}
