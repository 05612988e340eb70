/*
 * Resizes a report image as its attributes direct. EmitEnd takes the loaded bitmap into both
 * OriginalImage and ScaledImage. It then reads a height from up to three attribute keys and a
 * width from up to three others, and a value carrying a marker string counts as a percentage of
 * the original size rather than pixels. ScaleToHeight and ScaleToWidth redraw ScaledImage into a
 * new 24-bit bitmap, can snap the factor to a listed percentage, and can rescale the other axis in
 * proportion. EmitBegin can later fit the result to the layout node through ScaleBy, and
 * GetImageFormat maps a file-name ending to an ImageFormat.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

internal sealed class ImageScaler : ReportElement
{
	public ImageItem Item;

	public int Left;

	public int Top;

	public string SourcePath = string.Empty;

	public int ImageWidth;

	public int ImageHeight;

	public int MarginLeft;

	public int MarginTop;

	public int Rotation;

	public string AltText = string.Empty;

	public int OffsetX;

	public int OffsetY;

	/// <summary>
	/// OriginalImage is never disposed by the scaling methods, because percentage and proportional
	/// sizes are computed from it; ScaledImage is disposed on each rescale only when it is a
	/// different bitmap.
	/// </summary>
	public Bitmap OriginalImage;

	public Bitmap ScaledImage;

	/// <summary>
	/// EmitBegin divides this by the current image height to get its fitting factor, so it must be
	/// set before EmitBegin runs; it defaults to zero.
	/// </summary>
	public int AvailableHeight;

	public ImageScaler(ReportElement A_0, StringTable10 A_1, string A_2)
		: base(A_0, A_1, A_2)
	{
	}

	public override void SetPainter(LayoutNode6 A_0)
	{
		Painter = A_0;
	}

	public override void EmitEnd()
	{
		// Bindings are loaded only when the raw and resolved attribute counts differ, so an
		// earlier load is not repeated.
		if (RawAttributes.Count != Attributes.Count)
		{
			LoadBindings(this);
		}
		// Both fields start as the same bitmap, and the scaling methods test that identity before
		// disposing ScaledImage.
		if (Attributes.ContainsKey(StringDecoder2.GetString(1580717636)))
		{
			OriginalImage = (Attributes[StringDecoder2.GetString(1580717636)] as ImageLoader).picture;
			ScaledImage = (Attributes[StringDecoder2.GetString(1580717636)] as ImageLoader).picture;
		}
		// text and text2 keep the raw height and width strings, which are used to detect the
		// percent marker; text3 and text4 keep the resolved numeric texts. Each pair stays empty
		// unless a key below resolves to a numeric text.
		string text = string.Empty;
		string text2 = string.Empty;
		string text3 = string.Empty;
		string text4 = string.Empty;
		// The three height keys are checked in order and each match overwrites the previous one,
		// so the last numeric key present wins.
		if (Attributes.ContainsKey(StringDecoder2.GetString(1580725828)) && MarkupLoader.IsNumeric((Attributes[StringDecoder2.GetString(1580725828)] as ComputedValueField).Text))
		{
			text = RawAttributes[StringDecoder2.GetString(1580725828)] as string;
			text3 = (Attributes[StringDecoder2.GetString(1580725828)] as ComputedValueField).Text;
		}
		if (Attributes.ContainsKey(StringDecoder2.GetString(1580671403)) && MarkupLoader.IsNumeric((Attributes[StringDecoder2.GetString(1580671403)] as PercentExpression2).Text))
		{
			text = RawAttributes[StringDecoder2.GetString(1580671403)] as string;
			text3 = (Attributes[StringDecoder2.GetString(1580671403)] as PercentExpression2).Text;
		}
		if (Attributes.ContainsKey(StringDecoder2.GetString(1580693855)) && MarkupLoader.IsNumeric((Attributes[StringDecoder2.GetString(1580693855)] as PercentExpression).Text))
		{
			text = RawAttributes[StringDecoder2.GetString(1580693855)] as string;
			text3 = (Attributes[StringDecoder2.GetString(1580693855)] as PercentExpression).Text;
		}
		// The width keys follow the same last-match-wins pattern and fill text2 and text4.
		if (Attributes.ContainsKey(StringDecoder2.GetString(1580724628)) && MarkupLoader.IsNumeric((Attributes[StringDecoder2.GetString(1580724628)] as ValueCalculator).Text))
		{
			text2 = RawAttributes[StringDecoder2.GetString(1580724628)] as string;
			text4 = (Attributes[StringDecoder2.GetString(1580724628)] as ValueCalculator).Text;
		}
		if (Attributes.ContainsKey(StringDecoder2.GetString(1580671391)) && MarkupLoader.IsNumeric((Attributes[StringDecoder2.GetString(1580671391)] as FloatProperty).Text))
		{
			text2 = RawAttributes[StringDecoder2.GetString(1580671391)] as string;
			text4 = (Attributes[StringDecoder2.GetString(1580671391)] as FloatProperty).Text;
		}
		if (Attributes.ContainsKey(StringDecoder2.GetString(1580695525)) && MarkupLoader.IsNumeric((Attributes[StringDecoder2.GetString(1580695525)] as PercentValueEvaluator).Text))
		{
			text2 = RawAttributes[StringDecoder2.GetString(1580695525)] as string;
			text4 = (Attributes[StringDecoder2.GetString(1580695525)] as PercentValueEvaluator).Text;
		}
		// Height is applied before width, so when both are given the width pass starts from the
		// bitmap already scaled to the new height.
		if (UtilityHelpers.HasLength(text) && UtilityHelpers.HasLength(text3))
		{
			// Example: a raw value of 50 with the marker, on an original 400 pixels tall, gives
			// Round(400 × 0.5) = 200 target pixels.
			if (UtilityHelpers.Contains(text, StringDecoder2.GetString(1580711229), true))
			{
				int num = Convert.ToInt32(text.Replace(StringDecoder2.GetString(1580711229), string.Empty));
				int num2 = Convert.ToInt32(Math.Round((double)(OriginalImage.Height * ((float)num / 100f))));
				ScaleToHeight(num2, false);
			}
			else if (MarkupLoader.IsNumeric(text3))
			{
				// Without the marker, the resolved text is taken as an absolute pixel height.
				int num2 = Convert.ToInt32(text3);
				ScaleToHeight(num2, false);
			}
		}
		// With no usable width pair the method ends here, after any height scaling.
		if (!UtilityHelpers.HasLength(text2) || !UtilityHelpers.HasLength(text4))
		{
			return;
		}
		if (UtilityHelpers.Contains(text2, StringDecoder2.GetString(1580711229), true))
		{
			// As with height, the number before the marker is a percentage, here of the original
			// width.
			int num3 = Convert.ToInt32(text2.Replace(StringDecoder2.GetString(1580711229), string.Empty));
			int num4 = Convert.ToInt32(Math.Round((double)(OriginalImage.Width * ((float)num3 / 100f))));
			ScaleToWidth(num4, false);
		}
		else if (MarkupLoader.IsNumeric(text4))
		{
			int num4 = Convert.ToInt32(text4);
			ScaleToWidth(num4, false);
		}
	}

	/// <summary>
	/// Redraws ScaledImage at height A_0 and keeps its current width. A_1 is true only when called
	/// from ScaleToWidth, which stops the proportional follow-up from bouncing back.
	/// </summary>
	private void ScaleToHeight(int A_0, bool A_1)
	{
		int width = ScaledImage.Width;
		int num = ScaledImage.Height;
		// The factor is relative to the current scaled height, not the original: for example, 300
		// requested over a current height of 200 gives 1.5 before snapping.
		float num2 = (float)A_0 / (float)num;
		// Snapping can replace the factor with the nearest listed percentage, so the final height
		// may differ from A_0.
		num2 = SnapVerticalScale(num2);
		RectangleF srcRect = new RectangleF(0f, 0f, width, num);
		Rectangle rectangle = new Rectangle(0, 0, width, Convert.ToInt32(Math.Round((float)num2 * (float)num)));
		Bitmap bitmap = new Bitmap(rectangle.Width, rectangle.Height, PixelFormat.Format24bppRgb);
		bitmap.SetResolution(ScaledImage.HorizontalResolution, ScaledImage.VerticalResolution);
		Graphics graphics = Graphics.FromImage(bitmap);
		graphics.InterpolationMode = InterpolationMode.Default;
		ImageAttributes imageAttr = new ImageAttributes();
		// Clamping with a white border keeps interpolation from sampling pixels that wrap around
		// from the opposite edge.
		imageAttr.SetWrapMode(WrapMode.Clamp, Color.White);
		graphics.DrawImage(ScaledImage, rectangle, 0f, 0f, srcRect.Width, srcRect.Height, GraphicsUnit.Pixel, imageAttr);
		if (ScaledImage != OriginalImage)
		{
			ScaledImage.Dispose();
		}
		ScaledImage = bitmap;
		graphics.Dispose();
		imageAttr.Dispose();
		// When this attribute matches, the width is rescaled by the ratio of the requested height
		// to the original height, and true is passed so ScaleToWidth does not call back. Example:
		// for an original of 400×300 and A_0 = 150, the ratio is 0.5 and the target width is 200.
		if (Attributes.ContainsKey(StringDecoder2.GetString(1580636990)) && !A_1 && ((FunctionValueHandler)Attributes[StringDecoder2.GetString(1580636990)]).Text.Equals(StringDecoder2.GetString(1580637132)))
		{
			decimal d = (decimal)A_0 / (decimal)OriginalImage.Height;
			ScaleToWidth(Convert.ToInt32(Math.Round((decimal)OriginalImage.Width * d)), true);
		}
	}

	/// <summary>
	/// Mirrors ScaleToHeight for the horizontal axis: it keeps the current height, changes the
	/// width, and may rescale the height in proportion to the original.
	/// </summary>
	private void ScaleToWidth(int A_0, bool A_1)
	{
		int num = ScaledImage.Width;
		int num2 = ScaledImage.Height;
		float num3 = (float)A_0 / (float)num;
		num3 = SnapHorizontalScale(num3);
		RectangleF srcRect = new RectangleF(0f, 0f, num, num2);
		Rectangle rectangle = new Rectangle(0, 0, Convert.ToInt32(Math.Round((float)num3 * (float)num)), num2);
		Bitmap bitmap = new Bitmap(rectangle.Width, rectangle.Height, PixelFormat.Format24bppRgb);
		bitmap.SetResolution(ScaledImage.HorizontalResolution, ScaledImage.VerticalResolution);
		Graphics graphics = Graphics.FromImage(bitmap);
		graphics.InterpolationMode = InterpolationMode.Default;
		ImageAttributes imageAttr = new ImageAttributes();
		imageAttr.SetWrapMode(WrapMode.Clamp, Color.White);
		graphics.DrawImage(ScaledImage, rectangle, 0f, 0f, srcRect.Width, srcRect.Height, GraphicsUnit.Pixel, imageAttr);
		if (ScaledImage != OriginalImage)
		{
			ScaledImage.Dispose();
		}
		ScaledImage = bitmap;
		graphics.Dispose();
		imageAttr.Dispose();
		if (Attributes.ContainsKey(StringDecoder2.GetString(1580636990)) && !A_1 && ((FunctionValueHandler)Attributes[StringDecoder2.GetString(1580636990)]).Text.Equals(StringDecoder2.GetString(1580637132)))
		{
			// The ratio here is the requested width over the original width, applied to the
			// original height.
			decimal d = (decimal)A_0 / (decimal)OriginalImage.Width;
			ScaleToHeight(Convert.ToInt32(Math.Round((decimal)OriginalImage.Height * d)), true);
		}
	}

	/// <summary>
	/// Scales both axes of ScaledImage by one factor but snaps each axis separately, so the final
	/// factors can differ. It never starts the proportional follow-up.
	/// </summary>
	private void ScaleBy(float A_0)
	{
		float num = A_0;
		float num2 = A_0;
		num = SnapHorizontalScale(num);
		num2 = SnapVerticalScale(num2);
		int width = ScaledImage.Width;
		int height = ScaledImage.Height;
		RectangleF srcRect = new RectangleF(0f, 0f, width, height);
		Rectangle rectangle = new Rectangle(0, 0, Convert.ToInt32(Math.Round((float)num * (float)width)), Convert.ToInt32(Math.Round((float)num2 * (float)height)));
		Bitmap bitmap = new Bitmap(rectangle.Width, rectangle.Height, PixelFormat.Format24bppRgb);
		bitmap.SetResolution(ScaledImage.HorizontalResolution, ScaledImage.VerticalResolution);
		Graphics graphics = Graphics.FromImage(bitmap);
		graphics.InterpolationMode = InterpolationMode.Default;
		ImageAttributes imageAttr = new ImageAttributes();
		imageAttr.SetWrapMode(WrapMode.Clamp, Color.White);
		graphics.DrawImage(ScaledImage, rectangle, 0f, 0f, srcRect.Width, srcRect.Height, GraphicsUnit.Pixel, imageAttr);
		if (ScaledImage != OriginalImage)
		{
			ScaledImage.Dispose();
		}
		ScaledImage = bitmap;
		graphics.Dispose();
		imageAttr.Dispose();
	}

	/// <summary>
	/// Rounds the factor to a whole percentage and returns the closest listed value divided by 100.
	/// With no list attribute, or an empty list, the factor comes back unchanged.
	/// </summary>
	private float SnapVerticalScale(float A_0)
	{
		if (Attributes.ContainsKey(StringDecoder2.GetString(1580680673)) && ((MultiValueSetting)Attributes[StringDecoder2.GetString(1580680673)]).splitValues.Count > 0)
		{
			int num = Convert.ToInt32(Math.Round((double)(A_0 * 100f)));
			int num3 = Math.Abs(num - Convert.ToInt32((Attributes[StringDecoder2.GetString(1580680673)] as MultiValueSetting).splitValues[0]));
			int num2 = Convert.ToInt32((Attributes[StringDecoder2.GetString(1580680673)] as MultiValueSetting).splitValues[0]);
			// Only a strictly smaller distance replaces the best entry, so ties keep the earlier
			// one. Example: 1.37 becomes 137, and with a list of 100, 150 and 200 the distances
			// are 37, 13 and 63, so 1.5 is returned.
			foreach (string item in (Attributes[StringDecoder2.GetString(1580680673)] as MultiValueSetting).splitValues)
			{
				int distance = Math.Abs(Convert.ToInt32(item) - num);
				if (distance < num3)
				{
					num2 = Convert.ToInt32(item);
					num3 = distance;
				}
			}
			// Taking the absolute value turns a negative listed entry into a positive factor.
			return (float)Math.Abs(num2) / 100f;
		}
		return A_0;
	}

	/// <summary>
	/// Applies the same nearest-percentage snapping as SnapVerticalScale to the width axis, reading
	/// a separate list attribute.
	/// </summary>
	private float SnapHorizontalScale(float A_0)
	{
		if (Attributes.ContainsKey(StringDecoder2.GetString(1580680586)) && ((ListArgumentEvaluator)Attributes[StringDecoder2.GetString(1580680586)]).listValues.Count > 0)
		{
			int num = Convert.ToInt32(Math.Round((double)(A_0 * 100f)));
			int num3 = Math.Abs(num - Convert.ToInt32((Attributes[StringDecoder2.GetString(1580680586)] as ListArgumentEvaluator).listValues[0]));
			int num2 = Convert.ToInt32((Attributes[StringDecoder2.GetString(1580680586)] as ListArgumentEvaluator).listValues[0]);
			foreach (string item in (Attributes[StringDecoder2.GetString(1580680586)] as ListArgumentEvaluator).listValues)
			{
				int distance = Math.Abs(Convert.ToInt32(item) - num);
				if (distance < num3)
				{
					num2 = Convert.ToInt32(item);
					num3 = distance;
				}
			}
			return (float)Math.Abs(num2) / 100f;
		}
		return A_0;
	}

	public override string ElementName()
	{
		return StringDecoder2.GetString(1580671076);
	}

	/// <summary>
	/// When the height key matches a given value, this picks the height-based factor if it keeps
	/// the width under the node's width, and the width-based factor otherwise. Example: for a
	/// 400×200 image, AvailableHeight 100 and node width 300, the factors are 0.5 and 0.75; since
	/// 400 × 0.5 = 200 &lt; 300, ScaleBy(0.5) runs.
	/// </summary>
	public override void EmitBegin(LayoutNode6 A_0)
	{
		if (Attributes.ContainsKey(StringDecoder2.GetString(1580671403)) && !Attributes[StringDecoder2.GetString(1580671403)].Equals(StringDecoder2.GetString(1580722351)) && !Attributes[StringDecoder2.GetString(1580671403)].Equals(StringDecoder2.GetString(1580637122)) && !Attributes[StringDecoder2.GetString(1580671403)].Equals(StringDecoder2.GetString(1580637167)) && Attributes[StringDecoder2.GetString(1580671403)].Equals(StringDecoder2.GetString(1580637173)))
		{
			float num = (float)AvailableHeight / (float)ScaledImage.Height;
			float num2 = (float)A_0.Width / (float)ScaledImage.Width;
			if ((float)ScaledImage.Width * num < (float)A_0.Width)
			{
				ScaleBy(num);
			}
			else
			{
				ScaleBy(num2);
			}
		}
		// The width key repeats the same fit on the bitmap as it now stands, so when both keys
		// match, the second pass works from the already-fitted size.
		if (Attributes.ContainsKey(StringDecoder2.GetString(1580671391)) && !Attributes[StringDecoder2.GetString(1580671391)].Equals(StringDecoder2.GetString(1580722351)) && !Attributes[StringDecoder2.GetString(1580671391)].Equals(StringDecoder2.GetString(1580637122)) && !Attributes[StringDecoder2.GetString(1580671391)].Equals(StringDecoder2.GetString(1580637167)) && Attributes[StringDecoder2.GetString(1580671391)].Equals(StringDecoder2.GetString(1580637173)))
		{
			float num3 = (float)AvailableHeight / (float)ScaledImage.Height;
			float num4 = (float)A_0.Width / (float)ScaledImage.Width;
			if ((float)ScaledImage.Width * num3 < (float)A_0.Width)
			{
				ScaleBy(num3);
			}
			else
			{
				ScaleBy(num4);
			}
		}
	}

	/// <summary>
	/// Suffixes are checked in order and the first match wins, with two of them mapping to Jpeg.
	/// EndsWith here is culture-sensitive and case-sensitive, and an unmatched name returns null.
	/// </summary>
	public static ImageFormat GetImageFormat(string A_0)
	{
		if (A_0.EndsWith(StringDecoder2.GetString(1580695761)))
		{
			return ImageFormat.Jpeg;
		}
		if (A_0.EndsWith(StringDecoder2.GetString(1580671414)))
		{
			return ImageFormat.Jpeg;
		}
		if (A_0.EndsWith(StringDecoder2.GetString(1580695786)))
		{
			return ImageFormat.Bmp;
		}
		if (A_0.EndsWith(StringDecoder2.GetString(1580695807)))
		{
			return ImageFormat.Gif;
		}
		if (A_0.EndsWith(StringDecoder2.GetString(1580695772)))
		{
			return ImageFormat.Png;
		}
		if (A_0.EndsWith(StringDecoder2.GetString(1580695792)))
		{
			return ImageFormat.Tiff;
		}
		return null;
	}
}
