/*
 * Wraps a descendant font node as a composite parent font and forwards most font work (error
 * state, embedding, metrics, measuring, unit conversion) to that wrapped target, which is resolved
 * lazily from an array stored in the resource dictionary. Its own main job is turning a text
 * buffer into a string of two-character codes in TryGetSpan and TryEncodeGlyphs. Both create a
 * CMap owner on first use, map each character or glyph to a code, add widths for new codes to the
 * target's glyph table, and cache each code's text in encodedCodes so later uses reuse it.
 * TryGetSpan also remembers its last key, result and completeness flag. GetFontObject lazily
 * builds a font program from the parent, OnAfterEmbed stores it as a compressed stream, and
 * CopyStateFrom copies descriptor, parent entry and code mappings from another wrapper.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Text;

internal sealed class PdfFontWrapper : BoundElement, IGlyphLayout
{
	#region Private Fields

	/// <summary>
	/// Wrapped descendant font. It is set by the second constructor or SetWrappedTarget; otherwise
	/// GetWrappedTarget fills it on first use.
	/// </summary>
	private IContentNode descendantFont;

	/// <summary>
	/// Font program built once by GetFontObject. It stays null when the parent has neither a stream
	/// nor a name entry.
	/// </summary>
	private FontBase fontProgram;

	/// <summary>
	/// Shared result for an empty key, created on the first such call and returned for every later
	/// one.
	/// </summary>
	private ITextCursor emptyText;

	private bool usesEmbeddedFont;

	/// <summary>
	/// Separates a cached false in usesEmbeddedFont from a value that has not been computed yet.
	/// </summary>
	private bool usesEmbeddedFontResolved;

	/// <summary>
	/// Last key seen by TryGetSpan. Together with lastResult and lastResultComplete, it lets a
	/// repeated key return without re-encoding.
	/// </summary>
	private string lastKey;

	private ITextCursor lastResult;

	private bool lastResultComplete;

	/// <summary>
	/// Maps each code to its two-character text. Entries are added here and never removed, so a
	/// code keeps its text across all later TryGetSpan and TryEncodeGlyphs calls.
	/// </summary>
	private Dictionary<uint, string> encodedCodes = new Dictionary<uint, string>();

	#endregion
	#region Constructors

	/// <summary>
	/// Initializes a new instance of the <see cref="PdfFontWrapper"/> class.
	/// </summary>
	public PdfFontWrapper(IChannelState state)
		: base(state)
	{
		// descendantFont is still null here, so GetWrappedTarget resolves the target from the
		// loaded dictionary before this wrapper registers itself as its parent.
		Initialize();
		this.GetWrappedTarget().ParentFont(this);
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="PdfFontWrapper"/> class.
	/// </summary>
	public PdfFontWrapper(IContentNode font)
		: base(PdfObjectFactory.CreateDictionaryWithSize((DocumentContext)font, font.GetObjectPool().NextObjectNumber(), 0))
	{
		// The new dictionary takes the next object number from the font's pool, then gets a stream
		// dictionary value before the entries below are set.
		this.Value(PdfObjectFactory.CreateStreamDictionary((DocumentContext)font, default(bool?)));

		this.GetResourceDict().SetChild(StringDecoder2.GetString(1580725613), (IStreamObject)PdfObjectFactory.CreateName(StringDecoder2.GetString(1580727635)));
		this.GetResourceDict().SetChild(StringDecoder2.GetString(1580230355), (IStreamObject)PdfObjectFactory.CreateName(StringDecoder2.GetString(1580228608)));
		this.GetResourceDict().SetChild(StringDecoder2.GetString(1580230312), (IStreamObject)PdfObjectFactory.CreateName(font.GetLayer().GetValue()));

		this.GetResourceDict().SetChild(StringDecoder2.GetString(1580571784), (IStreamObject)PdfObjectFactory.CreateName(StringDecoder2.GetString(1580229075)));
		// This must be assigned before the next line calls GetWrappedTarget; the dictionary has no
		// array entry yet, so lazy resolution would index a missing child.
		this.descendantFont = font;
		this.GetResourceDict().SetChild(StringDecoder2.GetString(1580229090), (IStreamObject)PdfObjectFactory.CreateArrayFromEnumerable((DocumentContext)font, new IStreamObject[] { this.GetWrappedTarget() }));
		font.ParentFont(this);
		// The license check runs only after the dictionary and the parent link are complete.
		this.CheckLicense();
	}

	#endregion
	#region Public Methods

	public bool ShouldUseFallback()
	{
		// The key is built from the target descriptor's registry and ordering, and then a fixed
		// substring is stripped from it.
		string fontKey = string.Format(StringDecoder2.GetString(1580466637), this.GetWrappedTarget().FontDescriptor().GetRegistry(), this.GetWrappedTarget().FontDescriptor().GetOrdering());
		fontKey = fontKey.Replace(StringDecoder2.GetString(1580726296), string.Empty);
		fontKey = fontKey.Replace(StringDecoder2.GetString(1580726296), string.Empty);

		// With a parent name entry, a primary-key match on that name also selects fallback.
		// Without one, only the secondary-key match on the built key counts.
		if (this.GetParent().HasYuv())
		{
			string baseFontName = this.GetParent().GetYuv().GetValue();
			if (ResourceKeyRegistry.GetInstance().ContainsPrimaryKey(baseFontName) || ResourceKeyRegistry.GetInstance().ContainsSecondaryKey(fontKey))
			{
				return true;
			}
		}

		return ResourceKeyRegistry.GetInstance().ContainsSecondaryKey(fontKey);
	}

	public override IDocumentElement GetElement()
	{
		// Returns null when no wrapped target can be resolved.
		if (this.GetWrappedTarget() != null)
		{
			return this.GetWrappedTarget().GetElement();
		}

		return null;
	}

	public IContentNode GetWrappedTarget()
	{
		if (this.descendantFont == null && this.GetResourceDict() != null)
		{
			// Assumes the array child exists and has at least one element; only the first element
			// is used.
			IMutableNodeList descendants = this.GetResourceDict().GetChild(StringDecoder2.GetString(1580229090)).GetSdl();
			// If the first element lacks a Wav entry, a new dictionary state with the next object
			// number is built around the element. Otherwise the node is built from that Wav value.
			if (!descendants[0].HasWav())
			{
				IChannelState state = PdfObjectFactory.CreateDictionaryWithParent(this, this.GetObjectPool().NextObjectNumber(), 0, descendants[0]);
				this.descendantFont = PdfObjectFactory.CreateFontNode(state);
			}
			else
			{
				this.descendantFont = PdfObjectFactory.CreateFontNode(descendants[0].GetWav());
			}
		}

		return this.descendantFont;
	}

	internal void SetWrappedTarget(FontFile font)
	{
		// Replaces the target directly and skips the lazy lookup in GetWrappedTarget.
		this.descendantFont = font;
	}

	public FontBase GetFontObject()
	{
		if (this.fontProgram == null && this.GetParent() != null)
		{
			// A stream is taken from the parent itself first, or else from its resolved Wav entry.
			if (this.GetParent().HasAbma() ||
				(this.GetParent().HasWav() && this.GetParent().GetWav().Resolve().HasAbma()))
			{
				var cmapStream = this.GetParent().HasAbma() ? this.GetParent().GetAbma() : this.GetParent().GetWav().Resolve().GetAbma();
				// The using block disposes the source once the program has been read from its
				// stream.
				using (cmapStream.Source())
				{
					this.fontProgram = (FontBase)CMapFactory.Create(RuleSetBase.Builder2.Font, cmapStream.Source().GetStream());
				}
			}
			else if (this.GetParent().HasYuv())
			{
				string fontName = this.GetParent().GetYuv().GetValue();
				// Predefined names get their predefined program. Any other name gets an empty
				// program built without stream data.
				if (CMapFactory.Instance().IsPredefined(fontName))
				{
					this.fontProgram = (FontBase)CMapFactory.Instance().CreatePredefined(fontName, RuleSetBase.Builder2.Font);
				}
				else
				{
					this.fontProgram = (FontBase)CMapFactory.Create(RuleSetBase.Builder2.Font);
				}
			}
		}

		return this.fontProgram;
	}

	public override bool IsSubset()
	{
		return this.GetWrappedTarget().IsSubset();
	}

	public override void SetSubset(bool subset)
	{
		this.GetWrappedTarget().SetSubset(subset);
	}

	internal override bool ThrowsOnError()
	{
		// This and the following forwarding members cast the target to FontResource, so a target
		// of another type throws InvalidCastException.
		return ((FontResource)this.GetWrappedTarget()).ThrowsOnError();
	}

	internal override void SetThrowsOnError(bool throwsOnError)
	{
		((FontResource)this.GetWrappedTarget()).SetThrowsOnError(throwsOnError);
	}

	internal override string GetErrorMessage()
	{
		return ((FontResource)this.GetWrappedTarget()).GetErrorMessage();
	}

	internal override void CopyErrorStateFrom(IFontHost source)
	{
		((FontResource)this.GetWrappedTarget()).CopyErrorStateFrom(source);
	}

	internal override void SetLibraryFont(DraneZo.Text.Font font)
	{
		((FontResource)this.GetWrappedTarget()).SetLibraryFont(font);
	}

	internal override void OnAfterEmbed()
	{
		// Runs only when the parent name, lower-cased, lacks the fixed substring. That is the
		// opposite case to the one in which TryGetSpan encodes.
		if (this.GetParent() != null && this.GetParent().HasYuv() && !this.GetParent().GetYuv().GetValue().ToLower().Contains(StringDecoder2.GetString(1580350010)))
		{
			FontBase program = this.GetFontObject();
			if (program != null)
			{
				// The old entry under this key is removed first, so the new stream object replaces
				// it rather than sitting beside it.
				this.GetResourceDict().RemoveChild(StringDecoder2.GetString(1580571784));

				IStreamFilter2 filter = ResultFactory3.CreateByKind(ObjectKind3.Flate);
				ByteCodec2 codec = ObjectFactory8.Create(ObjectKind3.Flate);
				LayeredContent content = new LayeredContent(this);
				DictionaryNode parameters = new DictionaryNode(this);
				// The serialized program is Flate-encoded by the codec, then written through a
				// Flate filter into the new content.
				content.Source().WriteEncoded(filter, parameters, new System.IO.MemoryStream(codec.Encode(CMapFactory.Instance().Serialize(program), null)));

				// The content is wrapped in a new numbered object, which becomes the value under
				// the removed key.
				IChannelState state = PdfObjectFactory.CreateDictionaryWithSize(this, this.GetObjectPool().NextObjectNumber(), 0);
				state.Value(content);
				this.GetResourceDict().SetChild(StringDecoder2.GetString(1580571784), (IStreamObject)state);
			}
		}
	}

	public override int Embed()
	{
		return ((FontResource)this.GetWrappedTarget()).Embed();
	}

	protected internal override void PrepareEmbed()
	{
		((FontResource)this.GetWrappedTarget()).PrepareEmbed();
	}

	protected internal override void CompleteEmbed()
	{
		((FontResource)this.GetWrappedTarget()).CompleteEmbed();
	}

	public override bool HasStrikeout()
	{
		return ((FontResource)this.GetWrappedTarget()).HasStrikeout();
	}

	public bool IsUsingEmbeddedFont()
	{
		// The metrics check runs once; later calls return the cached flag even if the metrics
		// change.
		if (!usesEmbeddedFontResolved)
		{
			usesEmbeddedFont = FontMetricsCache.HasFontFile(GetMetrics() as OpenTypeFont);
			usesEmbeddedFontResolved = true;
		}

		return usesEmbeddedFont;
	}

	public override IDocumentNode3 GetMetrics()
	{
		return this.GetWrappedTarget().GetMetrics();
	}

	public override double MeasureText(ITextCursor text, double fontSize)
	{
		// All measuring overloads pass straight through to the target viewed as IFontHost.
		return ((IFontHost)this.GetWrappedTarget()).MeasureText(text, fontSize);
	}

	public override double MeasureText(ITextCursor text, double fontSize, out CoordinatePair2[] positions)
	{
		return ((IFontHost)this.GetWrappedTarget()).MeasureText(text, fontSize, out positions);
	}

	public override void MeasureLayout(ITextCursor text, double fontSize, out double width, out double height, out CoordinatePair2[] positions, out bool complete, bool flag)
	{
		((IFontHost)this.GetWrappedTarget()).MeasureLayout(text, fontSize, out width, out height, out positions, out complete, flag);
	}

	public override double MeasureRange(ITextCursor text, int start, int length, double fontSize)
	{
		return ((IFontHost)this.GetWrappedTarget()).MeasureRange(text, start, length, fontSize);
	}

	public override double MeasureRange(ITextCursor text, int start, int length, double fontSize, out CoordinatePair2[] positions)
	{
		return ((IFontHost)this.GetWrappedTarget()).MeasureRange(text, start, length, fontSize, out positions);
	}

	public override double MeasureText(string text, double fontSize)
	{
		return ((IFontHost)this.GetWrappedTarget()).MeasureText(text, fontSize);
	}

	public override double MeasureText(string text, double fontSize, out CoordinatePair2[] positions)
	{
		return ((IFontHost)this.GetWrappedTarget()).MeasureText(text, fontSize, out positions);
	}

	public override double MeasureRange(ITextCursor text, int start, int length, double fontSize, out CoordinatePair2[] positions, bool flag)
	{
		return ((IFontHost)this.GetWrappedTarget()).MeasureRange(text, start, length, fontSize, out positions, flag);
	}

	public override double MeasureChar(char symbol, double fontSize)
	{
		return this.GetWrappedTarget().MeasureChar(symbol, fontSize);
	}

	public void IntegrateBands(IDocumentNode3 node, ElementBinder binder, double width, out double start, out double end, out CoordinatePair2[] positions, out bool complete, bool flag)
	{
		// FontFile targets do the real layout work. Other targets get a neutral result that spans
		// the whole width.
		FontFile fontFile = this.GetWrappedTarget() as FontFile;
		if (fontFile != null)
			fontFile.IntegrateBands(node, binder, width, out start, out end, out positions, out complete, flag);
		else
		{
			start = 0;
			end = width;
			// Example: width 120 with five binder elements gives start 0, end 120 and five default
			// positions.
			positions = new CoordinatePair2[binder.GetElements().Count];
			TextFontHandler handler = this.GetTextLayout() as TextFontHandler;
			if (handler != null)
				complete = handler.GetEncoding().GetRuleSet().GetIsActive();
			else
				complete = true;
		}
	}

	public void MeasureCharacters(IDocumentNode3 node, ElementBinder binder, double width, out double start, out double end, out CoordinatePair2[] positions, out bool complete)
	{
		// Same fallback as IntegrateBands, without the extra flag.
		FontFile fontFile = this.GetWrappedTarget() as FontFile;
		if (fontFile != null)
			fontFile.MeasureCharacters(node, binder, width, out start, out end, out positions, out complete);
		else
		{
			start = 0;
			end = width;
			positions = new CoordinatePair2[binder.GetElements().Count];
			TextFontHandler handler = this.GetTextLayout() as TextFontHandler;
			if (handler != null)
				complete = handler.GetEncoding().GetRuleSet().GetIsActive();
			else
				complete = true;
		}
	}

	public override double GetDefaultWidth()
	{
		// Unit conversions and the default width come from the target unchanged.
		return this.GetWrappedTarget().GetDefaultWidth();
	}

	public override double ToPixels(double value)
	{
		return this.GetWrappedTarget().ToPixels(value);
	}

	public override double ToPoints(double value)
	{
		return this.GetWrappedTarget().ToPoints(value);
	}

	public override double ToEms(double value)
	{
		return this.GetWrappedTarget().ToEms(value);
	}

	public override double ToUnits(double value)
	{
		return this.GetWrappedTarget().ToUnits(value);
	}

	internal GlyphInfo GetGlyphForCode(int code)
	{
		TextFontHandler handler = this.GetTextLayout() as TextFontHandler;

		// Returns null when any link in the handler, resolved font and code-map chain is missing.
		if (handler == null || handler.GetResolvedFont() == null || handler.GetResolvedFont().GetCodeMap() == null)
			return null;

		return new SymbolKey(handler.GetResolvedFont().GetCodeMap().GetCodeForUnit(code));
	}

	/// <summary>
	/// This function checks whether string can be encoded by TextState.Font, returns encoded string if it's true and original string if false
	/// </summary>
	public override bool TryGetSpan(NamedBuffer buffer, out ITextCursor result, IReadable reader = null)
	{
		// result is cleared first so the early returns below, and the finally block, see null
		// unless a string was built.
		result = null;
		uint codePoint, cid;
		int index;
		bool complete = true;
		GlyphInfo glyph;
		OverrideMap widths;
		Binder2 binder;
		StringBuilder encoded = new StringBuilder();

		// The cache is used only when a result was stored. A cached false with a null result, such
		// as from the name check below, is computed again.
		if (this.lastKey == buffer.Key)
		{
			if (this.lastResult != null)
			{
				result = this.lastResult;
				return this.lastResultComplete;
			}
		}

		// The finally block records key, result and completeness on every exit from the try,
		// including early returns and exceptions.
		try
		{
			// An empty key skips all encoding and returns the shared empty string object with
			// true.
			if (buffer.Key == string.Empty)
			{
				if (this.emptyText == null)
				{
					this.emptyText = PdfObjectFactory.CreateStringObjectWithFlag(string.Empty, this, true);
					this.emptyText.SetState(this.GetTextLayout());
				}

				result = this.emptyText;
				return true;
			}

			// The lower-cased parent name is searched ordinally. If it lacks the fixed substring,
			// false is returned and result stays null.
			if (this.GetParent().HasYuv() &&
				System.Globalization.CultureInfo.InvariantCulture.CompareInfo.IndexOf(this.GetParent().GetYuv().GetValue().ToLower(System.Globalization.CultureInfo.InvariantCulture), StringDecoder2.GetString(1580350010), System.Globalization.CompareOptions.Ordinal) == -1)
			{
				return false;
			}

			if (this.GetMetrics() != null)
			{
				// For an embedded font whose key is known as built-in, whole-key glyph encoding is
				// tried first.
				if (this.IsUsingEmbeddedFont() && FontMetricsCache.IsBuiltInFont(buffer.Key, this.GetMetrics() as OpenTypeFont))
				{
					bool encodedByGlyphs = this.TryEncodeGlyphs(this.GetMetrics() as OpenTypeFont, buffer, out result);
					if (encodedByGlyphs)
						return true;

					// On failure, the per-character path below runs only when the reader allows
					// fallback. Otherwise false is returned with whatever result the glyph path
					// left.
					if (reader == null || !reader.AllowsFallback())
						return encodedByGlyphs;
				}

				PdfFontWrapper wrapper = this;
				IContentNode font = wrapper.GetWrappedTarget();
				IObjectTable encoding = this.GetMetrics().Encoding();

				// The CMap owner is created once, from the target descriptor's registry, ordering
				// and supplement. Its stream dictionary gets four entries and a new object number,
				// and the text layout is cleared afterwards.
				if (wrapper.GetOwner() == null)
				{
					string cmapName = StringDecoder2.GetString(1581150065);
					ChartHost cmap = (ChartHost)CMapFactory.Create(RuleSetBase.Builder2.CMap, cmapName, true, font.FontDescriptor().GetRegistry().ReadLine(), font.FontDescriptor().GetOrdering().ReadLine(), font.FontDescriptor().GetSupplement().ToInt());
					INamedValueMap cmapDictionary = (INamedValueMap)PdfObjectFactory.CreateStream(this);
					cmapDictionary.SetChild(StringDecoder2.GetString(1580725613), (IStreamObject)PdfObjectFactory.CreateName(StringDecoder2.GetString(1580233263)));
					cmapDictionary.SetChild(StringDecoder2.GetString(1580223662), (IStreamObject)PdfObjectFactory.CreateName(cmapName));
					cmapDictionary.SetChild(StringDecoder2.GetString(1580228679), (IStreamObject)font.FontDescriptor());
					cmapDictionary.SetChild(StringDecoder2.GetString(1580236282), (IStreamObject)PdfObjectFactory.CreateNumber(0));
					IChannelState cmapState = PdfObjectFactory.CreateDictionaryWithParent(this, this.GetObjectPool().NextObjectNumber(), 0, (IStreamObject)cmapDictionary);
					cmap.SetLayout(cmapState.GetAbma());

					wrapper.SetOwner(cmap);
					this.GetTextLayout().Clear();
				}

				ChartHost owner = wrapper.GetOwner();
				// Widths go into the target's glyph table. widthsChanged delays
				// ResolveGlyphAdvances to one call after the loop.
				widths = this.GetWrappedTarget().GlyphTable();
				bool widthsChanged = false;
				for (index = 0; index < buffer.Key.Length; index++)
				{
					char symbol = buffer.Key[index];
					codePoint = symbol;  // code point
					// Control characters and noncharacters are skipped and add nothing to the
					// encoded text.
					if (!char.IsControl(symbol) && !PdfUtility.IsUnicodeNoncharacter(symbol))
					{
						if (codePoint >= 0xD800 && codePoint <= 0xDBFF)
						{
							// For a valid pair, index moves to the low surrogate, so the later
							// FallbackCodes and GlyphIds lookups use the low surrogate's index.
							if (index < buffer.Key.Length - 1 && buffer.Key[index + 1] >= '\xDC00' && buffer.Key[index + 1] <= '\xDFFF')
							{
								index++;
							}

							// When the high surrogate is the last unit or is not followed by a low
							// surrogate, index is not advanced and
							// the high surrogate is re-read here; it fails the low-surrogate range
							// test and is dropped, as is a high surrogate followed by a non-low
							// unit.
							symbol = buffer.Key[index];
							if (symbol < '\xDC00' || symbol > '\xDFFF')
							{
								continue;
							}
							codePoint = FontResolver8.CombineSurrogates(codePoint, (uint)symbol);
						}

						cid = 0;
						// Without supplied glyph ids, the owner's map is asked first. A zero
						// result is retried with FallbackCodes at the same index, which must cover
						// that index.
						if (buffer.GlyphIds == null)
						{
							cid = owner.GetContext().GetCodeForUnit((int)codePoint);
							if (cid == 0)
							{
								uint fallbackCode = buffer.FallbackCodes[index];
								cid = owner.GetContext().GetCodeForUnit((int)fallbackCode);
							}
						}

						uint glyphId = 0;
						// Code 0 means no mapping yet, so a glyph is looked for from the supplied
						// ids or, for an OpenType font with a cmap table, from the encoding.
						if (cid == 0)
						{
							glyph = null;

							if (buffer.GlyphIds != null && buffer.GlyphIds.Length > index)
							{
								glyphId = buffer.GlyphIds[index];
								glyph = new SymbolKey(glyphId);
							}
							else if (this.GetMetrics() is OpenTypeFont && (this.GetMetrics() as OpenTypeFont).GetTables().GetCmapTable() != null)
							{
								glyph = encoding.Lookup(codePoint);
								if (glyph is SymbolKey)
								{
									// The empty SymbolKey counts as no glyph. Other glyph values
									// are cut to 16 bits.
									if (glyph == (object)SymbolKey.GetEmpty())
										glyph = null;
									else
										glyphId = (ushort)((SymbolKey)glyph).GetRawValue();
								}
							}

							if (glyph != null)
							{
								// With an active glyph mapping on the matching container, the code
								// is found by reverse lookup. A zero result falls back to the
								// glyph id only when that id is itself unmapped; otherwise the
								// code stays 0.
								if (this.GetWrappedTarget().GetGlyphMapping() != null && this.GetWrappedTarget().GetContainer().GetValue() == StringDecoder2.GetString(1580229009) && !this.GetWrappedTarget().GetGlyphMapping().IsPassthrough())
								{
									cid = this.GetWrappedTarget().GetGlyphMapping().FindKey((int)glyphId);
									if (cid == 0 && this.GetWrappedTarget().GetGlyphMapping().Lookup((int)glyphId) == 0)
									{
										cid = glyphId;
									}
								}
								else
								{
									cid = glyphId;
								}

								// Reserved codes keep their existing character; others are linked
								// to this code point.
								if (!owner.GetContext().IsReserved(cid))
								{
									owner.GetContext().Add8(cid, codePoint);
								}

								// The code-to-glyph entry is written even when the mapping is
								// passthrough. Both values are cut to 16 bits.
								if (this.GetWrappedTarget().GetGlyphMapping() != null && this.GetWrappedTarget().GetContainer().GetValue() == StringDecoder2.GetString(1580229009))
								{
									this.GetWrappedTarget().GetGlyphMapping().SetMapping((ushort)cid, (ushort)glyphId);
								}
								binder = this.GetBinder();
								// Each glyph is added to the binder's observers at most once.
								if (binder != null && !binder.GetObservers().Contains(glyph))
								{
									binder.GetObservers().Add(glyph);
								}
							}
						}
						else
						{
							// For an already mapped code, the glyph it maps to is recorded in the
							// binder.
							binder = this.GetBinder();
							if (binder != null && font.GetGlyphMapping() != null && font.GetContainer().GetValue() == StringDecoder2.GetString(1580229009))
							{
								var usedGlyph = new SymbolKey((uint)font.GetGlyphMapping().Lookup((int)cid));
								if (!binder.GetObservers().Contains(usedGlyph))
								{
									binder.GetObservers().Add(usedGlyph);
								}
							}
						}

						// Width and text work happen only for the first use of a code. When no
						// glyph was found, cid is still 0 here and is encoded as code 0.
						if (!this.encodedCodes.ContainsKey(cid))
						{
							if (!widths.HasValue((int)cid))
							{
								if (font.GetGlyphMapping() != null && font.GetContainer().GetValue() == StringDecoder2.GetString(1580229009))
								{
									// glyphId still holds any value from the lookup above when no
									// mapping applies.
									glyphId = (uint)font.GetGlyphMapping().Lookup((int)cid);
								}

								// With no known glyph, the code itself is used as the glyph id and
								// the result is marked incomplete.
								if (glyphId == 0)
								{
									glyphId = cid;
									complete = false;
								}

								double width = 0;
								try
								{
									// The advance is scaled to thousandths of an em.
									width = this.GetMetrics().FontSet().GetAdvanceWidth(new SymbolKey(glyphId)) / this.GetMetrics().FontSet().GetUnitsPerEm() * 1000d;
									// Example: with unitsPerEm 1000, a width of 2500 exceeds both
									// 2048 and 2000, so the default width is used. With unitsPerEm
									// 1500, 2500 is kept.
									if (width > 2048 && width > this.GetMetrics().FontSet().GetUnitsPerEm() * 2)
									{
										width = this.GetDefaultWidth();
									}
								}
								catch (IndexOutOfRangeException)
								{
									complete = false;
									if (this.GetWrappedTarget().FontSize() != null && !this.GetWrappedTarget().FontSize().HasFme())
									{
										width = this.GetWrappedTarget().FontSize().ToDouble();
									}
								}
								catch (ArgumentOutOfRangeException)
								{
									complete = false;
								}

								// The width is stored even when it is 0 after a failure, so later
								// uses of this code fall into the near-zero check below.
								widths.SetValue((int)cid, width);
								widthsChanged = true;
							}
							else if (CommonHelpers.IsWithinTolerance(widths.GetValue((int)cid), 0, 0.1))
							{
								complete = false;
							}

							// The code is written as four hex digits, and each digit pair becomes
							// one character, giving two characters per code.
							CharQuad hexDigits = default(CharQuad);
							PdfUtility.WriteHexDigits((int)cid, 4, ref hexDigits);
							string cidText = PdfUtility.HexPairToChar(hexDigits[0], hexDigits[1]).ToString() + PdfUtility.HexPairToChar(hexDigits[2], hexDigits[3]).ToString();

							encoded.Append(cidText);
							this.encodedCodes.Add(cid, cidText);
						}
						else
						{
							encoded.Append(this.encodedCodes[cid]);
						}
					}
				}

				if (widthsChanged)
				{
					((FontFile)this.GetWrappedTarget()).ResolveGlyphAdvances();
				}

				// The flag marks the string as encoded, unlike the raw string built when there are
				// no metrics.
				result = PdfObjectFactory.CreateStringObjectWithFlag(encoded.ToString(), this, true);
				result.SetState(this.GetTextLayout());

				// For symbolic or underlined fonts, the element's glyph collection is created once
				// and then fed this result's glyphs.
				if (this.IsSymbolic() || this.HasUnderline())
				{
					if (wrapper.GetElement().GetFormat() == null)
					{
						wrapper.GetElement().SetFormat(new GlyphIdCollection((FontFile)wrapper.GetWrappedTarget()));
					}

					wrapper.GetElement().GetFormat().AddFromSource(result);

					ReleaseScope.Attach(this.GetResolvedSettings()).Release(wrapper);
				}

				// False when any code lacked a glyph or a usable width.
				return complete;
			}

			// Without metrics, the key is returned as is and counts as complete.
			result = PdfObjectFactory.CreateStringObjectWithFlag(buffer.Key, this, false);
			result.SetState(this.GetTextLayout());
			this.lastKey = buffer.Key;
			return complete;
		}
		finally
		{
			this.lastKey = buffer.Key;
			this.lastResult = result;
			this.lastResultComplete = complete;
		}
	}

	/// <summary>
	/// Encodes the whole key through glyphs cached for the OpenType font, rather than character by
	/// character. It shares the owner, glyph table and encodedCodes with TryGetSpan, and returns
	/// false with a null result when no resource exists for the key.
	/// </summary>
	private bool TryEncodeGlyphs(OpenTypeFont font, NamedBuffer buffer, out ITextCursor result)
	{
		result = null;

		if (!FontMetricsCache.HasResource(font, buffer.Key))
			return false;

		uint cid;
		bool complete = true;
		PdfFontWrapper wrapper;
		IContentNode target;
		uint glyphId;
		var encoded = string.Empty;
		wrapper = this;
		target = wrapper.GetWrappedTarget();
		this.GetMetrics().Encoding();

		// Whichever of the two encoding paths runs first creates the shared CMap owner; the other
		// reuses it.
		if (wrapper.GetOwner() == null)
		{
			string cmapName = StringDecoder2.GetString(1581150065);
			ChartHost cmap = (ChartHost)CMapFactory.Create(RuleSetBase.Builder2.CMap, cmapName, true, target.FontDescriptor().GetRegistry().ReadLine(), target.FontDescriptor().GetOrdering().ReadLine(), target.FontDescriptor().GetSupplement().ToInt());
			INamedValueMap cmapDictionary = (INamedValueMap)PdfObjectFactory.CreateStream(this);
			cmapDictionary.SetChild(StringDecoder2.GetString(1580725613), (IStreamObject)PdfObjectFactory.CreateName(StringDecoder2.GetString(1580233263)));
			cmapDictionary.SetChild(StringDecoder2.GetString(1580223662), (IStreamObject)PdfObjectFactory.CreateName(cmapName));
			cmapDictionary.SetChild(StringDecoder2.GetString(1580228679), (IStreamObject)target.FontDescriptor());
			cmapDictionary.SetChild(StringDecoder2.GetString(1580236282), (IStreamObject)PdfObjectFactory.CreateNumber(0));
			IChannelState cmapState = PdfObjectFactory.CreateDictionaryWithParent(this, this.GetObjectPool().NextObjectNumber(), 0, (IStreamObject)cmapDictionary);
			cmap.SetLayout(cmapState.GetAbma());
			wrapper.SetOwner(cmap);
			this.GetTextLayout().Clear();
		}

		OverrideMap widths;
		ChartHost owner;
		owner = wrapper.GetOwner();
		widths = this.GetWrappedTarget().GlyphTable();
		ShapeContainer outline;
		bool widthsChanged = false;
		// The glyph sequence for the whole key comes from the cache, so its length need not match
		// the key's length.
		foreach (GlyphInfo glyph in ValueCache.GetInstance().GetOrCreate(font).GetGlyphs(buffer.Key))
		{
			cid = 0;
			glyphId = 0;
			if (glyph != null)
			{
				if (glyph is SymbolKey)
				{
					glyphId = (ushort)((SymbolKey)glyph).GetRawValue();
				}
				if (target.GetGlyphMapping() != null && target.GetContainer().GetValue() == StringDecoder2.GetString(1580229009) && !target.GetGlyphMapping().IsPassthrough())
				{
					// Unlike TryGetSpan, a zero reverse lookup always falls back to the glyph id
					// here.
					cid = target.GetGlyphMapping().FindKey((int)glyphId);
					if (cid == 0)
					{
						cid = glyphId;
					}
				}
				else
				{
					cid = glyphId;
				}

				if (!owner.GetContext().IsReserved(cid))
				{
					// The character linked to the code is found by reverse lookup of the glyph in
					// the encoding.
					uint unicode = this.GetMetrics().Encoding().FindId(glyph);
					owner.GetContext().Add8(cid, unicode);
				}

				if (target.GetGlyphMapping() != null && target.GetContainer().GetValue() == StringDecoder2.GetString(1580229009))
				{
					target.GetGlyphMapping().SetMapping((ushort)cid, (ushort)glyphId);
				}
				if (this.GetBinder() != null && !this.GetBinder().GetObservers().Contains(glyph))
				{
					this.GetBinder().GetObservers().Add(glyph);
				}
			}

			if (!this.encodedCodes.ContainsKey(cid))
			{
				if (!widths.HasValue((int)cid))
				{
					if (target.GetGlyphMapping() != null && target.GetContainer().GetValue() == StringDecoder2.GetString(1580229009))
					{
						glyphId = (uint)target.GetGlyphMapping().Lookup((int)cid);
					}
					if (glyphId == 0)
					{
						glyphId = cid;
					}

					// The width comes from the glyph outline, as its x offset over its z order
					// times 1000. An out-of-range glyph stores no width and leaves the result
					// complete.
					outline = null;
					try
					{
						outline = this.GetMetrics().GetGlyphOutlines().GetGlyph(new SymbolKey(glyphId));
					}
					catch (IndexOutOfRangeException)
					{ }
					if (outline != null)
					{
						widths.SetValue((int)cid, outline.GetOffsetX() / outline.GetZOrder() * 1000d);
						widthsChanged = true;
					}
				}
				else if (widths.GetValue((int)cid) == 0)
				{
					complete = false;
				}

				CharQuad hexDigits = default(CharQuad);
				PdfUtility.WriteHexDigits((int)cid, 4, ref hexDigits);
				var cidText = PdfUtility.HexPairToChar(hexDigits[0], hexDigits[1]).ToString() + PdfUtility.HexPairToChar(hexDigits[2], hexDigits[3]).ToString();

				encoded += cidText;
				encodedCodes.Add(cid, cidText);
			}
			else
			{
				encoded += this.encodedCodes[cid];
			}
		}

		if (widthsChanged)
		{
			((FontFile)this.GetWrappedTarget()).ResolveGlyphAdvances();
		}

		// The result is built and registered the same way as in TryGetSpan.
		result = PdfObjectFactory.CreateStringObjectWithFlag(encoded, this, true);
		result.SetState(this.GetTextLayout());

		if (this.IsSymbolic() || this.HasUnderline())
		{
			if (wrapper.GetElement().GetFormat() == null)
			{
				wrapper.GetElement().SetFormat(new GlyphIdCollection((FontFile)wrapper.GetWrappedTarget()));
			}

			wrapper.GetElement().GetFormat().AddFromSource(result);

			ReleaseScope.Attach(this.GetResolvedSettings()).Release(wrapper);
		}

		return complete;
	}

	public override string GetSubstring(ITextCursor text, bool toEnd)
	{
		// Null text, or text whose ReadLine gives null, returns null before the layout is touched.
		if (text?.ReadLine() == null)
		{
			return null;
		}

		(this.GetTextLayout() as TextFontHandler).SetSegment(text, toEnd);

		// toEnd selects the rest of the text; otherwise the next token is read.
		return toEnd ? text.ReadRest() : text.ReadToken();
	}

	public void CopyStateFrom(PdfFontWrapper source)
	{
		FontFile target, sourceFont;
		PdfFontWrapper wrapper;
		INamedValueMap cmapDictionary;
		INamedValueMap dictionary;
		string cmapName;
		ChartHost cmap;
		GlyphMapping mapping;
		int code;
		GlyphInfo glyph;

		sourceFont = (FontFile)source.GetWrappedTarget();
		wrapper = this;
		target = (FontFile)wrapper.GetWrappedTarget();
		source.Resolve().GetDictionary();
		dictionary = wrapper.Resolve().GetDictionary();
		// The target's descriptor is copied from the source before the parent entry and mappings.
		target.CopyDescriptorFrom(sourceFont);

		if (source.GetParent() != null)
		{
			// Any existing entry under this key is removed, so the source's parent object replaces
			// it.
			if (dictionary.ContainsKey(StringDecoder2.GetString(1580571784)))
			{
				dictionary.RemoveChild(StringDecoder2.GetString(1580571784));
			}

			dictionary.SetChild(StringDecoder2.GetString(1580571784), (IStreamObject)source.GetParent());
		}

		// Mappings are copied only when the source has an owner. If this wrapper already has one,
		// CopyMappings is skipped and only the glyph mapping below is rebuilt.
		if (source.GetOwner() != null)
		{
			if (wrapper.GetOwner() == null)
			{
				// Unlike the encoding paths, the owner's name here is the target's ordering plus a
				// fixed suffix.
				cmapName = target.FontDescriptor().GetOrdering().ReadLine() + StringDecoder2.GetString(1581149979);
				cmap = (ChartHost)CMapFactory.Create(RuleSetBase.Builder2.CMap, cmapName, true, target.FontDescriptor().GetRegistry().ReadLine(), target.FontDescriptor().GetOrdering().ReadLine(), target.FontDescriptor().GetSupplement().ToInt());
				cmapDictionary = (INamedValueMap)PdfObjectFactory.CreateStream(this);
				cmapDictionary.SetChild(StringDecoder2.GetString(1580725613), (IStreamObject)PdfObjectFactory.CreateName(StringDecoder2.GetString(1580233263)));
				cmapDictionary.SetChild(StringDecoder2.GetString(1580223662), (IStreamObject)PdfObjectFactory.CreateName(cmapName));
				cmapDictionary.SetChild(StringDecoder2.GetString(1580228679), (IStreamObject)target.FontDescriptor());
				cmapDictionary.SetChild(StringDecoder2.GetString(1580236282), (IStreamObject)PdfObjectFactory.CreateNumber(0));
				IChannelState cmapState = PdfObjectFactory.CreateDictionaryWithParent(this, this.GetObjectPool().NextObjectNumber(), 0, (IStreamObject)cmapDictionary);
				cmap.SetLayout(cmapState.GetAbma());
				wrapper.SetOwner(cmap);
				CMapFactory.Instance().CopyMappings(source.GetOwner(), wrapper.GetOwner());
			}

			// A fresh glyph mapping is built from every id in the owner's map and then replaces
			// the target's encoding map.
			mapping = new GlyphMapping((FontFile)this.GetWrappedTarget());

			foreach (uint id in ((IObjectIdPool)wrapper.GetOwner().GetContext()).GetAllIds())
			{
				code = (int)id;
				// Only the first unit of each code is used, cut to one UTF-16 char, and looked up
				// in the target's encoding. Only SymbolKey results are kept.
				char unicode = (char)wrapper.GetOwner().GetContext().GetFirstUnit((uint)code);
				glyph = target.GetMetrics().Encoding().Lookup(unicode);
				if (glyph is SymbolKey)
				{
					var glyphId = ((SymbolKey)glyph).GetRawValue();
					mapping.SetMapping((ushort)code, (ushort)glyphId);
				}
			}

			target.EncodingMap(mapping);
		}
	}

	#endregion

	internal override void WriteStream(IChannelState state)
	{
		((FontFile)this.GetWrappedTarget()).WriteStream(state);
	}

	internal override void ResetEmbedding()
	{
		((FontFile)this.GetWrappedTarget()).ResetEmbedding();
	}

	internal override void UpdateUsable()
	{
		((FontFile)this.GetWrappedTarget()).UpdateUsable();
	}

	public override void Refresh()
	{
		// The target is refreshed before the wrapper's own base state.
		this.GetWrappedTarget().Refresh();
		base.Refresh();
	}

	protected internal override void SetDescriptorAndStore(IDocumentElement element)
	{
		// Does nothing when no target can be resolved.
		if (this.GetWrappedTarget() != null)
		{
			((FontResource)this.GetWrappedTarget()).SetDescriptorAndStore(element);
		}
	}

	internal override void ReplaceProgram(FontFile2 program, INamedValue name)
	{
		// A null program leaves everything unchanged.
		if (program == null)
			return;
		var resource = (GetWrappedTarget() as FontResource);

		resource.ReplaceProgram(program, name);

		// Only symbolic fonts refresh the wrapper's base state after the target's program is
		// replaced.
		if (this.IsSymbolic())
		{
			base.Refresh();
		}

		// The name is set, and names resolved, after the program swap so they follow the new
		// program.
		this.SetFontName(name);
		ResolveNames();
	}

	internal bool HasFontProgram()
	{
		// True only when the metrics are an OpenType font that has a cmap table.
		return (this.GetMetrics() as OpenTypeFont)?.GetTables().GetCmapTable() != null;
	}
}
