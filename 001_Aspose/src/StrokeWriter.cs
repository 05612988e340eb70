/*
 * Writes a shape as one element. WriteStroke builds the path data first and writes nothing when it
 * has no text. It then opens the element with mux, adds pen, transform, path data and clip
 * attributes through muy, and nests brush and pen children. The element is left open for the
 * caller to close with WriteEnd.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

internal sealed class StrokeWriter
{
	//Region Members declaration

	//Components
	private SvgFormatter formatter;
	private BrushSerializer brushSerializer;
	//End Region


	//Constructor
	internal StrokeWriter(SvgFormatter formatter, BrushSerializer brushSerializer)
	{
		this.formatter = formatter;
		this.brushSerializer = brushSerializer;
	}
	//Public Methods

	//Starts the path element and writes its attributes and children
	internal bool WriteStroke(ContentWriter writer, PartBase part, FilledShape shape)
	{
		// The same path writer, with no text renderer, builds the shape's path and also, with true
		// as the second argument, its clip path.
		PathDataWriter pathWriter = new PathDataWriter((AbstractTextRenderer)null, formatter);

		String pathData;
		pathData = pathWriter.BuildPath(shape, false);

		if (!BinaryHelpers.HasText(pathData))
			return false;

		//Start element
		writer.mux(StringTable.xjd(-301293969));


		//Pen
		if (shape.qkl() != null)
		{
			writer.muy(StringTable.xjd(-301294452), NumberFormatter.apee(shape.qkl().bgdt()));
			writer.muy(StringTable.xjd(-301294346), formatter.FormatLineJoin(shape.qkl().bgdx()));
			// A miter limit is written only for Miter and MiterClipped joins.
			if (shape.qkl().bgdx() == LineJoin.Miter || shape.qkl().bgdx() == System.Drawing.Drawing2D.LineJoin.MiterClipped)
				writer.muy(StringTable.xjd(-301294375), NumberFormatter.apee(shape.qkl().bgdz()));
			writer.muy(StringTable.xjd(-301294398), formatter.FormatLineCap(shape.qkl().bgdu()));
			writer.muy(StringTable.xjd(-301294551), formatter.FormatLineCap(shape.qkl().bgdv()));
			if (shape.qkl().bgdy() != 0) //if dash style is not solid
			{
				writer.muy(StringTable.xjd(-301294574), NumberFormatter.apee(shape.qkl().bged()));
				writer.muy(StringTable.xjd(-301294469), formatter.FormatDashCap(shape.qkl().bgdw()));
				writer.muy(StringTable.xjd(-301294481), formatter.FormatArray(formatter.GetDashArray(shape.qkl())));
			}
		}

		//Transform
		if (shape.qkn() != null)
		{
			writer.muy(StringTable.xjd(-301294036), formatter.FormatMatrix(shape.qkn()));
		}

		//Path data
		writer.muy(StringTable.xjd(-301371324), pathData);

		//Clip
		if (shape.qko() != null)
			writer.muy(StringTable.xjd(-301293966), pathWriter.BuildPath(shape.qko(), true));

		// Children come after every attribute, with the brush before the pen.
		if (shape.qkm() != null)
			WriteBrush(writer, part, shape.qkm());
		if (shape.qkl() != null)
			WritePen(writer, part, shape.qkl());

		return true;
	} //Method

	//Close the element
	internal void WriteEnd(ContentWriter writer)
	{
		writer.muy();
	}

	private void WritePen(ContentWriter writer, PartBase part, StrokePen pen)
	{
		// Writes no child when bgea is nonzero. Otherwise it writes two nested elements with a
		// color attribute from bgds and closes each with a parameterless muy.
		if (pen.bgea() != 0)
			return;
		writer.mux(StringTable.xjd(-301294511));
		writer.mux(StringTable.xjd(-301300293));
		writer.muy(StringTable.xjd(-301255986), formatter.FormatColor(pen.bgds()));
		writer.muy();
		writer.muy();
	} //Method

	private void WriteBrush(ContentWriter writer, PartBase part, System.Drawing.Brush brush)
	{
		writer.mux(StringTable.xjd(-301293980));
		brushSerializer.aiqt(writer, part, brush);
		writer.muy();
	} //Method
} //Class
