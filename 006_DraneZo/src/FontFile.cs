/*
 * Builds and maintains a font resource dictionary inside the owning document's object model, and
 * measures encoded text against the widths it holds. Constructors either wrap existing state or
 * create a new dictionary under the document's next object number; InitializeFont then fills in
 * the type names and the descriptors. Width data is stored in the dictionary and cached in
 * glyphTable (an OverrideMap) and widthTable (a CurveTrack). The GlyphMeasurer classes add widths
 * they learn from outlines to that shared cache, and ResolveGlyphAdvances afterwards writes the
 * cache back into the dictionary. Span lookup, text layout, substrings and embedding callbacks are
 * delegated to ParentFont, which must be set before any of them is used.
 */
using System;

internal sealed class FontFile : FontResource, IContentNode, IFontHost, IChannelState, IStreamObject, DocumentContext, IGlyphLayout
{
	/// <summary>
	/// Cache for the descriptor. The FontDescriptor getter fills it on first read, and
	/// SetFontDescriptor replaces it together with the dictionary entry.
	/// </summary>
	private FontDescriptorData fontDescriptor;

	/// <summary>
	/// Null until a caller assigns it or IntegrateBands creates a PdfFontWrapper. While it is null,
	/// GetTextLayout, TryGetSpan, GetSubstring and any measuring that needs a layout fail with a
	/// NullReferenceException.
	/// </summary>
	private INodeRange parentFont;

	/// <summary>
	/// In-memory width table. Once it is non-null, ResolveGlyphAdvances treats it as authoritative
	/// and rebuilds the stored advances entry from its ToPairs output.
	/// </summary>
	private OverrideMap glyphTable;

	/// <summary>
	/// Built on the first WidthTable call and never rebuilt, so later changes to StoredWidths do
	/// not reach it.
	/// </summary>
	private CurveTrack widthTable;

	private GlyphMapping encodingMap;

	internal FontFile(IChannelState state)
		: base(state)
	{
		ReadFontDictionary();
	}

	/// <summary>
	/// Creates a new dictionary object numbered by the owner document's next object number.
	/// CreateDescriptor runs before InitializeFont because InitializeFont stores the descriptor it
	/// returns, and it throws NotSupportedException for any font that is not an OpenTypeFont.
	/// </summary>
	internal FontFile(DocumentContext context, IDocumentNode3 font)
		: base(PdfObjectFactory.CreateDictionaryWithSize(context, context.GetOwnerDocument().GetNextObjectNumber(), 0))
	{
		InitializeFont(context, font, CreateDescriptor(font));
		SetFontFile(font);
	}

	/// <summary>
	/// Takes the font from host.GetMetrics(). ResolveDescriptor returns null when neither the
	/// OpenType tables nor the host's own descriptor element supply every required part, and that
	/// null becomes an UnsupportedFontTypeException carrying the host's PostScript name.
	/// </summary>
	internal FontFile(DocumentContext context, IFontHost host)
		: base(PdfObjectFactory.CreateDictionaryWithSize(context, context.GetOwnerDocument().GetNextObjectNumber(), 0))
	{
		IDocumentElement descriptor = ResolveDescriptor(host);
		if (descriptor == null)
		{
			throw new DraneZo.UnsupportedFontTypeException(string.Format(StringDecoder2.GetString(1581146215), host.GetPostScriptName()));
		}
		InitializeFont(context, host.GetMetrics(), descriptor);
		SetFontFile(host.GetMetrics());
	}

	/// <summary>
	/// Same flow as the host-only constructor, but the explicitly passed font is used both for the
	/// descriptor and for SetFontFile. Its ResolveDescriptor overload does not require a head
	/// table.
	/// </summary>
	internal FontFile(DocumentContext context, IFontHost host, IDocumentNode3 font)
		: base(PdfObjectFactory.CreateDictionaryWithSize(context, context.GetOwnerDocument().GetNextObjectNumber(), 0))
	{
		IDocumentElement descriptor = ResolveDescriptor(host, font);
		if (descriptor == null)
		{
			throw new DraneZo.UnsupportedFontTypeException(string.Format(StringDecoder2.GetString(1581146215), host.GetPostScriptName()));
		}
		InitializeFont(context, font, descriptor);
		SetFontFile(font);
	}

	/// <summary>
	/// Replaces Value with a fresh stream dictionary and then fills it in a fixed order: the type
	/// name, the subtype-style name, the descriptor data, the descriptor root and the descriptor
	/// object. The descriptor is cached and both modes are switched off.
	/// </summary>
	private void InitializeFont(DocumentContext context, IDocumentNode3 font, IDocumentElement descriptor)
	{
		INamedValueMap dictionary = PdfObjectFactory.CreateStreamDictionary(context, null);
		Value = dictionary;
		GetResourceDict().SetChild(StringDecoder2.GetString(1580725613), PdfObjectFactory.CreateName(StringDecoder2.GetString(1580727635)));
		OpenTypeFont openTypeFont = font as OpenTypeFont;
		if (font is ScriptSession || (openTypeFont != null && openTypeFont.GetFallbackFont() != null))
		{
			GetResourceDict().SetChild(StringDecoder2.GetString(1580230355), PdfObjectFactory.CreateName(StringDecoder2.GetString(1581146151)));
		}
		else
		{
			GetResourceDict().SetChild(StringDecoder2.GetString(1580230355), PdfObjectFactory.CreateName(StringDecoder2.GetString(1580229009)));
		}
		// SetFontDescriptor both writes the entry and caches it, so FontDescriptor will not
		// re-read it from the dictionary.
		SetFontDescriptor(PdfObjectFactory.CreateFontDescriptor(this));
		GetResourceDict().SetChild(StringDecoder2.GetString(1580230312), descriptor.GetRoot());
		GetResourceDict().SetChild(StringDecoder2.GetString(1580228935), (IStreamObject)descriptor);
		CachedDescriptor = descriptor;
		SetSubsetMode(false);
		SetUsable(false);
		// The EncodingMap getter may first build a map from an existing entry. A default
		// GlyphMapping is created only when no entry exists and the container value is that same
		// 1580229009 name.
		if (EncodingMap == null && GetContainer().GetValue() == StringDecoder2.GetString(1580229009))
		{
			EncodingMap = new GlyphMapping(this);
		}
	}

	private IDocumentElement CreateDescriptor(IDocumentNode3 font)
	{
		IDocumentElement descriptor = null;
		if (font is OpenTypeFont)
		{
			descriptor = PdfObjectFactory.CreateFontGlyphs((OpenTypeFont)font, this);
		}
		else
		{
			throw new System.NotSupportedException(string.Format(StringDecoder2.GetString(1581146160), font.Author));
		}
		return descriptor;
	}

	/// <summary>
	/// Uses the glyph-based descriptor only when the font is an OpenTypeFont whose tables include
	/// cmap, hhea, horizontal metrics and head. The first missing piece sends it to
	/// BuildDescriptorFromHost, which may return null.
	/// </summary>
	private IDocumentElement ResolveDescriptor(IFontHost host)
	{
		OpenTypeFont openTypeFont = host.GetMetrics() as OpenTypeFont;
		if (openTypeFont == null)
		{
			return BuildDescriptorFromHost(host);
		}
		if (openTypeFont.GetTables() == null)
		{
			return BuildDescriptorFromHost(host);
		}
		if (openTypeFont.GetTables().GetCmapTable() == null)
		{
			return BuildDescriptorFromHost(host);
		}
		if (openTypeFont.GetTables().GetHheaTable() == null)
		{
			return BuildDescriptorFromHost(host);
		}
		if (openTypeFont.GetTables().GetHorizontalMetrics() == null)
		{
			return BuildDescriptorFromHost(host);
		}
		if (openTypeFont.GetTables().GetHeadTable() == null)
		{
			return BuildDescriptorFromHost(host);
		}
		return PdfObjectFactory.CreateFontGlyphs(openTypeFont, this);
	}

	/// <summary>
	/// Same checks as the host-only overload, applied to the explicit font, except that no head
	/// table is required.
	/// </summary>
	private IDocumentElement ResolveDescriptor(IFontHost host, IDocumentNode3 font)
	{
		OpenTypeFont openTypeFont = font as OpenTypeFont;
		if (openTypeFont == null)
		{
			return BuildDescriptorFromHost(host);
		}
		if (openTypeFont.GetTables() == null)
		{
			return BuildDescriptorFromHost(host);
		}
		if (openTypeFont.GetTables().GetCmapTable() == null)
		{
			return BuildDescriptorFromHost(host);
		}
		if (openTypeFont.GetTables().GetHheaTable() == null)
		{
			return BuildDescriptorFromHost(host);
		}
		if (openTypeFont.GetTables().GetHorizontalMetrics() == null)
		{
			return BuildDescriptorFromHost(host);
		}
		return PdfObjectFactory.CreateFontGlyphs(openTypeFont, this);
	}

	/// <summary>
	/// Rebuilds a descriptor from the host's existing AnnotationWrapper2. It returns null at the
	/// first missing part: a wrapper of a different type, no root, no flags entry, no attributes,
	/// no angle entry, or either margin absent.
	/// </summary>
	private IDocumentElement BuildDescriptorFromHost(IFontHost host)
	{
		AnnotationWrapper2 wrapper = host.GetDescriptorElement() as AnnotationWrapper2;
		if (wrapper == null)
		{
			return null;
		}
		INamedValue fontName = wrapper.GetRoot();
		if (fontName == null)
		{
			return null;
		}
		// The child is passed through NodeTraversal2.GetOwnerOrSelf before use; a null result ends
		// the method with null.
		IStreamObject flags = NodeTraversal2.GetOwnerOrSelf(wrapper.GetDictionary().GetChild(StringDecoder2.GetString(1580228871)));
		if (flags == null)
		{
			return null;
		}
		IAxisRange bounds = wrapper.GetAttributes();
		if (bounds == null)
		{
			return null;
		}
		IStreamObject italicAngle = NodeTraversal2.GetOwnerOrSelf(wrapper.GetDictionary().GetChild(StringDecoder2.GetString(1580572431)));
		if (italicAngle == null)
		{
			return null;
		}
		INumericValue marginTop = wrapper.GetMarginTop();
		if (marginTop == null)
		{
			return null;
		}
		INumericValue marginLeft = wrapper.GetMarginLeft();
		if (marginLeft == null)
		{
			return null;
		}
		// The flags value is read as an int and cast to FontFlags. The last two arguments are
		// always the fixed numbers 650 and 0, whatever the host held.
		return new AnnotationWrapper2(this, fontName, (FontFlags)flags.GetSm().IntValue, (IMutableNodeList)bounds, italicAngle.GetSm(), marginTop, marginLeft, PdfObjectFactory.CreateNumber(650), PdfObjectFactory.CreateNumber(0));
	}

	public INodeRange ParentFont
	{
		get
		{
			return parentFont;
		}
		set
		{
			parentFont = value;
		}
	}

	/// <summary>
	/// Builds the OverrideMap lazily. If ResolveGlyphAdvances finds nothing, an empty array is
	/// first stored through GetDictionary under the advances key, so GlyphAdvances is read again
	/// before the OverrideMap is created over it.
	/// </summary>
	public OverrideMap GlyphTable
	{
		get
		{
			if (glyphTable == null)
			{
				if (GlyphAdvances == null)
				{
					GetDictionary().SetChild(StringDecoder2.GetString(1580565906), PdfObjectFactory.CreateArray(this));
				}
				glyphTable = new OverrideMap(GlyphAdvances);
			}
			return glyphTable;
		}
	}

	/// <summary>
	/// Prefers the stored widths list when present and otherwise builds the CurveTrack from this
	/// font. The result is cached for later calls.
	/// </summary>
	public CurveTrack WidthTable()
	{
		if (widthTable == null)
		{
			if (StoredWidths != null)
			{
				widthTable = new CurveTrack(StoredWidths);
			}
			else
			{
				widthTable = new CurveTrack(this);
			}
		}
		return widthTable;
	}

	/// <summary>
	/// Read lazily from the entry decoded from 1580228679, which is the key SetFontDescriptor and
	/// CopyDescriptorFrom also write.
	/// </summary>
	public FontDescriptorData FontDescriptor
	{
		get
		{
			if (fontDescriptor == null)
			{
				IStreamObject descriptorObject = GetResourceDict().GetChild(StringDecoder2.GetString(1580228679));
				fontDescriptor = PdfObjectFactory.CreateFontDescriptor(this, descriptorObject);
			}
			return fontDescriptor;
		}
	}

	/// <summary>
	/// Rejects null, then writes the dictionary entry before updating the cache so the two stay in
	/// step.
	/// </summary>
	public void SetFontDescriptor(FontDescriptorData descriptor)
	{
		if (descriptor == null)
		{
			throw new System.ArgumentNullException();
		}
		GetResourceDict().SetChild(StringDecoder2.GetString(1580228679), descriptor);
		fontDescriptor = descriptor;
	}

	/// <summary>
	/// Reading has a side effect: when the entry is missing, 1000 is stored first. GetDefaultWidth
	/// returns this value, and the measurers receive it as their defaultWidth.
	/// </summary>
	public INumericValue FontSize
	{
		get
		{
			if (!GetResourceDict().ContainsKey(StringDecoder2.GetString(1580228684)))
			{
				GetResourceDict().SetChild(StringDecoder2.GetString(1580228684), PdfObjectFactory.CreateNumber(1000));
			}
			return GetResourceDict().GetChild(StringDecoder2.GetString(1580228684)).GetSm();
		}
	}

	/// <summary>
	/// Not a plain read. ResolveGlyphAdvances can rewrite the dictionary entry and allocate new
	/// object numbers.
	/// </summary>
	public IMutableNodeList GlyphAdvances
	{
		get
		{
			return ResolveGlyphAdvances();
		}
	}

	/// <summary>
	/// If the existing entry HasWav, the object returned by GetWav is released from the owner
	/// document and the list is added wrapped in a new dictionary object with the next object
	/// number. Otherwise the list is added as it is. In both cases glyphTable is rebuilt over the
	/// new list.
	/// </summary>
	internal void SetGlyphAdvances(IMutableNodeList advances)
	{
		if (GetResourceDict().GetChild(StringDecoder2.GetString(1580565906)).HasWav())
		{
			IChannelState reference = GetResourceDict().GetChild(StringDecoder2.GetString(1580565906)).GetWav();
			GetOwnerDocument().ReleaseObject(reference);
			GetResourceDict().AddChild(StringDecoder2.GetString(1580565906), PdfObjectFactory.CreateDictionaryWithParent(this, GetOwnerDocument().GetNextObjectNumber(), 0, advances));
		}
		else
		{
			GetResourceDict().AddChild(StringDecoder2.GetString(1580565906), advances);
		}
		glyphTable = new OverrideMap(advances);
	}

	/// <summary>
	/// Handles four cases. With both an entry and a cache, the cache's pairs replace the entry,
	/// releasing any GetWav object first. With an entry but no cache, the stored list is returned.
	/// With only a cache, a new wrapped object is created. With neither, it returns null. A call
	/// that rewrites a HasWav entry, or creates a new one, takes another object number.
	/// </summary>
	public IMutableNodeList ResolveGlyphAdvances()
	{
		if (GetResourceDict().ContainsKey(StringDecoder2.GetString(1580565906)))
		{
			if (glyphTable != null)
			{
				IMutableNodeList advances = glyphTable.ToPairs();
				if (GetResourceDict().GetChild(StringDecoder2.GetString(1580565906)).HasWav())
				{
					IChannelState reference = GetResourceDict().GetChild(StringDecoder2.GetString(1580565906)).GetWav();
					GetOwnerDocument().ReleaseObject(reference);
					GetResourceDict().AddChild(StringDecoder2.GetString(1580565906), PdfObjectFactory.CreateDictionaryWithParent(this, GetOwnerDocument().GetNextObjectNumber(), 0, advances));
				}
				else
				{
					GetResourceDict().AddChild(StringDecoder2.GetString(1580565906), advances);
				}
				return advances;
			}
			return GetResourceDict().GetChild(StringDecoder2.GetString(1580565906)).GetSdl();
		}
		if (glyphTable != null)
		{
			IMutableNodeList newAdvances = glyphTable.ToPairs();
			GetResourceDict().SetChild(StringDecoder2.GetString(1580565906), PdfObjectFactory.CreateDictionaryWithParent(this, GetOwnerDocument().GetNextObjectNumber(), 0, newAdvances));
			return newAdvances;
		}
		return null;
	}

	/// <summary>
	/// When the entry is missing, it stores the two-number array [880, -1000]. AccumulateFallback
	/// reads element 0 as the vertical offset and element 1 as the height; at fontSize 10 these
	/// give 8.8 and -10.
	/// </summary>
	public IMutableNodeList DefaultVerticalMetrics
	{
		get
		{
			if (!GetResourceDict().ContainsKey(StringDecoder2.GetString(1581146252)))
			{
				IMutableNodeList metrics = PdfObjectFactory.CreateArray(this);
				metrics.Add(PdfObjectFactory.CreateNumber(880));
				metrics.Add(PdfObjectFactory.CreateNumber(-1000));
				GetResourceDict().SetChild(StringDecoder2.GetString(1581146252), metrics);
			}
			return GetResourceDict().GetChild(StringDecoder2.GetString(1581146252)).GetSdl();
		}
	}

	/// <summary>
	/// Returns null when the entry is absent and never creates one.
	/// </summary>
	public IMutableNodeList StoredWidths
	{
		get
		{
			if (GetResourceDict().ContainsKey(StringDecoder2.GetString(1581146246)))
			{
				return GetResourceDict().GetChild(StringDecoder2.GetString(1581146246)).GetSdl();
			}
			return null;
		}
	}

	/// <summary>
	/// Built lazily from the entry only while the cache is null. An entry that HasWav is replaced
	/// by the Value of its referenced object. A stream result (HasAbma) feeds the stream
	/// constructor; otherwise GetYuv().GetValue() is read from the entry as stored.
	/// </summary>
	public GlyphMapping EncodingMap
	{
		get
		{
			if (encodingMap == null && GetResourceDict().ContainsKey(StringDecoder2.GetString(1580229026)))
			{
				IStreamObject encoding = GetResourceDict().GetChild(StringDecoder2.GetString(1580229026));
				if (GetResourceDict().GetChild(StringDecoder2.GetString(1580229026)).HasWav())
				{
					encoding = GetResourceDict().GetChild(StringDecoder2.GetString(1580229026)).GetWav().Value;
				}
				if (encoding.HasAbma())
				{
					PdfStream stream = encoding.GetAbma();
					encodingMap = new GlyphMapping(stream, this);
				}
				else
				{
					encodingMap = new GlyphMapping(GetResourceDict().GetChild(StringDecoder2.GetString(1580229026)).GetYuv().GetValue(), this);
				}
			}
			return encodingMap;
		}
		set
		{
			// When an entry exists and its GetAbma is not the current map's table, the object
			// returned by GetWav is released before the new map's table value is added under the
			// same key.
			if (GetResourceDict().ContainsKey(StringDecoder2.GetString(1580229026)) && (object)encodingMap.GetTable() != GetResourceDict().GetChild(StringDecoder2.GetString(1580229026)).GetAbma())
			{
				GetOwnerDocument().ReleaseObject(GetResourceDict().GetChild(StringDecoder2.GetString(1580229026)).GetWav());
			}
			encodingMap = value;
			GetResourceDict().AddChild(StringDecoder2.GetString(1580229026), encodingMap.GetTable().GetPdfValue());
		}
	}

	/// <summary>
	/// Returns the field without the lazy build, so it can be null even while the dictionary holds
	/// an entry.
	/// </summary>
	public GlyphMapping CurrentEncodingMap()
	{
		return encodingMap;
	}

	public override double MeasureText(string text, double fontSize)
	{
		CoordinatePair2[] positions;
		return MeasureText(text, fontSize, false, out positions);
	}

	public override double MeasureText(string text, double fontSize, out CoordinatePair2[] positions)
	{
		return MeasureText(text, fontSize, false, out positions);
	}

	/// <summary>
	/// int.MinValue and int.MaxValue are the sentinels MeasureSegment treats as "from the first
	/// code" and "to the last code".
	/// </summary>
	public override double MeasureText(ITextCursor text, double fontSize)
	{
		double width;
		double height;
		CoordinatePair2[] positions;
		bool horizontal;
		MeasureSegment(text, int.MinValue, int.MaxValue, fontSize, false, out width, out height, out positions, out horizontal, false);
		return width;
	}

	public override double MeasureText(ITextCursor text, double fontSize, out CoordinatePair2[] positions)
	{
		double width;
		double height;
		bool horizontal;
		MeasureSegment(text, int.MinValue, int.MaxValue, fontSize, true, out width, out height, out positions, out horizontal, false);
		return width;
	}

	public override void MeasureLayout(ITextCursor text, double fontSize, out double width, out double height, out CoordinatePair2[] positions, out bool horizontal, bool ignoreOutlines)
	{
		MeasureSegment(text, int.MinValue, int.MaxValue, fontSize, true, out width, out height, out positions, out horizontal, ignoreOutlines);
	}

	public override double MeasureRange(ITextCursor text, int start, int end, double fontSize)
	{
		double width;
		double height;
		CoordinatePair2[] positions;
		bool horizontal;
		MeasureSegment(text, start, end, fontSize, false, out width, out height, out positions, out horizontal, false);
		return width;
	}

	public override double MeasureRange(ITextCursor text, int start, int end, double fontSize, out CoordinatePair2[] positions)
	{
		double width;
		double height;
		bool horizontal;
		MeasureSegment(text, start, end, fontSize, true, out width, out height, out positions, out horizontal, false);
		return width;
	}

	/// <summary>
	/// Returns the height produced by MeasureCodes running with trackHeight set, which lets an
	/// outline measurement replace TotalHeight. It returns 0.0 when TryGetSpan yields no cursor.
	/// </summary>
	public override double MeasureChar(char character, double fontSize)
	{
		double height = 0.0;
		CoordinatePair2[] positions = null;
		ITextCursor cursor;
		if (TryGetSpan(new NamedBuffer(character.ToString()), out cursor, null))
		{
			double width;
			bool horizontal;
			MeasureCodes(cursor, 0, cursor.GetPosition() - 1, fontSize, out width, out height, positions, out horizontal, false, true);
		}
		return height;
	}

	/// <summary>
	/// Reading FontSize can store 1000 in the dictionary the first time.
	/// </summary>
	public override double GetDefaultWidth()
	{
		return FontSize.DoubleValue;
	}

	/// <summary>
	/// The cursor comes from ParentFont's TryGetSpan. Positions, when collected, get one slot per
	/// cursor position, and codes 0 through GetPosition() - 1 are measured.
	/// </summary>
	private double MeasureText(string text, double fontSize, bool collectPositions, out CoordinatePair2[] positions)
	{
		positions = null;
		double width = 0.0;
		ITextCursor cursor;
		if (TryGetSpan(new NamedBuffer(text), out cursor, null))
		{
			if (collectPositions)
			{
				positions = new CoordinatePair2[cursor.GetPosition()];
			}
			double height;
			bool horizontal;
			MeasureCodes(cursor, 0, cursor.GetPosition() - 1, fontSize, out width, out height, positions, out horizontal, false, false);
		}
		return width;
	}

	/// <summary>
	/// A cursor whose state is not a TextFontHandler receives ParentFont's layout first; otherwise
	/// MeasureCodes would see no handler and measure nothing. With both sentinels and GetPosition()
	/// 4, the range becomes 0..3 with 4 slots. With start 2 and end 5, there are 4 slots and code 2
	/// fills slot 0.
	/// </summary>
	public void MeasureSegment(ITextCursor text, int start, int end, double fontSize, bool collectPositions, out double width, out double height, out CoordinatePair2[] positions, out bool horizontal, bool ignoreOutlines)
	{
		positions = null;
		ITextCursor cursor = text;
		if (cursor.GetState() == null || !(cursor.GetState() is TextFontHandler))
		{
			cursor.SetState(ParentFont.GetTextLayout());
		}
		if (collectPositions)
		{
			if (start != int.MinValue || end != int.MaxValue)
			{
				positions = new CoordinatePair2[end - start + 1];
			}
			else
			{
				positions = new CoordinatePair2[cursor.GetPosition()];
			}
		}
		int first = (start != int.MinValue) ? start : 0;
		int last = (end != int.MaxValue) ? end : (cursor.GetPosition() - 1);
		MeasureCodes(cursor, first, last, fontSize, out width, out height, positions, out horizontal, ignoreOutlines, false);
	}

	public override double MeasureRange(ITextCursor text, int start, int end, double fontSize, out CoordinatePair2[] positions, bool ignoreOutlines)
	{
		double width;
		double height;
		bool horizontal;
		MeasureSegment(text, start, end, fontSize, true, out width, out height, out positions, out horizontal, ignoreOutlines);
		return width;
	}

	/// <summary>
	/// When the cursor state is not a TextFontHandler, the outputs stay at width 0, height fontSize
	/// and horizontal true. The measurer receives glyphTable itself, so widths it learns go
	/// straight into this font's cache.
	/// </summary>
	private void MeasureCodes(ITextCursor text, int start, int end, double fontSize, out double width, out double height, CoordinatePair2[] positions, out bool horizontal, bool ignoreOutlines, bool trackHeight)
	{
		width = 0.0;
		height = fontSize;
		horizontal = true;
		IDocumentNode3 metrics = GetMetrics();
		double totalWidth = 0.0;
		double totalHeight = 0.0;
		bool widthsChanged = false;
		TextFontHandler handler = text.GetState() as TextFontHandler;
		if (handler != null)
		{
			horizontal = handler.GetEncoding().GetWritingMode().IsHorizontal();
			FontFile.GlyphMeasurer measurer = new FontFile.GlyphMeasurer(text, start, handler, fontSize, GlyphTable, WidthTable(), positions, FontSize, DefaultVerticalMetrics, metrics, horizontal, ignoreOutlines, widthsChanged, totalWidth, totalHeight, trackHeight);
			EncodedText2 encodedText = text as EncodedText2;
			// The cursor is cast to EncodedText2. At its end the raw text is used; otherwise a
			// line is read.
			string codes = text.IsAtEnd() ? encodedText.GetRawText() : encodedText.ReadLine();
			if (encodedText.IsAtEnd())
			{
				// Surrounding angle brackets are trimmed so that only the code digits reach
				// EnumerateCodeUnits.
				codes = codes.TrimStart(new char[] { '<' });
				codes = codes.TrimEnd(new char[] { '>' });
				handler.GetEncoding().EnumerateCodeUnits(codes, start, end, new TextEncoding.CodeUnitHandler(measurer.Accumulate));
			}
			else
			{
				handler.GetEncoding().EnumerateCodes(text.ReadLine(), start, end, new TextEncoding.CodeUnitHandler(measurer.Accumulate));
			}
			// Learned widths are written back to the dictionary only when height is not being
			// tracked.
			if (!trackHeight && measurer.WidthsChanged)
			{
				ResolveGlyphAdvances();
			}
			width = measurer.TotalWidth;
			height = measurer.TotalHeight;
		}
	}

	/// <summary>
	/// Measures every binder element in order, using its list position as the index, so positions
	/// has one slot per element. The layout comes from GetTextLayout, which requires ParentFont.
	/// </summary>
	public void MeasureCharacters(IDocumentNode3 font, ElementBinder binder, double fontSize, out double width, out double height, out CoordinatePair2[] positions, out bool horizontal)
	{
		width = 0.0;
		height = fontSize;
		horizontal = true;
		positions = new CoordinatePair2[binder.GetElements().Count];
		double totalWidth = 0.0;
		double totalHeight = 0.0;
		bool widthsChanged = false;
		TextFontHandler handler = GetTextLayout() as TextFontHandler;
		if (handler != null)
		{
			horizontal = handler.GetEncoding().GetWritingMode().IsHorizontal();
			FontFile.IndexedGlyphMeasurer measurer = new FontFile.IndexedGlyphMeasurer(binder, handler, fontSize, GlyphTable, WidthTable(), positions, FontSize, DefaultVerticalMetrics, font, horizontal, widthsChanged, totalWidth, totalHeight);
			int count = binder.GetElements().Count;
			for (int i = 0; i < count; i++)
			{
				measurer.Accumulate((uint)binder.GetElements()[i].GetCode(), (uint)i);
			}
			if (measurer.WidthsChanged)
			{
				ResolveGlyphAdvances();
			}
			width = measurer.TotalWidth;
			height = measurer.TotalHeight;
		}
	}

	/// <summary>
	/// Unlike MeasureCharacters, it first creates a PdfFontWrapper as ParentFont when none exists,
	/// and it measures through ListGlyphMeasurer, which reads glyphs from the binder. If no
	/// TextFontHandler is found, horizontal is true and width stays 0.
	/// </summary>
	public void IntegrateBands(IDocumentNode3 font, ElementBinder binder, double fontSize, out double width, out double height, out CoordinatePair2[] positions, out bool horizontal, bool ignoreOutlines)
	{
		width = 0.0;
		height = fontSize;
		positions = new CoordinatePair2[binder.GetElements().Count];
		double totalWidth = 0.0;
		double totalHeight = 0.0;
		bool widthsChanged = false;
		if (ParentFont == null)
		{
			ParentFont = new PdfFontWrapper(this);
		}
		TextFontHandler handler = GetTextLayout() as TextFontHandler;
		if (handler != null)
		{
			horizontal = handler.GetEncoding().GetWritingMode().IsHorizontal();
			FontFile.ListGlyphMeasurer measurer = new FontFile.ListGlyphMeasurer(binder, handler, fontSize, GlyphTable, WidthTable(), positions, FontSize, DefaultVerticalMetrics, font, horizontal, ignoreOutlines, widthsChanged, totalWidth, totalHeight);
			int count = binder.GetElements().Count;
			for (int i = 0; i < count; i++)
			{
				measurer.Accumulate((uint)binder.GetElements()[i].GetCode(), (uint)i);
			}
			if (measurer.WidthsChanged)
			{
				ResolveGlyphAdvances();
			}
			width = measurer.TotalWidth;
			height = measurer.TotalHeight;
			return;
		}
		horizontal = true;
	}

	public override ITextLayout GetTextLayout()
	{
		return ParentFont.GetTextLayout();
	}

	/// <summary>
	/// The base result is replaced only when CommonHelpers.IsWithinTolerance finds it close to 0.0
	/// with argument 0.1. For an OpenTypeFont with ascender 1800, units per em 2048 and value 12,
	/// the result becomes 1800 / 2048 * 12 = 10.546875.
	/// </summary>
	public override double ToEms(double value)
	{
		double result = base.ToEms(value);
		if (CommonHelpers.IsWithinTolerance(result, 0.0, 0.1))
		{
			if (GetMetrics() is TextMeasurer7)
			{
				TextMeasurer7 measurer = (TextMeasurer7)GetMetrics();
				if (measurer.Metrics() != null)
				{
					result = measurer.Metrics().GetAscent() / 1000.0 * value;
				}
			}
			else if (GetMetrics() is OpenTypeFont)
			{
				OpenTypeFont openTypeFont = (OpenTypeFont)GetMetrics();
				result = (double)openTypeFont.GetTables().GetHheaTable().GetAscender() / (double)openTypeFont.GetTables().GetHeadTable().GetUnitsPerEm() * value;
			}
		}
		return result;
	}

	/// <summary>
	/// Follows the same fallback rule as ToEms, but reads the descent instead. With descender -434,
	/// units per em 2048 and value 12, the result is -2.54296875.
	/// </summary>
	public override double ToUnits(double value)
	{
		double result = base.ToUnits(value);
		if (CommonHelpers.IsWithinTolerance(result, 0.0, 0.1))
		{
			if (GetMetrics() is MetadataProvider3)
			{
				MetadataProvider3 provider = (MetadataProvider3)GetMetrics();
				if (provider.FontSet != null)
				{
					result = (double)provider.FontSet.GetDescent() / 1000.0 * value;
				}
			}
			else if (GetMetrics() is OpenTypeFont)
			{
				OpenTypeFont openTypeFont = (OpenTypeFont)GetMetrics();
				result = (double)openTypeFont.GetTables().GetHheaTable().GetDescender() / (double)openTypeFont.GetTables().GetHeadTable().GetUnitsPerEm() * value;
			}
		}
		return result;
	}

	/// <summary>
	/// ParentFont must be a PdfFontWrapper or the cast throws. The reader argument is not
	/// forwarded; null is passed instead.
	/// </summary>
	public override bool TryGetSpan(NamedBuffer buffer, out ITextCursor cursor, IReadable reader = null)
	{
		PdfFontWrapper wrapper = (PdfFontWrapper)ParentFont;
		return wrapper.TryGetSpan(buffer, out cursor, null);
	}

	public override string GetSubstring(ITextCursor text, bool raw)
	{
		INodeRange font = ParentFont;
		return ((IFontHost)font).GetSubstring(text, raw);
	}

	/// <summary>
	/// Copies only the source's font name, family and flags into a new descriptor. The old entry is
	/// removed from Resolve().GetDictionary() before SetFontDescriptor stores the replacement.
	/// </summary>
	public void CopyDescriptorFrom(FontFile source)
	{
		FontDescriptorData descriptor = PdfObjectFactory.CreateFontDescriptor(this, source.FontDescriptor.GetFontName().ReadLine(), source.FontDescriptor.GetFontFamily().ReadLine(), source.FontDescriptor.GetFlags().IntValue);
		INamedValueMap dictionary = Resolve().GetDictionary();
		if (dictionary.ContainsKey(StringDecoder2.GetString(1580228679)))
		{
			dictionary.RemoveChild(StringDecoder2.GetString(1580228679));
		}
		SetFontDescriptor(descriptor);
	}

	/// <summary>
	/// Picks the descriptor key and, for two cases, stamps a name on the stream. Compact Font
	/// Format metrics get key 1581146265 with name 1581146281. An OpenType font with a fallback
	/// font and no isIdentity gets the same key with name 1581146293. Everything else uses key
	/// 1580228911.
	/// </summary>
	internal override void WriteStream(IChannelState state)
	{
		PdfStream stream = state.Value.GetAbma();
		string key;
		INamedValueMap descriptorDictionary;
		INamedValue container = GetContainer();
		bool isIdentity = container != null && container.GetValue().Equals(StringDecoder2.GetString(1580229009));
		if (GetMetrics().Id == FontFormat.CompactFontFormat)
		{
			key = StringDecoder2.GetString(1581146265);
			if (((INamedValueMap)stream).ContainsKey(StringDecoder2.GetString(1580230355)))
			{
				((INamedValueMap)stream).AddChild(StringDecoder2.GetString(1580230355), PdfObjectFactory.CreateName(StringDecoder2.GetString(1581146281)));
			}
			else
			{
				((INamedValueMap)stream).SetChild(StringDecoder2.GetString(1580230355), PdfObjectFactory.CreateName(StringDecoder2.GetString(1581146281)));
			}
		}
		else if (GetMetrics() is OpenTypeFont && ((OpenTypeFont)GetMetrics()).GetFallbackFont() != null && !isIdentity)
		{
			key = StringDecoder2.GetString(1581146265);
			if (((INamedValueMap)stream).ContainsKey(StringDecoder2.GetString(1580230355)))
			{
				((INamedValueMap)stream).AddChild(StringDecoder2.GetString(1580230355), PdfObjectFactory.CreateName(StringDecoder2.GetString(1581146293)));
			}
			else
			{
				((INamedValueMap)stream).SetChild(StringDecoder2.GetString(1580230355), PdfObjectFactory.CreateName(StringDecoder2.GetString(1581146293)));
			}
		}
		else
		{
			key = StringDecoder2.GetString(1580228911);
		}
		// Without a descriptor element nothing is attached and nothing is registered. With one,
		// the stream state is stored under the chosen key.
		if (GetDescriptorElement() != null)
		{
			descriptorDictionary = GetDescriptorElement().GetDictionary();
			if (descriptorDictionary.ContainsKey(key))
			{
				descriptorDictionary.AddChild(key, (IStreamObject)state);
			}
			else
			{
				descriptorDictionary.SetChild(key, (IStreamObject)state);
			}
			// Registers ParentFont with the document's subsetter, passing false.
			// PrepareForEmbedding registers with true under the same isIdentity condition.
			if (isIdentity && GetOwnerDocument().GetFontSubsetter() != null)
			{
				GetOwnerDocument().GetFontSubsetter().Fonts.Register(ParentFont, false);
			}
		}
	}

	/// <summary>
	/// Acts only when a container exists, its value matches the 1580229009 name and the document
	/// has a font subsetter.
	/// </summary>
	internal override void PrepareForEmbedding()
	{
		INamedValue container = GetContainer();
		if (container != null)
		{
			if (container.GetValue().Equals(StringDecoder2.GetString(1580229009)) && GetOwnerDocument().GetFontSubsetter() != null)
			{
				GetOwnerDocument().GetFontSubsetter().Fonts.Register(ParentFont, true);
			}
		}
	}

	/// <summary>
	/// Requires ParentFont to be a PdfFontWrapper.
	/// </summary>
	internal override void OnAfterEmbed()
	{
		((PdfFontWrapper)ParentFont).OnAfterEmbed();
	}

	public override bool HasKerning
	{
		get
		{
			return true;
		}
	}

	/// <summary>
	/// Releases the object returned by GetWav and removes the entry before clearing the cache, so
	/// the getter stays null until a new entry is added.
	/// </summary>
	internal void ClearEncodingMap()
	{
		if (GetResourceDict().ContainsKey(StringDecoder2.GetString(1580229026)))
		{
			GetOwnerDocument().ReleaseObject(GetResourceDict().GetChild(StringDecoder2.GetString(1580229026)).GetWav());
			GetResourceDict().RemoveChild(StringDecoder2.GetString(1580229026));
		}
		encodingMap = null;
	}

	/// <summary>
	/// Passes a null cursor and start index 0, so fromStart is false and slot index - 0 equals the
	/// element index. Only GetGlyph is overridden, taking the glyph from the binder so
	/// MeasureOutline works without a cursor.
	/// </summary>
	private sealed class ListGlyphMeasurer : FontFile.GlyphMeasurer
	{
		protected ElementBinder binder;

		public ListGlyphMeasurer(ElementBinder binder, TextFontHandler handler, double fontSize, OverrideMap widths, CurveTrack verticalMetrics, CoordinatePair2[] positions, INumericValue defaultWidth, IMutableNodeList defaultVerticalMetrics, IDocumentNode3 fontData, bool horizontal, bool ignoreOutlines, bool widthsChanged, double totalWidth, double totalHeight)
			: base(null, 0, handler, fontSize, widths, verticalMetrics, positions, defaultWidth, defaultVerticalMetrics, fontData, horizontal, ignoreOutlines, widthsChanged, totalWidth, totalHeight, false)
		{
			this.binder = binder;
		}

		protected override GlyphInfo GetGlyph(uint index)
		{
			return binder.GetElements()[(int)index].GetGlyph();
		}
	}

	/// <summary>
	/// Applies only to horizontal text, because vertical codes still go through the inherited
	/// AccumulateFallback. Positions are written at the element index directly.
	/// </summary>
	private sealed class IndexedGlyphMeasurer : FontFile.GlyphMeasurer
	{
		protected ElementBinder binder;

		public IndexedGlyphMeasurer(ElementBinder binder, TextFontHandler handler, double fontSize, OverrideMap widths, CurveTrack verticalMetrics, CoordinatePair2[] positions, INumericValue defaultWidth, IMutableNodeList defaultVerticalMetrics, IDocumentNode3 fontData, bool horizontal, bool widthsChanged, double totalWidth, double totalHeight)
			: base(null, 0, handler, fontSize, widths, verticalMetrics, positions, defaultWidth, defaultVerticalMetrics, fontData, horizontal, false, widthsChanged, totalWidth, totalHeight, false)
		{
			this.binder = binder;
		}

		public override void AccumulateWidth(int glyphId, double width, double height, uint index)
		{
			GlyphInfo glyph = binder.GetElements()[(int)index].GetGlyph();
			try
			{
				// Every successful lookup stores its width in the shared table and marks
				// WidthsChanged. For a glyph width of 2048 at 2048 units per em the stored width
				// is 1000, which at fontSize 12 adds 12.
				double glyphWidth = fontData.FontSet.GetGlyphWidth(glyph) / fontData.FontSet.GetUnitsPerEm() * 1000.0;
				width = glyphWidth;
				widths.SetValue(glyphId, width);
				WidthsChanged = true;
			}
			catch
			{
				if (defaultWidth != null && !defaultWidth.HasFme())
				{
					width = defaultWidth.DoubleValue;
				}
			}
			width = width * fontSize / 1000.0;
			TotalWidth += width;
			if (positions != null)
			{
				positions[(int)index] = new CoordinatePair2(width, height);
			}
		}
	}

	/// <summary>
	/// The accumulator whose Accumulate is handed to the encoding as a callback. It keeps running
	/// totals and writes one position per code into the caller's array.
	/// </summary>
	private class GlyphMeasurer
	{
		public GlyphMeasurer(ITextCursor text, int startIndex, TextFontHandler handler, double fontSize, OverrideMap widths, CurveTrack verticalMetrics, CoordinatePair2[] positions, INumericValue defaultWidth, IMutableNodeList defaultVerticalMetrics, IDocumentNode3 fontData, bool horizontal, bool ignoreOutlines, bool widthsChanged, double totalWidth, double totalHeight, bool trackHeight)
		{
			this.text = text;
			this.startIndex = startIndex;
			this.handler = handler;
			this.fontSize = fontSize;
			this.widths = widths;
			this.verticalMetrics = verticalMetrics;
			this.positions = positions;
			this.defaultWidth = defaultWidth;
			this.defaultVerticalMetrics = defaultVerticalMetrics;
			this.fontData = fontData;
			this.horizontal = horizontal;
			this.ignoreOutlines = ignoreOutlines;
			WidthsChanged = widthsChanged;
			TotalWidth = totalWidth;
			TotalHeight = totalHeight;
			// int.MinValue marks a whole-text run, where the code index is used as the slot
			// directly instead of being shifted by startIndex.
			fromStart = startIndex == int.MinValue;
			this.trackHeight = trackHeight;
		}

		public void Accumulate(uint code, uint index)
		{
			// The CID mapping turns the code into a glyph id. A result of 0 falls back to the code
			// itself, so code 65 without a mapping is measured as glyph 65.
			int glyphId = handler.GetEncoding().GetCidMapping().GetCharacter(code);
			if (glyphId == 0)
			{
				glyphId = (int)code;
			}
			double width = 0.0;
			double height = fontSize;
			if (horizontal)
			{
				AccumulateWidth(glyphId, width, height, index);
				return;
			}
			AccumulateFallback(glyphId, width, height, index);
		}

		/// <summary>
		/// Width comes from the first source that applies: a cached width, then an outline
		/// measurement (allowed when outlines are not ignored and a glyf table exists), then
		/// defaultWidth. If none applies, it stays 0.
		/// </summary>
		public virtual void AccumulateWidth(int glyphId, double width, double height, uint index)
		{
			bool useOutline = !ignoreOutlines && fontData is OpenTypeFont && ((OpenTypeFont)fontData).GetTables().GetGlyfTable() != null;
			if (widths.HasValue(glyphId))
			{
				width = widths.GetValue(glyphId);
			}
			else if (useOutline)
			{
				MeasureOutline(glyphId, out width, out height, index);
			}
			else if (defaultWidth != null && !defaultWidth.HasFme())
			{
				width = defaultWidth.DoubleValue;
			}
			// When height is tracked, the outline is measured even if a cached width exists. Its
			// width replaces the cached one, and TotalHeight is assigned rather than summed.
			if (trackHeight & useOutline)
			{
				MeasureOutline(glyphId, out width, out height, index);
				TotalHeight = height;
			}
			// Widths are in thousandths of fontSize: 500 at fontSize 12 adds 6.0.
			width = width * fontSize / 1000.0;
			TotalWidth += width;
			if (positions != null)
			{
				if (fromStart)
				{
					positions[(int)index] = new CoordinatePair2(width, height);
					return;
				}
				// A ranged run shifts the slot by the start, so index 5 with startIndex 2 lands in
				// slot 3.
				positions[(long)index - startIndex] = new CoordinatePair2(width, height);
			}
		}

		/// <summary>
		/// Used for vertical text. A CurveTrack entry gives height, horizontal offset and vertical
		/// offset from X, Y and Z. Without one, offsetX is half the width and
		/// DefaultVerticalMetrics supplies offsetY and height. Only TotalHeight is summed here;
		/// TotalWidth is left unchanged.
		/// </summary>
		public void AccumulateFallback(int glyphId, double width, double height, uint index)
		{
			double offsetX = 0.0;
			double offsetY = 0.0;
			if (verticalMetrics.HasEntryAt(glyphId))
			{
				Vector3D metrics = verticalMetrics.Evaluate(glyphId);
				if (widths.HasValue(glyphId))
				{
					width = widths.GetValue(glyphId) * fontSize / 1000.0;
				}
				else if (defaultWidth != null && !defaultWidth.HasFme())
				{
					width = defaultWidth.DoubleValue * fontSize / 1000.0;
				}
				height = metrics.X * fontSize / 1000.0;
				offsetX = metrics.Y * fontSize / 1000.0;
				offsetY = metrics.Z * fontSize / 1000.0;
			}
			else
			{
				if (widths.HasValue(glyphId))
				{
					width = widths.GetValue(glyphId) * fontSize / 1000.0;
				}
				else if (defaultWidth != null && !defaultWidth.HasFme())
				{
					width = defaultWidth.DoubleValue * fontSize / 1000.0;
				}
				// For example, a width of 1000 at fontSize 10 scales to 10, giving offsetX 5; the
				// default metrics then give offsetY 8.8 and height -10.
				offsetX = width / 2.0;
				if (defaultVerticalMetrics != null && !defaultVerticalMetrics.HasFme())
				{
					offsetY = defaultVerticalMetrics.GetSdl()[0].GetSm().DoubleValue * fontSize / 1000.0;
					height = defaultVerticalMetrics.GetSdl()[1].GetSm().DoubleValue * fontSize / 1000.0;
				}
			}
			if (positions != null)
			{
				positions[fromStart ? (long)index : (long)index - startIndex] = new CoordinatePair2(width, height, offsetX, offsetY);
			}
			TotalHeight += height;
		}

		/// <summary>
		/// Maps the index to a character of the cursor's token. Past the token's end, the first
		/// character is used only when the token is all spaces; otherwise it returns null.
		/// </summary>
		protected virtual GlyphInfo GetGlyph(uint index)
		{
			int position = (int)index;
			if (position > text.ReadToken().Length - 1)
			{
				bool allSpaces = true;
				string token = text.ReadToken();
				for (int i = 0; i < token.Length; i++)
				{
					if (token[i] != ' ')
					{
						allSpaces = false;
						break;
					}
				}
				if (!allSpaces)
				{
					return null;
				}
				return fontData.Encoding.GetGlyph(text.ReadToken()[0]);
			}
			return fontData.Encoding.GetGlyph(text.ReadToken()[position]);
		}

		/// <summary>
		/// Only SymbolKey glyphs are measured; any other glyph leaves width and height at 0. A
		/// non-zero advance is converted to thousandths of an em and cached, while a near-zero one
		/// yields defaultWidth. Height is the bounds' top minus bottom, scaled by fontSize / 1000.
		/// An exception falls back to defaultWidth.
		/// </summary>
		private void MeasureOutline(int glyphId, out double width, out double height, uint index)
		{
			width = 0.0;
			height = 0.0;
			SymbolKey symbol = GetGlyph(index) as SymbolKey;
			try
			{
				if (symbol != null)
				{
					ShapeContainer shape = fontData.GetGlyphOutlines().GetShape(symbol);
					width = shape.GetOffsetX() / fontData.FontSet.GetUnitsPerEm() * 1000.0;
					if (!CommonHelpers.IsWithinTolerance(shape.GetOffsetX(), 0.0, 0.1))
					{
						widths.SetValue(glyphId, width);
						WidthsChanged = true;
					}
					else if (defaultWidth != null)
					{
						width = defaultWidth.DoubleValue;
					}
					height = (shape.GetBounds().GetTop() - shape.GetBounds().GetBottom()) * fontSize / 1000.0;
				}
			}
			catch
			{
				if (defaultWidth != null && !defaultWidth.HasFme())
				{
					width = defaultWidth.DoubleValue;
				}
			}
		}

		protected ITextCursor text;

		protected int startIndex;

		protected bool fromStart;

		protected bool trackHeight;

		/// <summary>
		/// Callers check this after measuring to decide whether ResolveGlyphAdvances must write the
		/// learned widths back.
		/// </summary>
		public bool WidthsChanged;

		/// <summary>
		/// Summed in vertical mode, but assigned from the last outline when height is tracked.
		/// </summary>
		public double TotalHeight;

		public double TotalWidth;

		protected TextFontHandler handler;

		protected double fontSize;

		/// <summary>
		/// The same OverrideMap instance as the owning font's glyphTable, so SetValue here changes
		/// that font's cache directly.
		/// </summary>
		protected OverrideMap widths;

		protected CurveTrack verticalMetrics;

		protected CoordinatePair2[] positions;

		protected INumericValue defaultWidth;

		protected IMutableNodeList defaultVerticalMetrics;

		protected IDocumentNode3 fontData;

		protected bool horizontal;

		protected bool ignoreOutlines;
	}
}
