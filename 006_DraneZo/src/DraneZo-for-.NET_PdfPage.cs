/*
 * Gathers the content of one output page, including fonts, converted images, text blocks, paths
 * and tables, each keyed by a short handle, and then serialises it. The Register methods hand out
 * handles from the inner writer and queue items, so they must run before WriteContent.
 * WriteContent writes fonts, images, text blocks, paths and tables in that order, then either a
 * symbol record or a link record for the page, and ends with a show-frame tag. Width and height
 * are stored in twips, not points.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal sealed class PdfPage : SessionHolder
{
	private short pageId;

	private int width;

	private int height;

	/// <summary>
	/// These maps are keyed by handle, and Dictionary.Add throws on a duplicate key, so each handle
	/// must be new.
	/// </summary>
	private Dictionary<short, TextBlock2> textBlocks = new Dictionary<short, TextBlock2>();

	private Dictionary<short, GraphicsPath2> paths = new Dictionary<short, GraphicsPath2>();

	private Dictionary<short, TableWriter2> tables = new Dictionary<short, TableWriter2>();

	/// <summary>
	/// Fonts are kept in first-seen order, and each is queued only once per inner writer.
	/// </summary>
	private List<ItemSettings> fonts = new List<ItemSettings>();

	private Dictionary<short, byte[]> images = new Dictionary<short, byte[]>();

	private Dictionary<short, ElementKey> paints = new Dictionary<short, ElementKey>();

	public PdfPage(PageBuilder2 builder, short pageId, System.Drawing.SizeF size)
		: base(builder)
	{
		this.pageId = pageId;
		width = UnitConversion.PointsToRoundedTwips(size.Width);
		height = UnitConversion.PointsToRoundedTwips(size.Height);
	}

	public void WriteContent(int index, bool exportSymbol)
	{
		FontWriter fontWriter = new FontWriter(GetInner());
		foreach (ItemSettings item in fonts)
		{
			fontWriter.WriteFont(item);
		}
		FrameWriter frameWriter = new FrameWriter(GetInner());
		foreach (KeyValuePair<short, byte[]> item2 in images)
		{
			frameWriter.WriteFrame(item2.Value, item2.Key);
		}
		GraphicsPathWriter pathWriter = new GraphicsPathWriter(GetInner());
		foreach (KeyValuePair<short, TextBlock2> item3 in textBlocks)
		{
			pathWriter.WritePath(item3.Value, item3.Key);
		}
		BoxRenderer boxRenderer = new BoxRenderer(GetInner());
		foreach (KeyValuePair<short, GraphicsPath2> item4 in paths)
		{
			boxRenderer.RenderBox(item4.Value, item4.Key);
		}
		foreach (KeyValuePair<short, TableWriter2> item5 in tables)
		{
			item5.Value.WriteTable();
		}
		// The page index fills the format text and gives the name used by either the symbol or the
		// link record.
		string text = string.Format(StringDecoder2.GetString(1580884076), index);
		if (exportSymbol)
		{
			WriteSymbol(text, pageId);
		}
		else
		{
			FieldDescriptor pageLinks = new FieldDescriptor(pageId, null, (short)index, text);
			PacketEncoder encoder = new PacketEncoder(GetInner());
			encoder.WriteStatusFlags(pageLinks);
		}
		GetSnapshot().WriteTagHeader(ContentType2.ShowFrame, 0);
	}

	public short RegisterXObject(TextBlock2 block)
	{
		ItemSettings settings = block.GetFont().GetSettings();
		// A font is queued only when the inner writer lacks it, but the block's text is always
		// added to the font object, so its glyph set covers every block.
		if (!GetInner().HasFont(settings))
		{
			fonts.Add(settings);
		}
		GetInner().GetFontObject(settings).AddText(block.GetText());
		short num = GetInner().NextHandle();
		textBlocks.Add(num, block);
		return num;
	}

	public short RegisterAnnotation(GraphicsPath2 path)
	{
		short num = GetInner().NextHandle();
		paths.Add(num, path);
		// Brush images used by the stroke paint or by the pen are queued now, so WriteContent
		// writes them before the path that uses them.
		if (path.GetStrokePaint() != null)
		{
			RegisterBrushImage(path.GetStrokePaint());
		}
		if (path.GetPen() != null && path.GetPen().GetBrush() != null)
		{
			RegisterBrushImage(path.GetPen().GetBrush());
		}
		return num;
	}

	private void RegisterBrushImage(ScaledSource source)
	{
		// Only hatch and texture brushes produce image bytes; any other kind adds nothing.
		switch (source.GetSource())
		{
		case BrushKind.Hatch:
			RegisterImageBytes(GlyphBitmapCache.GetBitmap((HatchFill)(object)source));
			break;
		case BrushKind.Texture:
			RegisterImageBytes(((ImageFill2)(object)source).EncodeImage());
			break;
		}
	}

	public void RegisterImageBytes(byte[] data)
	{
		// Images are deduplicated by content. The handle comes from the bytes as passed, and the
		// bytes are then converted at the configured JPEG quality before being queued under that
		// handle.
		if (!GetInner().HasGuid(data))
		{
			short num = GetInner().GetGuidHandle(data);
			data = ImageConverter.Convert(data, GetInner().GetOptions().GetJpegQuality());
			images[num] = data;
		}
	}

	public void AddForm(TableWriter2 table)
	{
		// Tables are keyed by their own index rather than by a new handle.
		tables.Add(table.GetTableIndex(), table);
	}

	public void SetPaint(short Id, ElementKey state)
	{
		paints[Id] = state;
	}

	/// <summary>
	/// Writes two length-patched records. The first holds a count of 1, the name and the embedded
	/// payload with a placeholder name replaced, tagged DoAbc. The second holds a count of 1, the
	/// id and the name, tagged SymbolClass.
	/// </summary>
	private void WriteSymbol(string name, short id)
	{
		SizeFieldWriter sizeWriter = new SizeFieldWriter(GetInner());
		sizeWriter.WritePlaceholder();
		GetSnapshot().WriteInt32(1);
		GetSnapshot().WriteString(name);
		string text = Convert.ToBase64String(EmbeddedResources.GetPayloadData());
		string text2 = Convert.ToBase64String(Encoding.UTF8.GetBytes(StringDecoder2.GetString(1580884095)));
		string text3 = Convert.ToBase64String(Encoding.UTF8.GetBytes(name));
		// The swap is done on Base64 text. The last two characters of each encoding are dropped
		// because they depend on padding and on the bytes that follow.
		text = text.Replace(text2.Substring(0, text2.Length - 2), text3.Substring(0, text3.Length - 2));
		GetSnapshot().WriteBytes(Convert.FromBase64String(text));
		sizeWriter.PatchLength(ContentType2.DoAbc);
		sizeWriter.WritePlaceholder();
		GetSnapshot().WriteInt16(1);
		GetSnapshot().WriteInt16(id);
		GetSnapshot().WriteString(name);
		sizeWriter.PatchLength(ContentType2.SymbolClass);
	}

	public short GetPageId()
	{
		return pageId;
	}

	public int GetWidth()
	{
		return width;
	}

	public int GetHeight()
	{
		return height;
	}

	public Dictionary<short, ElementKey> GetPaints()
	{
		return paints;
	}
}
