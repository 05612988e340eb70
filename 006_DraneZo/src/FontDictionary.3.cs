/// <summary>
/// Holds the description entries of a font.
/// </summary>
internal sealed class FontDictionary {
    /// <summary>
    /// All fields start null, and the setters store any value, including null, without checks.
    /// EncodingName and EncodingDict are set separately, so nothing keeps them consistent with each
    /// other.
    /// </summary>
    private string _fontType;

    private string _subtype;

    private string _name;

    private string _baseFont;

    private string _encodingName;

    private EncodingDictionary _encodingDict;

    /// <summary>
    /// Gets or sets the font type.
    /// </summary>
    public string FontType {
        get { return _fontType; }
        set { _fontType = value; }
    }

    /// <summary>
    /// Gets or sets the subtype.
    /// </summary>
    public string Subtype {
        get { return _subtype; }
        set { _subtype = value; }
    }

    /// <summary>
    /// Gets or sets the name.
    /// </summary>
    public string Name {
        get { return _name; }
        set { _name = value; }
    }

    /// <summary>
    /// Gets or sets the base font.
    /// </summary>
    public string BaseFont {
        get { return _baseFont; }
        set { _baseFont = value; }
    }

    /// <summary>
    /// Gets or sets the encoding name.
    /// </summary>
    public string EncodingName {
        get { return _encodingName; }
        set { _encodingName = value; }
    }

    /// <summary>
    /// Gets or sets the encoding dictionary.
    /// </summary>
    public EncodingDictionary EncodingDict {
        get { return _encodingDict; }
        set { _encodingDict = value; }
    }
}
