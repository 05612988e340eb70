/*
 * Turns binary blocks, text shapes and token streams into diagram records and drawing output.
 * StyleCollection2 decodes name/id entry tables from raw bytes and resolves names through a shared
 * string table, using one of two layouts picked by version. GlyphRenderer writes text shapes
 * through a writer, swapping in a fallback font when glyphs are missing and tracking the last text
 * position so later moves can be written as relative offsets. The remaining types are small
 * records, a sheet context holding its stores under one root, polyline bounds, and a token reader
 * that fills a ColorSettings value by value.
 */
using System;
using System.Drawing;
using System.Text;
using Aspose.Diagram;

/// <summary>
/// Ordered list of EntryData, each holding an id and two names, decoded from the byte buffer in
/// data with names taken from stringLoader.
/// </summary>
internal sealed class StyleCollection2 : Collection<EntryData>
{
	private byte[] data;

	private StringTableLoader stringLoader;

	/// <summary>
	/// Both decoding constructors store the bytes and the string table before calling Parse,
	/// because Parse reads both fields.
	/// </summary>
	public StyleCollection2(RecordNode node, StringTableLoader loader, int version)
	{
		this.data = node.GetReader().oip();
		this.stringLoader = loader;
		this.Parse(version);
	}

	public StyleCollection2(BlockSegment segment, StringTableLoader loader, int version)
	{
		this.data = segment.GetData();
		this.stringLoader = loader;
		this.Parse(version);
	}

	/// <summary>
	/// Leaves data unset and does not parse, so records come only from AddRecord or a later Load
	/// call.
	/// </summary>
	public StyleCollection2(StringTableLoader loader)
	{
		this.stringLoader = loader;
	}

	public StringTableLoader GetStringTable()
	{
		return this.stringLoader;
	}

	/// <summary>
	/// Appends and returns the new record's position; it equals the count minus one at the moment
	/// of adding.
	/// </summary>
	public int AddRecord(EntryData record)
	{
		InnerList.Add(record);
		int index = InnerList.Count - 1;
		return index;
	}

	public void RemoveRecord(EntryData record)
	{
		InnerList.Remove(record);
	}

	/// <summary>
	/// Linear scan that returns the first record whose id matches, or null when none does or the
	/// list is empty.
	/// </summary>
	public EntryData FindById(long id)
	{
		EntryData result = null;
		foreach (EntryData item in InnerList)
		{
			if (item.GetId() == id)
			{
				result = item;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Appends the decoded entries to any already held; use LoadReplacing with replace set to true
	/// to drop old entries first.
	/// </summary>
	public void Load(BlockSegment segment, int version)
	{
		this.LoadReplacing(segment, false, version);
	}

	public void LoadReplacing(BlockSegment segment, bool replace, int version)
	{
		if (replace)
		{
			InnerList.Clear();
		}
		this.data = segment.GetData();
		this.Parse(version);
	}

	public void LoadFromStream(RecordNode node, int version)
	{
		this.data = node.GetReader().oip();
		this.Parse(version);
	}

	/// <summary>
	/// Version above 5 means 32-bit fields: a count, then per entry a name index, an alternate
	/// index and an id. Version 5 or lower means 16-bit fields: a count, then a string index and an
	/// id per entry. Indexes are positions in the string table, and a negative index yields an
	/// empty name.
	/// </summary>
	private void Parse(int version)
	{
		int offset = 0;
		if (version > 5)
		{
			// Offset stays at 0 here, and each loop pass adds 4 first. Entry 0 therefore reads its
			// name index at 4, its alternate at 8 and its id at 12, and entry 1 starts at 16.
			int count = BinaryConverter.ReadInt32(this.data, offset);
			for (int i = 0; i < count; i++)
			{
				offset += 4;
				// Stops once fewer than about 8 bytes remain for this entry, even if count
				// promises more entries.
				if (offset >= this.data.Length - 4)
				{
					break;
				}
				int nameIndex = BinaryConverter.ReadInt32(this.data, offset);
				// A name index at or past the end of the string table skips the entry: the else
				// branch adds 8, moving onto the id field, and the next pass's +4 reaches the next
				// entry.
				if (nameIndex < this.GetStringTable().GetStrings().Count)
				{
					string name = ((nameIndex >= 0) ? this.GetStringTable().GetStrings()[nameIndex] : string.Empty);
					offset += 4;
					int alternateIndex = BinaryConverter.ReadInt32(this.data, offset);
					// Skipping here moves the offset onto the id field, so the next
					// iteration's +4 lands on the next entry.
					if (alternateIndex >= this.GetStringTable().GetStrings().Count)
					{
						offset += 4;
						continue;
					}
					string alternateName = ((alternateIndex >= 0) ? this.GetStringTable().GetStrings()[alternateIndex] : string.Empty);
					offset += 4;
					// Stops instead of reading a truncated id when the buffer ends inside this
					// entry.
					if (offset + 4 > this.data.Length)
					{
						break;
					}
					int id = BinaryConverter.ReadInt32(this.data, offset);
					// The offset stays on the id, and the next iteration adds 4. Consecutive
					// entries therefore start 12 bytes apart.
					// Each name stands in for the other when one is empty, so a record has an
					// empty name only when both indexes were negative or both strings were empty.
					if (name == string.Empty)
					{
						name = alternateName;
					}
					if (alternateName == string.Empty)
					{
						alternateName = name;
					}
					this.AddRecord(new EntryData(id, name, alternateName));
				}
				else
				{
					offset += 8;
				}
			}
			return;
		}
		// Legacy layout: entries are 4 bytes each after a 2-byte count. For example, count 2 with
		// entries at offsets 2 and 6 gives ids read at 4 and 8.
		int entryCount = BinaryConverter.ReadInt16(this.data, offset);
		offset += 2;
		for (int i = 0; i < entryCount; i++)
		{
			int stringIndex = BinaryConverter.ReadInt16(this.data, offset);
			// Out-of-range or negative indexes give an empty name here instead of skipping, and
			// both names of the record get the same value.
			string value = ((stringIndex >= 0 && stringIndex < this.GetStringTable().GetStrings().Count) ? this.GetStringTable().GetStrings()[stringIndex] : string.Empty);
			offset += 2;
			int entryId = BinaryConverter.ReadInt16(this.data, offset);
			offset += 2;
			this.AddRecord(new EntryData(entryId, value, value));
		}
	}
}
/// <summary>
/// Holds a sheet's name, version, identifier and four stores, all created with the same RootSheet
/// as their parent context.
/// </summary>
internal sealed class SheetContext
{
	/// <summary>
	/// Root context whose name comes from the owning SheetContext, which also stores a reference to
	/// its owner.
	/// </summary>
	internal sealed class RootSheet : ParentContext
	{
		private SheetContext owner;

		internal RootSheet(SheetContext context, ParentContext parent) : base(context.GetRootName(), parent)
		{
			this.owner = context;
		}

		internal RootSheet(SheetContext context) : this(context, (ParentContext)null)
		{
		}
	}

	private ParentContext root;

	private string name;

	private int version;

	private Guid identifier;

	private ShapeCollection5 cellStore;

	private ItemCollection5 sectionStore;

	private ParentedCollection styleStore;

	private ItemCollection5 protectedSections;

	internal SheetContext(ParentContext parent)
	{
		// The root is built first because each store constructor takes GetRoot(); reordering these
		// lines would give the stores a null parent.
		this.root = new RootSheet(this, parent);
		this.cellStore = new ShapeCollection5(this.GetRoot());
		this.sectionStore = new ItemCollection5(this.GetRoot());
		this.styleStore = new ParentedCollection(this.GetRoot());
		// Same store type as sectionStore, but built with the extra true argument.
		this.protectedSections = new ItemCollection5(this.GetRoot(), true);
	}

	public string GetName()
	{
		return this.name;
	}

	public void SetName(string value)
	{
		this.name = value;
	}

	public int GetVersion()
	{
		return this.version;
	}

	public void SetVersion(int value)
	{
		this.version = value;
	}

	public Guid GetIdentifier()
	{
		return this.identifier;
	}

	public void SetIdentifier(Guid value)
	{
		this.identifier = value;
	}

	public ShapeCollection5 GetCellStore()
	{
		return this.cellStore;
	}

	public ItemCollection5 GetSectionStore()
	{
		return this.sectionStore;
	}

	public ParentedCollection GetStyleStore()
	{
		return this.styleStore;
	}

	public ItemCollection5 GetProtectedSections()
	{
		return this.protectedSections;
	}

	/// <summary>
	/// Returns false in every case.
	/// </summary>
	internal bool IsReadOnly()
	{
		return false;
	}

	internal ParentContext GetRoot()
	{
		return this.root;
	}

	internal string GetRootName()
	{
		return StringTable.GetString2(-231282043);
	}
}
/// <summary>
/// Immutable pair of a source object and a location string, both set once in the constructor.
/// </summary>
internal sealed class ResourceReference
{
	private readonly bor source;

	private readonly string location;

	internal ResourceReference(bor source, string location)
	{
		this.source = source;
		this.location = location;
	}

	public bor GetSource()
	{
		return this.source;
	}

	public string GetLocation()
	{
		return this.location;
	}
}
/// <summary>
/// Numeric record whose stored value is in square inches; the constructor and FormatText convert to
/// and from hectares with the same extra argument, 4.
/// </summary>
internal sealed class NumberRecord : NumericRecord
{
	public NumberRecord(byte[] data, int offset) : base(data, offset)
	{
	}

	public NumberRecord(double hectares) : base(0.0)
	{
		this.SetValue(DiagramValueConverter.HectaresToSquareInches(hectares, 4));
	}

	public override string FormatText(params string[] args)
	{
		double hectares = DiagramValueConverter.SquareInchesToHectares(this.GetValue(), 4);
		return string.Format(StringTable.GetString2(-231418418), DiagramValueConverter.FormatInvariantNumber(hectares));
	}

	/// <summary>
	/// Output is GetLength() bytes with tag byte 37 first and the double's bytes copied from index
	/// 1; any remaining bytes stay zero.
	/// </summary>
	public override byte[] SerializeBytes()
	{
		byte[] result = new byte[this.GetLength()];
		result[0] = 37;
		byte[] valueBytes = BinaryConverter.CreateDoubleBytes(this.GetValue());
		Array.Copy(valueBytes, 0, result, 1, valueBytes.Length);
		return result;
	}
}
internal sealed class DrawingRecord : BaseRecord
{
	public DrawingRecord(byte[] data, int offset, ShapeTextResolver resolver) : base(data, offset, resolver)
	{
	}

	public DrawingRecord(int first, int second, int third, ShapeTextResolver resolver) : base(first, second, third, resolver)
	{
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override string GetRecordName()
	{
		return StringTable.GetString2(-231395256);
	}
}
/// <summary>
/// Stateful text writer: inTextBlock, the last matrix and position, and a pending operator string
/// carry over between RenderShape calls, so shapes must be rendered in order within one block and
/// EndBlock called at the end.
/// </summary>
internal sealed class GlyphRenderer
{
	private readonly BlockContext context;

	private readonly MaskEncoder writer;

	private bool inTextBlock;

	private float currentX;

	private float currentY;

	private TransformMatrix currentMatrix;

	private string pendingOperator;

	internal GlyphRenderer(BlockContext context, MaskEncoder writer)
	{
		this.context = context;
		this.writer = writer;
	}

	/// <summary>
	/// Joins the two names between fixed table strings and a closing bracket; used for the
	/// font-substitution warning text.
	/// </summary>
	internal static string FormatRange(string from, string to)
	{
		StringBuilder builder = new StringBuilder(StringTable.GetString2(-231343638));
		builder.Append(from);
		builder.Append(StringTable.GetString2(-231343669));
		builder.Append(to);
		builder.Append(']');
		return builder.ToString();
	}

	/// <summary>
	/// Per shape: optional strikeout line, open block, font check and substitution, font and
	/// line-spacing setup, positioning, render mode and colors, then the glyphs.
	/// </summary>
	internal void RenderShape(TextShape shape)
	{
		TextMeasurer measurer = shape.GetTextStyle();
		StringBuilder builder = new StringBuilder(64);
		// Draws the strikeout before BeginBlock, wrapped in the context's paired wmh/wmi calls,
		// with line width FontSize()*5. The line runs from left to left+width at bottom minus
		// height/2.5, scaled by 72. For example, bottom 10 and height 5 put it at (10-2)*72 = 576.
		if (measurer.IsStrikeout())
		{
			this.context.sxt().wmh(this.writer);
			this.context.sxt().wmj(measurer.FontSize() * 5f, this.writer);
			builder.Length = 0;
			BinaryWriterBase.mos(shape.GetForeColor().ToColor(), builder);
			builder.Append(StringTable.GetString2(-231343710));
			this.writer.mbx(builder.ToString());
			builder.Length = 0;
			BinaryWriterBase.mos(shape.GetLeft() * 72f, builder);
			builder.Append(' ');
			BinaryWriterBase.mos((shape.GetBottom() - shape.GetSize().Height / 2.5f) * 72f, builder);
			builder.Append(StringTable.GetString2(-231343692));
			this.writer.mbx(builder.ToString());
			builder.Length = 0;
			BinaryWriterBase.mos((shape.GetLeft() + shape.GetSize().Width) * 72f, builder);
			builder.Append(' ');
			BinaryWriterBase.mos((shape.GetBottom() - shape.GetSize().Height / 2.5f) * 72f, builder);
			builder.Append(StringTable.GetString2(-231343731));
			this.writer.mbx(builder.ToString());
			this.writer.mbx(StringTable.GetString2(-231342247));
			this.context.sxt().wmi(this.writer);
		}
		this.BeginBlock();
		// When the requested font cannot draw every character, ResolveFont picks a substitute. A
		// FontSubstitution warning naming both fonts is sent only if a warning callback is
		// present.
		if (!GlyphRenderer.HasAllGlyphs(measurer, shape.GetText()))
		{
			string originalName = measurer.FontName();
			measurer = GlyphRenderer.ResolveFont(measurer, shape.GetText());
			if (this.context.sxj().rse() != null)
			{
				string message = GlyphRenderer.FormatRange(originalName, measurer.FontName());
				this.context.sxj().rse().Warning(new WarningInfo(WarningType.FontSubstitution, message));
			}
		}
		FontDescriptorWriter font = this.context.sxk().pav(measurer);
		this.context.sxt().wmh(font, measurer.FontSize() * 72f, this.writer);
		this.context.sxt().wmi(shape.GetLineSpacing(), this.writer);
		this.UpdatePosition(font, shape);
		// A back color or synthetic bold selects mode 2, with fill from the fore color when one is
		// set, or mode 1 otherwise. Plain text uses mode 0 filled with the fore color.
		if (shape.GetBackColor() != ArgbColor.Empty || font.IsSyntheticBold())
		{
			if (shape.GetForeColor() != ArgbColor.Empty)
			{
				this.SetRenderMode(2);
				this.context.sxt().wmh(shape.GetForeColor(), false, this.writer);
			}
			else
			{
				this.SetRenderMode(1);
			}
			if (font.IsSyntheticBold())
			{
				// Synthetic bold strokes with a width of font size/30, so a 12-size font gets 0.4.
				// The stroke color is the fore color, or the back color when no fore color is set.
				float lineWidth = shape.GetTextStyle().FontSize() / 30f;
				this.writer.mbw(StringTable.GetString2(-231356366), NumberFormatter.jdt(lineWidth));
				ArgbColor strokeColor = ((shape.GetForeColor() != ArgbColor.Empty) ? shape.GetForeColor() : shape.GetBackColor());
				this.context.sxt().wmh(strokeColor, true, this.writer);
			}
			else
			{
				// Without synthetic bold, the outline uses a fixed line width and the back color.
				this.writer.mbw(StringTable.GetString2(-231356366), NumberFormatter.jdt(0.0069444445f));
				this.context.sxt().wmh(shape.GetBackColor(), true, this.writer);
			}
		}
		else
		{
			this.SetRenderMode(0);
			this.context.sxt().wmh(shape.GetForeColor(), false, this.writer);
		}
		bool mapped = this.WriteText(shape, font);
		bool hasLineSpacing = shape.GetLineSpacing() != 0f;
		// The tracked x moves by the shape width only when MapCharacters returned false and line
		// spacing is zero. UpdatePosition compares the next shape's position against this advanced
		// x.
		bool advance = !mapped && !hasLineSpacing;
		if (advance)
		{
			this.currentX += shape.GetSize().Width;
		}
	}

	/// <summary>
	/// Safe to call repeatedly; only the first call after EndBlock writes the opening string and
	/// resets the pending operator and matrix.
	/// </summary>
	internal void BeginBlock()
	{
		if (!this.inTextBlock)
		{
			this.writer.mbx(StringTable.GetString2(-231343738));
			this.inTextBlock = true;
			this.pendingOperator = StringTable.GetString2(-231343713);
			this.currentMatrix = new TransformMatrix();
		}
	}

	internal void EndBlock()
	{
		if (this.inTextBlock)
		{
			this.writer.mbx(StringTable.GetString2(-231343728));
			this.inTextBlock = false;
		}
	}

	/// <summary>
	/// Falls back to writing the whole matrix whenever the new or the previous matrix is not the
	/// plain (1,0,0,-1) form, for instance with an italic shear.
	/// </summary>
	private void UpdatePosition(FontBase font, TextShape shape)
	{
		TransformMatrix matrix = GlyphRenderer.CreateMatrix(font, shape);
		if (!GlyphRenderer.IsIdentityFlip(matrix) || !GlyphRenderer.IsIdentityFlip(this.currentMatrix))
		{
			this.WriteMatrix(matrix);
			this.StorePosition(matrix);
			this.currentMatrix = matrix;
			return;
		}
		// Nothing is written when the new origin equals the tracked position, including a position
		// advanced by a previous shape's width.
		if (matrix.ymr() == this.currentX && matrix.yms() == this.currentY)
		{
			return;
		}
		// Deltas are taken from the previous matrix's origin, not from currentX. For example, a
		// last origin of (72,144) and a new origin of (72,130) give deltaX 0 and deltaY -14.
		float deltaX = matrix.ymr() - this.currentMatrix.ymr();
		float deltaY = matrix.yms() - this.currentMatrix.yms();
		// A pure vertical move updates the leading only if deltaY differs from the stored value,
		// then queues a different operator for WriteText to emit after the glyphs.
		if (deltaX == 0f)
		{
			if (deltaY != this.context.sxt().wmi().hyf())
			{
				this.context.sxt().wmh(deltaY, this.writer);
			}
			this.pendingOperator = StringTable.GetString2(-231416130);
		}
		else if (deltaY == this.context.sxt().wmi().hyf())
		{
			this.writer.mbw(StringTable.GetString2(-231344023), NumberFormatter.jdt(deltaX), NumberFormatter.jdt(-deltaY));
		}
		else
		{
			this.writer.mbw(StringTable.GetString2(-231344006), NumberFormatter.jdt(deltaX), NumberFormatter.jdt(-deltaY));
			this.context.sxt().wmi().hxz(deltaY);
		}
		this.StorePosition(matrix);
		this.currentMatrix = matrix;
	}

	private void WriteMatrix(TransformMatrix matrix)
	{
		this.writer.mbv(matrix, StringTable.GetString2(-231344053));
	}

	private static bool IsIdentityFlip(TransformMatrix matrix)
	{
		return matrix.ymn() == 1f && matrix.ymo() == 0f && matrix.ymp() == 0f && matrix.ymq() == -1f;
	}

	/// <summary>
	/// The y scale is -1 to flip the vertical axis. A synthetic italic font adds a fixed shear in
	/// the third component, and the origin is the shape location scaled by 72.
	/// </summary>
	private static TransformMatrix CreateMatrix(FontBase font, TextShape shape)
	{
		return new TransformMatrix(1f, 0f, font.IsSyntheticItalic() ? 0.34906587f : 0f, -1f, shape.GetLocation().X * 72f, shape.GetLocation().Y * 72f);
	}

	private void StorePosition(TransformMatrix matrix)
	{
		this.currentX = matrix.ymr();
		this.currentY = matrix.yms();
	}

	private void SetRenderMode(int mode)
	{
		this.context.sxt().wmh(mode, this.writer);
	}

	/// <summary>
	/// Writes the mapped glyphs between two fixed strings, then the pending operator. Afterwards it
	/// restores the default operator so later shapes do not repeat a queued one.
	/// </summary>
	private bool WriteText(TextShape shape, FontDescriptorWriter font)
	{
		this.writer.mbv(StringTable.GetString2(-231417474));
		bool result = font.MapCharacters(shape.GetText(), this.writer.mbw());
		this.writer.mbx(StringTable.GetString2(-231417482));
		this.writer.mbx(this.pendingOperator);
		this.pendingOperator = StringTable.GetString2(-231343713);
		return result;
	}

	/// <summary>
	/// Returns false when the font cannot be created. Line feed (10) and carriage return (13) are
	/// ignored; any other code point missing from the face returns false. Empty text returns true.
	/// </summary>
	internal static bool HasAllGlyphs(TextMeasurer measurer, string text)
	{
		FontFace face = FontConfigContext.GetFontConfigsOrDefault().TryCreateFont(measurer.FontName(), measurer.FontStyle());
		if (face == null)
		{
			return false;
		}
		IntPair[] codePoints = CodePointSplitter.GetInstance().SplitCodePoints(text);
		foreach (IntPair codePoint in codePoints)
		{
			switch (codePoint.first)
			{
			case 10:
			case 13:
				break;
			default:
				if (!face.seh().rym(codePoint.first))
				{
					return false;
				}
				break;
			}
		}
		return true;
	}

	/// <summary>
	/// Fonts whose lowercased name contains a certain substring are returned unchanged. Otherwise
	/// candidates are tried in order: two specific names map to preferred then fallback, and one
	/// name tries namedFont. Then primary, preferred and secondary are tried in that order. Last
	/// comes a style-based search over the text's code points, and fallback is returned if that
	/// finds nothing.
	/// </summary>
	public static TextMeasurer ResolveFont(TextMeasurer measurer, string text)
	{
		TextMeasurer preferredFont = null;
		if (measurer.FontName().ToLower().IndexOf(StringTable.GetString2(-231344036)) != -1)
		{
			return measurer;
		}
		// The preferred font is measured only if it can be created, so it may be null; the other
		// candidates are measured unconditionally.
		if (FontCatalog.GetInstance().TryCreateFont(StringTable.GetString2(-231344046), measurer.FontStyle()) != null)
		{
			preferredFont = FontCatalog.GetInstance().MeasureFont(StringTable.GetString2(-231344046), measurer.FontSize(), measurer.FontStyle());
		}
		TextMeasurer fallbackFont = FontCatalog.GetInstance().MeasureFont(StringTable.GetString2(-231344071), measurer.FontSize(), measurer.FontStyle());
		TextMeasurer primaryFont = FontCatalog.GetInstance().MeasureFont(StringTable.GetString2(-231458126), measurer.FontSize(), measurer.FontStyle());
		TextMeasurer secondaryFont = FontCatalog.GetInstance().MeasureFont(StringTable.GetString2(-231344119), measurer.FontSize(), measurer.FontStyle());
		TextMeasurer namedFont = FontCatalog.GetInstance().MeasureFont(StringTable.GetString2(-231461047), measurer.FontSize(), measurer.FontStyle());
		if (measurer.FontName() == StringTable.GetString2(-231461047) || measurer.FontName() == StringTable.GetString2(-231423235))
		{
			if (preferredFont != null && GlyphRenderer.HasAllGlyphs(preferredFont, text))
			{
				return preferredFont;
			}
			return fallbackFont;
		}
		if (measurer.FontName() == StringTable.GetString2(-231344106) && namedFont != null && GlyphRenderer.HasAllGlyphs(namedFont, text))
		{
			return namedFont;
		}
		if (GlyphRenderer.HasAllGlyphs(primaryFont, text))
		{
			return primaryFont;
		}
		if (preferredFont != null && GlyphRenderer.HasAllGlyphs(preferredFont, text))
		{
			return preferredFont;
		}
		if (secondaryFont != null && GlyphRenderer.HasAllGlyphs(secondaryFont, text))
		{
			return secondaryFont;
		}
		IntPair[] codePoints = CodePointSplitter.GetInstance().SplitCodePoints(text);
		// Searching by style runs only for non-empty text; the result keeps the original size and
		// style with the found face.
		if (codePoints.Length > 0)
		{
			FontFace face = FontCatalog.GetInstance().FindFontByStyle(measurer.FontStyle(), text);
			if (face != null)
			{
				return new TextMeasurer(measurer.FontSize(), measurer.FontStyle(), face);
			}
		}
		return fallbackFont;
	}
}
internal sealed class PolylineGeometry : GeometryBase
{
	/// <summary>
	/// Point list shared by reference: GetPoints returns the live list and SetPoints stores the
	/// given one without copying.
	/// </summary>
	private System.Collections.Generic.List<PointF> points;

	public PolylineGeometry()
	{
		this.points = new System.Collections.Generic.List<PointF>();
	}

	public System.Collections.Generic.List<PointF> GetPoints()
	{
		return this.points;
	}

	public void SetPoints(System.Collections.Generic.List<PointF> value)
	{
		this.points = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override GeometryKind GetGeometryType()
	{
		return GeometryKind.Polyline;
	}

	/// <summary>
	/// Returns a new list built from each point passed through sgu; the stored points are not
	/// changed.
	/// </summary>
	public System.Collections.Generic.List<PointF> ClonePoints()
	{
		System.Collections.Generic.List<PointF> list = new System.Collections.Generic.List<PointF>();
		foreach (PointF item in this.points)
		{
			list.Add(this.sgu(item));
		}
		return list;
	}

	/// <summary>
	/// An empty list yields an all-zero rectangle. Otherwise the min/max of x and y form the box
	/// before it goes through sgu. For example, (1,5) and (4,2) give x 1, y 2, width 3, height 3.
	/// </summary>
	public override System.Drawing.RectangleF __nf2c2aceab2d812cd7cda6eed()
	{
		if (this.points.Count == 0)
		{
			return new RectangleF(0f, 0f, 0f, 0f);
		}
		int index = 1;
		float minX = this.points[0].X;
		float minY = this.points[0].Y;
		float maxX = this.points[0].X;
		float maxY = this.points[0].Y;
		for (; index < this.points.Count; index++)
		{
			minX = Math.Min(minX, this.points[index].X);
			minY = Math.Min(minY, this.points[index].Y);
			maxX = Math.Max(maxX, this.points[index].X);
			maxY = Math.Max(maxY, this.points[index].Y);
		}
		RectangleF bounds = new RectangleF(minX, minY, maxX - minX, maxY - minY);
		return this.sgu(bounds);
	}
}
internal abstract class ShapeHandler
{
	internal abstract void Process(ColorEntry2[] entries);

	protected ShapeHandler()
	{
	}
}
/// <summary>
/// Both constructors pass the same name and code to the base, so a record decoded from bytes and a
/// newly created one share them.
/// </summary>
internal sealed class NamedRecord10 : NamedStringRecord
{
	public NamedRecord10(byte[] data, int offset) : base(data, offset, StringTable.GetString2(-231448513), 1073742040)
	{
	}

	public NamedRecord10() : base(StringTable.GetString2(-231448513), 1073742040)
	{
	}
}
internal class MarkerRecord5 : RecordBase
{
	public MarkerRecord5() : base(2, 1)
	{
	}

	public override string FormatText(params string[] args)
	{
		return string.Format(StringTable.GetString2(-231419869), args);
	}

	/// <summary>
	/// GetLength() bytes with tag 3 in the first byte and zeros after it.
	/// </summary>
	public override byte[] SerializeBytes()
	{
		byte[] result = new byte[this.GetLength()];
		result[0] = 3;
		return result;
	}
}
/// <summary>
/// Reads a color element token by token: ReadHeader creates colorSettings, and each later token
/// sets one color on it.
/// </summary>
internal sealed class TokenReader2 : ProcessorBase
{
	private ColorSettings colorSettings;

	private cqs colorSource;

	public TokenReader2(cqs colorSource, DisposableBase owner) : base(colorSource.ytv(), owner)
	{
		this.colorSource = colorSource;
	}

	/// <summary>
	/// Loops while dsr advances the reader within the owner's scope, dispatching by the current
	/// token name; unrecognized names are passed over.
	/// </summary>
	protected override void OnEnd()
	{
		TokenReader reader = new TokenReader();
		reader.ooh(string.Empty);
		while (ReaderHelper.dsr(reader, this.GetOwner().wom()))
		{
			if (reader.ooh() == StringTable.GetString2(-231282984))
			{
				this.ReadHeader();
			}
			else if (reader.ooh() == StringTable.GetString2(-231301657))
			{
				this.ReadFlag();
			}
			else if (reader.ooh() == StringTable.GetString2(-231301641))
			{
				this.ReadValueA();
			}
			else if (reader.ooh() == StringTable.GetString2(-231301689))
			{
				this.ReadValueB();
			}
			else if (reader.ooh() == StringTable.GetString2(-231301673))
			{
				this.ReadValueC();
			}
			else if (reader.ooh() == StringTable.GetString2(-231301721))
			{
				this.ReadValueD();
			}
			else if (reader.ooh() == StringTable.GetString2(-231301705))
			{
				this.ReadValueE();
			}
			else if (reader.ooh() == StringTable.GetString2(-231301753))
			{
				this.ReadValueF();
			}
		}
	}

	/// <summary>
	/// Registers the same eight token names handled in OnEnd, each mapped to a method invoker
	/// looked up by a name string.
	/// </summary>
	protected void RegisterHandlers()
	{
		this.GetOptions().Register(StringTable.GetString2(-231282984), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231301737)) });
		this.GetOptions().Register(StringTable.GetString2(-231301657), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231302028)) });
		this.GetOptions().Register(StringTable.GetString2(-231301641), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231302080)) });
		this.GetOptions().Register(StringTable.GetString2(-231301689), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231302100)) });
		this.GetOptions().Register(StringTable.GetString2(-231301673), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231302088)) });
		this.GetOptions().Register(StringTable.GetString2(-231301721), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231302140)) });
		this.GetOptions().Register(StringTable.GetString2(-231301705), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231302128)) });
		this.GetOptions().Register(StringTable.GetString2(-231301753), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231301892)) });
	}

	/// <summary>
	/// Must run before the other Read methods for an element, since they all write into the
	/// colorSettings created here. A missing attribute defaults to empty and leaves the flag false.
	/// </summary>
	public void ReadHeader()
	{
		this.colorSettings = new ColorSettings(this.GetOwner());
		this.colorSettings.Index(this.colorSource.ytv(this.colorSettings));
		string value = this.GetSource().dsr(StringTable.GetString2(-231301944), string.Empty);
		this.colorSettings.SetFlagged(value == StringTable.GetString2(-231419467));
	}

	/// <summary>
	/// Despite the name, sets the first color from the current token's value.
	/// </summary>
	public void ReadFlag()
	{
		this.colorSettings.FirstColor(this.GetSource().dtb());
	}

	/// <summary>
	/// ReadValueA through ReadValueF set the second through seventh colors in turn.
	/// </summary>
	public void ReadValueA()
	{
		this.colorSettings.SecondColor(this.GetSource().dtb());
	}

	public void ReadValueB()
	{
		this.colorSettings.ThirdColor(this.GetSource().dtb());
	}

	public void ReadValueC()
	{
		this.colorSettings.FourthColor(this.GetSource().dtb());
	}

	public void ReadValueD()
	{
		this.colorSettings.FifthColor(this.GetSource().dtb());
	}

	public void ReadValueE()
	{
		this.colorSettings.SixthColor(this.GetSource().dtb());
	}

	public void ReadValueF()
	{
		this.colorSettings.SeventhColor(this.GetSource().dtb());
	}
}
