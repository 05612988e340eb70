/*
 * Turns brush objects into nested elements through a ContentWriter, using the SvgFormatter
 * supplied at construction for colors, sizes, matrices and wrap modes. WriteBrush picks a writer
 * by runtime type. Texture and hatch brushes are first reduced to image bytes, then share
 * WriteImagePattern. Each element opened with mux is closed by a matching parameterless muy call,
 * so nested elements such as gradient stops stay balanced.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;

internal sealed class BrushSerializer
{
	private SvgFormatter formatter;

	internal BrushSerializer(SvgFormatter formatter)
	{
		this.formatter = formatter;
	}

	/// <summary>
	/// A null brush, or any type not tested here, writes nothing. A two-point gradient is copied
	/// into a temporary LinearGradientBrush, which is disposed once its element is written.
	/// </summary>
	internal void WriteBrush(ContentWriter writer, PartBase part, Brush brush)
	{
		if (brush == null)
		{
			return;
		}
		if (brush is SolidBrush)
		{
			WriteSolidBrush(writer, (SolidBrush)brush);
			return;
		}
		if (brush is TextureBrush)
		{
			TextureBrush texture = brush as TextureBrush;
			WriteTextureBrush(writer, part, texture);
			return;
		}
		if (brush is HatchBrushWrapper)
		{
			WriteHatchBrush(writer, part, (HatchBrushWrapper)brush);
			return;
		}
		if (brush is TwoPointGradientBrush)
		{
			TwoPointGradientBrush gradient = (TwoPointGradientBrush)brush;
			using (LinearGradientBrush linear = new LinearGradientBrush(gradient.GetStartPoint(), gradient.GetEndPoint(), gradient.GetStartColor(), gradient.GetEndColor()))
			{
				WriteLinearGradient(writer, linear);
			}
		}
	}

	/// <summary>
	/// Registers imageData with the part through zhn and refers to the returned entry by name. The
	/// first size attribute is always "0,0,w,h" from the image metrics. The second comes from
	/// bounds, falling back to the metric width or height when bounds has no positive size, so
	/// RectangleF.Empty with metrics 16 by 8 yields "0,0,16,8".
	/// </summary>
	internal void WriteImagePattern(ContentWriter writer, PartBase part, byte[] imageData, RectangleF bounds, WrapMode wrapMode, Matrix transform)
	{
		PackageEntry entry = part.zhn(imageData);
		writer.mux(StringTable.xjd(-301300544));
		writer.muy(StringTable.xjd(-301300681), entry.GetName());
		ImageMetrics metrics = entry.GetKind();
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append('0');
		stringBuilder.Append(',');
		stringBuilder.Append('0');
		stringBuilder.Append(',');
		stringBuilder.Append(formatter.FormatPoints(metrics.aokf()));
		stringBuilder.Append(',');
		stringBuilder.Append(formatter.FormatPoints(metrics.aokg()));
		string text = stringBuilder.ToString();
		writer.muy(StringTable.xjd(-301300699), text);
		StringBuilder stringBuilder2 = new StringBuilder();
		stringBuilder2.Append(NumberFormatter.FormatFloatVariant(bounds.X));
		stringBuilder2.Append(',');
		stringBuilder2.Append(NumberFormatter.FormatFloatVariant(bounds.Y));
		stringBuilder2.Append(',');
		stringBuilder2.Append(NumberFormatter.FormatFloatVariant((bounds.Width > 0f) ? bounds.Width : ((float)metrics.aokf())));
		stringBuilder2.Append(',');
		stringBuilder2.Append(NumberFormatter.FormatFloatVariant((bounds.Height > 0f) ? bounds.Height : ((float)metrics.aokg())));
		string text2 = stringBuilder2.ToString();
		writer.muy(StringTable.xjd(-301300713), text2);
		writer.muy(StringTable.xjd(-301300736), StringTable.xjd(-301300619));
		writer.muy(StringTable.xjd(-301300634), StringTable.xjd(-301300619));
		// A null transform leaves the attribute out; otherwise a clone of it is formatted.
		if (transform != null)
		{
			writer.muy(StringTable.xjd(-301382855), formatter.FormatMatrix(transform.Clone()));
		}
		writer.muy(StringTable.xjd(-301300662), formatter.FormatWrapMode(wrapMode));
		writer.muy();
	}

	private void WriteSolidBrush(ContentWriter writer, SolidBrush brush)
	{
		writer.mux(StringTable.xjd(-301300293));
		writer.muy(StringTable.xjd(-301255986), formatter.FormatColor(brush.Color));
		writer.muy();
	}

	/// <summary>
	/// The start point is the rectangle's top-left and the end point its top-right: a rectangle at
	/// (10,20) with width 100 gives "10,20" and "110,20". A missing transform is written as a fresh
	/// identity Matrix, so the attribute is always present.
	/// </summary>
	private void WriteLinearGradient(ContentWriter writer, LinearGradientBrush brush)
	{
		writer.mux(StringTable.xjd(-301300307));
		writer.muy(StringTable.xjd(-301300341), StringTable.xjd(-301300619));
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append(NumberFormatter.FormatFloatVariant(brush.Rectangle.X));
		stringBuilder.Append(',');
		stringBuilder.Append(NumberFormatter.FormatFloatVariant(brush.Rectangle.Y));
		writer.muy(StringTable.xjd(-301250207), stringBuilder.ToString());
		stringBuilder = new StringBuilder();
		stringBuilder.Append(NumberFormatter.FormatFloatVariant(brush.Rectangle.Right));
		stringBuilder.Append(',');
		stringBuilder.Append(NumberFormatter.FormatFloatVariant(brush.Rectangle.Top));
		writer.muy(StringTable.xjd(-301250224), stringBuilder.ToString());
		writer.muy(StringTable.xjd(-301300231), StringTable.xjd(-301300242));
		if (brush.Transform != null)
		{
			writer.muy(StringTable.xjd(-301382855), formatter.FormatMatrix(brush.Transform));
		}
		else
		{
			writer.muy(StringTable.xjd(-301382855), formatter.FormatMatrix(new Matrix()));
		}
		writer.mux(StringTable.xjd(-301300263));
		if (brush.LinearColors != null)
		{
			// Each color becomes a stop whose offset is its index, so two colors get offsets 0 and
			// 1.
			for (int i = 0; i < brush.LinearColors.Length; i++)
			{
				WriteGradientStop(writer, brush.LinearColors[i], i);
			}
		}
		// The first call closes the stop container, the second the gradient element itself.
		writer.muy();
		writer.muy();
	}

	private void WriteGradientStop(ContentWriter writer, Color color, float offset)
	{
		writer.mux(StringTable.xjd(-301300431));
		writer.muy(StringTable.xjd(-301255986), formatter.FormatColor(color));
		writer.muy(StringTable.xjd(-301248888), NumberFormatter.FormatFloatVariant(offset));
		writer.muy();
	}

	/// <summary>
	/// The pattern gets empty bounds, so its size falls back to the image metrics, and a uniform
	/// scale matrix built from the hatch scale.
	/// </summary>
	private void WriteHatchBrush(ContentWriter writer, PartBase part, Brush brush)
	{
		HatchBrushWrapper hatch = (HatchBrushWrapper)brush;
		byte[] imageData = PatternCache.GetCachedImage(hatch);
		WriteImagePattern(writer, part, imageData, RectangleF.Empty, WrapMode.Tile, new Matrix(hatch.GetScale(), 0f, 0f, hatch.GetScale(), 0f, 0f));
	}

	/// <summary>
	/// An exception from ConvertStream sits outside the inner try, so it propagates. Failures while
	/// loading metrics or writing the pattern are caught and ignored. The source is disposed either
	/// way.
	/// </summary>
	private void WriteTextureBrush(ContentWriter writer, PartBase part, TextureBrush brush)
	{
		bmq source = new bmq(brush);
		try
		{
			byte[] imageData = ImageHelper.ConvertStream(source);
			try
			{
				ImageMetrics metrics = ImageLoader.LoadImageInfo(imageData);
				RectangleF bounds = new RectangleF(0f, 0f, (float)metrics.aokb(), (float)metrics.aokc());
				WriteImagePattern(writer, part, imageData, bounds, brush.WrapMode, brush.Transform.Clone());
			}
			catch
			{
			}
		}
		finally
		{
			((IDisposable)source).Dispose();
		}
	}
}
