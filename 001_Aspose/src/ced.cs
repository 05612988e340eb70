/*
 * Gathers several small, independent internal helpers. One is a range that answers every query
 * with one fixed value, and two build tagged binary records by writing bytes at fixed offsets.
 * Others read document properties and tagged list messages, draw an ellipse icon with a curved
 * line, pair a name with DER content, and pass stream work to a channel. The rest are a lazily
 * cached reference lookup and pivot grouping settings. The types share no state with each other;
 * each one's state sits in its own fields or its base class.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// A constant range. Every style lookup returns the single value given at construction, counts and
/// index report zero, and every mutator is empty, so the object never changes after construction.
/// </summary>
internal sealed class NoOpBus : ICellRange
{
	/// <summary>
	/// The value returned by Style, GetStyle and GetStyleAt for every position.
	/// </summary>
	private readonly FormulaValue2 data;

	/// <summary>
	/// Width and height are used only to size the BroadcastArray that Resolve builds, and are
	/// carried into the copies that Offset and Shift return.
	/// </summary>
	private readonly int width;

	private readonly int height;

	public NoOpBus(FormulaValue2 rangesData, int width, int height)
	{
		this.data = rangesData;
		this.width = width;
		this.height = height;
	}

	/// <summary>
	/// Union and Intersect ignore their argument and return this same instance, so combining it
	/// with any range leaves the constant range.
	/// </summary>
	public ICellRange Union(Cursor2 parent)
	{
		return this;
	}

	public ICellRange Intersect(Cursor2 parent)
	{
		return this;
	}

	public void Clear()
	{
	}

	/// <summary>
	/// Reports non-empty even though RowCount and ColumnCount are 0. Overlaps and Contains still
	/// answer false for every position.
	/// </summary>
	public bool IsEmpty()
	{
		return false;
	}

	public bool Overlaps(int pageCharIndex, int rowCharIndex)
	{
		return false;
	}

	public bool Contains(int indexInPage)
	{
		return false;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public FormulaValue2 Style()
	{
		return this.data;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public int RowCount()
	{
		return 0;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public int ColumnCount()
	{
		return 0;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public int Index()
	{
		return 0;
	}

	/// <summary>
	/// The cache argument is unused. The array takes the caller's position and paper size with this
	/// instance's width and height.
	/// </summary>
	public Cursor2 Resolve(EvalContext3 clrCache, ValueKind6 crPosition, ValueKind4 paperSize)
	{
		return new BroadcastArray(this.data, crPosition, paperSize, this.width, this.height);
	}

	/// <summary>
	/// Returns a copy narrowed to one column and ignores the argument. For example, a 5x3 instance
	/// gives 1x3, and Shift below gives 5x1.
	/// </summary>
	public ICellRange Offset(int rowCharIndex)
	{
		return new NoOpBus(this.data, 1, this.height);
	}

	public ICellRange Shift(int pageCharIndex)
	{
		return new NoOpBus(this.data, this.width, 1);
	}

	/// <summary>
	/// All the mutators from here down are empty, so adds, moves, resizes and style writes leave
	/// the instance unchanged.
	/// </summary>
	public void Add(EvalContext3 clrCache)
	{
	}

	public void Move(int pageCharIndex, int rowCharIndex)
	{
	}

	public void SetRowCount(int indexInPage)
	{
	}

	public void Normalize()
	{
	}

	public void ApplyStyle(FormulaValue2 ranges)
	{
	}

	public FormulaValue2 GetStyle(int pageCharIndex, int rowCharIndex)
	{
		return this.data;
	}

	public FormulaValue2 GetStyleAt(int indexInPage)
	{
		return this.data;
	}

	public void Resize(int pageCharIndex, int rowCharIndex)
	{
	}

	public void SetStyle(int indexInPage)
	{
	}

	public void FillStyle(int pageCharIndex, int rowCharIndex, FormulaValue2 range)
	{
	}

	public void SetStyleAt(int indexInPage, FormulaValue2 range)
	{
	}
}

/// <summary>
/// Builds a fixed-content record whose tag is set once in the constructor. Each Fill method
/// replaces Data with a new array sized through SetSize, so GetSize and the array length stay
/// equal, and bytes not assigned stay zero.
/// </summary>
internal sealed class RecordBuilder : TaggedBlock
{
	internal RecordBuilder()
	{
		this.SetTag(2128);
	}

	/// <summary>
	/// Picks one of three layouts. Kind 9 gives 12 bytes, 12 or 14 give 24 bytes, and any other
	/// value, including 0, gives 20 bytes.
	/// </summary>
	internal void FillRecordByKind(byte kind)
	{
		if (kind != 9 && kind != 12 && kind != 14)
		{
			this.SetSize(20);
			this.Data = new byte[this.GetSize()];
			this.Data[0] = 80;
			this.Data[1] = 8;
			this.Data[4] = 10;
			this.Data[5] = 10;
			this.Data[6] = 3;
			this.Data[8] = 80;
			this.Data[9] = 8;
			this.Data[10] = 90;
			this.Data[11] = 8;
			this.Data[12] = 97;
			this.Data[13] = 8;
			this.Data[14] = 97;
			this.Data[15] = 8;
			this.Data[16] = 106;
			this.Data[17] = 8;
			this.Data[18] = 107;
			this.Data[19] = 8;
		}
		else if (kind == 9)
		{
			// Same 12 bytes that FillDefaultRecord writes.
			this.SetSize(12);
			this.Data = new byte[this.GetSize()];
			this.Data[0] = 80;
			this.Data[1] = 8;
			this.Data[4] = 9;
			this.Data[5] = 9;
			this.Data[6] = 1;
			this.Data[8] = 80;
			this.Data[9] = 8;
			this.Data[10] = 90;
			this.Data[11] = 8;
		}
		else
		{
			// Reached only for 12 and 14. Here the kind itself is written at offsets 4 and 5,
			// where the other branches write constants.
			this.SetSize(24);
			this.Data = new byte[this.GetSize()];
			this.Data[0] = 80;
			this.Data[1] = 8;
			this.Data[4] = kind;
			this.Data[5] = kind;
			this.Data[6] = 4;
			this.Data[8] = 80;
			this.Data[9] = 8;
			this.Data[10] = 90;
			this.Data[11] = 8;
			this.Data[12] = 97;
			this.Data[13] = 8;
			this.Data[14] = 97;
			this.Data[15] = 8;
			this.Data[16] = 106;
			this.Data[17] = 8;
			this.Data[18] = 107;
			this.Data[19] = 8;
			this.Data[20] = 157;
			this.Data[21] = 8;
			this.Data[22] = 166;
			this.Data[23] = 8;
		}
	}

	/// <summary>
	/// Produces exactly the content of FillRecordByKind(9).
	/// </summary>
	internal void FillDefaultRecord()
	{
		this.SetSize(12);
		this.Data = new byte[this.GetSize()];
		this.Data[0] = 80;
		this.Data[1] = 8;
		this.Data[4] = 9;
		this.Data[5] = 9;
		this.Data[6] = 1;
		this.Data[8] = 80;
		this.Data[9] = 8;
		this.Data[10] = 90;
		this.Data[11] = 8;
	}
}

/// <summary>
/// Parses its stream into a node tree at most once, on first use, and builds text and an XML
/// fragment from the root node.
/// </summary>
internal sealed class StreamXmlExporter : BaseSource
{
	private System.IO.Stream stream;

	/// <summary>
	/// Set before parsing starts, so parsing is tried once. With a null stream the root stays null
	/// for every later call.
	/// </summary>
	private bool loaded;

	private NamedValueNode root;

	internal StreamXmlExporter(System.IO.Stream stream)
	{
		this.stream = stream;
		this.loaded = false;
	}

	/// <summary>
	/// Lazily loads the tree and caches its root. Later calls return the cached root, or null if
	/// the stream was null.
	/// </summary>
	private NamedValueNode GetRoot()
	{
		if (!this.loaded)
		{
			this.loaded = true;
			if (this.stream == null)
			{
				return null;
			}
			ChartSheetTree tree = DocumentHelpers.LoadStream(this.stream);
			this.root = tree.bumx();
		}
		return this.root;
	}

	/// <summary>
	/// Dereferences the root straight away, so it needs a stream that was supplied; with a null
	/// stream GetRoot returns null and this chain throws NullReferenceException.
	/// </summary>
	public string ReadPropertyText()
	{
		return this.GetRoot().bcpq().Attributes().attk(StringTable.xjd(-301357850)).bcph;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public bool CanRead()
	{
		return true;
	}

	/// <summary>
	/// Writes an outer element carrying the url attribute, then an inner element named by the
	/// root's bcpo text. Inside it come two attributes, the root's Name as raw content, and both
	/// closing tags.
	/// </summary>
	public string BuildXml(string url)
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		XmlStreamWriter writer = new XmlStreamWriter(sb);
		writer.SetOoxmlMode(true);
		writer.WriteSimpleElement(StringTable.xjd(-301191697));
		writer.WriteEscapedAttribute(StringTable.xjd(-301405704), url);
		string inner = this.GetRoot().bcpo();
		writer.WriteSimpleElement(inner);
		// The attribute name is a fixed prefix plus the inner name's text before its first ':'.
		// For inner "ab:cd" the suffix is "ab". A name without ':' makes IndexOf return -1, and
		// Substring then throws ArgumentOutOfRangeException.
		writer.WriteEscapedAttribute(StringTable.xjd(-301406332) + inner.Substring(0, inner.IndexOf(':')), StringTable.xjd(-301274800));
		writer.WriteEscapedAttribute(StringTable.xjd(-301380479), string.Empty);
		writer.WriteRawString(this.GetRoot().Name);
		writer.WriteFullEndElement();
		writer.WriteFullEndElement();
		writer.Flush();
		return sb.ToString();
	}
}

internal abstract class ErrorValues
{
	protected ErrorValues()
	{
	}

	/// <summary>
	/// True only for the two identifiers 255 and 22016. Every other value, including 0 and
	/// negatives, gives false.
	/// </summary>
	public static bool IsErrorValue(int wstIdent)
	{
		if (wstIdent == 255 || wstIdent == 22016)
		{
			return true;
		}
		return false;
	}
}

/// <summary>
/// Pairs the cell area held by the base with a range and a flag, both fixed at construction.
/// </summary>
internal sealed class RangeEntry : AreaContext
{
	internal readonly Cursor2 Filter;

	internal readonly bool IsExclusive;

	internal RangeEntry(Aspose.Cells.CellArea area, Cursor2 range, bool force) : base(area)
	{
		this.Filter = range;
		this.IsExclusive = force;
	}
}

/// <summary>
/// Copies child elements of a properties element into the built-in document property collection of
/// the workbook held by the load context.
/// </summary>
internal sealed class BuiltInPropertiesReader
{
	private WorkbookLoadContext workbook;

	internal BuiltInPropertiesReader(WorkbookLoadContext wb)
	{
		this.workbook = wb;
	}

	/// <summary>
	/// Returns early unless the reader is on the expected start element and it has content. It then
	/// reads children until an end element, and each recognised qualified name sets one property.
	/// If anything throws, the catch ends reading silently and keeps the properties already set.
	/// </summary>
	internal void ReadDocumentProperties(XmlTokenReader xmlReader)
	{
		if (!this.IsPropertiesStart(xmlReader))
		{
			return;
		}
		if (xmlReader.IsEmptyElement())
		{
			return;
		}
		Aspose.Cells.Properties.BuiltInDocumentPropertyCollection properties = this.workbook.SourceWorkbook.Worksheets.BuiltInDocumentProperties;
		// Steps past the start element so the loop begins at its first child.
		xmlReader.Read();
		try
		{
			while (xmlReader.GetNodeType() != NodeKind2.EndElement)
			{
				xmlReader.MoveToContent();
				// Non-element nodes are passed to SkipElementContent so the loop advances past
				// them.
				if (xmlReader.GetNodeType() != NodeKind2.Element)
				{
					xmlReader.SkipElementContent();
				}
				else if (xmlReader.GetQualifiedName() == StringTable.xjd(-301426609))
				{
					properties.Title = xmlReader.ReadElementText();
				}
				else if (xmlReader.GetQualifiedName() == StringTable.xjd(-301352220))
				{
					properties.Author = xmlReader.ReadElementText();
				}
				else if (xmlReader.GetQualifiedName() == StringTable.xjd(-301424788))
				{
					properties.Subject = xmlReader.ReadElementText();
				}
				else
				{
					if (xmlReader.GetQualifiedName() == StringTable.xjd(-301424802))
					{
						// Only this child is read with escape decoding on. The reader's previous
						// setting is saved and put back so the other children are read with the
						// caller's setting.
						bool bPreviousIgnoreWhiteChars = xmlReader.ShouldDecodeEscapes();
						xmlReader.SetEscapeDecoding(true);
						properties.Comments = xmlReader.ReadElementText();
						xmlReader.SetEscapeDecoding(bPreviousIgnoreWhiteChars);
						continue;
					}
					if (xmlReader.GetQualifiedName() == StringTable.xjd(-301134518))
					{
						properties.LastSavedBy = xmlReader.ReadElementText();
					}
					else if (xmlReader.GetQualifiedName() == StringTable.xjd(-301134411))
					{
						properties.Keywords = xmlReader.ReadElementText();
					}
					else if (xmlReader.GetQualifiedName() == StringTable.xjd(-301134426))
					{
						properties.Category = xmlReader.ReadElementText();
					}
					else if (xmlReader.GetQualifiedName() == StringTable.xjd(-301424990))
					{
						properties.DocumentVersion = xmlReader.ReadElementText();
					}
					else if (xmlReader.GetQualifiedName() == StringTable.xjd(-301413340))
					{
						properties.ContentType = xmlReader.ReadElementText();
					}
					else if (xmlReader.GetQualifiedName() == StringTable.xjd(-301137242))
					{
						properties.ContentStatus = xmlReader.ReadElementText();
					}
					else if (xmlReader.GetQualifiedName() == StringTable.xjd(-301134441))
					{
						// Null or empty text is ignored. Other text goes through cgtk rather than
						// being assigned directly.
						string strTem = xmlReader.ReadElementText();
						if (!string.IsNullOrEmpty(strTem))
						{
							properties.cgtk(strTem);
						}
					}
					else if (xmlReader.GetQualifiedName() == StringTable.xjd(-301150482))
					{
						// Empty text leaves the existing time in place. If ParseDateTimeText
						// throws, the catch ends the whole read.
						string strLastPrintedUT = xmlReader.ReadElementText();
						if (strLastPrintedUT.Length > 0)
						{
							properties.LastPrintedUniversalTime = DateTimeHelper.ParseDateTimeText(strLastPrintedUT);
						}
					}
					else if (xmlReader.GetQualifiedName() == StringTable.xjd(-301250952))
					{
						string strTem = xmlReader.ReadElementText();
						if (strTem.Length > 0)
						{
							properties.CreatedUniversalTime = DateTimeHelper.ParseDateTimeText(strTem);
						}
					}
					else if (xmlReader.GetQualifiedName() == StringTable.xjd(-301250966))
					{
						string strLastSavedUT = xmlReader.ReadElementText();
						if (strLastSavedUT.Length > 0)
						{
							properties.LastSavedUniversalTime = DateTimeHelper.ParseDateTimeText(strLastSavedUT);
						}
					}
					else if (xmlReader.GetQualifiedName() == StringTable.xjd(-301425439))
					{
						// Unlike the time fields, Language is assigned even when the text is
						// empty.
						string tLanguge = xmlReader.ReadElementText();
						properties.Language = tLanguge;
					}
					else
					{
						xmlReader.SkipElementContent();
					}
				}
			}
		}
		catch
		{
		}
	}

	/// <summary>
	/// After MoveToContent, returns true only when the current node is an element with the expected
	/// qualified name.
	/// </summary>
	private bool IsPropertiesStart(XmlTokenReader xmlReader)
	{
		xmlReader.MoveToContent();
		if (xmlReader.GetNodeType() != NodeKind2.Element || !(xmlReader.GetQualifiedName() == StringTable.xjd(-301134807)))
		{
			return false;
		}
		return true;
	}
}

internal sealed class Placeholder
{
	public Placeholder()
	{
	}
}

/// <summary>
/// Draws an ellipse icon with two small ellipses and a line that is straight or bent, in a saved
/// graphics state that is restored at the end.
/// </summary>
internal sealed class PieIconRenderer : ShapeBase
{
	internal PieIconRenderer(RenderContext g, float x, float y, ShapeRenderer2 shape3DFormat) : base(g, x, y, (ShapeObject)shape3DFormat)
	{
	}

	internal override void DrawPieIcon()
	{
		// Saves the graphics state so the anti-aliasing set here stays inside this method.
		GraphicsState state = this.GraphicsCanvas.Save();
		this.GraphicsCanvas.ApplySmoothing(SmoothingMode.AntiAlias, true);
		float width = this.RenderContext2.GetRectangle().Width;
		float height = this.RenderContext2.GetRectangle().Height;
		float left = this.RenderContext2.GetLeft();
		float top = this.RenderContext2.GetTop();
		// The outer ellipse uses bucg and buch as its origin. The inner shapes are placed from
		// GetLeft and GetTop plus the buck offset.
		RectangleF rectf = new RectangleF(this.bucg, this.buch, width, height);
		GraphicsPath borderPath = new GraphicsPath();
		borderPath.AddEllipse(rectf);
		Brush bgBrush = BrushFactory2.GetFillBrush(this.RenderContext2.GetLeftHandle(), borderPath);
		LinePen squarePen = BrushFactory2.CreateLinePen(this.RenderContext2.GetRightHandle());
		this.GraphicsCanvas.FillEllipse(bgBrush, rectf);
		this.GraphicsCanvas.DrawEllipse(BrushFactory2.CreateLinePen(this.RenderContext2.GetRightHandle()), rectf);
		GraphicsPath squarePath1 = new GraphicsPath();
		// Each small ellipse is a tenth of the width and height, at 30% and 60% across and 30%
		// down. With width 90, height 60, left 0, top 0 and buck 0, they sit at (27,18) and
		// (54,18), each 9x6.
		squarePath1.AddEllipse(left + width * 0.3f + this.buck, top + height * 0.3f + this.buck, width * 0.1f, height * 0.1f);
		Brush squareBrush1 = null;
		// When aqme is true the gradient brush is built over the small ellipse's own path;
		// otherwise the brush is built for the whole outer rectangle.
		if (this.RenderContext2.GetLeftHandle().aqme())
		{
			squareBrush1 = BrushFactory2.GetGradientFillBrush(this.RenderContext2.GetLeftHandle(), squarePath1, 0.8f, 0f);
		}
		else
		{
			squareBrush1 = BrushFactory2.GetFillBrushForRectAngle(this.RenderContext2.GetLeftHandle(), rectf, 0.8f, 0f);
		}
		this.GraphicsCanvas.FillEllipse(squareBrush1, left + width * 0.3f + this.buck, top + height * 0.3f + this.buck, width * 0.1f, height * 0.1f);
		this.GraphicsCanvas.DrawEllipse(squarePen, left + width * 0.3f + this.buck, top + height * 0.3f + this.buck, width * 0.1f, height * 0.1f);
		GraphicsPath squarePath2 = new GraphicsPath();
		squarePath2.AddEllipse(left + width * 0.6f + this.buck, top + height * 0.3f + this.buck, width * 0.1f, height * 0.1f);
		Brush squareBrush2 = null;
		if (this.RenderContext2.GetLeftHandle().aqme())
		{
			squareBrush2 = BrushFactory2.GetGradientFillBrush(this.RenderContext2.GetLeftHandle(), squarePath2, 0.8f, 0f);
		}
		else
		{
			squareBrush2 = BrushFactory2.GetFillBrushForRectAngle(this.RenderContext2.GetLeftHandle(), rectf, 0.8f, 0f);
		}
		this.GraphicsCanvas.FillEllipse(squareBrush2, left + width * 0.6f + this.buck, top + height * 0.3f + this.buck, width * 0.1f, height * 0.1f);
		this.GraphicsCanvas.DrawEllipse(squarePen, left + width * 0.6f + this.buck, top + height * 0.3f + this.buck, width * 0.1f, height * 0.1f);
		// The band for the line starts at 2/9 of the width and 7/10 of the height, and spans 5/9
		// of the width and 1/10 of the height. Width 90 and height 60 give left 20, top 42, width
		// 50 and height 6.
		float rectBorderLeft = 2f * width / 9f;
		float rectBorderTop = 7f * height / 10f;
		float rectWidth = 5f * width / 9f;
		float rectHeight = height / 10f;
		float anglePercent = 0f;
		float arcRadius = 0f;
		float arcValue2 = 0f;
		// anglePercent is a signed bend in units of rectHeight: the frame's first row value minus
		// 16473, divided by 1888. A value of 18361 gives +rectHeight, 14585 gives -rectHeight and
		// 16473 gives 0. With no entries the bend is half of rectHeight.
		if (this.RenderContext2.GetFrame().buyr.Count > 0)
		{
			float baseValue = System.Convert.ToSingle(((IndexPair2)this.RenderContext2.GetFrame().buyr[0]).GetRow());
			if (baseValue < 16473f)
			{
				anglePercent = -((16473f - baseValue) / 1888f) * rectHeight;
			}
			else if (baseValue == 16473f)
			{
				anglePercent = 0f;
			}
			else
			{
				anglePercent = (baseValue - 16473f) / 1888f * rectHeight;
			}
		}
		else
		{
			anglePercent = 0.5f * rectHeight;
		}
		float absAnglePercent = System.Math.Abs(anglePercent);
		if (absAnglePercent != 0f)
		{
			// This is the radius of a circle whose chord has length rectWidth and sagitta 2·s,
			// with s = absAnglePercent, since r = s + w²/(16s). arcValue2 is half the chord's
			// angle in degrees. For w 50 and s 6, r ≈ 32.04 and the half-angle ≈ 51.3°.
			arcRadius = (16f * absAnglePercent * absAnglePercent + rectWidth * rectWidth) / 16f / absAnglePercent;
			arcValue2 = System.Convert.ToSingle(180.0 * System.Math.Asin(rectWidth / 2f / arcRadius) / 3.141592653589793);
		}
		// For a negative bend the arc is the top of the circle, centred at 270°. Its peak is s
		// above the band's middle and the chord ends s below it, so the curve bows upward.
		if (anglePercent < 0f)
		{
			this.GraphicsCanvas.DrawArc(squarePen, rectBorderLeft + rectWidth / 2f - arcRadius + this.buck + left, rectBorderTop + rectHeight / 2f - absAnglePercent + this.buck + top, 2f * arcRadius, 2f * arcRadius, 270f - arcValue2, 2f * arcValue2);
		}
		else if (anglePercent > 0f)
		{
			// For a positive bend the circle's bottom sits s below the band's middle and the arc
			// is centred at 90°, so the curve bows downward. A zero bend draws a straight
			// horizontal line through the band's middle.
			this.GraphicsCanvas.DrawArc(squarePen, rectBorderLeft + rectWidth / 2f - arcRadius + this.buck + left, rectBorderTop + rectHeight / 2f + absAnglePercent - 2f * arcRadius + this.buck + top, 2f * arcRadius, 2f * arcRadius, 90f - arcValue2, 2f * arcValue2);
		}
		else
		{
			this.GraphicsCanvas.DrawLine(squarePen, rectBorderLeft + this.buck + left, rectBorderTop + rectHeight / 2f + this.buck + top, rectBorderLeft + rectWidth + this.buck + left, rectBorderTop + rectHeight / 2f + this.buck + top);
		}
		// Runs the base step lef while this method's state is still in effect, then restores the
		// state saved at the start.
		base.lef();
		this.GraphicsCanvas.RestoreState(state);
	}
}

internal sealed partial class ValueWrapper : WritableContent
{
	/// <summary>
	/// The name and content pair that Open emits as a two-element DerSequence, name first. Both are
	/// fixed after construction.
	/// </summary>
	private readonly FunctionWrapper name;

	private readonly ByteBuffer4 content;

	public ValueWrapper(FunctionWrapper name, ByteBuffer4 value)
	{
		this.name = name;
		this.content = value;
	}

	/// <summary>
	/// Content given as WritableContent or as bytes is wrapped in a new ByteBuffer4, so content is
	/// always held as a ByteBuffer4.
	/// </summary>
	public ValueWrapper(FunctionWrapper name, WritableContent value)
	{
		this.name = name;
		this.content = new ByteBuffer4(value);
	}

	public ValueWrapper(FunctionWrapper name, byte[] value)
	{
		this.name = name;
		this.content = new ByteBuffer4(value);
	}

	/// <summary>
	/// Null gives null and an existing wrapper is returned as is. Any other object goes through
	/// Asn1Collection.FromObject into the constructor that takes a collection.
	/// </summary>
	public static ValueWrapper FromObject(object obj)
	{
		if (obj == null)
		{
			return null;
		}
		ValueWrapper wrapper = obj as ValueWrapper;
		if (wrapper != null)
		{
			return wrapper;
		}
		return new ValueWrapper(Asn1Collection.FromObject(obj));
	}

	public static ValueWrapper FromSource(CellRangeExpression obj, bool explicitly)
	{
		return new ValueWrapper(Asn1Collection.FromStream(obj, explicitly));
	}

	/// <summary>
	/// Unlike FromObject, null throws ArgumentNullException. A non-wrapper that
	/// Asn1Collection.FromItem cannot convert gives null instead of a wrapper.
	/// </summary>
	public static ValueWrapper FromBase(WritableContent obj)
	{
		if (obj == null)
		{
			throw new System.ArgumentNullException(StringTable.xjd(-301740368));
		}
		ValueWrapper wrapper = obj as ValueWrapper;
		if (wrapper != null)
		{
			return wrapper;
		}
		Asn1Collection collection = Asn1Collection.FromItem(obj);
		if (collection != null)
		{
			return new ValueWrapper(collection);
		}
		return null;
	}

	/// <summary>
	/// Same as FromSource but reads through Asn1Collection.FromStreamOptional.
	/// </summary>
	public static ValueWrapper FromSourceLenient(CellRangeExpression obj, bool explicitly)
	{
		return new ValueWrapper(Asn1Collection.FromStreamOptional(obj, explicitly));
	}

	/// <summary>
	/// Source and Origin both return the same name; Inner and InnerSource both return the same
	/// content.
	/// </summary>
	public FunctionWrapper Source()
	{
		return this.name;
	}

	public FunctionWrapper Origin()
	{
		return this.name;
	}

	/// <summary>
	/// Builds a BinaryObject from the bytes that the content's atmu returns.
	/// </summary>
	public BinaryObject ComputeKey()
	{
		return BinaryObject.FromBytes(this.content.atmu());
	}

	public ByteBuffer4 Inner()
	{
		return this.content;
	}

	public ByteBuffer4 InnerSource()
	{
		return this.content;
	}

	public override BinaryObject Open()
	{
		return new DerSequence((WritableContent)this.name, (WritableContent)this.content);
	}
}

/// <summary>
/// Base for expression views that hold an owner context, a reusable token and one ResultScope
/// value. That value serves as both the zero and the one element and is the only value
/// ContainsElement accepts.
/// </summary>
internal abstract class ExpressionBase : ArrayView
{
	protected readonly EvalContext3 Owner;

	protected readonly CellRecord4 Token;

	protected readonly FormulaValue2 ResultScope;

	/// <summary>
	/// initGenerator picks ErrorValue.agsb as ResultScope; otherwise it is NullTypeMarker.NullRef.
	/// </summary>
	protected ExpressionBase(ValueKind6 position, ValueKind4 paperSize, EvalContext3 clrCache, bool initGenerator) : base(position, paperSize)
	{
		this.Owner = clrCache;
		this.Token = new CellRecord4();
		if (initGenerator)
		{
			this.ResultScope = ErrorValue.agsb;
		}
		else
		{
			this.ResultScope = NullTypeMarker.NullRef;
		}
	}

	protected ExpressionBase(ValueKind6 position, ValueKind4 paperSize, EvalContext3 clrCache, FormulaValue2 visualizer) : base(position, paperSize)
	{
		this.Owner = clrCache;
		this.Token = new CellRecord4();
		this.ResultScope = visualizer;
	}

	/// <summary>
	/// A clone gets flag bit 128 ORed into the copied layout flags, so every clone reports
	/// IsReversed as true. A null context falls back to the source's owner, and each clone gets its
	/// own token.
	/// </summary>
	protected ExpressionBase(ExpressionBase clone, EvalContext3 clrCache) : base(clone.layoutFlags | 128)
	{
		if (clrCache != null)
		{
			this.Owner = clrCache;
		}
		else
		{
			this.Owner = clone.Owner;
		}
		this.Token = new CellRecord4();
		this.ResultScope = clone.ResultScope;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override bool IsReversed()
	{
		return (this.layoutFlags & 128) != 0;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override void IsReversed(bool value)
	{
		this.SetFlag(128, value);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override FormulaValue2 ZeroElement()
	{
		return this.ResultScope;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override FormulaValue2 OneElement()
	{
		return this.ResultScope;
	}

	/// <summary>
	/// Compares by reference, so only the exact ResultScope instance matches, not an equal value.
	/// </summary>
	public override bool ContainsElement(FormulaValue2 ranges)
	{
		return object.ReferenceEquals(ranges, this.ResultScope);
	}

	/// <summary>
	/// A None token ends a formula only when ResultScope is null. An Error token whose low byte is
	/// 23 always ends it, and anything else never does.
	/// </summary>
	protected bool IsFormulaTerminator(CellRecord4 rf)
	{
		if (rf.bwad == ValueKind5.None)
		{
			return this.ResultScope.IsNull();
		}
		if (rf.bwad == ValueKind5.Error && (byte)rf.bwae == 23)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Writes ixfnt into the shared Token and lets tfh fill it. If tfh left the value unchanged, it
	/// is decremented and written back through tfh with the returned index, and the token is
	/// converted. For ixfnt 5 that means 5 becomes 4. Any other outcome returns ResultScope.
	/// </summary>
	protected FormulaValue2 ResolveToken(RecordBuffer caller, int ixfnt)
	{
		this.Token.bwab = (short)ixfnt;
		int ixfe = caller.tfh(this.Token, -1, -1, true, true);
		if (this.Token.bwab == ixfnt)
		{
			this.Token.bwab--;
			caller.tfh(ixfe, this.Token);
			return ValueConverter2.ConvertCellItem(this.Token, this.Owner);
		}
		return this.ResultScope;
	}
}

/// <summary>
/// Builds a conditional format record from a format condition collection, with its tag fixed in the
/// constructor.
/// </summary>
internal sealed class ConditionalFormatRecordWriter : TaggedBlock
{
	internal ConditionalFormatRecordWriter()
	{
		this.SetTag(2169);
	}

	/// <summary>
	/// The layout is 26 header bytes plus 8 per range, so 3 ranges give 50 bytes. Index goes at 12,
	/// options at 14 and the range count at 24. Ranges start at 26, and the bounding box goes at 4
	/// to 11 and again at 16 to 23.
	/// </summary>
	internal void WriteConditionalFormats(Aspose.Cells.FormatConditionCollection fcs, int index, int activeCellIndex)
	{
		int ii = fcs.RangeCount;
		this.SetSize((short)(26 + ii * 8));
		this.Data = new byte[this.GetSize()];
		this.Data[0] = 121;
		this.Data[1] = 8;
		this.Data[2] = 1;
		int offset = 12;
		System.Array.Copy((System.Array)System.BitConverter.GetBytes((short)index), 0, (System.Array)this.Data, offset, 2);
		offset += 2;
		// The active cell index is shifted left one bit and cfia fills the low bit. Index 2 with
		// cfia true gives (2<<1)|1 = 5.
		short options = (short)((activeCellIndex << 1) | (fcs.cfia ? 1 : 0));
		System.Array.Copy((System.Array)System.BitConverter.GetBytes(options), 0, (System.Array)this.Data, offset, 2);
		// Jumps from 14 to 24, leaving 16 to 23 for the bounding-box copy written at the end.
		offset += 10;
		System.Array.Copy((System.Array)System.BitConverter.GetBytes((ushort)ii), 0, (System.Array)this.Data, offset, 2);
		offset += 2;
		// With zero ranges these starting values are written as they are: min row 65535, max row
		// 0, min column 255, max column 0.
		int minRow = 65535;
		int maxRow = 0;
		int minCol = 255;
		int maxCol = 0;
		byte[] buffer = this.Data;
		for (int i = 0; i < ii; i++)
		{
			Aspose.Cells.CellArea area = fcs.cfhz[i];
			if (area.StartRow < minRow)
			{
				minRow = area.StartRow;
			}
			if (area.StartColumn < minCol)
			{
				minCol = area.StartColumn;
			}
			if (area.EndRow > maxRow)
			{
				maxRow = area.EndRow;
			}
			if (area.EndColumn > maxCol)
			{
				maxCol = area.EndColumn;
			}
			offset += ConditionalFormatRecordWriter.WriteRange(buffer, offset, area);
		}
		// The bounds can only be written after every range has been scanned. The ushort casts keep
		// only the low 16 bits, and BitConverter uses the machine's byte order.
		System.Array.Copy((System.Array)System.BitConverter.GetBytes((ushort)minRow), 0, (System.Array)this.Data, 4, 2);
		System.Array.Copy((System.Array)System.BitConverter.GetBytes((ushort)maxRow), 0, (System.Array)this.Data, 6, 2);
		System.Array.Copy((System.Array)System.BitConverter.GetBytes((ushort)minCol), 0, (System.Array)this.Data, 8, 2);
		System.Array.Copy((System.Array)System.BitConverter.GetBytes((ushort)maxCol), 0, (System.Array)this.Data, 10, 2);
		// Duplicates the eight bound bytes at 4 to 11 into 16 to 23.
		System.Array.Copy((System.Array)this.Data, 4, (System.Array)this.Data, 16, 8);
	}

	/// <summary>
	/// Writes start row, end row, start column and end column as 16-bit values. It returns 8 so the
	/// caller moves its offset past the range.
	/// </summary>
	internal static int WriteRange(byte[] result, int offset, Aspose.Cells.CellArea area)
	{
		System.Array.Copy((System.Array)System.BitConverter.GetBytes((ushort)area.StartRow), 0, (System.Array)result, offset, 2);
		System.Array.Copy((System.Array)System.BitConverter.GetBytes((ushort)area.EndRow), 0, (System.Array)result, offset + 2, 2);
		System.Array.Copy((System.Array)System.BitConverter.GetBytes((ushort)area.StartColumn), 0, (System.Array)result, offset + 4, 2);
		System.Array.Copy((System.Array)System.BitConverter.GetBytes((ushort)area.EndColumn), 0, (System.Array)result, offset + 6, 2);
		return 8;
	}
}

internal abstract class ConfigurableBase : FlagOperand
{
	private readonly FileFormatVersion options;

	internal ConfigurableBase(bool isLocked, FileFormatVersion dwXFValuesContainer) : base(isLocked)
	{
		this.options = dwXFValuesContainer;
	}

	public FileFormatVersion GetOptions()
	{
		return this.options;
	}
}

/// <summary>
/// Holds one entry read from a tagged message stream. Fields that are absent stay 0, and a repeated
/// field keeps its last value.
/// </summary>
internal sealed class ListItemMessage
{
	internal int Index;

	internal uint Start;

	internal uint End;

	public ListItemMessage()
	{
	}

	/// <summary>
	/// After the opening bqzm, reads tokens until kind 0. Kind 1 reads one nested entry and appends
	/// it. Any other kind's payload goes to bqyq and reading goes on.
	/// </summary>
	internal static System.Collections.Generic.List<ListItemMessage> ReadList(RecordReader4 context)
	{
		System.Collections.Generic.List<ListItemMessage> entryList = new System.Collections.Generic.List<ListItemMessage>();
		context.bqzm();
		while (true)
		{
			ParseToken readCmd = context.bqyr();
			int field = readCmd.Kind;
			switch (field)
			{
			case 0:
				return entryList;
			case 1:
				ListItemMessage localizationEntry = ListItemMessage.ReadItem(context);
				entryList.Add(localizationEntry);
				continue;
			}
			context.bqyq(readCmd.Payload);
		}
	}

	/// <summary>
	/// Kind 1 reads Index with bqyx, and kinds 2 and 3 read Start and End with bqzd. Unknown kinds
	/// go to bqyq, and kind 0 returns the entry.
	/// </summary>
	internal static ListItemMessage ReadItem(RecordReader4 context)
	{
		ListItemMessage localizationEntry = new ListItemMessage();
		context.bqzm();
		while (true)
		{
			ParseToken readCmd = context.bqyr();
			switch (readCmd.Kind)
			{
			case 0:
				return localizationEntry;
			case 1:
				localizationEntry.Index = context.bqyx();
				continue;
			case 2:
				localizationEntry.Start = context.bqzd();
				continue;
			case 3:
				localizationEntry.End = context.bqzd();
				continue;
			}
			context.bqyq(readCmd.Payload);
		}
	}
}

/// <summary>
/// Maps alignment, boolean and underline enum values to fixed text from StringTable.
/// </summary>
internal sealed class EnumTextConverter
{
	public EnumTextConverter()
	{
	}

	/// <summary>
	/// Only Top, Bottom and Center have their own text. Every other value falls to the same default
	/// string that HorizontalAlignmentName uses.
	/// </summary>
	internal static string VerticalAlignmentName(Aspose.Cells.TextAlignmentType at)
	{
		switch (at)
		{
		case Aspose.Cells.TextAlignmentType.Top:
			return StringTable.xjd(-301364578);
		case Aspose.Cells.TextAlignmentType.Bottom:
			return StringTable.xjd(-301364608);
		case Aspose.Cells.TextAlignmentType.Center:
			return StringTable.xjd(-301417452);
		default:
			return StringTable.xjd(-301330729);
		}
	}

	internal static string HorizontalAlignmentName(Aspose.Cells.TextAlignmentType at)
	{
		switch (at)
		{
		case Aspose.Cells.TextAlignmentType.Center:
			return StringTable.xjd(-301417452);
		case Aspose.Cells.TextAlignmentType.Distributed:
			return StringTable.xjd(-301949310);
		case Aspose.Cells.TextAlignmentType.Left:
			return StringTable.xjd(-301364575);
		case Aspose.Cells.TextAlignmentType.Right:
			return StringTable.xjd(-301364588);
		case Aspose.Cells.TextAlignmentType.ThaiDistributed:
			return StringTable.xjd(-301949199);
		default:
			return StringTable.xjd(-301330729);
		}
	}

	/// <summary>
	/// Returns one of two fixed strings for true and false.
	/// </summary>
	internal static string BooleanName(bool hidden)
	{
		if (hidden)
		{
			return StringTable.xjd(-301417433);
		}
		return StringTable.xjd(-301417442);
	}

	/// <summary>
	/// Single and Accounting share one string, and Double and DoubleAccounting share another. Any
	/// value not listed throws CellsException with ExceptionType.InvalidData.
	/// </summary>
	internal static string UnderlineName(Aspose.Cells.FontUnderlineType underline)
	{
		switch (underline)
		{
		case Aspose.Cells.FontUnderlineType.None:
			return StringTable.xjd(-301365065);
		case Aspose.Cells.FontUnderlineType.Single:
			return StringTable.xjd(-301365076);
		case Aspose.Cells.FontUnderlineType.Accounting:
			return StringTable.xjd(-301365076);
		case Aspose.Cells.FontUnderlineType.Double:
			return StringTable.xjd(-301365089);
		case Aspose.Cells.FontUnderlineType.DoubleAccounting:
			return StringTable.xjd(-301365089);
		case Aspose.Cells.FontUnderlineType.Heavy:
			return StringTable.xjd(-301360931);
		case Aspose.Cells.FontUnderlineType.Dotted:
			return StringTable.xjd(-301360905);
		case Aspose.Cells.FontUnderlineType.DottedHeavy:
			return StringTable.xjd(-301188471);
		case Aspose.Cells.FontUnderlineType.Dash:
			return StringTable.xjd(-301306572);
		case Aspose.Cells.FontUnderlineType.DashedHeavy:
			return StringTable.xjd(-301949212);
		case Aspose.Cells.FontUnderlineType.DashLong:
			return StringTable.xjd(-301188369);
		case Aspose.Cells.FontUnderlineType.DashLongHeavy:
			return StringTable.xjd(-301188392);
		case Aspose.Cells.FontUnderlineType.DotDash:
			return StringTable.xjd(-301188404);
		case Aspose.Cells.FontUnderlineType.DashDotHeavy:
			return StringTable.xjd(-301949238);
		case Aspose.Cells.FontUnderlineType.DotDotDash:
			return StringTable.xjd(-301188573);
		case Aspose.Cells.FontUnderlineType.DashDotDotHeavy:
			return StringTable.xjd(-301949377);
		case Aspose.Cells.FontUnderlineType.Wave:
			return StringTable.xjd(-301190696);
		case Aspose.Cells.FontUnderlineType.WavyHeavy:
			return StringTable.xjd(-301188495);
		case Aspose.Cells.FontUnderlineType.WavyDouble:
			return StringTable.xjd(-301949407);
		case Aspose.Cells.FontUnderlineType.Words:
			return StringTable.xjd(-301188525);
		default:
			throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.InvalidData, StringTable.xjd(-301188529));
		}
	}
}

/// <summary>
/// Adapts an ICompressionChannel to the PositionMath interface. Most members forward to the
/// channel, and the array helpers size a buffer from the channel's estimate, then trim it to the
/// bytes actually produced.
/// </summary>
internal sealed class BufferedStreamAdapter : PositionMath
{
	private readonly ICompressionChannel channel;

	public BufferedStreamAdapter(ICompressionChannel cb)
	{
		// A null channel is rejected here, so every later call can use it.
		this.channel = cb ?? throw new System.ArgumentNullException(StringTable.xjd(-301825033));
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string Label()
	{
		return this.channel.Label();
	}

	/// <summary>
	/// The parameters are converted with KeyConverter2.akhe before they reach the channel.
	/// </summary>
	public override void Configure(bool bHasContinueMark, CipherParameters maxLenGot)
	{
		this.channel.Configure(bHasContinueMark, KeyConverter2.akhe(maxLenGot));
	}

	/// <summary>
	/// Always reports 0, whatever the channel holds.
	/// </summary>
	public override int Available()
	{
		return 0;
	}

	public override int ComputeSize(int size)
	{
		return this.channel.Seek(size);
	}

	public override int Peek(int capacity)
	{
		return this.channel.Take(capacity);
	}

	public override int Execute(byte separator, byte[] buffer, int offset)
	{
		return this.channel.Encode(separator, buffer, offset);
	}

	/// <summary>
	/// Sizes the buffer from ComputeSize(1). A size of 0 or less passes a null buffer to Execute
	/// and returns null. A short read is copied into a smaller array.
	/// </summary>
	public override byte[] ReadFully(byte seperator)
	{
		int length = this.ComputeSize(1);
		byte[] result = ((length > 0) ? new byte[length] : null);
		int gotCount = this.Execute(seperator, result, 0);
		if (length > 0 && gotCount < length)
		{
			byte[] bytes = new byte[gotCount];
			System.Array.Copy((System.Array)result, (int)0, (System.Array)bytes, (int)0, (int)gotCount);
			result = bytes;
		}
		return result;
	}

	/// <summary>
	/// A null input throws and a count below 1 returns null. Otherwise the buffer is sized by
	/// ComputeSize(count) and trimmed: an estimate of 16 with 11 bytes moved returns an 11-byte
	/// array.
	/// </summary>
	public override byte[] ReadBytes(byte[] seperator, int offset, int count)
	{
		if (seperator == null)
		{
			throw new System.ArgumentNullException(StringTable.xjd(-301825044));
		}
		if (count < 1)
		{
			return null;
		}
		int mayGetSize = this.ComputeSize(count);
		byte[] buffer = ((mayGetSize > 0) ? new byte[mayGetSize] : null);
		int gotCount = this.Transfer(seperator, offset, count, buffer, 0);
		if (mayGetSize > 0 && gotCount < mayGetSize)
		{
			byte[] bytes = new byte[gotCount];
			System.Array.Copy((System.Array)buffer, (int)0, (System.Array)bytes, (int)0, (int)gotCount);
			buffer = bytes;
		}
		return buffer;
	}

	public override int Transfer(byte[] seperator, int offset, int count, byte[] buffer, int startOffset)
	{
		return this.channel.Encode(seperator, offset, count, buffer, startOffset);
	}

	/// <summary>
	/// Sizes the result from Peek(0), lets Process fill it, and trims it to the bytes written.
	/// </summary>
	public override byte[] ToArray()
	{
		byte[] result = new byte[this.Peek(0)];
		int gotCount = this.Process(result, 0);
		if (gotCount < result.Length)
		{
			byte[] bytes = new byte[gotCount];
			System.Array.Copy((System.Array)result, (int)0, (System.Array)bytes, (int)0, (int)gotCount);
			result = bytes;
		}
		return result;
	}

	/// <summary>
	/// Input is moved first when byteArraySize is positive, then Process adds the rest after those
	/// bytes. With Peek 32, 16 moved and 8 processed, the result is trimmed to 24 bytes.
	/// </summary>
	public override byte[] ProcessBuffer(byte[] buffer, int offset, int byteArraySize)
	{
		if (buffer == null)
		{
			throw new System.ArgumentNullException(StringTable.xjd(-301825063));
		}
		byte[] result = new byte[this.Peek(byteArraySize)];
		int gotCount = ((byteArraySize > 0) ? this.Transfer(buffer, offset, byteArraySize, result, 0) : 0);
		gotCount += this.Process(result, gotCount);
		if (gotCount < result.Length)
		{
			byte[] bytes = new byte[gotCount];
			System.Array.Copy((System.Array)result, (int)0, (System.Array)bytes, (int)0, (int)gotCount);
			result = bytes;
		}
		return result;
	}

	public override int Process(byte[] termSeperator, int termLen)
	{
		return this.channel.ReadBytes(termSeperator, termLen);
	}

	public override void Finish()
	{
		this.channel.Flush();
	}
}

/// <summary>
/// Resolves a reference read from raw bytes, caching the result in bbzt after the first successful
/// lookup.
/// </summary>
internal sealed class DeferredReference : ReferenceBase
{
	public DeferredReference(byte[] rawData, int seek) : base(rawData, seek, 6)
	{
	}

	public override FormulaValue2 ResolveTarget(EvalContext3 formulaClrCache)
	{
		// A stored non-null result is returned at once. A null one is looked up again on each
		// call.
		if (this.bbzt != null)
		{
			if (this.bbzt.sof != null)
			{
				return this.bbzt.sof;
			}
		}
		else
		{
			this.bbzt = new CalcCache();
		}
		// Reads a 32-bit index at two bytes past the seek position in the raw data.
		int extDefinedNameIdx = System.BitConverter.ToInt32(this.bbzu, this.bbzv + 2);
		if (formulaClrCache.alwv.abae != null)
		{
			PivotTableRenderer renderer = formulaClrCache.alwv.abae;
			// The renderer's current state picks the lookup: wxb when agbi is positive, wxc
			// otherwise.
			if (renderer.currentState.agbi > 0)
			{
				this.bbzt.sof = renderer.wxb(extDefinedNameIdx, formulaClrCache);
			}
			else
			{
				this.bbzt.sof = renderer.wxc(extDefinedNameIdx, formulaClrCache);
			}
			return this.bbzt.sof;
		}
		// Without a renderer the result is null. Because null is not treated as cached, the next
		// call tries again.
		this.bbzt.sof = null;
		return null;
	}
}

/// <summary>
/// Grouping options for a pivot field, with defaults set so unset settings still have defined
/// values.
/// </summary>
internal sealed class PivotGroupSettings
{
	internal bool IncludeRows;

	internal bool IncludeColumns;

	internal Aspose.Cells.Pivot.PivotGroupByType GroupByType;

	internal double Start;

	internal double End;

	internal double Interval;

	internal int MinIndex;

	internal int MaxIndex;

	/// <summary>
	/// Defaults: both indexes -1, interval 1, rows and columns both included, and RangeOfValues
	/// grouping. Start and End stay 0.
	/// </summary>
	internal PivotGroupSettings()
	{
		this.MinIndex = -1;
		this.MaxIndex = -1;
		this.Interval = 1d;
		this.IncludeRows = true;
		this.IncludeColumns = true;
		this.GroupByType = Aspose.Cells.Pivot.PivotGroupByType.RangeOfValues;
	}

	/// <summary>
	/// Returns what PivotValueConverter.IsDateGroupBy reports for the current GroupByType.
	/// </summary>
	internal bool IsNumericGrouping()
	{
		return PivotValueConverter.IsDateGroupBy(this.GroupByType);
	}

	/// <summary>
	/// Copies all eight fields from org, which must not be null.
	/// </summary>
	internal void CopyFrom(PivotGroupSettings org)
	{
		this.IncludeRows = org.IncludeRows;
		this.IncludeColumns = org.IncludeColumns;
		this.GroupByType = org.GroupByType;
		this.Start = org.Start;
		this.End = org.End;
		this.Interval = org.Interval;
		this.MinIndex = org.MinIndex;
		this.MaxIndex = org.MaxIndex;
	}

	public bool GetIncludeRows()
	{
		return this.IncludeRows;
	}

	public bool GetIncludeColumns()
	{
		return this.IncludeColumns;
	}

	public double GetStart()
	{
		return this.Start;
	}

	public double GetEnd()
	{
		return this.End;
	}

	public double GetInterval()
	{
		return this.Interval;
	}

	public Aspose.Cells.Pivot.PivotGroupByType GetGroupByType()
	{
		return this.GroupByType;
	}
}
