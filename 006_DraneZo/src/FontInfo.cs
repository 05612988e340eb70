/// <summary>
/// Plain holder for font description values: type, subtype, name, base font and encoding name as
/// strings, plus an encoding dictionary of type tsq. Each property reads and writes its field
/// directly, with no checks, and every field starts null.
/// </summary>
internal sealed class FontInfo
{
	private string fontType;

	private string subtype;

	private string name;

	private string baseFont;

	private string encodingName;

	private tsq encodingDict;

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

	public tsq EncodingDict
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
