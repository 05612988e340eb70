/// <summary>
/// Holds the settings of a picture fill and turns them into a brush for a path's bounds. The
/// setters clamp offsets to ±2112, scaleX and scaleY to 0..100, crops to -100..100 percent and
/// scale to 0..1e9. After rejecting empty bounds, CreateBrush picks one of four layouts: tiled
/// through ImageBrush with Tile wrapping, stretched with crop insets, stacked at the bounds' size,
/// or stacked at a size derived from resolution and scale. GetImageSize and RefreshCachedImage fill
/// an image cache that CreateBrush reuses, and any image CreateBrush loads itself is disposed after
/// drawing. MatchesSettings compares only the settings that the current layout uses.
/// </summary>
internal sealed class PictureFill2 : wa, System.IDisposable
{
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private byte[] imageData;
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private System.Drawing.Image cachedImage;
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private int rotation;
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private bool tiled;
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private double resolution = 1.0;
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private double offsetX;
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private double offsetY;
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private double scaleX;
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private double scaleY;
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private RectangleAlignCode placement;
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private MirrorCode stretchMode;
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private FillPictureCode fillType;
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private double cropLeft;
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private double cropRight;
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private double cropTop;
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private double cropBottom;
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private double scale;
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private bool tileHorizontal;
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private bool disposed;
	public PictureFill2()
	{
		rotation = 0;
		tiled = false;
		placement = RectangleAlignCode.TopLeft;
		stretchMode = MirrorCode.None;
		fillType = FillPictureCode.Stretch;
		scale = 1.0;
	}
	[System.Runtime.CompilerServices.SpecialName]
	public byte[] ImageData()
	{
		return imageData;
	}
	[System.Runtime.CompilerServices.SpecialName]
	public void ImageData(byte[] c)
	{
		imageData = c;
	}
	public System.Drawing.Size GetImageSize()
	{
		if (cachedImage == null)
		{
			// Decodes once with a zero target size and keeps the result, so later CreateBrush
			// calls reuse it.
			cachedImage = DrawingUtils.LoadImageFitted(ImageData(), new System.Drawing.SizeF(0f, 0f));
		}
		return cachedImage.Size;
	}
	[System.Runtime.CompilerServices.SpecialName]
	public int Rotation()
	{
		return rotation;
	}
	[System.Runtime.CompilerServices.SpecialName]
	public void Rotation(int c)
	{
		rotation = c;
	}
	[System.Runtime.CompilerServices.SpecialName]
	public bool Tiled()
	{
		return tiled;
	}
	[System.Runtime.CompilerServices.SpecialName]
	public void Tiled(bool c)
	{
		tiled = c;
	}
	[System.Runtime.CompilerServices.SpecialName]
	public double OffsetX()
	{
		return offsetX;
	}
	[System.Runtime.CompilerServices.SpecialName]
	public void OffsetX(double c)
	{
		// Out-of-range values are clamped, not rejected: 3000 becomes 2112.
		offsetX = Clamp(c, -2112.0, 2112.0);
	}
	[System.Runtime.CompilerServices.SpecialName]
	public double OffsetY()
	{
		return offsetY;
	}
	[System.Runtime.CompilerServices.SpecialName]
	public void OffsetY(double c)
	{
		offsetY = Clamp(c, -2112.0, 2112.0);
	}
	[System.Runtime.CompilerServices.SpecialName]
	public double ScaleX()
	{
		return scaleX;
	}
	[System.Runtime.CompilerServices.SpecialName]
	public void ScaleX(double c)
	{
		scaleX = Clamp(c, 0.0, 100.0);
	}
	[System.Runtime.CompilerServices.SpecialName]
	public double ScaleY()
	{
		return scaleY;
	}
	[System.Runtime.CompilerServices.SpecialName]
	public void ScaleY(double c)
	{
		scaleY = Clamp(c, 0.0, 100.0);
	}
	[System.Runtime.CompilerServices.SpecialName]
	public RectangleAlignCode Border()
	{
		return placement;
	}
	[System.Runtime.CompilerServices.SpecialName]
	public void Placement(RectangleAlignCode c)
	{
		placement = c;
	}
	[System.Runtime.CompilerServices.SpecialName]
	public MirrorCode Font()
	{
		return stretchMode;
	}
	[System.Runtime.CompilerServices.SpecialName]
	public void StretchMode(MirrorCode c)
	{
		stretchMode = c;
	}
	[System.Runtime.CompilerServices.SpecialName]
	public FillPictureCode Color()
	{
		return fillType;
	}
	[System.Runtime.CompilerServices.SpecialName]
	public void FillType(FillPictureCode c)
	{
		fillType = c;
	}
	[System.Runtime.CompilerServices.SpecialName]
	public double CropLeft()
	{
		return cropLeft;
	}
	[System.Runtime.CompilerServices.SpecialName]
	public void CropLeft(double c)
	{
		// Crops are percentages of the brush bitmap's side; a negative value pushes the image past
		// that edge.
		cropLeft = Clamp(c, -100.0, 100.0);
	}
	[System.Runtime.CompilerServices.SpecialName]
	public double CropRight()
	{
		return cropRight;
	}
	[System.Runtime.CompilerServices.SpecialName]
	public void CropRight(double c)
	{
		cropRight = Clamp(c, -100.0, 100.0);
	}
	[System.Runtime.CompilerServices.SpecialName]
	public double Margin()
	{
		return cropTop;
	}
	[System.Runtime.CompilerServices.SpecialName]
	public void CropTop(double c)
	{
		cropTop = Clamp(c, -100.0, 100.0);
	}
	[System.Runtime.CompilerServices.SpecialName]
	public double Padding()
	{
		return cropBottom;
	}
	[System.Runtime.CompilerServices.SpecialName]
	public void CropBottom(double c)
	{
		cropBottom = Clamp(c, -100.0, 100.0);
	}
	/// <summary>
	/// Both bounds are inclusive; NaN fails both tests and is returned unchanged.
	/// </summary>
	private double Clamp(double value, double min, double max)
	{
		if (value < min)
		{
			return min;
		}
		if (value > max)
		{
			return max;
		}
		return value;
	}
	[System.Runtime.CompilerServices.SpecialName]
	public double Spacing()
	{
		return scale;
	}
	[System.Runtime.CompilerServices.SpecialName]
	public void Scale(double c)
	{
		if (c < 0.0)
		{
			scale = 0.0;
		}
		else if (c > 1000000000.0)
		{
			scale = 1000000000.0;
		}
		else
		{
			scale = c;
		}
	}
	public bool MatchesSettings(PictureFill2 other)
	{
		if (other == null)
		{
			return false;
		}
		// Image bytes are compared when both sides have them; a null on only one side makes the
		// fills differ.
		if (imageData != other.imageData && (imageData == null || other.imageData == null || !DrawingUtils.BytesEqual(imageData, other.imageData)))
		{
			return false;
		}
		if (rotation != other.Rotation())
		{
			return false;
		}
		if (tiled != other.Tiled())
		{
			return false;
		}
		// Offsets, scales, placement and stretch mode count only for tiled fills; image and
		// rotation are checked for every fill, and resolution and tile direction are never
		// compared.
		if (tiled)
		{
			if (offsetX != other.OffsetX() || scaleX != other.ScaleX())
			{
				return false;
			}
			if (offsetY != other.OffsetY() || scaleY != other.ScaleY())
			{
				return false;
			}
			if (Border() != other.Border() || Font() != other.Font())
			{
				return false;
			}
		}
		else
		{
			if (Color() != other.Color())
			{
				return false;
			}
			// Crops count only for Stretch and scale only for StackScale; Stack compares nothing
			// further.
			if (Color() == FillPictureCode.Stretch)
			{
				if (CropLeft() != other.CropLeft() || cropRight != other.cropRight || Margin() != other.Margin() || Padding() != other.Padding())
				{
					return false;
				}
			}
			else if (Color() == FillPictureCode.StackScale && Spacing() != other.Spacing())
			{
				return false;
			}
		}
		return true;
	}
	internal System.Drawing.Brush CreateBrush(System.Drawing.Drawing2D.GraphicsPath path, float factor)
	{
		System.Drawing.RectangleF rectangleF = RectangleHelper.vca(path);
		// A path whose bounds have no area gets a brush of Color.Empty.
		if (rectangleF.Width <= 0f || rectangleF.Height <= 0f)
		{
			return new System.Drawing.SolidBrush(System.Drawing.Color.Empty);
		}
		// Sub-pixel sizes are raised to 1 so that the bitmaps below have at least one pixel.
		if (rectangleF.Width < 1f)
		{
			rectangleF.Width = 1f;
		}
		if (rectangleF.Height < 1f)
		{
			rectangleF.Height = 1f;
		}
		System.Drawing.Image image = null;
		// An image loaded here is fitted to the bounds and disposed after drawing; the cached
		// image is kept.
		image = ((cachedImage == null) ? DrawingUtils.LoadImageFitted(ImageData(), rectangleF.Size) : cachedImage);
		// Tiled fills pass the image and scaleX/scaleY to ImageBrush and return without disposing
		// a loaded image.
		if (tiled)
		{
			return new ImageBrush(image, System.Drawing.Drawing2D.WrapMode.Tile, rectangleF.X, rectangleF.Y, rectangleF.Width, rectangleF.Height, (float)scaleX, (float)scaleY);
		}
		if (fillType == FillPictureCode.Stretch)
		{
			System.Drawing.Bitmap stretched = new System.Drawing.Bitmap((int)rectangleF.Width, (int)rectangleF.Height);
			System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(stretched);
			RectangleHelper.vca(graphics);
			// Crops inset the destination: in a 200-pixel-wide bitmap, cropLeft 10 and cropRight 5
			// give left 20, right 190 and width 170.
			float left = (float)(stretched.Width * CropLeft() / 100.0);
			float top = (float)(stretched.Height * Margin() / 100.0);
			float right = stretched.Width - (float)(stretched.Width * CropRight() / 100.0);
			float bottom = stretched.Height - (float)(stretched.Height * Padding() / 100.0);
			System.Drawing.RectangleF destRect = new System.Drawing.RectangleF(left, top, right - left, bottom - top);
			System.Drawing.RectangleF srcRect = new System.Drawing.RectangleF(0f, 0f, image.Width, image.Height);
			graphics.DrawImage(image, destRect, srcRect, System.Drawing.GraphicsUnit.Pixel);
			graphics.Dispose();
			if (image != cachedImage)
			{
				image.Dispose();
			}
			return new ImageBrush(stretched, rectangleF);
		}
		if (fillType == FillPictureCode.Stack)
		{
			System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(DrawingUtils.CeilingToInt((double)rectangleF.Width), DrawingUtils.CeilingToInt((double)rectangleF.Height));
			if (IsTileHorizontal())
			{
				// Each tile keeps the image's aspect ratio at the bounds' height: a 100x50 image
				// in bounds 30 pixels high gives 60-pixel tiles, and 200 / 60 + 1 = 4 tiles cover
				// 240 pixels.
				int tileWidth = System.Math.Max(1, (int)(image.Width * rectangleF.Height / image.Height));
				System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap);
				RectangleHelper.vca(graphics);
				int count = (int)rectangleF.Width / tileWidth + 1;
				float x = 0f;
				for (int i = 0; i < count; i++)
				{
					float left = x;
					float top = 0f;
					float right = x + (float)tileWidth;
					float bottom = bitmap.Height;
					System.Drawing.RectangleF destRect = new System.Drawing.RectangleF(left, top, right - left, bottom - top);
					System.Drawing.RectangleF srcRect = new System.Drawing.RectangleF(0f, 0f, image.Width - 1, image.Height);
					graphics.DrawImage(image, destRect, srcRect, System.Drawing.GraphicsUnit.Pixel);
					x = right;
				}
				graphics.Dispose();
			}
			else
			{
				// Vertical stacking keeps the aspect ratio at the bounds' width and places tiles
				// from the bottom edge upward.
				int tileHeight = System.Math.Max(1, (int)(image.Height * rectangleF.Width / image.Width));
				System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap);
				RectangleHelper.vca(graphics);
				int count = (int)rectangleF.Height / tileHeight + 1;
				float y = rectangleF.Height;
				for (int j = 0; j < count; j++)
				{
					float left = 0f;
					float top = y - (float)tileHeight;
					float right = bitmap.Width;
					float bottom = y;
					System.Drawing.RectangleF destRect = new System.Drawing.RectangleF(left, top, right - left, bottom - top);
					System.Drawing.RectangleF srcRect = new System.Drawing.RectangleF(0f, 0f, image.Width, image.Height - 1);
					graphics.DrawImage(image, destRect, srcRect, System.Drawing.GraphicsUnit.Pixel);
					y = top;
				}
				graphics.Dispose();
			}
			if (image != cachedImage)
			{
				image.Dispose();
			}
			return new ImageBrush(bitmap, rectangleF);
		}
		// Tile size is the bitmap side divided by resolution / scale: resolution 1 and scale 0.25
		// give ratio 4, so a 200-pixel width takes 50-pixel tiles, and 200 / 50 + 1 = 5 of them
		// are drawn.
		double ratio = GetResolution() / scale;
		System.Drawing.Bitmap scaled = new System.Drawing.Bitmap(DrawingUtils.CeilingToInt((double)rectangleF.Width), DrawingUtils.CeilingToInt((double)rectangleF.Height));
		if (IsTileHorizontal())
		{
			int tileWidth = DrawingUtils.CeilingToInt((double)scaled.Width / ratio);
			System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(scaled);
			RectangleHelper.vca(graphics);
			// The Max keeps the division valid when the tile size comes out as 0.
			int count = (int)rectangleF.Width / System.Math.Max(tileWidth, 1) + 1;
			for (int i = 0; i < count; i++)
			{
				float left = (float)tileWidth * (float)i;
				float top = 0f;
				float right = left + (float)tileWidth;
				float bottom = rectangleF.Height;
				System.Drawing.RectangleF destRect = new System.Drawing.RectangleF(left, top, right - left, bottom - top);
				System.Drawing.RectangleF srcRect = new System.Drawing.RectangleF(0f, 0f, image.Width - 1, image.Height);
				graphics.DrawImage(image, destRect, srcRect, System.Drawing.GraphicsUnit.Pixel);
			}
			graphics.Dispose();
		}
		else
		{
			int tileHeight = DrawingUtils.CeilingToInt((double)scaled.Height / ratio);
			System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(scaled);
			RectangleHelper.vca(graphics);
			int count = (int)rectangleF.Height / System.Math.Max(tileHeight, 1) + 1;
			for (int i = 0; i < count; i++)
			{
				float left = 0f;
				// Tile i is drawn i + 1 tile heights above the bottom, so any partial tile ends up
				// at the top.
				float top = rectangleF.Height - (float)tileHeight * (float)(i + 1);
				float right = scaled.Width;
				float bottom = top + (float)tileHeight;
				System.Drawing.RectangleF destRect = new System.Drawing.RectangleF(left, top, right - left, bottom - top);
				System.Drawing.RectangleF srcRect = new System.Drawing.RectangleF(0f, 0f, image.Width, image.Height - 1);
				graphics.DrawImage(image, destRect, srcRect, System.Drawing.GraphicsUnit.Pixel);
			}
			graphics.Dispose();
		}
		if (image != cachedImage)
		{
			image.Dispose();
		}
		return new ImageBrush(scaled, rectangleF);
	}
	public double GetResolution()
	{
		return resolution;
	}
	public void SetResolution(double c)
	{
		resolution = c;
	}
	public bool IsTileHorizontal()
	{
		return tileHorizontal;
	}
	public void SetTileHorizontal(bool c)
	{
		tileHorizontal = c;
	}
	internal void RefreshCachedImage()
	{
		System.Drawing.Image image = null;
		// Decodes the bytes only when nothing is cached; otherwise the cached image is processed
		// again.
		image = ((cachedImage == null && ImageData() != null) ? System.Drawing.Image.FromStream(new System.IO.MemoryStream(ImageData())) : cachedImage);
		if (image != null)
		{
			// Replaces the cache with the result of ToThresholdGrayscale at the image's full size,
			// with arguments true and 127.
			cachedImage = DrawingUtils.ToThresholdGrayscale(image, image.Width, image.Height, true, 127);
		}
	}
	/// <summary>
	/// The finalizer only marks the instance as released.
	/// </summary>
	~PictureFill2()
	{
		Release(false);
	}
	public void Dispose()
	{
		Release(true);
		System.GC.SuppressFinalize(this);
	}
	protected void Release(bool disposing)
	{
		if (!disposed)
		{
			// Only the byte array reference is dropped, and only on Dispose; cachedImage is left
			// as it is.
			if (disposing && imageData != null)
			{
				imageData = null;
			}
			disposed = true;
		}
	}
}
