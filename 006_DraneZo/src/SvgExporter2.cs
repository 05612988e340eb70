/*
 * Walks a page's drawing operators, forwards each one to the current render context, and then
 * writes that context's text to a file as UTF-8. Enter calls push a new ImageCanvas whose parent
 * is the current context. Leave calls append that canvas to its parent and move back up. Enter and
 * Leave calls must stay balanced so that the output nests correctly and the file holds the
 * outermost context.
 */
using System.Drawing;
using System.IO;
using System.Text;

internal sealed class SvgExporter2 : NodeVisitor8
{
	/// <summary>
	/// This is the current render context. It starts as a TextRenderer and is that renderer again
	/// once every Enter has its Leave; its ToString becomes the file content.
	/// </summary>
	private RenderContext7 ahfh = new TextRenderer(null);

	public SvgExporter2()
	{
	}

	public void SaveToFile(Node5 page, string outputPath)
	{
		// The visit runs before the file is touched, so an exception during it leaves any existing
		// file in place.
		page.AcceptOperators(this);
		if (File.Exists(outputPath))
		{
			File.Delete(outputPath);
		}
		FileStream fileStream = new FileStream(outputPath, FileMode.Create, FileAccess.Write);
		try
		{
			UTF8Encoding uTF8Encoding = new UTF8Encoding(encoderShouldEmitUTF8Identifier: true);
			byte[] bytes = uTF8Encoding.GetBytes(ahfh.ToString());
			fileStream.Write(bytes, 0, bytes.Length);
		}
		finally
		{
			fileStream.Close();
		}
	}

	public override void VisitZkg(TextBlock2 operator_)
	{
		ahfh.DrawText(operator_.GetFont(), operator_.GetTransform(), operator_.GetOutline(), operator_.GetLocation(), operator_.GetText(), operator_.GetSize(), operator_.GetTolerance(), GetKeyName(operator_.GetBorder()));
	}

	public override void VisitUby(PointPath operator_)
	{
		ahfh.DrawPolyline(operator_.GetPoints());
	}

	public override void VisitWzo(PathShape3 operator_)
	{
		CubicBezier curve = operator_.GetGeometry();
		ahfh.DrawQuad(curve.GetStartPoint(), curve.GetControlPoint1(), curve.GetControlPoint2(), curve.GetEndPoint());
	}

	public override void VisitPty(LabeledPoint operator_)
	{
		ahfh.DrawCaption(operator_.GetPosition(), operator_.GetPrefix());
	}

	public override void VisitVqw(PositionedLabel operator_)
	{
		ahfh.DrawLabel(operator_.GetLocation(), operator_.GetLabel(), operator_.GetOrder());
	}

	public override void VisitXhb(MultiLineLabel operator_)
	{
		ahfh.DrawTable(operator_.GetPosition(), operator_.GetLabel(), operator_.GetLines(), operator_.GetAlignment(), operator_.GetBounds());
	}

	public override void VisitWfc(TextLabel operator_)
	{
		ahfh.DrawCheckbox(operator_.GetPosition(), operator_.GetLabel(), operator_.IsVisible(), operator_.GetBounds());
	}

	public override void VisitMzu(TextBlock operator_)
	{
		ahfh.DrawTextBox(operator_.GetPosition(), operator_.GetLabel(), operator_.GetSize(), operator_.GetUseAltText());
	}

	public override void EnterAajf(GraphicsPath2 operator_)
	{
		ahfh = new ImageCanvas(ahfh);
		if (operator_.GetBrush() != null)
		{
			// The brush source is cast to SolidFillBrush, so any other source type throws
			// InvalidCastException here.
			ScaledSource source = operator_.GetBrush().GetSource();
			(ahfh as ImageCanvas).SetPen(new Pen(((SolidFillBrush)source).GetSource3().GetColor()));
		}
	}

	public override void EnterRwd(StyledElement3 operator_)
	{
		ahfh = new ImageCanvas(ahfh);
		(ahfh as ImageCanvas).SetText(operator_.GetFill() == null ? string.Empty : operator_.GetFill().GetDestinationName());
	}

	public override void LeaveRwd(StyledElement3 operator_)
	{
		// The finished canvas is attached to its parent before the context moves back; otherwise
		// its drawing would be lost from the output.
		ahfh.GetParent().AppendChild(ahfh as ImageCanvas);
		ahfh = ahfh.GetParent();
	}

	public override void LeaveAajf(GraphicsPath2 operator_)
	{
		ahfh.GetParent().AppendChild(ahfh as ImageCanvas);
		ahfh = ahfh.GetParent();
	}

	public override void VisitHk(EditableImage operator_)
	{
		ahfh.DrawImage(operator_.GetSize(), operator_.GetLocation(), operator_.GetBytes(), operator_.GetImageOptions(), GetKeyName(operator_.GetAttributes()));
	}

	private static string GetKeyName(ElementKey key)
	{
		// A null key yields an empty string, so the draw calls never receive null for the name.
		if (key != null)
		{
			return key.GetDestinationName();
		}
		return string.Empty;
	}
}
