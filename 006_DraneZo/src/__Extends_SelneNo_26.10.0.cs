/*
 * Gathers small helpers for a rendering pipeline: a step command that parses an integer from a
 * token and turns it into a call on the render context, unsigned shift and reader utilities, an
 * adapter that forwards drawing requests to one wrapped document, an enumerable base that writes
 * out its entries, an element filter, and a holder for text rows with their points. The types
 * share no state with each other. The step command must be parsed or set before Apply, and every
 * adapter call goes to the document given at construction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Aspose.Page.XPS.XpsModel;
using DraneZo.Text;
using Point = DraneZo.Point;

internal sealed class StepHandler : ValueBase3
{
	/// <summary>
	/// Selects the action taken by Apply; it is set by SetStep or ParseStep.
	/// </summary>
	private int step;

	public override string Label()
	{
		return StringTable5.Lookup(-844198811);
	}

	public int GetStep()
	{
		return step;
	}

	public void SetStep(int value)
	{
		step = value;
	}

	/// <summary>
	/// Keeps the characters from index 2 up to, but not including, the last one, so "xx12y" (length
	/// 5) yields Substring(2, 2) = "12". Text shorter than three characters makes the length
	/// negative and throws, and non-numeric digits throw from int.Parse. The result is always 0.
	/// </summary>
	public override int ParseStep(string text)
	{
		step = int.Parse(text.Substring(2, text.Length - 1 - 2));
		return 0;
	}

	public override void Apply(RenderContext2 context)
	{
		// Steps 0, 1, 2, 4 and 5 each make one call on the same context object, and 4 and 5 differ
		// only in passing true or false. Any other value, including 3, does nothing.
		switch (step)
		{
		case 0:
			context.__naa54a89f045013730e6cedd7().__n00297a030d676bc09c53c446();
			break;
		case 1:
			context.__naa54a89f045013730e6cedd7().__n64a00ac53a9e4edac43ba8d0();
			break;
		case 2:
			context.__naa54a89f045013730e6cedd7().__n4eca91ea62e67fd95c5cb61f();
			break;
		case 5:
			context.__naa54a89f045013730e6cedd7().__n26d70002e5d0b462e802cffb(value: false);
			break;
		case 4:
			context.__naa54a89f045013730e6cedd7().__n26d70002e5d0b462e802cffb(value: true);
			break;
		}
	}

	public override string ToString()
	{
		// Fills the placeholder in the looked-up template with the decimal step, then puts the
		// base class prefix in front.
		return ValueBase3.bmms + StringTable5.Lookup(-844198805).Replace(StringTable5.Lookup(-844751025), step.ToString());
	}
}
internal sealed class CodecUtil
{
	/// <summary>
	/// Casting to unsigned makes the shift fill with zeros instead of copying the sign bit, so -8
	/// shifted by 1 gives 2147483644 rather than -4.
	/// </summary>
	public static int ShiftRight(int value, int count)
	{
		return (int)((uint)value >> count);
	}

	public static long ShiftRight(long value, int count)
	{
		return (long)((ulong)value >> count);
	}

	/// <summary>
	/// Returns 0 for an empty buffer and -1 when the reader yields nothing. Otherwise it returns
	/// the number of characters read, each one stored as its low 8 bits.
	/// </summary>
	public static int ReadBytes(TextReader reader, byte[] buffer, int offset, int count)
	{
		if (buffer.Length == 0)
		{
			return 0;
		}
		// The scratch array matches the buffer's length, so the same offset indexes both arrays
		// and the copy loop lines up.
		char[] array = new char[buffer.Length];
		int num = reader.Read(array, offset, count);
		if (num == 0)
		{
			return -1;
		}
		for (int i = offset; i < offset + num; i++)
		{
			// The cast keeps only the low byte, so a char such as U+0141 becomes 0x41.
			buffer[i] = (byte)array[i];
		}
		return num;
	}

	internal static byte[] GetUtf8Bytes(string text)
	{
		return Encoding.UTF8.GetBytes(text);
	}

	internal static char[] GetUtf8Chars(byte[] bytes)
	{
		return Encoding.UTF8.GetChars(bytes);
	}
}
internal sealed partial class DrawingAdapter : CanvasAdapterBase
{
	/// <summary>
	/// Every member below forwards to this document, so the adapter works only as long as the
	/// document does.
	/// </summary>
	internal DrawingAdapter(Document6 document)
	{
		target = document;
	}

	public PathShapeBuilder GetCanvas()
	{
		return target.GetLayout();
	}

	public int GetLineCount()
	{
		return target.GetShapeCount();
	}

	public int GetGlyphCount()
	{
		return target.GetCurrentShapeCount();
	}

	public float GetLineWidth()
	{
		// Line width and opacity read and write the document's current shape, so a current shape
		// must exist when they are called.
		return target.GetCurrentShape().dhkg();
	}

	public void SetLineWidth(float value)
	{
		target.GetCurrentShape().dhkh(value);
	}

	public float GetOpacity()
	{
		return target.GetCurrentShape().dhki();
	}

	public void SetOpacity(float value)
	{
		target.GetCurrentShape().dhkj(value);
	}

	public IElement GetFont(int index)
	{
		return target.GetFontAt(index);
	}

	public Container GetBrush()
	{
		return target.GetFillFormat();
	}

	public BrushedShape CreateLayer(ClipElement clip)
	{
		return target.GetTextFrame(clip);
	}

	public GlyphElement CreateText(string fontName, float fontSize, FontStyle style, float x, float y, string text)
	{
		return target.AddTextWithFont(fontName, fontSize, style, x, y, text);
	}

	public GlyphElement CreateText(EmbeddedFont font, float fontSize, float x, float y, string text)
	{
		return target.AddTextFrame(font, fontSize, x, y, text);
	}

	public ChildElement CreateGeometry(float m11, float m12, float m21, float m22, float dx, float dy)
	{
		return target.AddLine(m11, m12, m21, m22, dx, dy);
	}

	public ClipElement GetStyle(string data)
	{
		return target.GetTextBody(data);
	}

	public ClipElement GetStyle()
	{
		return target.GetTextBodyDefault();
	}

	public ClipElement GetStyle(List<MoveSegment> segments)
	{
		return target.GetTextBodyFromRuns(segments);
	}

	public MoveSegment CreatePath(PointF start, bool closed)
	{
		return target.AddPoint(start, closed);
	}

	public MoveSegment CreatePath(PointF start, List<TextFieldBase> segments, bool closed)
	{
		return target.AddPointWithHandles(start, segments, closed);
	}

	public ArcSegment CreateArc(PointF point, SizeF size, float rotation, bool isLargeArc, XpsSweepDirection sweepDirection, bool isStroked)
	{
		return target.AddArc(point, size, rotation, isLargeArc, sweepDirection, isStroked);
	}

	public PolyLineSegment CreatePolygon(PointF[] points, bool isStroked)
	{
		return target.AddPolyline(points, isStroked);
	}

	public CubicSegment CreatePolyline(PointF[] points, bool isStroked)
	{
		return target.AddPolygon(points, isStroked);
	}

	public QuadraticSegment CreateCurve(PointF[] points, bool isStroked)
	{
		return target.AddBezier(points, isStroked);
	}

	public Brush3 CreateSolidBrush(ColorValue3 color)
	{
		return target.GetFillBrush(color);
	}

	public Brush3 CreateSolidBrush(Color color)
	{
		return target.GetColorBrush(color);
	}

	public Pen2 CreatePen(ColorValue3 color, float width)
	{
		return target.GetPen(color, width);
	}

	public Pen2 CreatePen(Color color, float width)
	{
		return target.GetColorPen(color, width);
	}

	public ElementNodeC CreateBezier(List<Pen2> stops, PointF start, PointF end)
	{
		return target.AddGradientLine(stops, start, end);
	}

	public ElementNodeC CreateBezier(PointF start, PointF end)
	{
		return target.AddLineSegment(start, end);
	}

	public CurveSegment2 CreateBezierPath(List<Pen2> stops, PointF center, PointF origin, float radiusX, float radiusY)
	{
		return target.AddGradientCurve(stops, center, origin, radiusX, radiusY);
	}

	public CurveSegment2 CreateBezierPath(PointF center, PointF origin, float radiusX, float radiusY)
	{
		return target.AddCurveSegment(center, origin, radiusX, radiusY);
	}

	public BoundedGroup CreateTransformedRect(IElement element, RectangleF viewbox, RectangleF viewport)
	{
		return target.AddImageFill(element, viewbox, viewport);
	}

	public ElementNodeA CreateTextBlock(AssemblySource source, RectangleF viewbox, RectangleF viewport)
	{
		return target.AddImage(source, viewbox, viewport);
	}

	public ElementNodeA CreateTextBlock(string path, RectangleF viewbox, RectangleF viewport)
	{
		return target.AddImageFromPath(path, viewbox, viewport);
	}

	public ColorValue3 CreateBrush(Color color)
	{
		return target.CreateColor(color);
	}

	public ColorValue3 CreateBrush(int a, int r, int g, int b)
	{
		return target.CreateArgbColor(a, r, g, b);
	}

	public ColorValue3 CreateBrush(int r, int g, int b)
	{
		return target.CreateRgbColor(r, g, b);
	}

	public ColorValue3 CreateBrush(float a, float r, float g, float b)
	{
		return target.CreateColorF(a, r, g, b);
	}

	public ColorValue3 CreateBrush(float r, float g, float b)
	{
		return target.CreateRgbColorF(r, g, b);
	}

	public ColorValue3 CreateBrush(string profile, float[] components)
	{
		return target.CreateColorFromProfile(profile, components);
	}

	public ColorValue3 CreateBrush(ModuleSource source, float[] components)
	{
		return target.CreateColorFromSpace(source, components);
	}

	public void ApplyFontStyle(string name, int index, int destination)
	{
		// The integer destination is wrapped in a DestinationAnnotation before it is handed on as
		// a hyperlink target.
		target.AddHyperlink(name, index, new DestinationAnnotation(destination));
	}
}
[ComVisible(true)]
[Priority(PriorityLevel.High)]
internal abstract class EntryList<T0> : IEnumerable<T0>, IEnumerable, IEntryList2 where T0 : TreeNode
{
	public abstract int Count { get; }

	public abstract IEnumerator<T0> GetEnumerator();

	public abstract T0 GetEntry(int index);

	/// <summary>
	/// The non-generic enumerator uses the typed one, so both ways of iterating visit the same
	/// entries.
	/// </summary>
	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}

	/// <summary>
	/// Writes each entry in enumeration order to the same writer. An empty list writes nothing.
	/// </summary>
	public void WriteTo(TextWriter writer)
	{
		foreach (T0 item in this)
		{
			item.WriteTo(writer);
		}
	}
}
internal sealed class ElementFilter : Filter2
{
	public override short AcceptNode(Node3 node)
	{
		// Only element nodes (type 1) are examined, and any other node goes straight to the result
		// of 3.
		if (node.NodeType == 1)
		{
			Element6 element = (Element6)node;
			ResolvedName name = AttributeAccessor.cudx(element);
			// Returns 1 only when the resolved name matches the expected key and at least one of
			// the two attribute checks passes. Under the DOM NodeFilter codes, 1 accepts the node
			// and 3 skips it without skipping its children.
			if (AttributeNames.StandardKeys.diqz.Equals(name.feya) && (AttributeNames.AttributeNameTable.djeh(element) || AttributeNames.AttributeNameTable.djei(element)))
			{
				return 1;
			}
		}
		return 3;
	}
}
internal abstract class TextLayoutBase2
{
	private Point[] points;

	/// <summary>
	/// Each inner list holds the fragments of one row of text.
	/// </summary>
	private List<List<TextFragment>> textRows;

	/// <summary>
	/// The constructor goes through the setters, which store the given references as they are.
	/// Later changes the caller makes to the array or lists are therefore seen through the getters.
	/// </summary>
	protected TextLayoutBase2(List<List<TextFragment>> rows, Point[] pointArray)
	{
		SetPoints(pointArray);
		SetTextRows(rows);
	}

	public Point[] GetPoints()
	{
		return points;
	}

	public void SetPoints(Point[] value)
	{
		points = value;
	}

	public List<List<TextFragment>> GetTextRows()
	{
		return textRows;
	}

	public void SetTextRows(List<List<TextFragment>> value)
	{
		textRows = value;
	}
}
