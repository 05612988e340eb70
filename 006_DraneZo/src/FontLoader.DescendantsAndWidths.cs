/*
 * Builds and maintains a font dictionary whose single descendant font object comes from
 * CurveFactory or is copied from another font, and measures strings and glyph layouts against it.
 * The constructors reserve a new object id, fill the dictionary, attach a descriptor and
 * descendant, and sometimes create a character map. Widths, vertical metrics, descriptor and
 * character map are read lazily from the dictionary and cached in fields. The nested width
 * calculators fill missing widths into the shared WidthCache and raise widthsChanged, after which
 * SyncWidths writes the cache back into the dictionary. Measuring can therefore add or replace
 * dictionary entries as a side effect.
 */
using System;
using System.Data;
using System.Runtime.CompilerServices;


using System.Security;
using System.Web;
using System.Windows.Forms;
using System.IO;

using System.Collections.Generic;

internal sealed partial class FontLoader : NodeBase, PageContent, FontInfo, Host, IPdfValue, FormContext, IPageSource
{
	/// <summary>
	/// Wraps an existing object and leaves setup to Initialize; no new dictionary or object id is
	/// created here.
	/// </summary>
	internal FontLoader(Host font) : base(font)
	{
		Initialize();
	}
	/// <summary>
	/// Reserves the next object id of the parent's document at generation 0, then builds the
	/// descendant straight from the file; any file that is not a TrueTypeFile makes
	/// CreateDescendant throw NotSupportedException.
	/// </summary>
	internal FontLoader(FormContext parent, PageBlock2 r) : base(CurveFactory.CreateReference(parent, parent.ResolveObject().NextObjectId(), 0))
	{
		InitializeFont(parent, r, CreateDescendant(r));
		SetFontFile(r);
	}
	internal FontLoader(FormContext parent, FontInfo f) : base(CurveFactory.CreateReference(parent, parent.ResolveObject().NextObjectId(), 0))
	{
		// A null descendant means neither the font file's tables nor the source font's own
		// descendant could be used, so the font is rejected with its name in the message.
		IStoreEntries type;
		if ((type = ResolveDescendant(f)) == null)
			throw new DraneZo.UnsupportedFontTypeException(string.Format(StringTable.Get(-320433626), f.GetFontName()));
		InitializeFont(parent, f.GetFontFile(), type);
		SetFontFile(f.GetFontFile());
	}
	internal FontLoader(FormContext parent, FontInfo f, PageBlock2 r) : base(CurveFactory.CreateReference(parent, parent.ResolveObject().NextObjectId(), 0))
	{
		IStoreEntries type;
		// Same as the previous constructor, except the tables are checked on the separate file r
		// while f still supplies the fallback descendant.
		if ((type = ResolveDescendant(f, r)) == null)
			throw new DraneZo.UnsupportedFontTypeException(string.Format(StringTable.Get(-320433626), f.GetFontName()));
		InitializeFont(parent, r, type);
		SetFontFile(r);
	}
	private void InitializeFont(FormContext parent, PageBlock2 file, IStoreEntries type)
	{
		// The dictionary must exist before any Add below, since every later step writes into it.
		SetValue(CurveFactory.CreateDictionary(parent));
		GetFontDictionary().Add(StringTable.Get(-319905397), (IPdfValue)CurveFactory.CreateName(StringTable.Get(-319899142)));
		{
			TrueTypeFile ttfFile = file as TrueTypeFile;
			// Counts as embedded when the file is an EmbeddedFontFile or a TrueTypeFile carrying
			// embedded data; the chosen name is stored under the same key either way.
			if (file is EmbeddedFontFile || (ttfFile != null && ttfFile.GetEmbeddedData() != null))
				GetFontDictionary().Add(StringTable.Get(-319944695), (IPdfValue)CurveFactory.CreateName(StringTable.Get(-320433178)));
			else
				GetFontDictionary().Add(StringTable.Get(-319944695), (IPdfValue)CurveFactory.CreateName(StringTable.Get(-320409387)));
		}
		SetFontDescriptor(CurveFactory.CreateDescriptor((FormContext)this));
		// The descendant is stored twice under two keys, once as its own object via AsSelf and
		// once as the value itself.
		GetFontDictionary().Add(StringTable.Get(-319944238), (IPdfValue)type.AsSelf());
		GetFontDictionary().Add(StringTable.Get(-319944221), (IPdfValue)type);
		descendantFont = type;
		// Clearing both flags keeps a freshly built font from counting as modified.
		SetDirty(false);
		SetUpdated(false);
		// A default character map is only created when none is stored and the encoding name equals
		// the one used above for non-embedded files.
		if (GetCharacterMap() == null && GetEncoding().GetResolvedName() == StringTable.Get(-320409387))
			SetCharacterMap(new CharacterMap(this));
	}
	private IStoreEntries CreateDescendant(string file)
	{
		// The extension is lowercased before comparison, so "F.OTF" and "f.otf" choose the same
		// branch; a path with no extension matches neither and throws NotSupportedException.
		IStoreEntries type = null;
		string extension = Path.GetExtension(file);
		if (extension.ToLower() == StringTable.Get(-320273631))
			type = CurveFactory.CreateCidType0((FontInfo)this, file, 0);
		else if (extension.ToLower() == StringTable.Get(-319893623))
			type = CurveFactory.CreateCidType2((FontInfo)this, file);
		else
			throw new NotSupportedException();
		return type;
	}
	private IStoreEntries CreateDescendant(PageBlock2 r)
	{
		IStoreEntries type = null;
		// Only TrueType files are accepted here; anything else throws rather than returning null.
		TrueTypeFile ttfFile = r as TrueTypeFile;
		if (ttfFile != null)
			type = CurveFactory.CreateCidType2(ttfFile, (FontInfo)this);
		else
			throw new NotSupportedException();
		return type;
	}
	private IStoreEntries ResolveDescendant(FontInfo f)
	{
		// Builds a new TrueType descendant only when the font file exposes its table set with
		// metrics, horizontal header and char map tables; a miss at any step falls back to copying
		// the source font's descendant.
		TrueTypeFile ttfFile = f.GetFontFile() as TrueTypeFile;
		if (ttfFile == null)
			return CreateFromParent(f);
		if (ttfFile.GetTables() == null)
			return CreateFromParent(f);
		if (ttfFile.GetTables().GetMetricsTable() == null)
			return CreateFromParent(f);
		if (ttfFile.GetTables().GetHorizontalHeader() == null)
			return CreateFromParent(f);
		if (ttfFile.GetTables().GetCharMapTable() == null)
			return CreateFromParent(f);
		return CurveFactory.CreateCidType2(ttfFile, (FontInfo)this);
	}
	private IStoreEntries ResolveDescendant(FontInfo f, PageBlock2 r)
	{
		// Identical checks to the overload above, but run on r; f is consulted only for the
		// fallback.
		TrueTypeFile ttfFile = r as TrueTypeFile;
		if (ttfFile == null)
			return CreateFromParent(f);
		if (ttfFile.GetTables() == null)
			return CreateFromParent(f);
		if (ttfFile.GetTables().GetMetricsTable() == null)
			return CreateFromParent(f);
		if (ttfFile.GetTables().GetHorizontalHeader() == null)
			return CreateFromParent(f);
		if (ttfFile.GetTables().GetCharMapTable() == null)
			return CreateFromParent(f);
		return CurveFactory.CreateCidType2(ttfFile, (FontInfo)this);
	}
	private IStoreEntries CreateFromParent(FontInfo f)
	{
		// Copies the descendant of the source font's parent node; the first missing piece (node,
		// self reference, either store entry, expiry, header or footer) returns null so the caller
		// can reject the font.
		PageCache type = f.GetParentNode() as PageCache;
		if (type == null)
			return null;
		IPageRef encoding = type.AsSelf();
		if (encoding == null)
			return null;
		IPdfValue wX0 = EntryFactory.Dereference(type.GetStore().Get(StringTable.Get(-319944301)));
		if (wX0 == null)
			return null;
		IExpiry info0 = type.Expiry();
		if (info0 == null)
			return null;
		IPdfValue allwidths = EntryFactory.Dereference(type.GetStore().Get(StringTable.Get(-319944265)));
		if (allwidths == null)
			return null;
		IContentValue width = type.Header();
		if (width == null)
			return null;
		IContentValue height = type.Footer();
		if (height == null)
			return null;
		// The two stored values are unwrapped with GetBaseValue, the first converted to int and
		// cast to PageMode; the trailing numbers 650 and 0 are passed as fixed values.
		return new PageCache((FontInfo)this, encoding, (PageMode)wX0.GetBaseValue().ToInt(), (EntryList)info0, allwidths.GetBaseValue(), width, height, CurveFactory.CreateNumber(650), CurveFactory.CreateNumber(0));
	}
	private void ApplySubsetName(IStoreEntries type, FontInfo fib)
	{
		// Fonts that are not subsetted keep their name untouched.
		if (!fib.IsSubsetted())
			return;
		// Joins subset prefix, a separator from the string table and the font name into one name.
		string temp = fib.GetSubsetPrefix() + StringTable.Get(-319897198) + fib.GetFontName();
		PageCache t = type as PageCache;
		// Removing before Add replaces any earlier name under that key instead of adding beside
		// it.
		t.GetStore().Remove(StringTable.Get(-319927101));
		t.GetStore().Add(StringTable.Get(-319927101), (IPdfValue)CurveFactory.CreateName(temp));
	}
	public IFontHost GetHost()
	{
		IFontHost result = host;
		return result;
	}
	public void SetHost(IFontHost value)
	{
		host = value;
	}
	public WidthCache GetChildNodes()
	{
		// The widths array is created and added to the dictionary before the cache is built, so
		// the cache is always backed by a stored array; GetWidths then returns that array because
		// SyncWidths finds the entry and no cache yet.
		if (encodingCache == null)
		{
			if (GetWidths() == null)
				GetDictionary().Add(StringTable.Get(-319925979), (IPdfValue)CurveFactory.CreateArray((FormContext)this));
			encodingCache = new WidthCache(GetWidths());
		}
		return encodingCache;
	}
	public VerticalMetrics GetVerticalMetrics()
	{
		if (widthTable == null)
		{
			// Uses the stored vertical widths when present; otherwise an empty set bound to this
			// object, which is not written into the dictionary here.
			if (GetVerticalWidths() != null)
			{
				widthTable = new VerticalMetrics(GetVerticalWidths());
			}
			else
			{
				widthTable = new VerticalMetrics((FormContext)this);
			}
		}
		return widthTable;
	}
	public FontDescriptor GetFontDescriptor()
	{
		if (fontProgram == null)
		{
			// Built once from whatever is stored under the descriptor key and cached in
			// fontProgram.
			IPdfValue parsedFont = GetFontDictionary().Get(StringTable.Get(-319822772));
			fontProgram = CurveFactory.CreateDescriptor((FormContext)this, parsedFont);
		}
		return fontProgram;
	}
	public void SetFontDescriptor(FontDescriptor psWidths)
	{
		// Null is rejected before the dictionary is touched; CopyDescriptor removes the old entry
		// before calling this.
		if (psWidths == null)
			throw new ArgumentNullException();
		GetFontDictionary().Add(StringTable.Get(-319822772), (IPdfValue)psWidths);
		fontProgram = psWidths;
	}
	public IContentValue GetDefaultWidth()
	{
		// Reading the default width writes 1000 into the dictionary when the entry is absent, so
		// later reads see a stored value.
		if (!GetFontDictionary().ContainsKey(StringTable.Get(-320433165)))
		{
			GetFontDictionary().Add(StringTable.Get(-320433165), (IPdfValue)CurveFactory.CreateNumber(1000));
		}
		return GetFontDictionary().Get(StringTable.Get(-320433165)).GetBaseValue();
	}
	public EntryList GetWidths()
	{
		// Reading goes through SyncWidths, so a live width cache is written back on every read.
		EntryList result = SyncWidths();
		return result;
	}
	internal void SetWidths(EntryList value)
	{
		// Expects the widths entry to be present. A referenced array is released from the document
		// and replaced by a new indirect object with a fresh id; a direct array is swapped in
		// place.
		if (GetFontDictionary().Get(StringTable.Get(-319925979)).IsReference())
		{
			Host ssfont = GetFontDictionary().Get(StringTable.Get(-319925979)).AsSelf();
			((IModelObject)this).ResolveObject().Release(ssfont);
			GetFontDictionary().Update(StringTable.Get(-319925979), (IPdfValue)CurveFactory.CreateReference((FormContext)this, ((IModelObject)this).ResolveObject().NextObjectId(), 0, (IPdfValue)value));
		}
		else
		{
			GetFontDictionary().Update(StringTable.Get(-319925979), (IPdfValue)value);
		}
		// The cache is rebuilt from the new array so that later SyncWidths calls do not overwrite
		// it with older cached widths.
		encodingCache = new WidthCache(value);
	}
	public EntryList SyncWidths()
	{
		// Four cases: entry and cache (cache written back and returned), entry only (stored array
		// returned), cache only (added as a new indirect object), neither (null).
		if (GetFontDictionary().ContainsKey(StringTable.Get(-319925979)))
		{
			if (encodingCache != null)
			{
				EntryList item = encodingCache.ToArray();
				// Each call that takes this path with a referenced entry releases the old object
				// and reserves another object id.
				if (GetFontDictionary().Get(StringTable.Get(-319925979)).IsReference())
				{
					Host ssfont = GetFontDictionary().Get(StringTable.Get(-319925979)).AsSelf();
					((IModelObject)this).ResolveObject().Release(ssfont);
					GetFontDictionary().Update(StringTable.Get(-319925979), (IPdfValue)CurveFactory.CreateReference((FormContext)this, ((IModelObject)this).ResolveObject().NextObjectId(), 0, (IPdfValue)item));
				}
				else
				{
					GetFontDictionary().Update(StringTable.Get(-319925979), (IPdfValue)item);
				}
				return item;
			}
			return GetFontDictionary().Get(StringTable.Get(-319925979)).GetArray();
		}
		else
		if (encodingCache != null)
		{
			EntryList ret = encodingCache.ToArray();
			GetFontDictionary().Add(StringTable.Get(-319925979), (IPdfValue)CurveFactory.CreateReference((FormContext)this, ((IModelObject)this).ResolveObject().NextObjectId(), 0, (IPdfValue)ret));
			return ret;
		}
		return null;
	}
	public EntryList GetVerticalDefaults()
	{
		// Writes the default pair 880 and -1000 when the entry is missing; MeasureVertical reads
		// index 0 as origin y and index 1 as vertical advance, both in thousandths of the font
		// size.
		if (!GetFontDictionary().ContainsKey(StringTable.Get(-320433158)))
		{
			EntryList array = CurveFactory.CreateArray((FormContext)this);
			array.Add((IPdfValue)CurveFactory.CreateNumber(880));
			array.Add((IPdfValue)CurveFactory.CreateNumber(-1000));
			GetFontDictionary().Add(StringTable.Get(-320433158), (IPdfValue)array);
		}
		return GetFontDictionary().Get(StringTable.Get(-320433158)).GetArray();
	}
	public EntryList GetVerticalWidths()
	{
		// Unlike the defaults above, a missing vertical widths entry is reported as null and not
		// created.
		if (GetFontDictionary().ContainsKey(StringTable.Get(-320433280)))
			return GetFontDictionary().Get(StringTable.Get(-320433280)).GetArray();
		return null;
	}
	public CharacterMap GetCharacterMap()
	{
		// While no entry exists the cache stays null, so every call repeats the dictionary check.
		if (cmapField == null && GetFontDictionary().ContainsKey(StringTable.Get(-320433257)))
		{
			IPdfValue charMap = GetFontDictionary().Get(StringTable.Get(-320433257));
			// A referenced entry is resolved first so the stream-or-name test below runs on the
			// real object.
			if (GetFontDictionary().Get(StringTable.Get(-320433257)).IsReference())
				charMap = GetFontDictionary().Get(StringTable.Get(-320433257)).AsSelf().ResolveObject();
			if (charMap.IsDictionary())
			{
				ITagSet table = charMap.GetTagSet();
				cmapField = new CharacterMap(table, this);
			}
			else
				cmapField = new CharacterMap(GetFontDictionary().Get(StringTable.Get(-320433257)).GetFont().GetResolvedName(), this);
		}
		return cmapField;
	}
	public void SetCharacterMap(CharacterMap value)
	{
		// The old stored object is released only when it is not the object that the current cached
		// map came from.
		if (GetFontDictionary().ContainsKey(StringTable.Get(-320433257)) && (object)cmapField.GetSource() != (object)GetFontDictionary().Get(StringTable.Get(-320433257)).GetTagSet())
			((IModelObject)this).ResolveObject().Release(GetFontDictionary().Get(StringTable.Get(-320433257)).AsSelf());
		cmapField = value;
		// The dictionary entry is replaced with the new map's source, keeping cache and dictionary
		// in step.
		GetFontDictionary().Update(StringTable.Get(-320433257), (IPdfValue)((IPdfValue)cmapField.GetSource()).AsInterface());
	}
	public CharacterMap GetCachedCharacterMap()
	{
		CharacterMap result = cmapField;
		return result;
	}
	public override double Integrate(string input, double size)
	{
		// The bounds are discarded; only the width is returned.
		return Integrate(input, size, false, out var temp);
	}
	public override double Integrate(string input, double size, out PageRect[] rc)
	{
		return Integrate(input, size, true, out rc);
	}
	public override double Integrate(FontProgram obj, double size)
	{
		double width;
		double dummy;
		PageRect[] temp;
		bool dummy2;
		// int.MinValue and int.MaxValue are sentinels meaning from the first code and to the last
		// code.
		Integrate(obj, int.MinValue, int.MaxValue, size, false, out width, out dummy, out temp, out dummy2, false);
		return width;
	}
	public override double Integrate(FontProgram obj, double size, out PageRect[] rc)
	{
		double width;
		double dummy;
		bool dummy2;
		Integrate(obj, int.MinValue, int.MaxValue, size, true, out width, out dummy, out rc, out dummy2, false);
		return width;
	}
	public override void Integrate(FontProgram obj, double size, out double rcleft, out double rcright, out PageRect[] rc, out bool b, bool extended)
	{
		Integrate(obj, int.MinValue, int.MaxValue, size, true, out rcleft, out rcright, out rc, out b, extended);
	}
	public override double Integrate(FontProgram obj, int firstChar, int lastChar, double size)
	{
		double width;
		double dummy;
		PageRect[] temp;
		bool dummy2;
		Integrate(obj, firstChar, lastChar, size, false, out width, out dummy, out temp, out dummy2, false);
		return width;
	}
	public override double Integrate(FontProgram obj, int firstChar, int lastChar, double size, out PageRect[] rc)
	{
		double width;
		double dummy;
		bool dummy2;
		Integrate(obj, firstChar, lastChar, size, true, out width, out dummy, out rc, out dummy2, false);
		return width;
	}
	public override double GetDefaultWeight()
	{
		// Goes through GetDefaultWidth, so it may insert the default 1000 into the dictionary.
		return GetDefaultWidth().ToDouble();
	}
	private double Integrate(string input, double size, bool bGetBounds, out PageRect[] bounds)
	{
		bounds = null;
		double width = 0;
		FontProgram Object;
		// Text is turned into codes by the host; if that fails the width stays 0 and bounds stay
		// null.
		if (TryResolve(new TextRequest(input), out Object, null))
		{
			if (bGetBounds)
			{
				bounds = new PageRect[Object.GetLength()];
			}
			// Whole string is measured, codes 0 to length minus 1; the advance and writing mode
			// outputs are dropped.
			MeasureCore(Object, 0, Object.GetLength() - 1, size, out width, out double tmp, bounds, out bool dummy, false);
		}
		return width;
	}
	public void Integrate(FontProgram dict, int firstChar, int lastChar, double size, bool getBounds, out double width, out double tmp, out PageRect[] bounds, out bool usedMono, bool extended)
	{
		bounds = null;
		FontProgram dict0 = dict;
		// A missing renderer or one not derived from GlyphRendererBase is replaced by the host's,
		// because MeasureCore returns early without one.
		if (dict0.GetRenderer() == null || !(dict0.GetRenderer() is GlyphRendererBase))
			dict0.SetRenderer(GetHost().GetGlyphRenderer());
		if (getBounds)
		{
			// An explicit range sizes bounds to its length, for example 3 to 7 gives 5 rectangles;
			// with both sentinels it matches the full code count.
			if (firstChar != int.MinValue || lastChar != int.MaxValue)
			{
				bounds = new PageRect[lastChar - firstChar + 1];
			}
			else
			{
				bounds = new PageRect[dict0.GetLength()];
			}
		}
		// Sentinels become 0 and length minus 1, so MeasureCore always gets a concrete inclusive
		// range.
		int firstChar0 = (firstChar != int.MinValue) ? firstChar : 0;
		int lastChar0 = (lastChar != int.MaxValue) ? lastChar : dict0.GetLength() - 1;
		MeasureCore(dict0, firstChar0, lastChar0, size, out width, out tmp, bounds, out usedMono, extended);
	}
	public override double Integrate(FontProgram obj, int firstChar, int lastChar, double size, out PageRect[] rc, bool extended)
	{
		double width;
		double dummy;
		bool dummy2;
		Integrate(obj, firstChar, lastChar, size, true, out width, out dummy, out rc, out dummy2, extended);
		return width;
	}
	private void MeasureCore(FontProgram dict, int firstChar, int lastChar, double size, out double width, out double tmp, PageRect[] bounds, out bool usedMono, bool extended)
	{
		// These defaults are the results when no GlyphRendererBase renderer is available.
		width = 0;
		tmp = size;
		usedMono = true;
		PageBlock2 file = GetFontFile();
		GlyphRendererBase obj = dict.GetRenderer() as GlyphRendererBase;
		if (obj == null)
		{
			return;
		}
		usedMono = obj.GetLayoutEngine().GetWritingMode().IsHorizontal();
		// GetChildNodes, GetDefaultWidth and GetVerticalDefaults may each add dictionary entries
		// before any code is decoded.
		FontLoader.GlyphWidthCalculator parameters = new FontLoader.GlyphWidthCalculator(dict, firstChar, obj, size, this.GetChildNodes(), GetVerticalMetrics(), bounds, GetDefaultWidth(), GetVerticalDefaults(), file, usedMono, extended, false, 0, 0);
		PdfStringValue view = dict as PdfStringValue;
		string txt = dict.IsHex() ? view.GetHexString() : view.GetString();
		if (view.IsHex())
		{
			// Hex text is passed without its angle-bracket delimiters.
			txt = txt.TrimStart('<').TrimEnd('>');
			obj.GetLayoutEngine().DecodeHex(txt, firstChar, lastChar, new CodeDecoder.CodeHandler(parameters.Process));
		}
		else
		{
			obj.GetLayoutEngine().Decode(dict.GetString(), firstChar, lastChar, new CodeDecoder.CodeHandler(parameters.Process));
		}
		// Widths read from the font file during measuring reach the dictionary only through this
		// write-back.
		if (parameters.widthsChanged)
			SyncWidths();
		width = parameters.totalWidth;
		// Only MeasureVertical adds to totalAdvance, so for horizontal text this output ends as 0
		// instead of the size set above.
		tmp = parameters.totalAdvance;
	}

	public void MeasurePositioned(PageBlock2 file, ContentLayout content, double size, out double width, out double tmp, out PageRect[] bounds, out bool usedMono)
	{
		width = 0;
		tmp = size;
		usedMono = true;
		// Bounds get one slot per laid-out glyph and are allocated even when no renderer is found.
		bounds = new PageRect[content.GetGlyphs().Count];
		GlyphRendererBase obj = this.GetGlyphRenderer() as GlyphRendererBase;
		if (obj != null)
		{
			usedMono = obj.GetLayoutEngine().GetWritingMode().IsHorizontal();
			FontLoader.PositionedWidthCalculator parameters = new FontLoader.PositionedWidthCalculator(content, obj, size, this.GetChildNodes(), GetVerticalMetrics(), bounds, GetDefaultWidth(), GetVerticalDefaults(), file, usedMono, false, 0, 0);
			{
				for (int int0 = content.GetGlyphs().Count, index = 0; index < int0; index++)
				{
					// Each glyph's code is passed with its position, so the calculator can fetch
					// the glyph from the layout at that index.
					parameters.Process((uint)content.GetGlyphs().ItemAt(index).GetCode(), (uint)index);
				}
			}
			if (parameters.widthsChanged)
				SyncWidths();
			width = parameters.totalWidth;
			tmp = parameters.totalAdvance;
		}
	}
	public void Integrate(PageBlock2 file, ContentLayout content, double size, out double width, out double tmp, out PageRect[] bounds, out bool usedMono, bool extended)
	{
		width = 0;
		tmp = size;
		usedMono = true;
		bounds = new PageRect[content.GetGlyphs().Count];
		GlyphRendererBase obj = this.GetGlyphRenderer() as GlyphRendererBase;
		if (obj != null)
		{
			usedMono = obj.GetLayoutEngine().GetWritingMode().IsHorizontal();
			// Unlike MeasurePositioned, this calculator honours cached widths and the extended
			// flag before going to the font file.
			FontLoader.ArrayWidthCalculator parameters = new FontLoader.ArrayWidthCalculator(content, obj, size, this.GetChildNodes(), GetVerticalMetrics(), bounds, GetDefaultWidth(), GetVerticalDefaults(), file, usedMono, extended, false, 0, 0);
			{
				for (int int0 = content.GetGlyphs().Count, index = 0; index < int0; index++)
				{
					parameters.Process((uint)content.GetGlyphs().ItemAt(index).GetCode(), (uint)index);
				}
			}
			if (parameters.widthsChanged)
				SyncWidths();
			width = parameters.totalWidth;
			tmp = parameters.totalAdvance;
		}
	}
	public override IGlyphRenderer GetGlyphRenderer()
	{
		return GetHost().GetGlyphRenderer();
	}
	public override double NominalRate(double width)
	{
		double val = base.NominalRate(width);
		// The base value is kept unless it lies within 0.1 of zero; then the ascent is taken from
		// the font file.
		if (DataEntryReader.AreClose(val, 0.0, 0.1))
		{
			if (this.GetFontFile() is CachedCurve)
			{
				CachedCurve file = (CachedCurve)this.GetFontFile();
				if (file.GetOrLoadCurve() != null)
				{
					val = file.GetOrLoadCurve().GetAscent() / 1000.0 * width;
				}
			}
			else if (this.GetFontFile() is TrueTypeFile)
			{
				TrueTypeFile file = (TrueTypeFile)this.GetFontFile();
				// The ascender is scaled by units per em: 1854 over 2048 at width 12 gives about
				// 10.86.
				val = file.GetTables().GetHorizontalHeader().GetAscender() / (double)file.GetTables().GetHeaderTable().GetUnitsPerEm() * width;
			}
		}
		return val;
	}
	public override double NominalDelay(double height)
	{
		double val = base.NominalDelay(height);
		// Same fallback as NominalRate, using descent instead of ascent.
		if (DataEntryReader.AreClose(val, 0.0, 0.1))
		{
			if (this.GetFontFile() is RateSource)
			{
				RateSource file = (RateSource)this.GetFontFile();
				if (file.GetMetrics() != null)
				{
					val = file.GetMetrics().GetDescent() / 1000.0 * height;
				}
			}
			else if (this.GetFontFile() is TrueTypeFile)
			{
				TrueTypeFile file = (TrueTypeFile)this.GetFontFile();
				// Descenders are usually negative, so -434 over 2048 at height 12 gives about
				// -2.54.
				val = file.GetTables().GetHorizontalHeader().GetDescender() / (double)file.GetTables().GetHeaderTable().GetUnitsPerEm() * height;
			}
		}
		return val;
	}
	public override bool TryResolve(TextRequest code, out FontProgram ret, KnownEncodings knownEncodings = null)
	{
		// Resolution is left to the host, which must be a CachedPageSource or the cast throws; the
		// knownEncodings argument is not passed on.
		return ((CachedPageSource)this.GetHost()).TryResolve(code, out ret, null);
	}
	public override string ToUnicodeString(FontProgram seq, bool isCanonical)
	{
		return ((FontInfo)this.GetHost()).ToUnicodeString(seq, isCanonical);
	}
	public void CopyDescriptor(FontLoader copy)
	{
		// Only name, family name and flags are copied into a fresh descriptor; other descriptor
		// values of the copy are not carried over.
		FontDescriptor psWidths = CurveFactory.CreateDescriptor((FormContext)this, copy.GetFontDescriptor().GetDescriptorName().GetString(), copy.GetFontDescriptor().GetFamilyName().GetString(), copy.GetFontDescriptor().GetFlags().ToInt());
		PdfDictionary type = ResolvedValue().GetDictionary();
		// The old entry is removed before SetFontDescriptor adds the new one.
		if (type.ContainsKey(StringTable.Get(-319822772)))
			type.Remove(StringTable.Get(-319822772));
		SetFontDescriptor(psWidths);
	}
	internal override void RegisterSource(Host f)
	{
		ITagSet table = f.ResolveObject().GetTagSet();
		string referenceName;
		// CFF files are stored under one key with their own subtype written into f's dictionary,
		// updating or adding as needed.
		if (this.GetFontFile().GetFileType() == FontFileType.CFF)
		{
			referenceName = StringTable.Get(-320274258);
			if (((PdfDictionary)table).ContainsKey(StringTable.Get(-319944695)))
				((PdfDictionary)table).Update(StringTable.Get(-319944695), (IPdfValue)CurveFactory.CreateName(StringTable.Get(-320433243)));
			else
				((PdfDictionary)table).Add(StringTable.Get(-319944695), (IPdfValue)CurveFactory.CreateName(StringTable.Get(-320433243)));
		}
		else
		{
			bool isPdfaCompliant = false;
			if (((IModelObject)this).ResolveObject().GetDocument() != null)
				isPdfaCompliant = ((IModelObject)this).ResolveObject().GetDocument().IsPdfaCompliant;
			bool ttfIsEmbedded = false;
			TrueTypeFile ttfFile = this.GetFontFile() as TrueTypeFile;
			if (ttfFile != null && ttfFile.GetEmbeddedData() != null)
				ttfIsEmbedded = true;

			// Embedded TrueType data outside PDF/A gets the same key as CFF but a different
			// subtype; every other case uses a second key and leaves f's dictionary alone.
			if (!isPdfaCompliant && ttfIsEmbedded)
			{
				referenceName = StringTable.Get(-320274258);
				if (((PdfDictionary)table).ContainsKey(StringTable.Get(-319944695)))
					((PdfDictionary)table).Update(StringTable.Get(-319944695), (IPdfValue)CurveFactory.CreateName(StringTable.Get(-320433231)));
				else
					((PdfDictionary)table).Add(StringTable.Get(-319944695), (IPdfValue)CurveFactory.CreateName(StringTable.Get(-320433231)));
			}
			else
			{
				referenceName = StringTable.Get(-319944358);
			}
		}

		// With no parent node nothing is stored and the registry is not notified.
		if (GetParentNode() != null)
		{
			PdfDictionary dictionary = GetParentNode().GetDictionary();
			if (dictionary.ContainsKey(referenceName))
				dictionary.Update(referenceName, (IPdfValue)f);
			else
				dictionary.Add(referenceName, (IPdfValue)f);

			IPageRef encoding = GetEncoding();
			// Only fonts whose encoding resolves to the name compared here are registered, with
			// false, while Flush registers the same host with true.
			if (encoding != null && encoding.GetResolvedName().Equals(StringTable.Get(-320409387)))
				if (((IModelObject)this).ResolveObject().GetDocument() != null)
					((IModelObject)this).ResolveObject().GetDocument().fontRegistry.Register(GetHost(), false);
		}
	}

	internal override void Flush()
	{
		IPageRef encoding = GetEncoding();
		if (encoding != null)
		{
			if (encoding.GetResolvedName().Equals(StringTable.Get(-320409387)))
				if (((IModelObject)this).ResolveObject().GetDocument() != null)
					((IModelObject)this).ResolveObject().GetDocument().fontRegistry.Register(GetHost(), true);
		}
	}

	internal override void Complete()
	{
		// Completion is left to the host, which must be a CachedPageSource.
		CachedPageSource cidGlyphDict = (CachedPageSource)this.GetHost();
		cidGlyphDict.Complete();
	}

	internal void RemoveCharacterMap()
	{
		if (GetFontDictionary().ContainsKey(StringTable.Get(-320433257)))
		{
			((IModelObject)this).ResolveObject().Release(GetFontDictionary().Get(StringTable.Get(-320433257)).AsSelf());
			// With the entry gone and the cache cleared, a later GetCharacterMap returns null
			// until a new map is set.
			GetFontDictionary().Remove(StringTable.Get(-320433257));
		}
		cmapField = null;
	}

	// BEGIN Supporting classes
	private partial class GlyphWidthCalculator
	{
		/// <summary>
		/// Holds per-measurement state; each caller passes false and zeros for the last three
		/// values, so totals start at 0 and widthsChanged is raised only by a width read from the
		/// font file.
		/// </summary>
		public GlyphWidthCalculator(FontProgram ts, int ifrc, GlyphRendererBase objFont, double fs, WidthCache encoding, VerticalMetrics cmaps, PageRect[] rc, IContentValue defWidth, EntryList wArray, PageBlock2 file, bool usedMono, bool extended, bool useExtNotNorm, double tmpl, double tmpr)
		{
												this.codes = ts;
												this.firstIndex = ifrc;
												this.renderer = objFont;
												this.fontSize = fs;
												this.widthCache = encoding;
												this.verticalMetrics = cmaps;
												this.bounds = rc;
												this.defaultWidth = defWidth;
												this.verticalDefaults = wArray;
												this.fontFile = file;
												this.horizontal = usedMono;
												this.extended = extended;
												this.widthsChanged = useExtNotNorm;
												this.totalWidth = tmpl;
												this.totalAdvance = tmpr;
												// allCodes is true only when the first index is the
												// int.MinValue sentinel; the methods in this class
												// pass 0, so bounds are indexed by position minus
												// firstIndex.
												this.allCodes = ifrc == int.MinValue;
			
		}
		public void Process(uint t, uint index)
		{
			// CID 0 counts as unmapped and the raw code is used, so code 65 mapping to 0 is
			// measured as CID 65.
			int charID = this.renderer.GetLayoutEngine().GetCidMap().ToCid(t);
			if (charID == 0)
			{
				charID = (int)t;
			}
			double left = 0;
			// The horizontal advance defaults to the font size; MeasureVertical may replace it.
			double right = this.fontSize;
			if (this.horizontal)
			{
				this.MeasureHorizontal(charID, left, right, index);
				return;
			}
			this.MeasureVertical(charID, left, right, index);
		}

		public virtual void MeasureHorizontal(int cid, double left, double right, uint i)
		{
			// Order: cached width, then the TrueType glyph advance when not extended and a glyph
			// table exists, then the default width; otherwise left stays 0.
			if (widthCache.Contains(cid))
			{
				left = widthCache.GetWidth(cid);
			}
			else if (!extended && this.fontFile is TrueTypeFile && ((TrueTypeFile)this.fontFile).GetTables().GetGlyphTable() != null)
			{
				GlyphCode glyphTable = this.GetGlyph(i) as GlyphCode;
				try
				{
					if (glyphTable != null)
					{
						// The advance is converted to thousandths of an em and cached, so repeated
						// codes skip the font file.
						double width = this.fontFile.GetGlyphMetrics(glyphTable).GetAdvance() / this.fontFile.GetMetrics().GetUnitsPerEm() * 1000;
						left = width;
						widthCache.SetWidth(cid, left);
						widthsChanged = true;
					}
				}
				catch
				{
					// A failing metrics lookup falls back to the default width and leaves the
					// cache unchanged.
					if (this.defaultWidth != null && !this.defaultWidth.IsNull())
						left = this.defaultWidth.ToDouble();
				}
			}
			else if (this.defaultWidth != null && !this.defaultWidth.IsNull())
			{
				left = this.defaultWidth.ToDouble();
			}
			// Widths are in thousandths of the font size: a stored 600 at size 12 gives 7.2.
			left = left * this.fontSize / 1000.0;
			this.totalWidth += left;
			if (this.bounds != null)
			{
				if (this.allCodes)
				{
					this.bounds[(int)i] = new PageRect(left, right);
				}
				else
				{
					// With a range starting at 3, the code at position 3 fills bounds[0].
					this.bounds[(long)i - this.firstIndex] = new PageRect(left, right);
				}
			}
		}
		public void MeasureVertical(int cid, double left, double right, uint i)
		{
			double rcLeftX = 0;
			double rcRightX = 0;
			// A stored vertical metric supplies advance and origin; otherwise the origin x is half
			// the width and origin y and advance come from the default pair.
			if (this.verticalMetrics.Contains(cid))
			{
				VerticalMetric cmapUnit = this.verticalMetrics.GetMetric(cid);
				if (widthCache.Contains(cid))
				{
					left = widthCache.GetWidth(cid) * this.fontSize / 1000.0;
				}
				else if (this.defaultWidth != null && !this.defaultWidth.IsNull())
				{
					left = this.defaultWidth.ToDouble() * this.fontSize / 1000.0;
				}
				right = cmapUnit.Advance * this.fontSize / 1000.0;
				rcLeftX = cmapUnit.OriginX * this.fontSize / 1000.0;
				rcRightX = cmapUnit.OriginY * this.fontSize / 1000.0;
			}
			else
			{
				if (widthCache.Contains(cid))
				{
					left = widthCache.GetWidth(cid) * this.fontSize / 1000.0;
				}
				else if (this.defaultWidth != null && !this.defaultWidth.IsNull())
				{
					left = this.defaultWidth.ToDouble() * this.fontSize / 1000.0;
				}
				rcLeftX = left / 2;
				if (this.verticalDefaults != null && !((IPdfValue)this.verticalDefaults).IsNull())
				{
					rcRightX = ((IPdfValue)this.verticalDefaults).GetArray()[0].GetBaseValue().ToDouble() * this.fontSize / 1000.0;
					// With the pair 880 and -1000 at size 10, origin y is 8.8 and the advance is
					// -10.
					right = ((IPdfValue)this.verticalDefaults).GetArray()[1].GetBaseValue().ToDouble() * this.fontSize / 1000.0;
				}
			}
			if (this.bounds != null)
			{
				this.bounds[this.allCodes ? (long)i : (long)i - this.firstIndex] = new PageRect(left, right, rcLeftX, rcRightX);
			}
			// Vertical measuring adds to totalAdvance only; totalWidth is not changed here, and no
			// width is read from the font file.
			this.totalAdvance += right;
		}
		/// <summary>
		/// Glyph i is looked up by its absolute position in the codes.
		/// </summary>
		protected virtual GlyphSource GetGlyph(uint i)
		{
			// Resolves through the font file's renderer, not the calculator's renderer.
			return this.fontFile.GetRenderer().GetGlyphSource(this.codes.GetCodes()[(int)i]);
		}
	}
	private sealed partial class ArrayWidthCalculator : GlyphWidthCalculator
	{
		/// <summary>
		/// No code sequence is given because GetGlyph below takes glyphs from the layout instead.
		/// </summary>
		public ArrayWidthCalculator(ContentLayout cmt, GlyphRendererBase objFont, double fs, WidthCache encoding, VerticalMetrics cmaps, PageRect[] rc, IContentValue defWidth, EntryList wArray, PageBlock2 file, bool usedMono, bool extended, bool useExtNotNorm, double tmpl, double tmpr) : base(null, 0, objFont, fs, encoding, cmaps, rc, defWidth, wArray, file, usedMono, extended, useExtNotNorm, tmpl, tmpr)
		{
			this.layout = cmt;
		}
		protected override GlyphSource GetGlyph(uint i)
		{
			return this.layout.GetGlyphs().ItemAt((int)i).GetGlyph();
		}
	}
	private sealed partial class PositionedWidthCalculator : GlyphWidthCalculator
	{
		/// <summary>
		/// The extended flag is fixed to false; only horizontal measuring is overridden, vertical
		/// uses the base logic.
		/// </summary>
		public PositionedWidthCalculator(ContentLayout cmt, GlyphRendererBase objFont, double fs, WidthCache encoding, VerticalMetrics cmaps, PageRect[] rc, IContentValue defWidth, EntryList wArray, PageBlock2 file, bool usedMono, bool useExtNotNorm, double tmpl, double tmpr) : base(null, 0, objFont, fs, encoding, cmaps, rc, defWidth, wArray, file, usedMono, false, useExtNotNorm, tmpl, tmpr)
		{
			this.layout = cmt;
		}
		public override void MeasureHorizontal(int cid, double left, double right, uint i)
		{
			GlyphSource glyph = this.layout.GetGlyphs().ItemAt((int)i).GetGlyph();
			try
			{
				// Widths always come from the font metrics, ignoring any cached value, and every
				// glyph overwrites its cache entry.
				double width = this.fontFile.GetMetrics().GetGlyphWidth(glyph) / this.fontFile.GetMetrics().GetUnitsPerEm() * 1000;
				left = width;
				widthCache.SetWidth(cid, left);
				widthsChanged = true;
			}
			catch
			{
				if (this.defaultWidth != null && !this.defaultWidth.IsNull())
					left = this.defaultWidth.ToDouble();
			}
			left = left * this.fontSize / 1000.0;
			this.totalWidth += left;
			if (this.bounds != null)
			{
				// Bounds are indexed by the glyph's position in the layout.
				this.bounds[(int)i] = new PageRect(left, right);
			}
		}
	}
	// END Supporting classes
}
