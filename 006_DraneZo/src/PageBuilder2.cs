/*
 * Collects pages and shared resources for one output stream. BeginPage creates the current page,
 * and CompletePage attaches its form, stores it and advances pageCount, so the two must be called
 * in pairs. Fonts and GUIDs each get a short handle from one shared counter, and each is cached so
 * repeated requests return the same handle. Field and label positions are formatted with the
 * current page count and recorded for the link table. Finish then writes the optional embedded
 * resources, followed by each page's content in order. InitializeFonts must run before Finish,
 * because Finish writes defaultFont.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

internal sealed class PageBuilder2
{
	private RenderOptions2 options;

	private BitWriter5 writer;

	private PdfPage currentPage;

	private int pageCount;

	private OrderedEntryList linkTable;

	private ItemSettings defaultFont;

	/// <summary>
	/// NextHandle pre-increments, so the first handle issued is 301; fonts and GUIDs share this
	/// counter, so their handles never coincide.
	/// </summary>
	private short lastHandle = 300;

	private Dictionary<ItemSettings, short> fontHandles = new Dictionary<ItemSettings, short>();

	private Dictionary<short, GlyphMapper> fontObjects = new Dictionary<short, GlyphMapper>();

	private Dictionary<Guid, short> guidHandles = new Dictionary<Guid, short>();

	private Dictionary<string, string> fieldValues = new Dictionary<string, string>();

	private List<PdfPage> pages = new List<PdfPage>();

	public PageBuilder2(Stream stream, RenderOptions2 renderOptions)
	{
		writer = new BitWriter5(stream);
		options = renderOptions;
		linkTable = new OrderedEntryList(options.GetHeight());
	}

	public void BeginPage(short pageNumber, SizeF size)
	{
		currentPage = new PdfPage(this, pageNumber, size);
	}

	public void CompletePage(TableWriter2 table)
	{
		currentPage.AddForm(table);
		pages.Add(currentPage);
		pageCount++;
	}

	public bool HasFont(ItemSettings font)
	{
		return fontHandles.ContainsKey(font);
	}

	/// <summary>
	/// The first request for a font allocates a new handle; later requests for an equal
	/// ItemSettings key return the cached one.
	/// </summary>
	public short GetFontHandle(ItemSettings font)
	{
		if (fontHandles.ContainsKey(font))
		{
			return fontHandles[font];
		}
		short handle = NextHandle();
		fontHandles[font] = handle;
		return handle;
	}

	/// <summary>
	/// The mapper is keyed by the font's handle, so it is created at most once per font and starts
	/// with a fixed string already mapped.
	/// </summary>
	public GlyphMapper GetFontObject(ItemSettings font)
	{
		short key = GetFontHandle(font);
		if (fontObjects.ContainsKey(key))
		{
			return fontObjects[key];
		}
		GlyphMapper mapper = new GlyphMapper(font);
		mapper.MapText(StringDecoder2.GetString(1580706615));
		fontObjects[key] = mapper;
		return mapper;
	}

	public bool HasGuid(byte[] data)
	{
		return guidHandles.ContainsKey(GuidConverter.ToGuid(data));
	}

	public short GetGuidHandle(byte[] data)
	{
		Guid key = GuidConverter.ToGuid(data);
		if (guidHandles.ContainsKey(key))
		{
			return guidHandles[key];
		}
		short handle = NextHandle();
		guidHandles[key] = handle;
		return handle;
	}

	/// <summary>
	/// A repeated prefix overwrites the earlier location. The link table gets an entry only when
	/// depth is positive and the point does not start with the marker, and the entry is inserted at
	/// level depth.
	/// </summary>
	public void RegisterFieldValue(LabeledPoint point)
	{
		string text = FormatLocation(point.GetPosition());
		fieldValues[point.GetPrefix()] = text;
		int depth = options.GetDepth();
		if (depth > 0)
		{
			if (!point.StartsWithMarker())
			{
				linkTable.Insert(depth, point.GetPrefix(), text);
			}
		}
	}

	/// <summary>
	/// Only labels whose order is below the width are linked; for example, width 3 admits orders 0,
	/// 1 and 2.
	/// </summary>
	public void RegisterValue(PositionedLabel label)
	{
		string text = FormatLocation(label.GetLocation());
		int width = options.GetWidth();
		if (label.GetOrder() < width)
		{
			linkTable.Insert(label.GetOrder(), label.GetLabel(), text);
		}
	}

	public void InitializeFonts()
	{
		defaultFont = FontConfiguration.GetInstance().ResolveFont(options.GetTag(), FontStyle.Regular, StringDecoder2.GetString(1580728209));
		GlyphMapper mapper = GetFontObject(defaultFont);
		MapValues(options.GetAttributes(), mapper);
		MapValues(options.GetStyles(), mapper);
		MapValues(options.GetMetadata(), mapper);
	}

	public short NextHandle()
	{
		return lastHandle = (short)(lastHandle + 1);
	}

	/// <summary>
	/// With embedResources, the font, the exported report and a closing ContentType2 entry are
	/// written before any page content; each page then receives its zero-based index.
	/// </summary>
	public void Finish(bool embedResources)
	{
		if (embedResources)
		{
			FontWriter fontWriter = new FontWriter(this);
			fontWriter.WriteFont(defaultFont);
			ReportExporter3 exporter = new ReportExporter3(this);
			exporter.Export();
			GetWriter().WriteEnumAndIndex(ContentType2.Option1, 0);
		}
		for (int i = 0; i < pages.Count; i++)
		{
			pages[i].WriteContent(i, embedResources);
		}
	}

	private static void MapValues(Dictionary<string, string> values, GlyphMapper mapper)
	{
		foreach (KeyValuePair<string, string> item in values)
		{
			mapper.MapText(item.Value);
		}
	}

	/// <summary>
	/// pageCount counts completed pages, so while a page is being built it equals that page's
	/// zero-based index; X and Y are converted to rounded twips.
	/// </summary>
	private string FormatLocation(PointF point)
	{
		return string.Format(StringDecoder2.GetString(1580885985), pageCount, UnitConversion.PointsToRoundedTwips(point.X), UnitConversion.PointsToRoundedTwips(point.Y));
	}

	public RenderOptions2 GetOptions()
	{
		return options;
	}

	public BitWriter5 GetWriter()
	{
		return writer;
	}

	public IList<PdfPage> GetPages()
	{
		return pages;
	}

	public PdfPage GetCurrentPage()
	{
		return currentPage;
	}

	public ItemSettings GetDefaultFont()
	{
		return defaultFont;
	}

	public Dictionary<string, string> GetFieldValues()
	{
		return fieldValues;
	}

	public OrderedEntryList GetLinkTable()
	{
		return linkTable;
	}
}
