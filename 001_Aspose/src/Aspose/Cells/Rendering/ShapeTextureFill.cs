/*
 * Keeps the settings of a picture fill for a shape, clamps numeric settings to fixed ranges as
 * they are assigned, compares two fills setting by setting, and turns the picture into a brush for
 * a path. The picture bytes come in through ImageData. ImageSize converts them once and caches the
 * result, and GetBrush then reuses that cached image instead of converting at the path's size.
 * GetBrush either tiles the picture or, for a non-tiled fill, draws it into a bitmap the size of
 * the path bounds with the four percentage insets applied.
 */
using Aspose.Cells.Drawing;
using Aspose.Cells.Internal.Rendering;
using Aspose.Cells.Internal.Porting;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
    class ShapeTextureFill
    {
        internal bool RotWithShape = true;
        private byte[] m_imageData;
        private int transparency;
        private bool isTiling;
        private double offsetsX;
        private double offsetsY;
        private double scaleX;
        private double scaleY;
        private RectangleAlignmentType alignment;
        private MirrorType mirrorType;
        private FillPictureType fillPicType;
        private double offsetsLeft;
        private double offsetsRight;
        private double offsetsTop;
        private double offsetsBottom;
        private double stackAndScaleWithValue;
        /// <summary>
        /// The ImageSize getter fills this cache. Assigning ImageData later does not clear it, so
        /// both ImageSize and GetBrush keep using the first converted image.
        /// </summary>
        private Image m_convertedImage = null;
        public ShapeTextureFill()
        {
            this.transparency = 0;
            this.isTiling = false;
            this.alignment = RectangleAlignmentType.TopLeft;
            this.mirrorType = MirrorType.None;
            this.fillPicType = FillPictureType.Stretch;
            this.stackAndScaleWithValue = 1;
        }
        public byte[] ImageData
        {
            get { return this.m_imageData; }
            set { this.m_imageData = value; }
        }

        public Size ImageSize
        {
            get
            {
                if (m_convertedImage == null)
                {
                    // Converting with a zero size here means a later GetBrush uses this image
                    // rather than one converted at the path's bounds.
                    m_convertedImage = UtilDrawing.GetTextureFillImage(ImageData, new SizeF(0,0));
                }
                return m_convertedImage.Size;
            }
        }
        public int Transparency
        {
            get { return this.transparency; }
            set { this.transparency = value; }
        }
        public bool IsTiling
        {
            get { return this.isTiling; }
            set { this.isTiling = value; }
        }
        public double OffsetX
        {
            get { return this.offsetsX; }
            // Offsets are clamped to -2112..2112, so 3000 is stored as 2112.
            set { this.offsetsX = FormatOffsets(value, -2112, 2112); }
        }
        public double OffsetY
        {
            get { return this.offsetsY; }
            set { this.offsetsY = FormatOffsets(value, -2112, 2112); }
        }
        public double ScaleX
        {
            get { return this.scaleX; }
            set { this.scaleX = FormatOffsets(value, 0, 100); }
        }
        public double ScaleY
        {
            get { return this.scaleY; }
            set { this.scaleY = FormatOffsets(value, 0, 100); }
        }
        public RectangleAlignmentType Alignment
        {
            get { return alignment; }
            set { this.alignment = value; }
        }
        public MirrorType MirrorType
        {
            get { return mirrorType; }
            set { this.mirrorType = value; }
        }
        public FillPictureType FillPictrueType
        {
            get { return fillPicType; }
            set { this.fillPicType = value; }
        }
        public double OffsetsLeft
        {
            get { return this.offsetsLeft; }
            // Insets act as percentages of the brush bitmap in GetBrush, so ±100 spans the full
            // width or height.
            set { this.offsetsLeft = FormatOffsets(value, -100, 100); }
        }
        public double OffsetsRight
        {
            get { return this.offsetsRight; }
            set { this.offsetsRight = FormatOffsets(value, -100, 100); }
        }
        public double OffsetsTop
        {
            get { return this.offsetsTop; }
            set { this.offsetsTop = FormatOffsets(value, -100, 100); }
        }
        public double OffsetsBottom
        {
            get { return this.offsetsBottom; }
            set { this.offsetsBottom = FormatOffsets(value, -100, 100); }
        }
        /// <summary>
        /// Clamps val into [minCritical, maxCritical]. With the -100..100 range of the inset
        /// properties, 150 becomes 100 and -150 becomes -100; values inside the range are stored
        /// unchanged.
        /// </summary>
        private double FormatOffsets(double val, double minCritical, double maxCritical)
        {
            if (val < minCritical)
                return minCritical;
            else if (val > maxCritical)
                return maxCritical;
            else
                return val;
        }
        public double StackAndScaleWithValue
        {
            get { return this.stackAndScaleWithValue; }
            // Clamped to 0..1000000000, so negative values become 0.
            set
            {
                if (value < 0)
                {
                    value = 0;
                }
                if (value > 1000000000)
                {
                    value = 1000000000;
                }
                this.stackAndScaleWithValue = value;
            }
        }

        /// <summary>
        /// Compares only the settings that matter to the fill mode. Tiling fills compare offsets,
        /// scales, alignment and mirror. Non-tiling fills compare the picture type and then the
        /// insets (Stretch) or the stack value (StackAndScale).
        /// </summary>
        public bool IsEquals(ShapeTextureFill other)
        {
            if (other == null)
            {
                return false;
            }
            // Pictures are compared only when both sides have data; if either is null, this check
            // passes.
            if (this.m_imageData != null && other.m_imageData != null)
            {
                if (!UtilDrawing.IsImageSame(this.m_imageData, other.m_imageData))
                {
                    return false;
                }
            }
            if (this.transparency != other.Transparency)
            {
                return false;
            }
            else
            {
                if (this.isTiling != other.IsTiling)
                {
                    return false;
                }
                else
                {
                    if (this.isTiling)
                    {
                        if (this.offsetsX != other.OffsetX || this.scaleX != other.ScaleX)
                        {
                            return false;
                        }
                        if (this.offsetsY != other.OffsetY || this.scaleY != other.ScaleY)
                        {
                            return false;
                        }
                        if (Alignment != other.Alignment || this.MirrorType != other.MirrorType)
                        {
                            return false;
                        }
                    }
                    else
                    {
                        if (FillPictrueType != other.FillPictrueType)
                        {
                            return false;
                        }
                        if (this.FillPictrueType == FillPictureType.Stretch)
                        {
                            if (this.OffsetsLeft != other.OffsetsLeft ||
                                this.offsetsRight != other.offsetsRight ||
                                this.OffsetsTop != other.OffsetsTop ||
                                this.OffsetsBottom != other.OffsetsBottom)
                            {
                                return false;
                            }
                        }
                        else if (this.FillPictrueType == FillPictureType.StackAndScale)
                        {
                            if (this.StackAndScaleWithValue != other.StackAndScaleWithValue)
                            {
                                return false;
                            }
                        }
                    }
                    return true;
                }
            }
        }

        internal Brush GetBrush(GraphicsPath path, float colorGene)
        {
            // Calcualte the brush rect.
            RectangleF rect = PalDrawingUtil.GetGraphicsPathBounds(path);
            // Empty or degenerate bounds yield a SolidBrush of Color.Empty rather than a texture.
            if (rect.Width <= 0 || rect.Height <= 0)
            {
                return new SolidBrush(Color.Empty);
            }

            // Widths and heights between 0 and 1 are raised to 1, so the (int) casts for the
            // Bitmap below give at least one pixel; 0.4 would otherwise become 0.
            if (rect.Width < 1)
            {
                rect.Width = 1;
            }
            if (rect.Height < 1)
            {
                rect.Height = 1;
            }
            Image img = null;
            // Uses the cached image when ImageSize has been read; otherwise it converts the data
            // at the bounds size.
            if (m_convertedImage == null)
            {
                img = UtilDrawing.GetTextureFillImage(this.ImageData, rect.Size);
            }
            else
            {
                img = m_convertedImage;
            }

            if (isTiling)
            {
                // Tiling repeats the picture with WrapMode.Tile and passes ScaleX and ScaleY
                // along; the stretch insets are not used in this branch.
                GarmenixTextureBrush vb = new GarmenixTextureBrush(img, WrapMode.Tile,
                    rect.X, rect.Y, rect.Width, rect.Height, (float)scaleX, (float)scaleY);

                return vb;
            }
            else
            {
                bool isMetaFile = false;
                ImageType imgType = ImageHelper.GetImageType(this.ImageData);
                if (imgType == ImageType.Emf || imgType == ImageType.Wmf)
                {
                    isMetaFile = true;
                }
                Image picture = img;

                // EMF or WMF data with all four insets at zero goes to the brush as converted,
                // without being redrawn into a bitmap.
                if (isMetaFile && OffsetsLeft == 0 && OffsetsTop == 0 && OffsetsRight == 0 && OffsetsBottom == 0)
                {
                }
                else
                {
                    picture = new Bitmap((int)rect.Width, (int)rect.Height);
                    Graphics gp = Graphics.FromImage(picture);
                    PalDrawingUtil.SetRenderingHintToQUALITY(gp);
                    // Insets are percentages of the bitmap size. For a 200 by 100 bitmap with
                    // OffsetsLeft 10, OffsetsRight 20 and zero top and bottom, the picture lands
                    // at (20, 0, 140, 100). Negative insets push the picture past the bitmap
                    // edges, where it is clipped.
                    float left = (float)(picture.Width * OffsetsLeft / 100);
                    float top = (float)(picture.Height * OffsetsTop / 100);
                    float right = (float)picture.Width - (float)(picture.Width * OffsetsRight / 100);
                    float bottom = (float)picture.Height - (float)(picture.Height * OffsetsBottom / 100);
                    RectangleF dstRect = new RectangleF(left, top, right - left, bottom - top);
                    RectangleF srcRect = new RectangleF(0, 0, img.Width, img.Height);
                    gp.DrawImage(img, dstRect, srcRect, GraphicsUnit.Pixel);
                    gp.Dispose();
                    // Only a freshly converted image is disposed; the cached one stays alive for
                    // later calls.
                    if (img != m_convertedImage)
                        img.Dispose();
                }
                // WrapMode.Clamp keeps the picture from repeating beyond its bitmap.
                var sb = new GarmenixTextureBrush(picture, WrapMode.Clamp,
                    rect.X, rect.Y, rect.Width, rect.Height, (float)scaleX, (float)scaleY);

                return sb;
            }
        }
    }
}
