/*
 * Wraps another IDocumentStyle and forwards almost every call to it, while keeping its own weight,
 * slant and binding. GetBounds ORs bold and italic flags derived from the local weight and slant
 * into the flags the wrapped style reports. Transform and encoding accessors use only the local
 * fields. Every other setter passes its value to the wrapped instance rather than storing it here.
 */
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Decorator class for <see cref="T:IDocumentStyle" /> interface.
/// </summary>
internal sealed class StoreDecorator : IDocumentStyle, IFontMetrics
{
	/// <summary>
	/// Wrapped style that receives every forwarded call. It is never reassigned, and the
	/// constructor does not check it for null, so a null source fails on the first forwarded call.
	/// </summary>
	private IDocumentStyle inner;
	/// <summary>
	/// Returned by GetTransform in place of anything from the wrapped style; only SetTransform
	/// replaces it.
	/// </summary>
	private Binding binding;
	/// <summary>
	/// Set only by the constructor; GetBounds adds Italic when it is Italic or Oblique.
	/// </summary>
	private ColorValue2 slant;
	/// <summary>
	/// Read by GetBounds and GetEncoding and replaced by SetEncoding. It is separate from the int
	/// that GetWeight obtains from the wrapped style.
	/// </summary>
	private FontWeight2 weight;

	/// <summary>
	/// Creates <see cref="T:StoreDecorator" /> class.
	/// </summary>
	public StoreDecorator(IDocumentStyle source, FontWeight2 fontWeight, Binding transform, ColorValue2 fontSlant)
	{
		inner = source;
		binding = transform;
		slant = fontSlant;
		weight = fontWeight;
	}

	public string Path
	{
		get
		{
			return inner.Path;
		}
	}

	public IRecordList GetOrigin()
	{
		return inner.GetOrigin();
	}

	public void SetOrigin(IRecordList value)
	{
		inner.SetOrigin(value);
	}

	public IEnumerable<EntryTable2.EntryRecord> VisibleItems
	{
		get
		{
			return inner.VisibleItems;
		}
	}

	/// <summary>
	/// Collects only the flags implied by the local weight and slant, then ORs them onto the
	/// wrapped style's flags, so it can add Bold or Italic but never remove one the base reports.
	/// For example, weight 700 with an Oblique slant over a base reporting None yields Bold |
	/// Italic. Weight 500 with a non-italic slant returns the base flags unchanged.
	/// </summary>
	public FontStyle3 GetBounds()
	{
		FontStyle3 style = FontStyle3.None;
		// Compares the enum's numeric value, so 600 or anything above it counts as bold.
		if ((int)weight >= 600)
		{
			style |= FontStyle3.Bold;
		}

		if (slant == ColorValue2.Italic || slant == ColorValue2.Oblique)
		{
			style |= FontStyle3.Italic;
		}

		return inner.GetBounds() | style;
	}

	/// <summary>
	/// Writes only the wrapped style's flags. A later GetBounds still ORs in the weight and slant
	/// flags, so it can return more than was set here.
	/// </summary>
	public void SetBounds(FontStyle3 value)
	{
		inner.SetBounds(value);
	}

	public int GetLeft()
	{
		return inner.GetLeft();
	}

	public void SetLeft(int value)
	{
		inner.SetLeft(value);
	}

	public Binding GetTransform()
	{
		return binding;
	}

	public void SetTransform(Binding value)
	{
		binding = value;
	}

	public FontWeight2 GetEncoding()
	{
		return weight;
	}

	/// <summary>
	/// Changes the weight used by later GetBounds calls, which can add or drop the derived Bold
	/// flag. The wrapped style is not updated.
	/// </summary>
	public void SetEncoding(FontWeight2 value)
	{
		weight = value;
	}

	public int GetTop()
	{
		return inner.GetTop();
	}

	public void SetTop(int value)
	{
		inner.SetTop(value);
	}

	public int GetRight()
	{
		return inner.GetRight();
	}

	public void SetRight(int value)
	{
		inner.SetRight(value);
	}

	public int GetMinX()
	{
		return inner.GetMinX();
	}

	public void SetMinX(int value)
	{
		inner.SetMinX(value);
	}

	public int GetMinY()
	{
		return inner.GetMinY();
	}

	public void SetMinY(int value)
	{
		inner.SetMinY(value);
	}

	public int GetMaxX()
	{
		return inner.GetMaxX();
	}

	public void SetMaxX(int value)
	{
		inner.SetMaxX(value);
	}

	public int GetMaxY()
	{
		return inner.GetMaxY();
	}

	public void SetMaxY(int value)
	{
		inner.SetMaxY(value);
	}

	/// <summary>
	/// Returns the wrapped style's value and ignores the local weight field.
	/// </summary>
	public int GetWeight()
	{
		return inner.GetWeight();
	}

	public void SetWeight(int value)
	{
		inner.SetWeight(value);
	}

	public int GetAscent()
	{
		return inner.GetAscent();
	}

	public void SetAscent(int value)
	{
		inner.SetAscent(value);
	}

	public int GetDescent()
	{
		return inner.GetDescent();
	}

	public void SetDescent(int value)
	{
		inner.SetDescent(value);
	}

	public int GetLineGap()
	{
		return inner.GetLineGap();
	}

	public void SetLineGap(int value)
	{
		inner.SetLineGap(value);
	}

	public int GetCapHeight()
	{
		return inner.GetCapHeight();
	}

	public void SetCapHeight(int value)
	{
		inner.SetCapHeight(value);
	}

	public int GetXHeight()
	{
		return inner.GetXHeight();
	}

	public void SetXHeight(int value)
	{
		inner.SetXHeight(value);
	}

	public int GetStemV()
	{
		return inner.GetStemV();
	}

	public void SetStemV(int value)
	{
		inner.SetStemV(value);
	}

	public int GetStemH()
	{
		return inner.GetStemH();
	}

	public void SetStemH(int value)
	{
		inner.SetStemH(value);
	}

	public int GetFlags()
	{
		return inner.GetFlags();
	}

	public void SetFlags(int value)
	{
		inner.SetFlags(value);
	}

	public float GetItalicAngle()
	{
		return inner.GetItalicAngle();
	}

	public void SetItalicAngle(float value)
	{
		inner.SetItalicAngle(value);
	}

	/// <summary>
	/// Like every setter except SetTransform and SetEncoding, this writes to the wrapped style and
	/// keeps nothing here.
	/// </summary>
	public bool IsFixedPitch
	{
		get
		{
			return inner.IsFixedPitch;
		}
		set
		{
			inner.IsFixedPitch = value;
		}
	}

	public bool IsSerif
	{
		get
		{
			return inner.IsSerif;
		}
		set
		{
			inner.IsSerif = value;
		}
	}

	public bool IsSymbolic
	{
		get
		{
			return inner.IsSymbolic;
		}
		set
		{
			inner.IsSymbolic = value;
		}
	}

	public IPayloadSource GetFontFile()
	{
		return inner.GetFontFile();
	}

	public void SetFontFile(IPayloadSource value)
	{
		inner.SetFontFile(value);
	}

	public byte[] GetFontData()
	{
		return inner.GetFontData();
	}

	public void SetFontData(byte[] value)
	{
		inner.SetFontData(value);
	}

	public short GetGlyphCode()
	{
		return inner.GetGlyphCode();
	}

	public void SetGlyphCode(short value)
	{
		inner.SetGlyphCode(value);
	}

	public short? GetOptionalGlyphCode()
	{
		return inner.GetOptionalGlyphCode();
	}

	public void SetOptionalGlyphCode(short? value)
	{
		inner.SetOptionalGlyphCode(value);
	}

	public short? GetSecondaryGlyphCode()
	{
		return inner.GetSecondaryGlyphCode();
	}

	public void SetSecondaryGlyphCode(short? value)
	{
		inner.SetSecondaryGlyphCode(value);
	}

	public ParserServices Host
	{
		get
		{
			return inner.Host;
		}
		set
		{
			inner.Host = value;
		}
	}

	public string GetName()
	{
		return inner.GetName();
	}

	public string GetLocale()
	{
		return inner.GetLocale();
	}

	public string GetVersion()
	{
		return inner.GetVersion();
	}

	public string GetFamilyName()
	{
		return inner.GetFamilyName();
	}

	public string GetStyleName()
	{
		return inner.GetStyleName();
	}

	public int GetBottom()
	{
		return inner.GetBottom();
	}

	public bool HasEmbeddedData
	{
		get
		{
			return inner.HasEmbeddedData;
		}
	}

	public EntryTable7 Session
	{
		get
		{
			return inner.Session;
		}
		set
		{
			inner.Session = value;
		}
	}

	/// <summary>
	/// This and all later members forward unchanged, so kerning, widths and advances come from the
	/// wrapped style and ignore the local weight and slant.
	/// </summary>
	public ICodeTable CreateKerning(bool first, bool second)
	{
		return inner.CreateKerning(first, second);
	}

	public ICodeTable CreateKerning(bool first)
	{
		return inner.CreateKerning(first);
	}

	public float GetScaledAdvance(float advance, float size)
	{
		return inner.GetScaledAdvance(advance, size);
	}

	public float GetCharAdvance(char character, float size)
	{
		return inner.GetCharAdvance(character, size);
	}

	public IShapeDrawer GetGlyphPath(int glyph)
	{
		return inner.GetGlyphPath(glyph);
	}

	public double GetWidth(int code)
	{
		return inner.GetWidth(code);
	}

	public float GetIndexAdvance(int index, float size)
	{
		return inner.GetIndexAdvance(index, size);
	}

	public float GetAdvance(string text, float size)
	{
		return inner.GetAdvance(text, size);
	}

	public float GetAdvance(string text, int start, int length, float size)
	{
		return inner.GetAdvance(text, start, length, size);
	}

	public bool HasGlyph(string text)
	{
		return inner.HasGlyph(text);
	}
}
