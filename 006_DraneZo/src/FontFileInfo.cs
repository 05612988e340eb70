internal class FontFileInfo
{
	/// <summary>
	/// The only field the constructor fills; every other field keeps its default (false, 0, null,
	/// '\0' or the enum's zero value) until its setter runs or it is written directly.
	/// </summary>
	internal Aspose.Pcl.Font.SoftFontHeaderFormat HeaderFormat;

	internal bool Scalable;

	/// <summary>
	/// Held by reference: the getter returns this same array and the setter stores the caller's
	/// array, so element changes made on either side are seen by both.
	/// </summary>
	internal short[] GlyphWidths;

	/// <summary>
	/// Shares arrays with callers in the same way as GlyphWidths; nothing here ties its length to
	/// the other two arrays.
	/// </summary>
	internal short[] GlyphOffsets;

	internal short[] GlyphSizes;

	internal Aspose.Pcl.Font.Posture Slant;

	internal Aspose.Pcl.Font.AppearanceWidth AppearanceSpacing;

	internal Aspose.Pcl.Font.FontStructure Structure;

	/// <summary>
	/// Short fields such as this hold -32768 to 32767, so a wider value must be narrowed by the
	/// caller before it can be stored.
	/// </summary>
	internal short Pitch;

	internal short Spacing;

	internal short Leading;

	internal Aspose.Pcl.Font.FontOrientation Orientation;

	internal bool Bold;

	internal Aspose.Pcl.Font.SymbolSet Symbols;

	internal short Ascent;

	internal short Descent;

	internal short Checksum;

	internal Aspose.Pcl.Font.WidthType Proportion;

	internal Aspose.Pcl.Font.StrokeWeight Stroke;

	internal Aspose.Pcl.Font.FontVendor Vendor;

	internal string Copyright;

	internal Aspose.Pcl.Font.SerifStyle Serif;

	internal Aspose.Pcl.Font.Quality PrintQuality;

	internal Aspose.Pcl.Font.FontPlacement Placement;

	internal short XHeight;

	internal short CapHeight;

	internal short Ascender;

	internal short Descender;

	internal short MinY;

	internal short MaxY;

	internal short Kerning;

	/// <summary>
	/// Offset is the only int among the numeric fields, so it can hold values beyond the short
	/// range that the other metrics are limited to.
	/// </summary>
	internal int Offset;

	internal bool Italic;

	/// <summary>
	/// Holds '\0' until SetMarker is called.
	/// </summary>
	internal char Marker;

	internal short Extent;

	internal string FontName;

	internal string Description;

	/// <summary>
	/// Only the header format is taken here, so a new instance has no glyph arrays or names until
	/// the setters below fill them.
	/// </summary>
	public FontFileInfo(Aspose.Pcl.Font.SoftFontHeaderFormat headerFormat)
	{
		HeaderFormat = headerFormat;
	}

	/// <summary>
	/// The accessors are virtual, but the fields are internal too, so code that writes a field
	/// directly skips any override of its setter.
	/// </summary>
	internal virtual Aspose.Pcl.Font.SoftFontHeaderFormat GetHeaderFormat()
	{
		return HeaderFormat;
	}

	internal virtual void SetHeaderFormat(Aspose.Pcl.Font.SoftFontHeaderFormat value)
	{
		HeaderFormat = value;
	}

	/// <summary>
	/// Scalable is read through IsScalable, while the other bool fields, Bold and Italic, use
	/// GetBold and GetItalic.
	/// </summary>
	internal virtual bool IsScalable()
	{
		return Scalable;
	}

	internal virtual void SetScalable(bool value)
	{
		Scalable = value;
	}

	/// <summary>
	/// Returns the stored reference, not a copy, and null if no array has been set.
	/// </summary>
	internal virtual short[] GetGlyphWidths()
	{
		return GlyphWidths;
	}

	/// <summary>
	/// Stores the array as given, null included, with no copy or length check.
	/// </summary>
	internal virtual void SetGlyphWidths(short[] value)
	{
		GlyphWidths = value;
	}

	internal virtual short[] GetGlyphOffsets()
	{
		return GlyphOffsets;
	}

	internal virtual void SetGlyphOffsets(short[] value)
	{
		GlyphOffsets = value;
	}

	internal virtual short[] GetGlyphSizes()
	{
		return GlyphSizes;
	}

	internal virtual void SetGlyphSizes(short[] value)
	{
		GlyphSizes = value;
	}

	internal virtual Aspose.Pcl.Font.Posture GetSlant()
	{
		return Slant;
	}

	internal virtual void SetSlant(Aspose.Pcl.Font.Posture value)
	{
		Slant = value;
	}

	internal virtual Aspose.Pcl.Font.AppearanceWidth GetAppearanceSpacing()
	{
		return AppearanceSpacing;
	}

	internal virtual void SetAppearanceSpacing(Aspose.Pcl.Font.AppearanceWidth value)
	{
		AppearanceSpacing = value;
	}

	internal virtual Aspose.Pcl.Font.FontStructure GetStructure()
	{
		return Structure;
	}

	internal virtual void SetStructure(Aspose.Pcl.Font.FontStructure value)
	{
		Structure = value;
	}

	internal virtual short GetPitch()
	{
		return Pitch;
	}

	internal virtual void SetPitch(short value)
	{
		Pitch = value;
	}

	internal virtual short GetSpacing()
	{
		return Spacing;
	}

	internal virtual void SetSpacing(short value)
	{
		Spacing = value;
	}

	internal virtual short GetLeading()
	{
		return Leading;
	}

	internal virtual void SetLeading(short value)
	{
		Leading = value;
	}

	internal virtual Aspose.Pcl.Font.FontOrientation GetOrientation()
	{
		return Orientation;
	}

	internal virtual void SetOrientation(Aspose.Pcl.Font.FontOrientation value)
	{
		Orientation = value;
	}

	internal virtual bool GetBold()
	{
		return Bold;
	}

	internal virtual void SetBold(bool value)
	{
		Bold = value;
	}

	internal virtual Aspose.Pcl.Font.SymbolSet GetSymbols()
	{
		return Symbols;
	}

	internal virtual void SetSymbols(Aspose.Pcl.Font.SymbolSet value)
	{
		Symbols = value;
	}

	internal virtual short GetAscent()
	{
		return Ascent;
	}

	internal virtual void SetAscent(short value)
	{
		Ascent = value;
	}

	internal virtual short GetDescent()
	{
		return Descent;
	}

	internal virtual void SetDescent(short value)
	{
		Descent = value;
	}

	internal virtual Aspose.Pcl.Font.WidthType GetProportion()
	{
		return Proportion;
	}

	internal virtual void SetProportion(Aspose.Pcl.Font.WidthType value)
	{
		Proportion = value;
	}

	internal virtual Aspose.Pcl.Font.StrokeWeight GetStroke()
	{
		return Stroke;
	}

	internal virtual void SetStroke(Aspose.Pcl.Font.StrokeWeight value)
	{
		Stroke = value;
	}

	internal virtual Aspose.Pcl.Font.FontVendor GetVendor()
	{
		return Vendor;
	}

	internal virtual void SetVendor(Aspose.Pcl.Font.FontVendor value)
	{
		Vendor = value;
	}

	/// <summary>
	/// Returns null until SetCopyright is called; the string is stored exactly as passed.
	/// </summary>
	internal virtual string GetCopyright()
	{
		return Copyright;
	}

	internal virtual void SetCopyright(string value)
	{
		Copyright = value;
	}

	internal virtual Aspose.Pcl.Font.SerifStyle GetSerif()
	{
		return Serif;
	}

	internal virtual void SetSerif(Aspose.Pcl.Font.SerifStyle value)
	{
		Serif = value;
	}

	internal virtual Aspose.Pcl.Font.Quality GetPrintQuality()
	{
		return PrintQuality;
	}

	internal virtual void SetPrintQuality(Aspose.Pcl.Font.Quality value)
	{
		PrintQuality = value;
	}

	internal virtual Aspose.Pcl.Font.FontPlacement GetPlacement()
	{
		return Placement;
	}

	internal virtual void SetPlacement(Aspose.Pcl.Font.FontPlacement value)
	{
		Placement = value;
	}

	internal virtual short GetXHeight()
	{
		return XHeight;
	}

	internal virtual void SetXHeight(short value)
	{
		XHeight = value;
	}

	internal virtual short GetCapHeight()
	{
		return CapHeight;
	}

	internal virtual void SetCapHeight(short value)
	{
		CapHeight = value;
	}

	internal virtual short GetAscender()
	{
		return Ascender;
	}

	internal virtual void SetAscender(short value)
	{
		Ascender = value;
	}

	internal virtual short GetDescender()
	{
		return Descender;
	}

	internal virtual void SetDescender(short value)
	{
		Descender = value;
	}

	internal virtual short GetMinY()
	{
		return MinY;
	}

	internal virtual void SetMinY(short value)
	{
		MinY = value;
	}

	internal virtual short GetMaxY()
	{
		return MaxY;
	}

	internal virtual void SetMaxY(short value)
	{
		MaxY = value;
	}

	internal virtual short GetKerning()
	{
		return Kerning;
	}

	internal virtual void SetKerning(short value)
	{
		Kerning = value;
	}

	internal virtual int GetOffset()
	{
		return Offset;
	}

	internal virtual void SetOffset(int value)
	{
		Offset = value;
	}

	internal virtual bool GetItalic()
	{
		return Italic;
	}

	internal virtual void SetItalic(bool value)
	{
		Italic = value;
	}

	internal virtual char GetMarker()
	{
		return Marker;
	}

	internal virtual void SetMarker(char value)
	{
		Marker = value;
	}

	internal virtual short GetExtent()
	{
		return Extent;
	}

	internal virtual void SetExtent(short value)
	{
		Extent = value;
	}

	internal virtual string GetFontName()
	{
		return FontName;
	}

	internal virtual void SetFontName(string value)
	{
		FontName = value;
	}

	internal virtual string GetDescription()
	{
		return Description;
	}

	internal virtual void SetDescription(string value)
	{
		Description = value;
	}

	/// <summary>
	/// Unlike the other accessors this pair is public; the value is whatever was last set, or 0,
	/// and nothing in this class derives it from the other fields.
	/// </summary>
	public virtual short GetChecksum()
	{
		return Checksum;
	}

	/// <summary>
	/// Stores the value without checking it against any of the font data.
	/// </summary>
	public virtual void SetChecksum(short value)
	{
		Checksum = value;
	}
}
