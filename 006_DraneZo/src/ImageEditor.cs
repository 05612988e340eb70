/*
 * Resizes a loaded bitmap according to settings held in two maps: cqmk holds parsed nodes and cqmi
 * holds raw strings. ApplyImageSettings picks a height and a width setting, turns a percentage
 * into pixels against OriginalImage or reads a plain pixel count, and passes the result to
 * ResizeHeight and ResizeWidth. Each resize snaps its scale to the nearest allowed percentage and
 * redraws CurrentImage into a new bitmap. When a link setting matches, each resize also resizes
 * the other side once to keep the loaded proportions. ApplyFit later scales both sides together to
 * fit a target height and an available width.
 */
using System;
using System.Drawing;

internal sealed class ImageEditor : ActionBase3
{
	public SourceInfo2 Source;

	public int Setting1;

	public int Setting2;

	public int Brightness;

	public int Setting3;

	public int Setting4;

	public int Setting5;

	public int Setting6;

	public int Setting7;

	public int Setting8;

	/// <summary>
	/// Bitmap as loaded; the resize methods leave it untouched, so percentages and linked sizes are
	/// measured against the loaded dimensions.
	/// </summary>
	public Bitmap OriginalImage;

	/// <summary>
	/// Working bitmap; each resize swaps in a newly drawn bitmap, so later steps build on the
	/// results of earlier ones.
	/// </summary>
	public Bitmap CurrentImage;

	public int TargetHeight;

	public string AltText = string.Empty;

	public string ExtraText = string.Empty;

	public ImageEditor(ActionBase3 parent, AttributeMap attributes, string name)
		: base(parent, attributes, name)
	{
	}

	public override void AssignContext(ChangeArgs args)
	{
		cqmt = args;
	}

	public override void ApplyImageSettings()
	{
		// When cqmi and cqmk hold different numbers of entries, cqmx is called with this instance
		// before any key is read.
		if (cqmi.Count != cqmk.Count)
		{
			cqmx(this);
		}
		// Both fields start as the same loader bitmap; only CurrentImage is replaced afterwards.
		if (cqmk.ContainsKey(StringTable5.Lookup(-844728649)))
		{
			OriginalImage = (cqmk[StringTable5.Lookup(-844728649)] as ImageLoader).alci;
			CurrentImage = (cqmk[StringTable5.Lookup(-844728649)] as ImageLoader).alci;
		}
		string heightSpec = string.Empty;
		string widthSpec = string.Empty;
		string heightValue = string.Empty;
		string widthValue = string.Empty;
		// The three height keys are tried in order, and each match overwrites the one before it.
		// The last present key whose node value passes IsNumericValue therefore wins. The spec
		// comes from the raw string in cqmi, and the value comes from the node. The width keys
		// below follow the same rule.
		if (cqmk.ContainsKey(StringTable5.Lookup(-844736841)) && DocumentLoader2.IsNumericValue((cqmk[StringTable5.Lookup(-844736841)] as PercentageNode).ancr))
		{
			heightSpec = cqmi[StringTable5.Lookup(-844736841)] as string;
			heightValue = (cqmk[StringTable5.Lookup(-844736841)] as PercentageNode).ancr;
		}
		if (cqmk.ContainsKey(StringTable5.Lookup(-844726134)) && DocumentLoader2.IsNumericValue((cqmk[StringTable5.Lookup(-844726134)] as PercentageValue).ancr))
		{
			heightSpec = cqmi[StringTable5.Lookup(-844726134)] as string;
			heightValue = (cqmk[StringTable5.Lookup(-844726134)] as PercentageValue).ancr;
		}
		if (cqmk.ContainsKey(StringTable5.Lookup(-844704982)) && DocumentLoader2.IsNumericValue((cqmk[StringTable5.Lookup(-844704982)] as FormulaEvaluator).ancr))
		{
			heightSpec = cqmi[StringTable5.Lookup(-844704982)] as string;
			heightValue = (cqmk[StringTable5.Lookup(-844704982)] as FormulaEvaluator).ancr;
		}
		if (cqmk.ContainsKey(StringTable5.Lookup(-844738425)) && DocumentLoader2.IsNumericValue((cqmk[StringTable5.Lookup(-844738425)] as PercentageResolver).ancr))
		{
			widthSpec = cqmi[StringTable5.Lookup(-844738425)] as string;
			widthValue = (cqmk[StringTable5.Lookup(-844738425)] as PercentageResolver).ancr;
		}
		if (cqmk.ContainsKey(StringTable5.Lookup(-844726018)) && DocumentLoader2.IsNumericValue((cqmk[StringTable5.Lookup(-844726018)] as PercentFormulaEvaluator).ancr))
		{
			widthSpec = cqmi[StringTable5.Lookup(-844726018)] as string;
			widthValue = (cqmk[StringTable5.Lookup(-844726018)] as PercentFormulaEvaluator).ancr;
		}
		if (cqmk.ContainsKey(StringTable5.Lookup(-844705212)) && DocumentLoader2.IsNumericValue((cqmk[StringTable5.Lookup(-844705212)] as PercentageNode2).ancr))
		{
			widthSpec = cqmi[StringTable5.Lookup(-844705212)] as string;
			widthValue = (cqmk[StringTable5.Lookup(-844705212)] as PercentageNode2).ancr;
		}
		if (StreamCopier.beqi(heightSpec) && StreamCopier.beqi(heightValue))
		{
			// When StreamCopier.bequ matches the spec against the token, the token is removed and
			// the rest is read as a percent of the loaded height. For example, 50 on a 400-pixel
			// image gives round(400 × 0.5) = 200. A leftover that is not an integer, such as 12.5,
			// makes Convert.ToInt32 throw FormatException.
			if (StreamCopier.bequ(heightSpec, StringTable5.Lookup(-844751658), true))
			{
				int heightPercent = Convert.ToInt32(heightSpec.Replace(StringTable5.Lookup(-844751658), string.Empty));
				int percentHeight = Convert.ToInt32(Math.Round((float)OriginalImage.Height * ((float)heightPercent / 100f)));
				ResizeHeight(percentHeight, linked: false);
			}
			else if (DocumentLoader2.IsNumericValue(heightValue))
			{
				int pixelHeight = Convert.ToInt32(heightValue);
				ResizeHeight(pixelHeight, linked: false);
			}
		}
		// Height is applied before width. With linking on, an explicit width therefore replaces
		// the width derived from the height and then re-derives the height.
		if (!StreamCopier.beqi(widthSpec) || !StreamCopier.beqi(widthValue))
		{
			return;
		}
		if (StreamCopier.bequ(widthSpec, StringTable5.Lookup(-844751658), true))
		{
			int widthPercent = Convert.ToInt32(widthSpec.Replace(StringTable5.Lookup(-844751658), string.Empty));
			int percentWidth = Convert.ToInt32(Math.Round((float)OriginalImage.Width * ((float)widthPercent / 100f)));
			ResizeWidth(percentWidth, linked: false);
		}
		else if (DocumentLoader2.IsNumericValue(widthValue))
		{
			int pixelWidth = Convert.ToInt32(widthValue);
			ResizeWidth(pixelWidth, linked: false);
		}
	}

	/// <summary>
	/// Scales only the height and keeps the width. The ratio target / current height is snapped
	/// first, so the result can differ from target. For example, 120 on a 400-pixel image gives
	/// 0.3; with allowed entries 25 and 50 this snaps to 0.25, giving 100 pixels.
	/// </summary>
	private void ResizeHeight(int target, bool linked)
	{
		int height = CurrentImage.Height;
		float num = (float)target / (float)height;
		num = SnapHeightScale(num);
		System.Drawing.RectangleF rectangleF = new System.Drawing.RectangleF(0f, 0f, CurrentImage.Width, height);
		System.Drawing.Rectangle rectangle = new System.Drawing.Rectangle(0, 0, CurrentImage.Width, Convert.ToInt32(Math.Round((float)num * (float)height)));
		// The new bitmap is 24-bit RGB, so any alpha in the source is dropped.
		Bitmap bitmap = new Bitmap(rectangle.Width, rectangle.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
		bitmap.SetResolution(CurrentImage.HorizontalResolution, CurrentImage.VerticalResolution);
		System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap);
		graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Default;
		System.Drawing.Imaging.ImageAttributes imageAttributes = new System.Drawing.Imaging.ImageAttributes();
		// Clamping keeps interpolation from sampling pixels wrapped in from the opposite edge
		// while the source is stretched.
		imageAttributes.SetWrapMode(System.Drawing.Drawing2D.WrapMode.Clamp, System.Drawing.Color.White);
		graphics.DrawImage(CurrentImage, rectangle, 0f, 0f, rectangleF.Width, rectangleF.Height, System.Drawing.GraphicsUnit.Pixel, imageAttributes);
		CurrentImage = bitmap;
		graphics.Dispose();
		imageAttributes.Dispose();
		// The other side is resized only when the link key exists, its node value equals the link
		// token, and this call is not itself linked. The linked flag stops ResizeWidth from
		// calling back here endlessly.
		if (!cqmk.ContainsKey(StringTable5.Lookup(-844677751)) || linked || !(cqmk[StringTable5.Lookup(-844677751)] as FactoryProduct226).ancr.Equals(StringTable5.Lookup(-844677733)))
		{
			return;
		}
		// Uses the requested target rather than the snapped height. For example, a 600×300
		// original with target 150 gives a ratio of 0.5 and a width of 300. Math.Round on decimal
		// rounds halves to even.
		decimal val = (decimal)target / (decimal)OriginalImage.Height;
		ResizeWidth(Convert.ToInt32(Math.Round((decimal)OriginalImage.Width * val, 0)), linked: true);
	}

	/// <summary>
	/// Mirror of ResizeHeight for width: it snaps through SnapWidthScale and, when linked, derives
	/// the height from the loaded proportions.
	/// </summary>
	private void ResizeWidth(int target, bool linked)
	{
		int width = CurrentImage.Width;
		float num = (float)target / (float)width;
		num = SnapWidthScale(num);
		System.Drawing.RectangleF rectangleF = new System.Drawing.RectangleF(0f, 0f, width, CurrentImage.Height);
		System.Drawing.Rectangle rectangle = new System.Drawing.Rectangle(0, 0, Convert.ToInt32(Math.Round((float)num * (float)width)), CurrentImage.Height);
		Bitmap bitmap = new Bitmap(rectangle.Width, rectangle.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
		bitmap.SetResolution(CurrentImage.HorizontalResolution, CurrentImage.VerticalResolution);
		System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap);
		graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Default;
		System.Drawing.Imaging.ImageAttributes imageAttributes = new System.Drawing.Imaging.ImageAttributes();
		imageAttributes.SetWrapMode(System.Drawing.Drawing2D.WrapMode.Clamp, System.Drawing.Color.White);
		graphics.DrawImage(CurrentImage, rectangle, 0f, 0f, rectangleF.Width, rectangleF.Height, System.Drawing.GraphicsUnit.Pixel, imageAttributes);
		CurrentImage = bitmap;
		graphics.Dispose();
		imageAttributes.Dispose();
		if (!cqmk.ContainsKey(StringTable5.Lookup(-844677751)) || linked || !(cqmk[StringTable5.Lookup(-844677751)] as FactoryProduct226).ancr.Equals(StringTable5.Lookup(-844677733)))
		{
			return;
		}
		decimal val = (decimal)target / (decimal)OriginalImage.Width;
		ResizeHeight(Convert.ToInt32(Math.Round((decimal)OriginalImage.Height * val, 0)), linked: true);
	}

	/// <summary>
	/// Each side is snapped against its own list, so the two sides may end up scaled differently.
	/// No linked resize follows.
	/// </summary>
	private void ResizeBoth(float scale)
	{
		float widthScale = scale;
		float heightScale = scale;
		widthScale = SnapWidthScale(widthScale);
		heightScale = SnapHeightScale(heightScale);
		int width = CurrentImage.Width;
		int height = CurrentImage.Height;
		System.Drawing.RectangleF rectangleF = new System.Drawing.RectangleF(0f, 0f, width, height);
		System.Drawing.Rectangle rectangle = new System.Drawing.Rectangle(0, 0, Convert.ToInt32(Math.Round((float)widthScale * (float)width)), Convert.ToInt32(Math.Round((float)heightScale * (float)height)));
		Bitmap bitmap = new Bitmap(rectangle.Width, rectangle.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
		bitmap.SetResolution(CurrentImage.HorizontalResolution, CurrentImage.VerticalResolution);
		System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap);
		graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Default;
		System.Drawing.Imaging.ImageAttributes imageAttributes = new System.Drawing.Imaging.ImageAttributes();
		imageAttributes.SetWrapMode(System.Drawing.Drawing2D.WrapMode.Clamp, System.Drawing.Color.White);
		graphics.DrawImage(CurrentImage, rectangle, 0f, 0f, rectangleF.Width, rectangleF.Height, System.Drawing.GraphicsUnit.Pixel, imageAttributes);
		CurrentImage = bitmap;
		graphics.Dispose();
		imageAttributes.Dispose();
	}

	/// <summary>
	/// Rounds the scale to a whole percent and returns the nearest allowed entry as a fraction. For
	/// example, 0.3 becomes 30, which is 5 from 25 and 20 from 50, giving 0.25. Ties keep the
	/// earlier entry, because only a strictly smaller distance replaces it. Without the key, or
	/// with an empty list, the scale is returned unchanged.
	/// </summary>
	private float SnapHeightScale(float scale)
	{
		if (cqmk.ContainsKey(StringTable5.Lookup(-844703680)) && (cqmk[StringTable5.Lookup(-844703680)] as NumericTokenList).ffoe.Count > 0)
		{
			int num = Convert.ToInt32(Math.Round(scale * 100f));
			int num2 = Math.Abs(num - Convert.ToInt32((cqmk[StringTable5.Lookup(-844703680)] as NumericTokenList).ffoe[0]));
			int num3 = Convert.ToInt32((cqmk[StringTable5.Lookup(-844703680)] as NumericTokenList).ffoe[0]);
			foreach (string item in (cqmk[StringTable5.Lookup(-844703680)] as NumericTokenList).ffoe)
			{
				int distance = Math.Abs(Convert.ToInt32(item) - num);
				if (distance < num2)
				{
					num3 = Convert.ToInt32(item);
					num2 = distance;
				}
			}
			return (float)Math.Abs(num3) / 100f;
		}
		return scale;
	}

	/// <summary>
	/// Same snapping as SnapHeightScale, but from a separate list, so width and height can allow
	/// different steps.
	/// </summary>
	private float SnapWidthScale(float scale)
	{
		if (cqmk.ContainsKey(StringTable5.Lookup(-844703643)) && (cqmk[StringTable5.Lookup(-844703643)] as FactoryProduct5).ezwg.Count > 0)
		{
			int num = Convert.ToInt32(Math.Round(scale * 100f));
			int num2 = Math.Abs(num - Convert.ToInt32((cqmk[StringTable5.Lookup(-844703643)] as FactoryProduct5).ezwg[0]));
			int num3 = Convert.ToInt32((cqmk[StringTable5.Lookup(-844703643)] as FactoryProduct5).ezwg[0]);
			foreach (string item in (cqmk[StringTable5.Lookup(-844703643)] as FactoryProduct5).ezwg)
			{
				int distance = Math.Abs(Convert.ToInt32(item) - num);
				if (distance < num2)
				{
					num3 = Convert.ToInt32(item);
					num2 = distance;
				}
			}
			return (float)Math.Abs(num3) / 100f;
		}
		return scale;
	}

	public override string GetKind()
	{
		return StringTable5.Lookup(-844725929);
	}

	/// <summary>
	/// Each block runs only when the stored node equals the fourth token and none of the first
	/// three. It keeps the scale that makes the height TargetHeight unless that leaves the image
	/// wider than args.gxtw; in that case it uses the width-fit scale. For example, an 800×400
	/// image with TargetHeight 200 and gxtw 300: 0.5 would give a width of 400, so 0.375 is used
	/// and the image becomes 300×150 before snapping.
	/// </summary>
	public override void ApplyFit(ChangeArgs args)
	{
		if (cqmk.ContainsKey(StringTable5.Lookup(-844726134)))
		{
			if (!cqmk[StringTable5.Lookup(-844726134)].Equals(StringTable5.Lookup(-844740210)) && !cqmk[StringTable5.Lookup(-844726134)].Equals(StringTable5.Lookup(-844677715)) && !cqmk[StringTable5.Lookup(-844726134)].Equals(StringTable5.Lookup(-844677702)) && cqmk[StringTable5.Lookup(-844726134)].Equals(StringTable5.Lookup(-844677548)))
			{
				float f = (float)TargetHeight / (float)CurrentImage.Height;
				float f2 = args.gxtw / (float)CurrentImage.Width;
				if ((float)CurrentImage.Width * f < args.gxtw)
				{
					ResizeBoth(f);
				}
				else
				{
					ResizeBoth(f2);
				}
			}
		}
		// When both keys match, this second pass recomputes its scales from the already-resized
		// CurrentImage.
		if (!cqmk.ContainsKey(StringTable5.Lookup(-844726018)))
		{
			return;
		}
		if (!cqmk[StringTable5.Lookup(-844726018)].Equals(StringTable5.Lookup(-844740210)))
		{
			if (!cqmk[StringTable5.Lookup(-844726018)].Equals(StringTable5.Lookup(-844677715)))
			{
				if (!cqmk[StringTable5.Lookup(-844726018)].Equals(StringTable5.Lookup(-844677702)))
				{
					if (cqmk[StringTable5.Lookup(-844726018)].Equals(StringTable5.Lookup(-844677548)))
					{
						float f3 = (float)TargetHeight / (float)CurrentImage.Height;
						float f4 = args.gxtw / (float)CurrentImage.Width;
						if ((float)CurrentImage.Width * f3 < args.gxtw)
						{
							ResizeBoth(f3);
						}
						else
						{
							ResizeBoth(f4);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Suffixes are tested in order, and two of them map to JPEG. EndsWith here is case-sensitive
	/// and culture-sensitive. A name matching none of them returns null.
	/// </summary>
	public static System.Drawing.Imaging.ImageFormat GetImageFormat(string fileName)
	{
		if (fileName.EndsWith(StringTable5.Lookup(-844750396)))
		{
			return System.Drawing.Imaging.ImageFormat.Jpeg;
		}
		if (fileName.EndsWith(StringTable5.Lookup(-844726107)))
		{
			return System.Drawing.Imaging.ImageFormat.Jpeg;
		}
		if (fileName.EndsWith(StringTable5.Lookup(-844750391)))
		{
			return System.Drawing.Imaging.ImageFormat.Bmp;
		}
		if (fileName.EndsWith(StringTable5.Lookup(-844750370)))
		{
			return System.Drawing.Imaging.ImageFormat.Gif;
		}
		if (fileName.EndsWith(StringTable5.Lookup(-844750529)))
		{
			return System.Drawing.Imaging.ImageFormat.Png;
		}
		if (fileName.EndsWith(StringTable5.Lookup(-844750365)))
		{
			return System.Drawing.Imaging.ImageFormat.Tiff;
		}
		return null;
	}
}
