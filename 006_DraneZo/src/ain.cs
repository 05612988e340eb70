/*
 * These types write a paged document, turn recorded pen paths into canvas drawing commands, store
 * a shape style as one packed integer, forward resource calls to a dispatcher keyed by strings,
 * parse spacing tokens during layout, and serialize exceptions to XML. DocumentWriter holds the
 * state for one document: the pages, font and guid ids from one shared counter, and formatted
 * position strings, which the pen tool and the header and footer writers read back through its
 * getters. PenPathVisitor receives path callbacks and emits each point to a Canvas as an integer
 * offset from the canvas's current position. Pages must be begun before elements are added, and
 * FinishDocument writes the header and footer before the pages.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;

/// <summary>
/// Fonts and guids draw their ids from the same counter, so within one writer a font id and a guid
/// id never collide.
/// </summary>
internal sealed class DocumentWriter
{
	private IDocumentOptions options;

	private ContentWriter contentWriter;

	private Page2 currentPage;

	private int pageCount;

	private EntryStore entryStore;

	private FontDescriptor2 defaultFont;

	/// <summary>
	/// NextId increments before returning, so the first id handed out is 301.
	/// </summary>
	private short lastId = 300;

	private Dictionary<FontDescriptor2, short> fontIds = new Dictionary<FontDescriptor2, short>();

	private Dictionary<short, FontObject> fontObjects = new Dictionary<short, FontObject>();

	private Dictionary<Guid, short> guidIds = new Dictionary<Guid, short>();

	private Dictionary<string, string> stringValues = new Dictionary<string, string>();

	private List<Page2> pages = new List<Page2>();

	public DocumentWriter(Stream stream, IDocumentOptions documentOptions)
	{
		contentWriter = new ContentWriter(stream);
		options = documentOptions;
		entryStore = new EntryStore(options.cmhg());
	}

	/// <summary>
	/// The new page is only made current; it enters the page list and the page count only when
	/// AddElement first receives an element for it. AddElement before any BeginPage would call bfww
	/// on a null page.
	/// </summary>
	public void BeginPage(short pageId, SizeF size)
	{
		currentPage = new Page2(this, pageId, size);
	}

	/// <summary>
	/// The first element added to a page adds that page to the list and bumps pageCount, so both
	/// count distinct pages.
	/// </summary>
	public void AddElement(PageItem item)
	{
		currentPage.bfww(item);
		if (!pages.Contains(currentPage))
		{
			pages.Add(currentPage);
			pageCount++;
		}
	}

	public bool ContainsFont(FontDescriptor2 font)
	{
		return fontIds.ContainsKey(font);
	}

	/// <summary>
	/// Returns the stored id when the descriptor is already a key, otherwise takes a fresh id, so
	/// one descriptor keeps one id for the writer's lifetime.
	/// </summary>
	public short GetFontId(FontDescriptor2 font)
	{
		if (fontIds.ContainsKey(font))
		{
			return fontIds[font];
		}
		short id = NextId();
		fontIds[font] = id;
		return id;
	}

	/// <summary>
	/// The FontObject is built and given its one table string through cboj only on the first
	/// request for an id; later requests return the cached object without adding that string again.
	/// </summary>
	public FontObject GetFontObject(FontDescriptor2 font)
	{
		short key = GetFontId(font);
		if (fontObjects.ContainsKey(key))
		{
			return fontObjects[key];
		}
		FontObject fontObject = new FontObject(font);
		fontObject.cboj(StringTable2.ezih(936672945));
		fontObjects[key] = fontObject;
		return fontObject;
	}

	public bool ContainsGuid(byte[] data)
	{
		return guidIds.ContainsKey(GuidFactory.ajhb(data));
	}

	/// <summary>
	/// The byte array is reduced to a Guid by GuidFactory.ajhb first, so different arrays that give
	/// the same Guid share one id.
	/// </summary>
	public short GetGuidId(byte[] data)
	{
		Guid key = GuidFactory.ajhb(data);
		if (guidIds.ContainsKey(key))
		{
			return guidIds[key];
		}
		short id = NextId();
		guidIds[key] = id;
		return id;
	}

	/// <summary>
	/// The formatted position is always stored under the entry's femx key, replacing any earlier
	/// value for that key. It reaches the entry store only when the cmhi option is positive and
	/// femy is false, and the option value is passed as the first argument.
	/// </summary>
	public void WriteText(TextEntry entry)
	{
		string text = FormatPosition(entry.femv());
		stringValues[entry.femx()] = text;
		int limit = options.cmhi();
		if (limit > 0 && !entry.femy())
		{
			entryStore.ffls(limit, entry.femx(), text);
		}
	}

	/// <summary>
	/// Unlike WriteText, the entry's own axob value is both the value tested against the cmhe limit
	/// and the first argument passed to the store. Entries whose axob is at or above the limit are
	/// dropped.
	/// </summary>
	public void WriteEntry(ShapeEntry entry)
	{
		string text = FormatPosition(entry.axnz());
		int limit = options.cmhe();
		if (entry.axob() < limit)
		{
			entryStore.ffls(entry.axob(), entry.axoc(), text);
		}
	}

	/// <summary>
	/// defaultFont stays null until this runs, and FinishDocument passes it to the header writer,
	/// so this belongs before FinishDocument(true). Run before any other font request, it gives the
	/// default font the first id, 301.
	/// </summary>
	public void InitializeDefaults()
	{
		defaultFont = FontFactory.euca().gosg(options.cmim(), FontStyle.Regular, StringTable2.ezih(936651369));
		FontObject fontObject = GetFontObject(defaultFont);
		AddValues(options.cmio(), fontObject);
		AddValues(options.cmip(), fontObject);
		AddValues(options.cmiq(), fontObject);
	}

	/// <summary>
	/// Example: after two calls from the initial state, lastId is 302 and the second call returned
	/// 302.
	/// </summary>
	public short NextId()
	{
		short id = default(short);
		id = (lastId = (short)(lastId + 1));
		return id;
	}

	public void FinishDocument(bool writeHeader)
	{
		// The header, footer and flush all come before any page is written; pages then follow in
		// the order they first received elements, each given its index.
		if (writeHeader)
		{
			HeaderWriter headerWriter = new HeaderWriter(this);
			headerWriter.crii(defaultFont);
			FooterWriter footerWriter = new FooterWriter(this);
			footerWriter.cqqo();
			GetContentWriter().didf(WriteMode.Flush, 0);
		}
		for (int i = 0; i < pages.Count; i++)
		{
			Page2 page = pages[i];
			page.bfwr(i, writeHeader);
		}
	}

	/// <summary>
	/// Only the values are passed to the font object; keys are ignored, and a value that appears
	/// under several keys is passed once for each key.
	/// </summary>
	private static void AddValues(Dictionary<string, string> values, FontObject fontObject)
	{
		foreach (KeyValuePair<string, string> item in values)
		{
			fontObject.cboj(item.Value);
		}
	}

	/// <summary>
	/// X and Y are each converted by AngleConverter2.efjg before being put into the table's format
	/// string.
	/// </summary>
	private string FormatPosition(PointF point)
	{
		string format = StringTable2.ezih(937029036);
		// The first argument is the number of distinct pages that have received elements so far.
		return string.Format(format, pageCount, AngleConverter2.efjg(point.X), AngleConverter2.efjg(point.Y));
	}

	public IDocumentOptions GetOptions()
	{
		return options;
	}

	public ContentWriter GetContentWriter()
	{
		return contentWriter;
	}

	public IList<Page2> GetPages()
	{
		return pages;
	}

	public Page2 GetCurrentPage()
	{
		return currentPage;
	}

	public FontDescriptor2 GetFont()
	{
		return defaultFont;
	}

	public Dictionary<string, string> GetStringValues()
	{
		return stringValues;
	}

	public EntryStore GetSink()
	{
		return entryStore;
	}
}
internal sealed class PenTool : ToolBase
{
	private Canvas canvas;

	public PenTool(DocumentWriter writer)
		: base(writer)
	{
		canvas = new Canvas(writer);
	}

	/// <summary>
	/// The two dicu calls and canvas.crid open the output, the visitor walks the document's clip
	/// path, and canvas.cria closes it.
	/// </summary>
	public void DrawStroke(InkDocument document)
	{
		bfwg().dicu(1, 4, false);
		bfwg().dicu(0, 4, false);
		canvas.crid();
		ClipPath clipPath = document.coku();
		PenPathVisitor visitor = new PenPathVisitor(canvas);
		clipPath.__n86353aa7b23ea6737835c80b(visitor);
		canvas.cria();
	}

	/// <summary>
	/// Emits the same opening and closing calls as DrawStroke with no path between them.
	/// </summary>
	public void ResetState()
	{
		bfwg().dicu(1, 4, false);
		bfwg().dicu(0, 4, false);
		canvas.crid();
		canvas.cria();
	}
}
/// <summary>
/// The canvas keeps the current position (crig, crih), so every point after a MoveTo is sent as a
/// delta from the last position.
/// </summary>
internal sealed class PenPathVisitor : IBoundsVisitor
{
	private readonly Canvas canvas;

	/// <summary>
	/// Set by OnStrokeBegin so that the next point received starts a new subpath with MoveTo
	/// instead of a line.
	/// </summary>
	private bool strokeStarted;

	/// <summary>
	/// Remembered from each subpath's first point so that OnStrokeEnd can draw back to it.
	/// </summary>
	private PointF startPoint = PointF.Empty;

	public PenPathVisitor(Canvas target)
	{
		canvas = target;
	}

	public void Accept(ClipPath path)
	{
		path.__n86353aa7b23ea6737835c80b(this);
	}

	public override void OnStrokeBegin(StrokeStateArgs args)
	{
		strokeStarted = true;
	}

	public override void OnStrokeEnd(StrokeStateArgs args)
	{
		if (args.cmxb())
		{
			ClosePath();
		}
	}

	/// <summary>
	/// An empty point list returns early and leaves strokeStarted set, so the next non-empty list
	/// still begins with a MoveTo.
	/// </summary>
	public override void __n792bb6eeddef6ec2f0565c99(PointsEventArgs args)
	{
		if (args.bnfw().Count <= 0)
		{
			return;
		}
		if (strokeStarted)
		{
			startPoint = args.bnfw()[0];
			MoveTo(startPoint);
			strokeStarted = false;
		}
		// The loop starts at index 0, so the first point is also passed to LineTo, which drops it
		// whenever its delta from the canvas position is zero.
		for (int i = 0; i < args.bnfw().Count; i++)
		{
			PointF point = args.bnfw()[i];
			LineTo(point);
		}
	}

	/// <summary>
	/// The anns point either opens a new subpath or is joined by a line; then each StrokeLine is
	/// drawn as a separate segment relative to the position left by that step.
	/// </summary>
	public override void OnStrokeData(StrokeDataArgs args)
	{
		if (strokeStarted)
		{
			startPoint = args.fzxq().anns();
			MoveTo(startPoint);
			strokeStarted = false;
		}
		else
		{
			LineTo(args.fzxq().anns());
		}
		StrokeLine[] lines = args.fzxq().anoa();
		foreach (StrokeLine line in lines)
		{
			DrawSegment(line.gkys(), line.gkyu());
		}
	}

	private void MoveTo(PointF point)
	{
		canvas.crib(StringMatcher.akgv(point.X), StringMatcher.akgv(point.Y));
	}

	/// <summary>
	/// Example: with the canvas at (10, 20) and the point converting to (13, 20), crif receives (3,
	/// 0); a zero delta in both axes emits nothing.
	/// </summary>
	private void LineTo(PointF point)
	{
		int dx = StringMatcher.akgv(point.X) - canvas.crig();
		int dy = StringMatcher.akgv(point.Y) - canvas.crih();
		if (dx != 0 || dy != 0)
		{
			canvas.crif(dx, dy);
		}
	}

	/// <summary>
	/// Only the offset is relative to the canvas position; width and height are the distance
	/// between the two endpoints. Example: canvas at (10, 10), from (12, 15) to (20, 15) gives
	/// crie(2, 5, 8, 0).
	/// </summary>
	private void DrawSegment(PointF from, PointF to)
	{
		int offsetX = StringMatcher.akgv(from.X) - canvas.crig();
		int offsetY = StringMatcher.akgv(from.Y) - canvas.crih();
		int width = StringMatcher.akgv(to.X) - StringMatcher.akgv(from.X);
		int height = StringMatcher.akgv(to.Y) - StringMatcher.akgv(from.Y);
		canvas.crie(offsetX, offsetY, width, height);
	}

	/// <summary>
	/// Unlike LineTo, this line is emitted even when the delta to the start point is zero.
	/// </summary>
	private void ClosePath()
	{
		canvas.crif(StringMatcher.akgv(startPoint.X) - canvas.crig(), StringMatcher.akgv(startPoint.Y) - canvas.crih());
	}
}
/// <summary>
/// All eight fields are stored in one integer: bits 0–1 kind, 2–4 alignment, 5–6 fill mode, 7–8
/// border, 9–11 shadow, and bits 12, 13 and 14 bold, italic and underlined.
/// </summary>
internal sealed class ShapeStyle : RecordBase
{
	internal enum FillMode2 : byte
	{
		None,
		Solid,
		Gradient
	}

	internal enum ShadowStyle : byte
	{
		None,
		Outer,
		Inner,
		Perspective,
		Reflection,
		Glow
	}

	internal enum BorderStyle2 : byte
	{
		None,
		Single
	}

	internal enum Alignment : short
	{
		None,
		Left,
		Center,
		Right,
		Justified,
		Distributed
	}

	private byte kind;

	private Alignment alignment;

	private FillMode2 fillMode;

	private BorderStyle2 borderStyle;

	private ShadowStyle shadowStyle;

	private bool bold;

	private bool italic;

	private bool underlined;

	internal ShapeStyle(byte kindValue, Alignment alignmentValue, FillMode2 fillModeValue, BorderStyle2 borderStyleValue, ShadowStyle shadowStyleValue, bool boldValue, bool italicValue, bool underlinedValue)
	{
		kind = kindValue;
		alignment = alignmentValue;
		fillMode = fillModeValue;
		borderStyle = borderStyleValue;
		shadowStyle = shadowStyleValue;
		bold = boldValue;
		italic = italicValue;
		underlined = underlinedValue;
	}

	internal byte GetKind()
	{
		return kind;
	}

	internal void SetKind(byte value)
	{
		kind = value;
	}

	internal Alignment GetAlignment()
	{
		return alignment;
	}

	internal void SetAlignment(Alignment value)
	{
		alignment = value;
	}

	internal FillMode2 GetFillMode()
	{
		return fillMode;
	}

	internal void SetFillMode(FillMode2 value)
	{
		fillMode = value;
	}

	internal BorderStyle2 GetBorderStyle()
	{
		return borderStyle;
	}

	internal void SetBorderStyle(BorderStyle2 value)
	{
		borderStyle = value;
	}

	internal ShadowStyle GetShadowStyle()
	{
		return shadowStyle;
	}

	internal void SetShadowStyle(ShadowStyle value)
	{
		shadowStyle = value;
	}

	internal bool GetBold()
	{
		return bold;
	}

	internal void SetBold(bool value)
	{
		bold = value;
	}

	internal bool GetItalic()
	{
		return italic;
	}

	internal void SetItalic(bool value)
	{
		italic = value;
	}

	internal bool GetUnderlined()
	{
		return underlined;
	}

	internal void SetUnderlined(bool value)
	{
		underlined = value;
	}

	/// <summary>
	/// Each field is shifted down and masked to its width. Example: 4165 gives kind 1, alignment
	/// Left (1041 &amp; 7 = 1), fill Gradient (130 &amp; 3 = 2), border 0, shadow 0 and bold set.
	/// Casts are unchecked, so a border of 2 or 3 or a shadow of 6 or 7 becomes an enum value with
	/// no named member.
	/// </summary>
	protected override void __n3badd19ed5a29df4f6f305ad(BinaryReader reader)
	{
		int flags = BinaryIntegers.gtzf(reader);
		SetKind((byte)(flags & 3));
		SetAlignment((Alignment)((flags >> 2) & 7));
		SetFillMode((FillMode2)((flags >> 5) & 3));
		SetBorderStyle((BorderStyle2)((flags >> 7) & 3));
		SetShadowStyle((ShadowStyle)((flags >> 9) & 7));
		SetBold((flags >> 12 & 1) == 1);
		SetItalic((flags >> 13 & 1) == 1);
		SetUnderlined((flags >> 14 & 1) == 1);
	}

	/// <summary>
	/// Kind is combined without a mask, so only kinds 0 to 3 survive a write and read unchanged;
	/// 4096, 8192 and 16384 are bits 12, 13 and 14.
	/// </summary>
	protected override void WriteFields(BinaryWriter writer)
	{
		int flags = GetKind() | ((int)GetAlignment() << 2) | ((int)GetFillMode() << 5) | ((int)GetBorderStyle() << 7) | ((int)GetShadowStyle() << 9) | (GetBold() ? 4096 : 0) | (GetItalic() ? 8192 : 0) | (GetUnderlined() ? 16384 : 0);
		BinaryIntegers.gtzi(writer, flags);
	}
}
/// <summary>
/// Apart from the instance accessors, each member forwards to DynamicInvoker.btjg(), using aeck
/// when nothing is returned and aejh when the boxed result is cast back. It passes a fixed key
/// string and the arguments in an object array, with this first for instance members.
/// </summary>
internal sealed class ResourceLoader2
{
	internal struct ResourceRecord
	{
		internal readonly string Key;

		internal readonly string Value;

		internal ResourceRecord(string key, string value)
		{
			Key = key;
			Value = value;
		}
	}

	private bool loaded;

	internal static bool initialized;

	internal static readonly Dictionary<string, ResourceDescriptor> typeCache;

	internal string[] names;

	internal string path;

	internal DateTime createdAt;

	internal DateTime modifiedAt;

	internal ConfigData info;

	internal List<ResourceDescriptor> descriptors;

	private static ResourceLoader2 instance;

	internal static StringTable3<string> primaryStrings;

	internal static StringTable3<string> secondaryStrings;

	internal static readonly ResourceRecord[] records;

	public ResourceLoader2()
	{
		InitializeDescriptors(ref descriptors);
	}

	/// <summary>
	/// Runs one dispatcher call with no arguments before the type is first used.
	/// </summary>
	static ResourceLoader2()
	{
		DynamicInvoker.btjg().aeck(DynamicInvoker.btje(), "il&aO`Pfg%", null);
	}

	internal void RunEntry(string name, Assembly assembly, bool flag)
	{
		DynamicInvoker.btjg().aeck(DynamicInvoker.btje(), "o#/G_`Pfg0", new object[4] { this, name, assembly, flag });
	}

	internal void RunEntry(string name, Assembly assembly)
	{
		DynamicInvoker.btjg().aeck(DynamicInvoker.btje(), "2oNVN`Pfg0", new object[3] { this, name, assembly });
	}

	internal static void RunStartup()
	{
		DynamicInvoker.btjg().aeck(DynamicInvoker.btje(), "7)[![`Pfg2", null);
	}

	private static Stream OpenResource(string name, Assembly assembly)
	{
		return (Stream)DynamicInvoker.btjg().aejh(DynamicInvoker.btje(), "3Q/hP`Pff9", new object[2] { name, assembly });
	}

	internal void RunEntry(Stream stream)
	{
		DynamicInvoker.btjg().aeck(DynamicInvoker.btje(), "6,^[X`PffH", new object[2] { this, stream });
	}

	internal static ConfigData LoadSettings()
	{
		return (ConfigData)DynamicInvoker.btjg().aejh(DynamicInvoker.btje(), "s2;gl`PfeT", null);
	}

	internal static ConfigData LoadDefaults()
	{
		return (ConfigData)DynamicInvoker.btjg().aejh(DynamicInvoker.btje(), "42f%R`PfeU", null);
	}

	internal static ConfigData LoadFor(ResourceDescriptor descriptor)
	{
		return (ConfigData)DynamicInvoker.btjg().aejh(DynamicInvoker.btje(), "@)Tt\"`PfeP", new object[1] { descriptor });
	}

	internal bool ValidateStream(Stream stream)
	{
		return (bool)DynamicInvoker.btjg().aejh(DynamicInvoker.btje(), "S]&F_`PfeN", new object[2] { this, stream });
	}

	internal static string ResolveName(string name)
	{
		return (string)DynamicInvoker.btjg().aejh(DynamicInvoker.btje(), "7`E9^`Pfg5", new object[1] { name });
	}

	internal static bool Matches(string first, string second)
	{
		return (bool)DynamicInvoker.btjg().aejh(DynamicInvoker.btje(), "C;n*-`PfgB", new object[2] { first, second });
	}

	internal static bool Matches(string first, string second, LocaleKey locale)
	{
		return (bool)DynamicInvoker.btjg().aejh(DynamicInvoker.btje(), "l,CQW`PfgD", new object[3] { first, second, locale });
	}

	internal static bool Matches(byte[] first, byte[] second, string name)
	{
		return (bool)DynamicInvoker.btjg().aejh(DynamicInvoker.btje(), "Vo?Qj`PfgY", new object[3] { first, second, name });
	}

	private static Stream OpenResourceStream(string name, Assembly assembly, bool flag)
	{
		return (Stream)DynamicInvoker.btjg().aejh(DynamicInvoker.btje(), "&]MZ)`Pfg\\", new object[3] { name, assembly, flag });
	}

	private static string GetResourceName(string name, Assembly assembly)
	{
		return (string)DynamicInvoker.btjg().aejh(DynamicInvoker.btje(), "ai207`Pfgg", new object[2] { name, assembly });
	}

	private static string GetAssemblyKey(Assembly assembly)
	{
		return (string)DynamicInvoker.btjg().aejh(DynamicInvoker.btje(), "]u@n+`Pfge", new object[1] { assembly });
	}

	private static Stream FindResource(Assembly assembly, string name)
	{
		return (Stream)DynamicInvoker.btjg().aejh(DynamicInvoker.btje(), "HbdP9`Pfg7", new object[2] { assembly, name });
	}

	private static Stream OpenStream(string name)
	{
		return (Stream)DynamicInvoker.btjg().aejh(DynamicInvoker.btje(), "BY_O&`Pfg4", new object[1] { name });
	}

	internal static StringTable3<string> LoadStrings(string name, LocaleKey locale)
	{
		return (StringTable3<string>)DynamicInvoker.btjg().aejh(DynamicInvoker.btje(), "Z,\"8o`PfgN", new object[2] { name, locale });
	}

	private static XmlNodeList LoadNodes(string name)
	{
		return (XmlNodeList)DynamicInvoker.btjg().aejh(DynamicInvoker.btje(), "]YMG%`Pfg^", new object[1] { name });
	}

	internal static LocaleKey LoadTable(string name)
	{
		return (LocaleKey)DynamicInvoker.btjg().aejh(DynamicInvoker.btje(), "ZG=Ap`Pfgj", new object[1] { name });
	}

	private static bool IsKnown(string name)
	{
		return (bool)DynamicInvoker.btjg().aejh(DynamicInvoker.btje(), "pqXea`Pfgf", new object[1] { name });
	}

	private static bool IsValid(string name)
	{
		return (bool)DynamicInvoker.btjg().aejh(DynamicInvoker.btje(), "._rs=`Pfgg", new object[1] { name });
	}

	private static ResourceLoader2 GetInstance()
	{
		return instance;
	}

	internal static void SetInstance(ResourceLoader2 loader)
	{
		instance = loader;
	}

	/// <summary>
	/// The list is boxed into the argument array and read back in the finally block, so a list the
	/// dispatcher put into arguments[0] reaches the caller's reference even when the call throws.
	/// </summary>
	private static void InitializeDescriptors(ref List<ResourceDescriptor> list)
	{
		object[] arguments = new object[1] { list };
		try
		{
			DynamicInvoker.btjg().aeck(DynamicInvoker.btje(), "Mo<NM`Pfg'", arguments);
		}
		finally
		{
			list = (List<ResourceDescriptor>)arguments[0];
		}
	}
}
internal static class ScopeFactory
{
	/// <summary>
	/// The delegate comes from GenericCache through cytz&lt;short&gt;() and is called with the
	/// owner and state; the result is whatever that delegate returns.
	/// </summary>
	public static IDisposable BeginScope(object owner, Tuple<object, DataSource> state)
	{
		return GenericCache<Func<object, Tuple<object, DataSource>, IDisposable>>.cytz<short>()(owner, state);
	}
}
internal sealed class DurationTokenRule : SymbolProviderBase
{
	[System.Runtime.CompilerServices.SpecialName]
	public override bool IsBreaking()
	{
		return false;
	}

	/// <summary>
	/// Exactly three table strings are recognized.
	/// </summary>
	public override bool IsRecognizedToken(string token)
	{
		if (!StringTable2.ezih(935767722).Equals(token) && !StringTable2.ezih(935767718).Equals(token))
		{
			return StringTable2.ezih(935767729).Equals(token);
		}
		return true;
	}

	/// <summary>
	/// The text from position onward is normalized with TokenNormalizer.ejgc, and state.ebtp grows
	/// by the style value times 1 for the first token and 2 for the second. Every other token,
	/// recognized or not, adds half.
	/// </summary>
	public override List<LayoutElement> ParseToken(string text, StyleContext style, LayoutContext2.ParseState state, int position)
	{
		string rest = text.Substring(position);
		string token = TokenNormalizer.ejgc(rest);
		if (StringTable2.ezih(935767722).Equals(token))
		{
			state.ebtp += style.__nf18034f404cfe03b538d2235();
		}
		else if (StringTable2.ezih(935767718).Equals(token))
		{
			state.ebtp += 2f * style.__nf18034f404cfe03b538d2235();
		}
		else
		{
			state.ebtp += style.__nf18034f404cfe03b538d2235() / 2f;
		}
		// Leaves the position on the token's last character; example: position 5 with a
		// three-character token gives 7, also stored in cwhu.
		position += token.Length - 1;
		cwhu = position;
		List<LayoutElement> list = new List<LayoutElement>();
		// A single NullParseNode is returned, so the token only moves the layout state.
		list.Add(new NullParseNode(null));
		return list;
	}
}
internal sealed class ExceptionXmlWriter
{
	/// <summary>
	/// A null exception throws at once; otherwise the whole tree is written under a root element
	/// whose name comes from the string table.
	/// </summary>
	public static string ToXmlString(Exception exception)
	{
		if (exception == null)
		{
			throw new ArgumentNullException(StringTable2.ezih(936564360));
		}
		StringWriter stringWriter = new StringWriter();
		using (XmlWriter writer = XmlWriter.Create(stringWriter))
		{
			WriteException(writer, StringTable2.ezih(936564357), exception);
		}
		return stringWriter.ToString();
	}

	/// <summary>
	/// Inner exceptions are written recursively as nested child elements, and the null at the end
	/// of the chain ends the recursion.
	/// </summary>
	internal static void WriteException(XmlWriter writer, string elementName, Exception exception)
	{
		if (exception == null)
		{
			return;
		}
		writer.WriteStartElement(elementName);
		writer.WriteElementString(StringTable2.ezih(936877331), EscapeXml(exception.Message));
		writer.WriteElementString(StringTable2.ezih(936407366), EscapeXml(exception.Source));
		writer.WriteElementString(StringTable2.ezih(936564373), EscapeXml(exception.StackTrace));
		WriteException(writer, StringTable2.ezih(936564388), exception.InnerException);
		writer.WriteEndElement();
	}

	/// <summary>
	/// The builder is created only at the first invalid character, copying everything before it, so
	/// a string with no invalid characters comes back as the same instance. Each invalid character
	/// becomes a table prefix followed by its code formatted with a table format string.
	/// </summary>
	internal static string EscapeXml(string value)
	{
		if (value == null)
		{
			return null;
		}
		StringBuilder stringBuilder = null;
		for (int i = 0; i < value.Length; i++)
		{
			char c = value[i];
			// A valid surrogate pair is kept together; a lone surrogate lies between 0xD7FF and
			// 0xE000, so IsValidXmlChar rejects it and it gets escaped.
			if (char.IsHighSurrogate(c) && i + 1 < value.Length && char.IsLowSurrogate(value[i + 1]))
			{
				stringBuilder?.Append(c).Append(value[i + 1]);
				i++;
			}
			else if (!IsValidXmlChar(c))
			{
				stringBuilder = stringBuilder ?? new StringBuilder(value.Length + 16).Append(value, 0, i);
				stringBuilder.Append(StringTable2.ezih(936403135)).Append(((int)c).ToString(StringTable2.ezih(936403126), CultureInfo.InvariantCulture));
			}
			else
			{
				stringBuilder?.Append(c);
			}
		}
		if (stringBuilder == null)
		{
			return value;
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Accepts tab, line feed, carriage return, 0x20 to 0xD7FF and 0xE000 to 0xFFFD, the XML 1.0
	/// character ranges within one UTF-16 unit; for example 0x01 and 0xFFFE are rejected.
	/// </summary>
	private static bool IsValidXmlChar(char c)
	{
		if (c != '\t' && c != '\n' && c != '\r')
		{
			if (c >= ' ' && c <= '\ud7ff')
			{
				return true;
			}
			if (c >= '\ue000')
			{
				return c <= '\ufffd';
			}
			return false;
		}
		return true;
	}
}
