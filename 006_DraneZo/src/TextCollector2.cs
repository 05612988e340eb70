/*
 * Gathers the distinct character codes that text-showing operators use with one font source,
 * turning each into a FontCharacterKey. Depending on the font kind and on PDF/A-1 or PDF/E-1
 * output, it also records glyph ids for ActualText, span mappings and private-use symbols.
 * ProcessPage unpacks the operator's string operands, InitializeHandler builds one GlyphHandler on
 * first use, and ProcessTextRun decodes codes and feeds them to HandleGlyph. HandleGlyph
 * deduplicates through the shared GlyphFlags table before ProcessGlyph calls back into the
 * collector's tracking methods. TrackFontUsage, AttachActualText and ApplySpanRecord later apply
 * these records to the document according to the feature flags, and Reset ends collection by
 * dropping the flag table and handler.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal class TextCollector2
{
	/// <summary>
	/// Callback that turns each decoded code into at most one key per code, reading and writing the
	/// owner's GlyphFlags, Glyphs and MaxCharCode directly; the three track flags are fixed at
	/// construction.
	/// </summary>
	protected class GlyphHandler
	{
		protected TextCollector2 Owner;

		/// <summary>
		/// Set only when the source is a PdfFontWrapper or a FontFile whose parent is one; when
		/// null, HandleGlyph takes the simple path and ProcessGlyph may track private-use glyphs
		/// instead.
		/// </summary>
		protected readonly PdfFontWrapper OwnerFont;

		protected readonly bool TrackPua;

		protected readonly bool TrackActualText;

		protected readonly bool TrackSpan;

		/// <summary>
		/// Segment and page of the run being decoded, set by SetContext before each run and passed
		/// on to every PUA check.
		/// </summary>
		protected TextSegment3 RenderState;

		protected DraneZo.Page Page;

		public GlyphHandler(TextCollector2 owner, bool trackPua, bool trackActualText, bool trackSpan)
		{
			Owner = owner;
			if (Owner.Source is PdfFontWrapper || Owner.Source is FontFile)
			{
				OwnerFont = FindOwnerFont();
			}
			TrackPua = trackPua;
			TrackActualText = trackActualText;
			TrackSpan = trackSpan;
		}

		public virtual void HandleGlyph(uint code, uint index)
		{
			if (OwnerFont != null)
			{
				// Codes below 65535 are deduplicated through the flag table; larger codes do not
				// fit it and fall through to a Contains check on Glyphs.
				if (code < 65535)
				{
					if (Owner.GlyphFlags[(int)code] == 0)
					{
						Owner.GlyphFlags[(int)code] = 1;
						FontCharacterKey key = CreateGlyphKey(code);
						Owner.Glyphs.Add(key);
						if (Owner.MaxCharCode < code)
						{
							Owner.MaxCharCode = (int)code;
						}
						ProcessGlyph(key, index);
					}
					else if (Owner.IsPuaInitialized() && Owner.GetPuaCharacters().ContainsKey((char)code))
					{
						// A repeated code whose map entry exists is checked again, so each
						// occurrence reaches CheckPuaGlyph with its own index; the map is looked
						// up by the code cast to char.
						FontCharacterKey puaKey = Owner.GetPuaCharacters()[(char)code];
						Owner.CheckPuaGlyph(puaKey, RenderState, Page, (int)index);
					}
					return;
				}
				// Wide codes never update MaxCharCode or the flag table, and ProcessGlyph runs on
				// every occurrence, not just the first.
				FontCharacterKey wideKey = CreateGlyphKey(code);
				if (!Owner.Glyphs.Contains(wideKey))
				{
					Owner.Glyphs.Add(wideKey);
				}
				ProcessGlyph(wideKey, index);
				return;
			}
			// Here the code indexes the flag table directly, so it must be below 65536; the symbol
			// comes from the source's text layout and the Unicode list stays empty.
			if (Owner.GlyphFlags[(int)code] == 0)
			{
				Owner.GlyphFlags[(int)code] = 1;
				char ch = Owner.Source.GetTextLayout().GetCharAt((int)code, true);
				FontCharacterKey simpleKey = new FontCharacterKey(code, 0u, ch, new List<int>(), Owner.Source);
				Owner.Glyphs.Add(simpleKey);
				if (Owner.MaxCharCode < code)
				{
					Owner.MaxCharCode = (int)code;
				}
				ProcessGlyph(simpleKey, index);
			}
			else if (Owner.IsPuaInitialized() && Owner.GetPuaCharacters().ContainsKey((char)code))
			{
				FontCharacterKey puaKey = Owner.GetPuaCharacters()[(char)code];
				Owner.CheckPuaGlyph(puaKey, RenderState, Page, (int)index);
			}
		}

		public void SetContext(TextSegment3 segment, DraneZo.Page page)
		{
			RenderState = segment;
			Page = page;
		}

		/// <summary>
		/// Owner-font sources feed the ActualText and span records, other sources may feed the PUA
		/// collection, and then the key's symbol goes through the PUA check.
		/// </summary>
		protected void ProcessGlyph(FontCharacterKey key, uint index)
		{
			if (OwnerFont != null)
			{
				if (TrackActualText)
				{
					Owner.TrackActualTextGlyph(key, OwnerFont);
				}
				if (TrackSpan)
				{
					Owner.TrackSpanGlyph(key, OwnerFont);
				}
			}
			else if (TrackPua)
			{
				Owner.TrackPuaGlyph(key, Owner.Source as TextMeasurer7);
			}
			// A key whose symbol is '\0' while its index array is non-empty skips the PUA check.
			if (key.GetSymbol() == '\0' && key.GetIndices().Length != 0)
			{
				return;
			}
			Owner.CheckPuaGlyph(key, RenderState, Page, (int)index);
		}

		/// <summary>
		/// Builds the key from the code, the value the font encoding maps it to, a single-char
		/// symbol and the full Unicode list. With a character map, the symbol is set only when the
		/// code maps to exactly one value no greater than 65535: a mapping to [0x66, 0x69] has two
		/// values and yields '\0', and one to 0x1F600 also yields '\0'.
		/// </summary>
		protected virtual FontCharacterKey CreateGlyphKey(uint code)
		{
			List<int> list = new List<int>();
			uint num = (uint)OwnerFont.GetFontObject().GetEncoding().GetCharacter(code);
			char symbol;
			if (OwnerFont.GetOwner() != null)
			{
				list = OwnerFont.GetOwner().GetCharacterMap().GetUnicodeValues(code);
				int value;
				if (list.Count != 1 || list[0] > 65535)
				{
					value = 0;
				}
				else
				{
					value = (ushort)list[0];
				}
				symbol = (char)value;
			}
			else
			{
				// Without an owner, the symbol comes from the text layout and the Unicode list is
				// empty.
				symbol = OwnerFont.GetTextLayout().GetCharAt((int)code, true);
				list = new List<int>();
			}
			return new FontCharacterKey(code, num, symbol, list, Owner.Source);
		}

		/// <summary>
		/// Returns the source as a wrapper, or the parent font of a FontFile source when that
		/// parent is a wrapper, else null.
		/// </summary>
		protected PdfFontWrapper FindOwnerFont()
		{
			PdfFontWrapper font = Owner.Source as PdfFontWrapper;
			if (font == null)
			{
				FontFile fontFile = Owner.Source as FontFile;
				if (fontFile != null)
				{
					font = fontFile.ParentFont() as PdfFontWrapper;
				}
			}
			return font;
		}
	}

	/// <summary>
	/// Created lazily by InitializeHandler and cleared by Reset.
	/// </summary>
	protected TextCollector2.GlyphHandler Handler;

	private bool TextProcessed;

	public virtual IFontHost GetContent()
	{
		return Source;
	}

	public IFontHost GetSourceObject()
	{
		return Source;
	}

	public IFontHost GetSecondarySource()
	{
		return SecondarySource;
	}

	public void SetSecondarySource(IFontHost font)
	{
		SecondarySource = font;
	}

	public int[] GetCodeList()
	{
		return CodeList.ToArray();
	}

	public FontCharacterKey[] GetGlyphs()
	{
		return Glyphs.ToArray();
	}

	public ResourceNameSet GetPuaCollection()
	{
		return PuaCollection;
	}

	public GlyphIdCollection GetActualTextRecord()
	{
		return ActualTextRecord;
	}

	public PdfFontWrapper GetTaggedElement()
	{
		return TaggedElement;
	}

	public void SetTaggedElement(PdfFontWrapper element)
	{
		TaggedElement = element;
	}

	public bool HasPuaCollection()
	{
		return PuaCollection != null;
	}

	public bool HasActualTextRecord()
	{
		return ActualTextRecord != null;
	}

	public bool HasSpanRecord()
	{
		return SpanRecord != null;
	}

	public bool IsPuaInitialized()
	{
		return PuaInitialized;
	}

	public SortedDictionary<char, FontCharacterKey> GetPuaCharacters()
	{
		return PuaCharacters;
	}

	public bool NeedsPuaSubstitution()
	{
		return NeedsSubstitution;
	}

	public GlyphResolver GetRenderContext()
	{
		return RenderContext;
	}

	/// <summary>
	/// Resumes and saves the span record, which TrackSpanGlyph creates suspended, before handing it
	/// out; SpanRecord stays null unless a span glyph was tracked, so check HasSpanRecord first.
	/// </summary>
	public GlyphMapping GetSpanRecord()
	{
		SpanRecord.Resume();
		SpanRecord.Save();
		return SpanRecord;
	}

	/// <summary>
	/// Concatenates the symbols of the collected keys in collection order and caches the result, so
	/// glyphs collected after the first call do not appear.
	/// </summary>
	public string GetPlainText()
	{
		if (PlainText == null)
		{
			StringBuilder stringBuilder = new StringBuilder(Glyphs.Count);
			foreach (FontCharacterKey item in Glyphs)
			{
				stringBuilder.Append(item.GetSymbol());
			}
			PlainText = stringBuilder.ToString();
		}
		return PlainText;
	}

	/// <summary>
	/// Builds, once, a string of each key's font id cast to char, wraps it in a string object for
	/// the source and attaches the source's text layout; as with GetPlainText, later glyphs are not
	/// reflected.
	/// </summary>
	public ITextCursor GetTextRun()
	{
		if (TextRun == null)
		{
			StringBuilder stringBuilder = new StringBuilder(Glyphs.Count);
			foreach (FontCharacterKey item in Glyphs)
			{
				stringBuilder.Append((char)item.GetFontId());
			}
			TextRun = PdfObjectFactory.CreateStringObjectWithFlag(stringBuilder.ToString(), (DocumentContext)(object)Source, false);
			TextRun.SetState(Source.GetTextLayout());
		}
		return TextRun;
	}

	public PdfStream GetFont()
	{
		return Font;
	}

	public void SetFont(PdfStream font)
	{
		Font = font;
	}

	/// <summary>
	/// Selects the font stream for the content on the first call, filling FontMetrics as a side
	/// effect; later calls reuse it until SetFont or ChangeSource clears it.
	/// </summary>
	public PdfStream LoadFont()
	{
		if (Font == null)
		{
			Font = UnitMath.SelectFace(GetContent(), out FontMetrics);
		}
		return Font;
	}

	public FontKind4 GetFontMetrics()
	{
		return FontMetrics;
	}

	public IToggleState GetFeatureFlags()
	{
		return FeatureFlags;
	}

	public IDocumentNode3 GetResources()
	{
		return Resources;
	}

	public void SetResources(IDocumentNode3 resources)
	{
		Resources = resources;
	}

	public bool IsTextProcessed()
	{
		return TextProcessed;
	}

	private void SetTextProcessed(bool value)
	{
		TextProcessed = value;
	}

	/// <summary>
	/// May be called for many segments, each adding only codes not collected before.
	/// </summary>
	public void ProcessPage(TextSegment3 segment, DraneZo.Page page)
	{
		ProcessContentItems(segment, page);
		SetTextProcessed(value: true);
	}

	/// <summary>
	/// Distinct codes recorded by RecordCode; the first entry is the page number passed to the
	/// constructor.
	/// </summary>
	protected List<int> CodeList = new List<int>();

	/// <summary>
	/// Highest code below 65535 collected so far; wide codes do not raise it.
	/// </summary>
	protected int MaxCharCode;

	protected string PlainText;

	protected ITextCursor TextRun;

	protected ResourceNameSet PuaCollection;

	protected GlyphIdCollection ActualTextRecord;

	protected GlyphMapping SpanRecord;

	protected PdfFontWrapper TaggedElement;

	protected EncodingInfo Options;

	/// <summary>
	/// Set once by EnsurePuaCharacters; PuaCharacters is null until then.
	/// </summary>
	protected bool PuaInitialized;

	protected bool NeedsSubstitution;

	protected SortedDictionary<char, FontCharacterKey> PuaCharacters;

	protected GlyphResolver RenderContext;

	protected PdfStream Font;

	protected FontKind4 FontMetrics;

	protected IToggleState FeatureFlags = ObjectFactory7.CreateEmpty();

	protected IDocumentNode3 Resources;

	protected IFontHost Source;

	protected IFontHost SecondarySource;

	/// <summary>
	/// One byte per 16-bit code: 1 once the code has a key in Glyphs, 0 otherwise; Reset sets it to
	/// null, after which HandleGlyph and IsGlyphCollected cannot be used.
	/// </summary>
	protected byte[] GlyphFlags = new byte[65536];

	/// <summary>
	/// Keys in the order their codes were first seen, which fixes the order of GetPlainText and
	/// GetTextRun.
	/// </summary>
	protected List<FontCharacterKey> Glyphs = new List<FontCharacterKey>();

	internal readonly HashSet<char> SeenChars = new HashSet<char>();

	/// <summary>
	/// Resources are taken from the font's metrics, and the page number becomes the first recorded
	/// code.
	/// </summary>
	internal TextCollector2(IFontHost font, EncodingInfo options, int pageNumber)
	{
		Source = font;
		Resources = font.GetMetrics();
		Options = options;
		CodeList.Add(pageNumber);
		Setup();
	}

	/// <summary>
	/// Source, Font, Resources and TaggedElement are released only when no feature flag is set,
	/// because TrackFontUsage, AttachActualText and ApplySpanRecord still read them when filled,
	/// stroked or clipped is set; collection state is dropped in every case.
	/// </summary>
	public virtual void Reset()
	{
		if (!FeatureFlags.GetFilled() && !FeatureFlags.GetStroked() && !FeatureFlags.GetClipped())
		{
			ReleaseResources();
		}
		SecondarySource = null;
		Glyphs.Clear();
		Handler = null;
		GlyphFlags = null;
		SeenChars.Clear();
	}

	public virtual void ReleaseResources()
	{
		Font = null;
		Resources = null;
		Source = null;
		TaggedElement = null;
	}

	/// <summary>
	/// Only for filled fonts without a tagged element: finds the face stream of the underlying font
	/// resource, unregisters the source from the document's font registry, writes the resource with
	/// the loaded Font and decrements the shared usage count of the face's object number.
	/// </summary>
	public void TrackFontUsage(IStyleApplier writer, Dictionary<int, int> usageCounts)
	{
		if (!GetFeatureFlags().GetFilled())
		{
			return;
		}
		if (TaggedElement != null)
		{
			return;
		}
		FontResource fontResource = ((Source is PdfFontWrapper) ? ((Source as PdfFontWrapper).GetWrappedTarget() as FontResource) : (Source as FontResource));
		PdfStream stream = UnitMath.SelectFace((IFontHost)(object)fontResource, fontResource.GetDocumentElement());
		int? objectNumber = stream?.GetPdfValue().GetObjectNumber();
		Source.GetResolvedSettings().GetDocument().GetFontRegistry().Unregister(Source.GetFontInfo());
#pragma warning disable
		writer.Write(fontResource, Font);
#pragma warning restore
		// A count of 2 becomes 1 and the stream stays; a count of 1 becomes 0 and the stream's
		// value is replaced by a null object. Object numbers missing from the map are left alone.
		if (objectNumber.HasValue && usageCounts.ContainsKey(objectNumber.Value))
		{
			usageCounts[objectNumber.Value]--;
			if (usageCounts[objectNumber.Value] == 0)
			{
				stream.GetPdfValue().Value(PdfObjectFactory.CreateNull());
			}
		}
	}

	/// <summary>
	/// For stroked fonts, turns the ActualText glyph ids into a table stream, stores it in the font
	/// element's dictionary under a fixed key and sets a GlyphIdCollection over that stream as the
	/// element's format; needs a non-null ActualTextRecord and PdfFontWrapper content.
	/// </summary>
	public void AttachActualText()
	{
		if (GetFeatureFlags().GetStroked())
		{
			PdfStream stream = GetActualTextRecord().BuildGlyphTable();
			((AnnotationWrapper2)(object)GetContent().GetDocumentElement()).GetDictionary().Add(StringDecoder2.GetString(1581146954), (IStreamObject)stream.GetPdfValue());
			GetContent().GetDocumentElement().SetFormat(new GlyphIdCollection((GetContent() as PdfFontWrapper).GetWrappedTarget() as FontFile, stream));
		}
	}

	/// <summary>
	/// For clipped fonts, calls GetEncodingMap when the FontFile has no current encoding map, then
	/// passes it the resumed, saved span record.
	/// </summary>
	public void ApplySpanRecord()
	{
		if (!GetFeatureFlags().GetClipped())
		{
			return;
		}
		FontFile fontFile = (GetContent() as PdfFontWrapper).GetWrappedTarget() as FontFile;
		if (fontFile.CurrentEncodingMap() == null)
		{
			fontFile.GetEncodingMap();
		}
		GlyphMapping mapping = GetSpanRecord();
		fontFile.EncodingMap(mapping);
	}

	/// <summary>
	/// An already loaded Font is reloaded for the new source, while an unloaded one stays lazy.
	/// </summary>
	public virtual void ChangeSource(IFontHost font)
	{
		Source = font;
		Resources = font.GetMetrics();
		if (Font != null)
		{
			Font = null;
			LoadFont();
		}
	}

	/// <summary>
	/// A positioned-glyph array contributes each of its string elements and skips the rest, a
	/// chainable operand contributes its single value, and other operands are ignored.
	/// </summary>
	protected void ProcessContentItems(TextSegment3 segment, DraneZo.Page page)
	{
		IContentWriter2 operand = segment.Command.Operator.GetOperand();
		if (operand is GlyphPositionOperand)
		{
			foreach (PdfValue value in ((GlyphPositionOperand)operand).GetValues())
			{
				if (value.Kind == ValueKind.String)
				{
					InitializeHandler(value.GetReference(), segment, page);
				}
			}
		}
		else if (operand is IChainable)
		{
			InitializeHandler(((IChainable)operand).GetValue(), segment, page);
		}
	}

	/// <summary>
	/// Builds the handler on the first run only, so the track flags reflect the source and output
	/// format at that moment.
	/// </summary>
	protected virtual void InitializeHandler(SignatureKey key, TextSegment3 segment, DraneZo.Page page)
	{
		if (Handler == null)
		{
			bool trackPua = false;
			bool trackSpan = false;
			bool trackActualText = false;
			if (!(Source is ResourceElement))
			{
				if (!(Source is SpectrumChannel))
				{
					PdfFontWrapper font = Source as PdfFontWrapper;
					if (font == null)
					{
						FontFile fontFile = Source as FontFile;
						if (fontFile != null)
						{
							font = (PdfFontWrapper)(object)fontFile.ParentFont();
						}
					}
					// ActualText tracking needs a symbolic wrapper or FontFile parent, PDF/A-1b,
					// PDF/A-1a or PDF/E-1 output, and a document element on the wrapped target;
					// the record is created here as well.
					if (font != null && (font.GetWrappedTarget().IsSymbolic() || font.IsSymbolic()) && (Options.Context().GetFormat() == DraneZo.PdfFormat.PDF_A_1B || Options.Context().GetFormat() == DraneZo.PdfFormat.PDF_A_1A || Options.Context().GetFormat() == DraneZo.PdfFormat.PDF_E_1) && font.GetWrappedTarget().GetDocumentElement() != null)
					{
						trackActualText = true;
						ActualTextRecord = new GlyphIdCollection(font.GetWrappedTarget() as FontFile);
					}
					else
					{
						trackActualText = false;
					}
					TextMeasurer7 measurer = Source as TextMeasurer7;
					// PUA tracking applies the same format test to a symbolic TextMeasurer7 source
					// with a document element; ResourceElement and SpectrumChannel sources never
					// track PUA.
					if (measurer != null && measurer.IsSymbolic() && measurer.GetDocumentElement() != null && (Options.Context().GetFormat() == DraneZo.PdfFormat.PDF_A_1B || Options.Context().GetFormat() == DraneZo.PdfFormat.PDF_A_1A || Options.Context().GetFormat() == DraneZo.PdfFormat.PDF_E_1))
					{
						trackPua = true;
					}
					else
					{
						trackPua = false;
					}
				}
				else
				{
					trackPua = false;
				}
			}
			else
			{
				trackPua = false;
			}
			PdfFontWrapper wrapper = Source as PdfFontWrapper;
			// Span tracking needs a wrapper whose target has a document element and whose
			// container name matches a fixed string, whatever the output format.
			if (wrapper != null && wrapper.GetWrappedTarget().GetDocumentElement() != null && wrapper.GetWrappedTarget().GetContainer().GetName() == StringDecoder2.GetString(1580229009))
			{
				trackSpan = true;
			}
			else
			{
				trackSpan = false;
			}
			Handler = new GlyphHandler(this, trackPua, trackActualText, trackSpan);
		}
		ProcessTextRun(key, segment, page);
	}

	/// <summary>
	/// Sets the handler's context, then feeds codes with running indexes; a TextKeyResolver layout
	/// treats each char of the line as one code, so "AB" gives codes 65 and 66 with indexes 0 and
	/// 1.
	/// </summary>
	protected void ProcessTextRun(SignatureKey key, TextSegment3 segment, DraneZo.Page page)
	{
		Handler.SetContext(segment, page);
		ITextCursor cursor = NodeConversion.ToFieldTarget(key, page.InternalContext);
		if (Source.GetTextLayout() is TextKeyResolver)
		{
			uint index = 0u;
			string text = cursor.ReadLine();
			for (int i = 0; i < text.Length; i++)
			{
				char ch = text[i];
				Handler.HandleGlyph(ch, index);
				index++;
			}
		}
		else if (Source.GetTextLayout() is TextFontHandler)
		{
			// For TextFontHandler layouts the encoding splits the text into codes; when the cursor
			// is at its end, the raw text is used with its angle brackets trimmed, and other
			// layouts yield no glyphs.
			if (cursor.IsAtEnd())
			{
				((TextFontHandler)Source.GetTextLayout()).GetEncoding().EnumerateCodeUnits(cursor.GetRawText().TrimStart('<').TrimEnd('>'), Handler.HandleGlyph);
			}
			else
			{
				((TextFontHandler)Source.GetTextLayout()).GetEncoding().EnumerateCodes(cursor.ReadLine(), Handler.HandleGlyph);
			}
		}
	}

	/// <summary>
	/// Does nothing under the None strategy. A private-use symbol is recorded and possibly wrapped;
	/// a symbol whose symbol-map entry is private-use only sets NeedsSubstitution, and only under
	/// SubstitutePuaSymbols.
	/// </summary>
	protected virtual void CheckPuaGlyph(FontCharacterKey key, TextSegment3 segment, DraneZo.Page page, int index)
	{
		if (Options.Context().GetConversionOptions().PuaTextProcessingStrategy == DraneZo.PdfFormatConversionOptions.PuaProcessingStrategy.None)
		{
			return;
		}
		char c = key.GetSymbol();
		if (SymbolCharMapper.IsPrivateUseChar(c))
		{
			SurroundPuaGlyph(key, segment, index, page);
		}
		else if (SymbolCharMap.GetFromSymbolMap().ContainsKey(c) && Options.Context().GetConversionOptions().PuaTextProcessingStrategy == DraneZo.PdfFormatConversionOptions.PuaProcessingStrategy.SubstitutePuaSymbols && SymbolCharMapper.IsPrivateUseChar(SymbolCharMap.GetFromSymbolMap()[c]))
		{
			NeedsSubstitution = true;
		}
	}

	/// <summary>
	/// Adds the layout span of the key's font id to the PUA collection, created on first use, and
	/// stores that span on the key.
	/// </summary>
	protected void TrackPuaGlyph(FontCharacterKey key, TextMeasurer7 measurer)
	{
		if (PuaCollection == null)
		{
			PuaCollection = new ResourceNameSet(measurer);
		}
		GlyphInfo info = measurer.GetTextLayout().GetSpan((int)key.GetFontId());
		PuaCollection.AddItem(info);
		key.SetStyle(info);
	}

	/// <summary>
	/// Records the key's glyph id for the ActualText table, creating the record over the wrapped
	/// font file if InitializeHandler did not.
	/// </summary>
	protected void TrackActualTextGlyph(FontCharacterKey key, PdfFontWrapper font)
	{
		if (ActualTextRecord == null)
		{
			ActualTextRecord = new GlyphIdCollection((FontFile)(object)font.GetWrappedTarget());
		}
		ActualTextRecord.AddGlyph((int)key.GetGlyphId());
	}

	/// <summary>
	/// The span record starts suspended and is resumed only by GetSpanRecord; each glyph id is
	/// mapped once, so later keys for the same id get no style here.
	/// </summary>
	protected void TrackSpanGlyph(FontCharacterKey key, PdfFontWrapper font)
	{
		if (SpanRecord == null)
		{
			SpanRecord = new GlyphMapping((FontFile)(object)font.GetWrappedTarget());
			SpanRecord.Suspend();
		}
		if (!SpanRecord.IsMapped((int)key.GetGlyphId()))
		{
			GlyphInfo info = font.GetTextLayout().GetSpan((int)key.GetFontId());
			SpanRecord.ApplyMapping((int)key.GetGlyphId(), info);
			key.SetStyle(info);
		}
	}

	/// <summary>
	/// True once the char's code was collected through the flag table; wide codes are never marked
	/// there.
	/// </summary>
	public bool IsGlyphCollected(char ch)
	{
		return this.GlyphFlags[ch] == 1;
	}

	public void RecordCode(int code)
	{
		if (!CodeList.Contains(code))
		{
			CodeList.Add(code);
		}
	}

	internal void Setup()
	{
	}

	/// <summary>
	/// The first key per symbol is kept in PuaCharacters even without tagged output; only tagged
	/// output under the empty-ActualText strategy passes the occurrence and its index to the
	/// options handler.
	/// </summary>
	protected void SurroundPuaGlyph(FontCharacterKey key, TextSegment3 segment, int index, DraneZo.Page page)
	{
		EnsurePuaCharacters();
		AddPuaCharacter(key.GetSymbol(), key);
		if (!Options.Context().IsTaggedOutput())
		{
			return;
		}
		if (Options.Context().GetConversionOptions().PuaTextProcessingStrategy == DraneZo.PdfFormatConversionOptions.PuaProcessingStrategy.SurroundPuaTextWithEmptyActualText)
		{
			Options.HandleTextShow(segment, key.GetSymbol(), index, page, this);
		}
	}

	public void EnsurePuaCharacters()
	{
		if (!PuaInitialized)
		{
			PuaInitialized = true;
			PuaCharacters = new SortedDictionary<char, FontCharacterKey>();
		}
	}

	/// <summary>
	/// Keeps the first key for a symbol; EnsurePuaCharacters must have run, since PuaCharacters is
	/// null before that.
	/// </summary>
	public void AddPuaCharacter(char symbol, FontCharacterKey key)
	{
		if (!PuaCharacters.ContainsKey(symbol))
		{
			PuaCharacters.Add(symbol, key);
		}
	}
}
