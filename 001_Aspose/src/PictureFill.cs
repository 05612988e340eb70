/*
 * Holds the settings of a picture fill, compares two fills setting by setting, and turns the image
 * into a brush for a shape path. Setters clamp their inputs: X and Y offsets to [-2112, 2112],
 * scales to [0, 100], edge offsets to [-100, 100] and opacity to at least 0. ImageSize caches the
 * decoded image, and CreateBrush reuses that cache when present. Otherwise CreateBrush decodes a
 * temporary copy sized to the path bounds.
 */
using System;
using sd = System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells;
using Aspose.Cells.Drawing;

internal sealed class PictureFill
{
 private byte[] imageData;
 /// <summary>
 /// 背景图片。
 /// </summary>
 private sd.Image image;
 private int version;
 private bool isTiled;
 private double offsetX;
 private double offsetY;
 private double scaleX; private double scaleY;
 /// <summary>
 /// 对齐方式
 /// </summary>
 private RectangleAlignmentType alignment;
 /// <summary>
 /// 镜象方式
 /// </summary>
 private MirrorType mirror;//镜象方式
 private FillPictureType fillMode;
 private double leftOffset;
 private double rightOffset;
 private double topOffset;
 private double bottomOffset;
 private double opacity;
 internal bool enabled;
 /// <summary>
 /// 构造函数
 /// </summary>
 public PictureFill()
 {
  version = 0;
  isTiled = false;
  alignment = RectangleAlignmentType.TopLeft;
  mirror = MirrorType.None;
  fillMode = FillPictureType.Stretch;
  enabled = true;
  opacity = 1;
 }
 #region 属性
 /// <summary>
 /// 获取图片数据。
 /// </summary>
 public byte[] ImageData()
 {
  return this.imageData;
 }//end method 
 /// <summary>
 /// 设置图片数据。
 /// </summary>
 public void ImageData(byte[] data)
 {
  this.imageData = data;
 }//end method
 /// <summary>
 /// 取得背景图的大小。
 /// </summary>
 public sd.Size ImageSize()
 {
  if (image == null)
  {
   // Decoded once, with an empty requested size, on the first call. Later calls reuse the cached
   // image.
   image = DrawingUtils.LoadImageFitted(this.ImageData(), new sd.SizeF());
  }//end if
  return image.Size;
 }//end method
 public int Version()
 {
  return this.version;
 }//end method
 public void Version(int value)
 {
  this.version = value;
 }//end method
 public bool IsTiled()
 {
  return this.isTiled;
 }//end method
 public void IsTiled(bool value)
 {
  this.isTiled = value;
 }//end method
 public double OffsetX()
 {
  return this.offsetX;
 }

 public void OffsetX(double value)
 {
  this.offsetX = this.Clamp(value, -2112, 2112);
 }
 public double OffsetY()
 {
  return this.offsetY;
 }
 public void OffsetY(double value)
 {
  this.offsetY = this.Clamp(value, -2112, 2112);
 }
 public double ScaleX()
 {
  return this.scaleX;
 }
 public void ScaleX(double value)
 {
  this.scaleX = this.Clamp(value, 0, 100);
 }
 public double ScaleY()
 {
  return scaleY;
 }
 public void ScaleY(double value)
 {
  scaleY = this.Clamp(value, 0, 100);
 }
 public RectangleAlignmentType Alignment()
 {
  return alignment;
 }
 public void Alignment(RectangleAlignmentType value)
 {
  alignment = value;
 }
 public MirrorType Mirror()
 {
  return mirror;
 }
 public void Mirror(MirrorType value)
 {
  mirror = value;
 }
 public FillPictureType FillMode()
 {
  return fillMode;
 }
 public void FillMode(FillPictureType value)
 {
  fillMode = value;
 }
 public double LeftOffset()
 {
  return leftOffset;
 }
 public void LeftOffset(double value)
 {
  leftOffset = this.Clamp(value, -100, 100);
 }
 public double RightOffset()
 {
  return rightOffset;
 }
 public void RightOffset(double value)
 {
  rightOffset = this.Clamp(value, -100, 100);
 }
 public double TopOffset()
 {
  return topOffset;
 }
 public void TopOffset(double value)
 {
  topOffset = this.Clamp(value, -100, 100);
 }
 public double BottomOffset()
 {
  return bottomOffset;
 }
 public void BottomOffset(double value)
 {
  bottomOffset = this.Clamp(value, -100, 100);
 }
 /// <summary>
 /// Returns the nearest bound for out-of-range input, e.g. Clamp(150, -100, 100) gives 100. NaN
 /// passes through unchanged because both comparisons are false.
 /// </summary>
 private double Clamp(double value, double min, double max)
 {
  if (value < min)
  {
   return min;
  } if (value > max)
  {
   return max;
  } return value;
 }
 public double Opacity()
 {
  return opacity;
 }
 public void Opacity(double value)
 {
  if (value < 0)
  {
   opacity = 0;
  }
  else if (value > 1.0E+09f)
  {
   opacity = 1.0E+09f;
  }
  else
  {
   opacity = value;
  }
 }
 #endregion
 #region 方法
 /// <summary>
 /// Image bytes must be the same array or equal byte for byte, and version and tiling must match.
 /// Beyond that, only the settings the current mode uses are compared: offsets, scales, alignment
 /// and mirror when tiled, otherwise the fill mode plus edge offsets for Stretch or opacity for
 /// StackAndScale.
 /// </summary>
 public bool MatchesSettings(PictureFill other)
 {
  if (other == null)
  {
   return false;
  } if ((imageData != other.imageData) && ((imageData == null) || (other.imageData == null) || (!DrawingUtils.BytesEqual(imageData, other.imageData))))
  {
   return false;
  } if (version != other.Version())
  {
   return false;
  } if (isTiled != other.IsTiled())
  {
   return false;
  } if (isTiled)
  {
   if ((offsetX != other.OffsetX()) || (scaleX != other.ScaleX()))
   {
    return false;
   } if ((offsetY != other.OffsetY()) || (scaleY != other.ScaleY()))
   {
    return false;
   } if (Alignment() != other.Alignment() || Mirror() != other.Mirror())
   {
    return false;
   }
  }
  else
  {
   if (this.FillMode() != other.FillMode())
   {
    return false;
   } if (this.FillMode() == FillPictureType.Stretch)
   {
    if ((LeftOffset() != other.LeftOffset()) || (rightOffset != other.rightOffset))
    {
     return false;
    } if ((TopOffset() != other.TopOffset()) || (BottomOffset() != other.BottomOffset()))
    {
     return false;
    }
   }
   else if (FillMode() == FillPictureType.StackAndScale)
   {
    if (Opacity() != other.Opacity())
    {
     return false;
    }
   }
  } return true;
 }//end method
 /// <summary>
 /// 获取一个填充画刷。
 /// </summary>
 internal sd.Brush CreateBrush(GraphicsPath path, float width)
 {
  // An empty or degenerate path gets a transparent solid brush. Sub-pixel bounds are widened to 1
  // so the bitmap below has at least one pixel.
  sd.RectangleF bounds = RectangleHelper.vca(path);
  if (bounds.Width <= 0 || bounds.Height <= 0)
  {
   return new sd.SolidBrush(sd.Color.Empty);
  } if (bounds.Width < 1)
  {
   bounds.Width = 1;
  } if (bounds.Height < 1)
  {
   bounds.Height = 1;
  }
  sd.Image source = null;
  // A temporary decode is disposed only after it has been redrawn into the bitmap; otherwise it
  // goes into the brush itself. The cached image is not disposed here.
  if (image == null)
  {
   source = DrawingUtils.LoadImageFitted(this.ImageData(), bounds.Size);
  }
  else
  {
   source = image;
  } if (isTiled)
  {
   // Tiled fills use the source image as it is, with the scale factors passed to the brush.
   return new ImageBrush(source, WrapMode.Tile, bounds.X, bounds.Y, bounds.Width, bounds.Height, (float)scaleX, (float)scaleY);
  } bool isMetafile = false;
  ImageType imageType = ImageLoader.DetectImageType(this.ImageData());
  if (imageType == ImageType.Emf || imageType == ImageType.Wmf)
  {
   isMetafile = true;
  } sd.Image target = source;
  // Raster images, and metafiles with any edge offset, are redrawn into a bitmap of the bounds
  // size. Only an EMF or WMF with all edge offsets at zero goes to the brush directly.
  if (!isMetafile || LeftOffset() != 0 || TopOffset() != 0 || RightOffset() != 0 || BottomOffset() != 0)
  {
   target = new sd.Bitmap((int)bounds.Width, (int)bounds.Height);
   sd.Graphics graphics = sd.Graphics.FromImage(target);
   RectangleHelper.vca(graphics);
   // Edge offsets are percentages of the bitmap that inset the destination. For a 200-pixel-wide
   // bitmap, LeftOffset 10 and RightOffset 25 draw the picture from x = 20 to x = 200 - 50 = 150.
   float left = (float)(target.Width * LeftOffset() / 100);
   float top = (float)(target.Height * TopOffset() / 100);
   float right = (float)(target.Width - target.Width * RightOffset() / 100);
   float bottom = (float)(target.Height - target.Height * BottomOffset() / 100);
   sd.RectangleF dst = new sd.RectangleF(left, top, right - left, bottom - top);
   sd.RectangleF src = new sd.RectangleF(0, 0, source.Width, source.Height);
   graphics.DrawImage(source, dst, src, sd.GraphicsUnit.Pixel);
   graphics.Dispose();
   if (image == null)
   {
    source.Dispose();
   }
  } return new ImageBrush(target, WrapMode.Clamp, bounds.X, bounds.Y, bounds.Width, bounds.Height, (float)scaleX, (float)scaleY);
 }//end method
 #endregion
}
