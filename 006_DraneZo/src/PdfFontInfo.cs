/// <summary>
/// Holds descriptive values for one font as plain settable properties: type, subtype, name, base
/// font, and an encoding given either by name or as an EncodingDescriptor. No property checks its
/// value or depends on another, so each starts null and keeps whatever was last assigned.
/// </summary>
internal sealed class PdfFontInfo
{
    private string fontType;
    private string subtype;
    private string name;
    private string baseFont;
    private string encodingName;
    private EncodingDescriptor encodingDict;

    public string FontType
    {
        get
        {
            return fontType;
        }

        set
        {
            fontType = value;
        }
    }

    public string Subtype
    {
        get
        {
            return subtype;
        }

        set
        {
            subtype = value;
        }
    }

    public string Name
    {
        get
        {
            return name;
        }

        set
        {
            name = value;
        }
    }

    public string BaseFont
    {
        get
        {
            return baseFont;
        }

        set
        {
            baseFont = value;
        }
    }

    public string EncodingName
    {
        get
        {
            return encodingName;
        }

        set
        {
            encodingName = value;
        }
    }

    public EncodingDescriptor EncodingDict
    {
        get
        {
            return encodingDict;
        }

        set
        {
            encodingDict = value;
        }
    }
}
