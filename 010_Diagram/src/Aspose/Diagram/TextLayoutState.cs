/*
 * Holds the graphics state that drawing records read and change during replay: mapping mode,
 * window origin and extent, viewport extent, world transform, clip region, the selected pen, brush
 * and font records, and a set of mode values. The pen, brush and text measurer are built on demand
 * and cleared whenever an input they depend on changes. The page transform is built once and
 * recomputed only by UpdatePageTransform. Transform combines world and page transforms, and text
 * and brush placement derive from it. Clone copies the state with its own transforms and clip
 * region.
 */
namespace Aspose.Diagram
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;

	internal sealed class TextLayoutState
    {
        private readonly ShapeDrawer2 drawer;
        /// <summary>
        /// Origin in X and Y and extent in Width and Height, changed independently by
        /// SetWindowOrigin and SetWindowExtent.
        /// </summary>
        private RectangleF windowBounds = RectangleF.Empty;
        private EnumKind backgroundMode;
        private CharsetKind mapMode;
        private ArgbColor backgroundColor;
        private ArgbColor foregroundColor;
        private AimKind textAlign;
        private int charSpacing;
        private FillMode2 fillMode;
        private StretchBltMode stretchMode;
        private UInt16TypeKind rasterOperation;
        private PolyMode polyMode;
        private TextLayoutKind textLayout;
        private ArcKind arcDirection;
        private MapperKind mapperFlags;
        private IcmKind icmMode;
        private DirectionKind layoutDirection;
        private int lineWeight;
        private int zOrder;
        private TransformMatrix worldTransform;
        /// <summary>
        /// Built lazily by GetPageTransform and not cleared when the mapping mode, window or
        /// viewport changes, so UpdatePageTransform must be called after such changes for Transform
        /// to reflect them.
        /// </summary>
        private TransformMatrix pageTransform;
        private Region clipRegion;
        private PenRecord pen;
        private FillPattern brush;
        private FontRecord font;
        /// <summary>
        /// currentPen, currentBrush and measurer are caches of objects built from pen, brush and
        /// font; null means rebuild on the next request.
        /// </summary>
        private LineStyle2 currentPen;
        private MarkupNode currentBrush;
        private TextMeasurer measurer;
        /// <summary>
        /// Squared by ToSquareSize when set, and read only by the isotropic mapping mode.
        /// </summary>
        private SizeF viewportExtent = SizeF.Empty;
        /// <summary>
        /// Set by SetWindowExtent and cleared by Reset and SetScale; while false, isotropic mode
        /// uses a fixed scale.
        /// </summary>
        private bool hasWindowExtent;

		internal TextLayoutState(ShapeDrawer2 drawer)
        {
            this.drawer = drawer;
            this.Reset();
        }

        /// <summary>
        /// Adds the character spacing once per character: a 3-character string measured 30 wide
        /// with spacing 2 becomes 36 wide, and the height is unchanged.
        /// </summary>
        public SizeF MeasureString(string text)
        {
            SizeF sizeF = this.Font().MeasureSize(text);
            return new SizeF(sizeF.Width + (float)text.Length * (float)this.charSpacing, sizeF.Height);
        }

        /// <summary>
        /// Looks up a previously created object in the drawer's command queue, and a null slot
        /// throws. A pen or font selection drops the cached pen or measurer, and a brush goes
        /// through InvalidateBrush. Palettes, color spaces and color transforms are accepted but
        /// change nothing, and any other kind throws.
        /// </summary>
        internal void SelectObject(int index)
        {
            IIndexedValue item = this.drawer.GetCommandQueue()[index];
            if (item == null)
            {
                throw new InvalidOperationException(string.Format(StringTable.GetString2(-231350702), index, index));
            }
            switch (item.GetKind())
            {
                case RecordKind3.Pen:
                {
                    this.pen = (PenRecord)item;
                    this.currentPen = null;
                    return;
                }
                case RecordKind3.Brush:
                {
                    this.brush = (FillPattern)item;
                    this.InvalidateBrush();
                    return;
                }
                case RecordKind3.Palette:
                case RecordKind3.ColorSpace:
                case RecordKind3.ColorTransform:
                {
                    return;
                }
                case RecordKind3.Font:
                {
                    this.font = (FontRecord)item;
                    this.measurer = null;
                    return;
                }
            }
            throw new InvalidOperationException("Unsupported style.");
        }

        internal void SetWindowOrigin(PointF origin)
        {
            this.windowBounds = new RectangleF(origin.X, origin.Y, this.windowBounds.Width, this.windowBounds.Height);
        }

        internal void SetWindowExtent(SizeF extent)
        {
            // Keeps the origin and marks the extent as set, which switches isotropic mode from its
            // fixed scale to the window-to-viewport scale.
            this.windowBounds = new RectangleF(this.windowBounds.X, this.windowBounds.Y, extent.Width, extent.Height);
            this.hasWindowExtent = true;
        }

        internal void SetViewportExtent(SizeF extent)
        {
            // Example: (200, -100) becomes (100, -100), with both sides taking the smaller
            // magnitude and keeping their own signs.
            this.viewportExtent = ToSquareSize(extent);
        }

        internal TextLayoutState Clone()
        {
            // MemberwiseClone copies every field, then the transforms and clip region are cloned
            // so in-place changes to one state do not reach the other. The pen, brush and font
            // records and the cached pen, brush and measurer remain shared objects.
            TextLayoutState item = (TextLayoutState)this.MemberwiseClone();
            if (this.worldTransform != null)
            {
                item.worldTransform = this.worldTransform.Clone();
            }
            if (this.pageTransform != null)
            {
                item.pageTransform = this.pageTransform.Clone();
            }
            if (this.clipRegion != null)
            {
                item.clipRegion = this.clipRegion.Clone();
            }
            return item;
        }

        private float GetHorizontalOffset(SizeF size)
        {
            // The alignment masked with Center picks the shift: Right gives the full width, Center
            // half of it and anything else 0, so width 40 centered gives 20.
            switch (textAlign & AimKind.Center)
            {
                case AimKind.Right:
                {
                    return size.Width;
                }
                case AimKind.Center:
                {
                    return size.Width / 2;
                }
            }
            return 0;
        }

        private float GetVerticalOffset(TextMeasurer measurer)
        {
            // Masked with Baseline: Top shifts by the ascent, Bottom by minus the descent, and any
            // other value by 0.
            switch (textAlign & AimKind.Baseline)
            {
                case AimKind.Top:
                {
                    return measurer.Ascent();
                }
                case AimKind.Bottom:
                {
                    return -measurer.Descent();
                }
            }
            return 0;
        }

        /// <summary>
        /// Overwrites points[0] in the caller's array. Prepends the alignment shift to the full
        /// transform, then replaces each scale by its absolute value. On an axis whose scale was
        /// negative, the point coordinate is mirrored and that offset becomes its absolute value
        /// too. Example: elements (-2, 0, 0, 3, -50, 10) give signs (-1, 1, -1, 1), matrix (2, 0,
        /// 0, 3, 50, 10), and (x, y) becomes (-x, y). A zero scale zeroes that point coordinate.
        /// Finally a rotation is prepended about the point, with the vertical offset subtracted
        /// from Y.
        /// </summary>
        internal TransformMatrix CreateTextTransform(PointF[] points, SizeF size, TextMeasurer measurer)
        {
            TransformMatrix matrix = this.Transform().Clone();
            matrix.Translate(-this.GetHorizontalOffset(size), this.GetVerticalOffset(measurer), MatrixOrder.Prepend);
            float[] elements = matrix.Elements();
            float[] signs = new float[] { Math.Sign(elements[0]), Math.Sign(elements[3]), Math.Sign(elements[4]), Math.Sign(elements[5]) };
            signs[2] = signs[0] < 0 ? signs[2] : 1;
            signs[3] = signs[1] < 0 ? signs[3] : 1;
            points[0] = new PointF(signs[0] * points[0].X, signs[1] * points[0].Y);
            matrix = new TransformMatrix(signs[0] * elements[0], elements[1], elements[2], signs[1] * elements[3], signs[2] * elements[4], signs[3] * elements[5]);
            matrix.RotateAt(-this.font.GetPointSize(), new PointF(points[0].X, ((float)points[0].Y - this.GetVerticalOffset(measurer))), MatrixOrder.Prepend);
            return matrix;
        }

        /// <summary>
        /// The cached pen and brush start prebuilt: a round-capped, round-joined pen in the
        /// foreground color and a solid fill in the background color, with Arial at size 12 as the
        /// measurer. GetPen, GetBrush and Font return these until a selection or mode change clears
        /// them. pageTransform is not set here, so it is built on first use.
        /// </summary>
        private void Reset()
        {
            this.windowBounds = ImageReader.DefaultBounds;
            this.backgroundMode = EnumKind.Opaque;
            this.mapMode = CharsetKind.Anisotropic;
            this.backgroundColor = ArgbColor.White;
            this.foregroundColor = ArgbColor.Black;
            this.textAlign = AimKind.Top;
            this.charSpacing = 0;
            this.fillMode = FillMode2.Alternate;
            this.stretchMode = StretchBltMode.BlackOnWhite;
            this.rasterOperation = UInt16TypeKind.CopyPen;
            this.polyMode = PolyMode.Default;
            this.textLayout = TextLayoutKind.Default;
            this.arcDirection = ArcKind.CounterClockwise;
            this.mapperFlags = MapperKind.None;
            this.icmMode = IcmKind.Off;
            this.layoutDirection = DirectionKind.LeftToRight;
            this.lineWeight = 4;
            this.zOrder = 1;
            this.worldTransform = new TransformMatrix();
            this.clipRegion = null;
            this.pen = new PenRecord();
            this.brush = new FillPattern();
            this.font = new FontRecord();
            this.currentPen = new LineStyle2(this.foregroundColor);
            this.currentPen.SetEndCap(LineCap.Round);
            this.currentPen.SetStartCap(LineCap.Round);
            this.currentPen.SetLineJoin(LineJoin.Round);
            this.currentBrush = new SolidFillShape(this.backgroundColor);
            this.measurer = FontCatalog.GetInstance().MeasureFont("Arial", 12f, FontStyle.Regular);
            this.viewportExtent = ImageReader.DefaultSize;
            this.hasWindowExtent = false;
        }

        /// <summary>
        /// A hatched brush's back color follows the background mode, taking the background color
        /// when Opaque and Empty otherwise; the cached brush is always dropped so GetBrush rebuilds
        /// it.
        /// </summary>
        private void InvalidateBrush()
        {
            if (this.brush != null && this.brush.GetFillType() == FillKind2.Hatched)
            {
                this.brush.SetBackColor(this.Kind() == EnumKind.Opaque ? this.backgroundColor : ArgbColor.Empty);
            }
            this.currentBrush = null;
        }

        /// <summary>
        /// The Nop raster operation yields null. Otherwise the pen is built once from the selected
        /// pen record with PrimaryFillType and reused until SelectObject, SetBackgroundColor,
        /// SetKind or a changed raster operation clears it.
        /// </summary>
        internal LineStyle2 GetPen()
        {
            if (this.rasterOperation == UInt16TypeKind.Nop)
            {
                return null;
            }
            if (this.currentPen == null)
            {
                this.currentPen = this.pen.CreatePen(this.PrimaryFillType());
            }
            return this.currentPen;
        }

        internal MarkupNode GetBrush()
        {
            if (this.currentBrush == null)
            {
                this.currentBrush = this.brush.CreateFill(this.GetBrushTransform());
            }
            return this.currentBrush;
        }

        /// <summary>
        /// Builds a fill for any queued brush without selecting it or touching the cache; the cast
        /// throws InvalidCastException when the slot holds another kind of object.
        /// </summary>
        internal MarkupNode CreateBrush(int index)
        {
            FillPattern item = (FillPattern)this.drawer.GetCommandQueue()[index];
            return item.CreateFill(this.GetBrushTransform());
        }

		/// <summary>
		/// For any format but Bitmap the scale of the current transform is cancelled, so a scale of
		/// 2 by 4 gives 0.5 by 0.25. For Bitmap both axes scale by the document's horizontal DPI
		/// over 96, so 192 gives 2.
		/// </summary>
		private TransformMatrix GetBrushTransform()
		{
			float single;
			TransformMatrix matrix = new TransformMatrix();
			EmfKind format = this.drawer.GetDocument().GetFormat();
			if (format != EmfKind.Bitmap)
			{
				float single1 = 1f / this.Transform().GetScaleX();
				float single2 = 1f / this.Transform().GetScaleY();
				matrix.Scale(single1, single2, MatrixOrder.Prepend);
			}
			else
			{
				single = this.drawer.GetDocument().GetDpiX() / 96f;
				matrix.Scale(single, single, MatrixOrder.Prepend);
			}
			return matrix;
		}

        internal FontRecord Outline()
        {
            return this.font;
        }

        /// <summary>
        /// Builds the measurer from the selected font record on the first request after a font
        /// selection.
        /// </summary>
        internal TextMeasurer Font()
        {
            if (this.measurer == null)
            {
                this.measurer = this.font.CreateFont();
            }
            return this.measurer;
        }

        internal RectangleF Bounds()
        {
            return this.windowBounds;
        }

        /// <summary>
        /// Color the pen is built with: in Transparent mode the background color passed through new
        /// ArgbColor(0, ...), otherwise the background color itself.
        /// </summary>
        internal ArgbColor PrimaryFillType()
        {
            if (this.backgroundMode == EnumKind.Transparent)
            {
                return new ArgbColor(0, this.backgroundColor);
            }
            return this.backgroundColor;
        }

        /// <summary>
        /// Both the pen and the brush depend on the background color, so both caches are cleared.
        /// </summary>
        internal void SetBackgroundColor(ArgbColor color)
        {
            this.backgroundColor = color;
            this.currentPen = null;
            this.InvalidateBrush();
        }

        internal EnumKind Kind()
        {
            return this.backgroundMode;
        }

        /// <summary>
        /// The background mode feeds PrimaryFillType and hatched brush backs, so both caches are
        /// cleared.
        /// </summary>
        internal void SetKind(EnumKind mode)
        {
            this.backgroundMode = mode;
            this.currentPen = null;
            this.InvalidateBrush();
        }

        internal ArgbColor SecondaryColor()
        {
            return this.foregroundColor;
        }

        /// <summary>
        /// Unlike the background color, this clears no cached pen or brush.
        /// </summary>
        internal void SetSecondaryColor(ArgbColor color)
        {
            this.foregroundColor = color;
        }

        internal AimKind GetTextAlign()
        {
            return this.textAlign;
        }

        internal void SetTextAlign(AimKind align)
        {
            this.textAlign = align;
        }

        internal CharsetKind Scale()
        {
            return this.mapMode;
        }

        /// <summary>
        /// Changing the mapping mode restores the default viewport and forgets the window extent
        /// but keeps the window bounds; the page transform is rebuilt only by UpdatePageTransform.
        /// </summary>
        internal void SetScale(CharsetKind mode)
        {
            this.mapMode = mode;
            this.viewportExtent = ImageReader.DefaultSize;
            this.hasWindowExtent = false;
        }

        internal FillMode2 GetFillMode()
        {
            return this.fillMode;
        }

        internal void SetFillMode(FillMode2 mode)
        {
            this.fillMode = mode;
        }

        internal StretchBltMode GetStretchMode()
        {
            return this.stretchMode;
        }

        internal void SetStretchMode(StretchBltMode mode)
        {
            this.stretchMode = mode;
        }

        internal UInt16TypeKind GetRasterOperation()
        {
            return this.rasterOperation;
        }

        /// <summary>
        /// Setting the same operation again keeps the cached pen.
        /// </summary>
        internal void SetRasterOperation(UInt16TypeKind operation)
        {
            if (operation != this.rasterOperation)
            {
                this.rasterOperation = operation;
                this.currentPen = null;
            }
        }

        internal PolyMode GetPolyMode()
        {
            return this.polyMode;
        }

        internal void SetPolyMode(PolyMode mode)
        {
            this.polyMode = mode;
        }

        internal int Offset()
        {
            return this.charSpacing;
        }

        internal void SetOffset(int spacing)
        {
            this.charSpacing = spacing;
        }

        internal TextLayoutKind GetTextLayout()
        {
            return this.textLayout;
        }

        internal void SetTextLayout(TextLayoutKind layout)
        {
            this.textLayout = layout;
        }

        internal ArcKind GetArcDirection()
        {
            return this.arcDirection;
        }

        internal void SetArcDirection(ArcKind direction)
        {
            this.arcDirection = direction;
        }

        internal MapperKind GetMapperFlags()
        {
            return this.mapperFlags;
        }

        internal void SetMapperFlags(MapperKind flags)
        {
            this.mapperFlags = flags;
        }

        internal IcmKind GetIcmMode()
        {
            return this.icmMode;
        }

        internal void SetIcmMode(IcmKind mode)
        {
            this.icmMode = mode;
        }

        internal int LineWeight()
        {
            return this.lineWeight;
        }

        internal void SetLineWeight(int weight)
        {
            this.lineWeight = weight;
        }

        internal DirectionKind GetLayoutDirection()
        {
            return this.layoutDirection;
        }

        internal void SetLayoutDirection(DirectionKind direction)
        {
            this.layoutDirection = direction;
        }

        internal int ZOrder()
        {
            return this.zOrder;
        }

        internal void SetZOrder(int value)
        {
            this.zOrder = value;
        }

        private TransformMatrix GetPageTransform()
        {
            if (this.pageTransform == null)
            {
                this.UpdatePageTransform();
            }
            return this.pageTransform;
        }

        /// <summary>
        /// Always starts from identity, so earlier page scaling never accumulates. Text keeps
        /// identity, and the five fixed unit modes scale both axes by one constant with Y negated,
        /// which mirrors the Y axis.
        /// </summary>
        internal void UpdatePageTransform()
        {
            this.pageTransform = new TransformMatrix();
            CharsetKind mode = this.mapMode;
            switch (mode)
            {
                case CharsetKind.Text:
                {
                    return;
                }
                case CharsetKind.LoMetric:
                {
                    this.pageTransform.Scale(0.283464581f, -0.283464581f, MatrixOrder.Prepend);
                    return;
                }
                case CharsetKind.HiMetric:
                {
                    this.pageTransform.Scale(0.0283464571f, -0.0283464571f, MatrixOrder.Prepend);
                    return;
                }
                case CharsetKind.LoEnglish:
                {
                    this.pageTransform.Scale(0.71999997f, -0.71999997f, MatrixOrder.Prepend);
                    return;
                }
                case CharsetKind.HiEnglish:
                {
                    this.pageTransform.Scale(0.0720000043f, -0.0720000043f, MatrixOrder.Prepend);
                    return;
                }
                case CharsetKind.Twips:
                {
                    this.pageTransform.Scale(0.05f, -0.05f, MatrixOrder.Prepend);
                    return;
                }
                case CharsetKind.Isotropic:
                {
                    this.ValidatePageBounds();
                    // Without a window extent, isotropic mode uses the same fixed scale as
                    // LoMetric.
                    if (!this.hasWindowExtent)
                    {
                        this.pageTransform.Scale(0.283464581f, -0.283464581f, MatrixOrder.Prepend);
                        return;
                    }
                    else
                    {
                        // Window and viewport are both squared, so both axes get the same ratio
                        // when the signs agree. A 1000 by 500 window becomes 500 by 500, and with
                        // a viewport of 300 by 300 the scale is 0.6 each way; a zero window side
                        // gives scale 0.
                        SizeF sizeF = ToSquareSize(this.windowBounds.Size);
                        float single = sizeF.Width != 0 ? this.viewportExtent.Width / sizeF.Width : 0f;
                        float height = sizeF.Height != 0 ? this.viewportExtent.Height / sizeF.Height : 0f;
                        // The translation maps the window origin onto the drawer bounds' origin;
                        // the scale is prepended after it, so points are scaled first and shifted
                        // second.
                        this.pageTransform.Translate(-(this.Bounds().X * single) + this.drawer.GetBounds().X, -(this.Bounds().Y * height) + this.drawer.GetBounds().Y, MatrixOrder.Prepend);
                        this.pageTransform.Scale(single, height, MatrixOrder.Prepend);
                        return;
                    }
                }
                case CharsetKind.Anisotropic:
                {
                    this.ValidatePageBounds();
                    // Scales the window onto the drawer's bounds: bounds (10, 20, 500, 400) and
                    // window (0, 0, 1000, 800) give 0.5 each way, and the window corner (1000,
                    // 800) lands at (510, 420).
                    float width1 = this.windowBounds.Width != 0 ? this.drawer.GetBounds().Width / this.windowBounds.Width : 0f;
                    float height1 = this.windowBounds.Height != 0 ? this.drawer.GetBounds().Height / this.windowBounds.Height : 0f;
                    this.pageTransform.Translate(-(this.Bounds().X * width1) + this.drawer.GetBounds().X, -(this.Bounds().Y * height1) + this.drawer.GetBounds().Y, MatrixOrder.Prepend);
                    this.pageTransform.Scale(width1, height1, MatrixOrder.Prepend);
                    return;
                }
            }
            throw new InvalidOperationException("Unknown unit.");
        }

        /// <summary>
        /// Isotropic and Anisotropic call this first, so drawer bounds with zero width or height
        /// stop them with an exception.
        /// </summary>
        private void ValidatePageBounds()
        {
            if (this.drawer.GetBounds().Width == 0)
            {
                throw new InvalidOperationException("Page width cannot be 0.");
            }
            if (this.drawer.GetBounds().Height == 0)
            {
                throw new InvalidOperationException("Page height cannot be 0.");
            }
        }

        /// <summary>
        /// Returns a new matrix on each call, a clone of the page transform with the world
        /// transform prepended, so points pass through the world transform first and the page
        /// transform second.
        /// </summary>
        internal TransformMatrix Transform()
        {
            TransformMatrix matrix = this.GetPageTransform().Clone();
            matrix.Multiply(this.worldTransform, MatrixOrder.Prepend);
            return matrix;
        }

        /// <summary>
        /// Stores the given matrix object itself, so later in-place multiplies by ModifyTransform
        /// also change the caller's matrix.
        /// </summary>
        internal void SetTransform(TransformMatrix matrix)
        {
            this.worldTransform = matrix;
        }

        /// <summary>
        /// Left multiply prepends the matrix so it applies before the existing world transform, and
        /// right multiply appends it; unlisted modes change nothing.
        /// </summary>
        internal void ModifyTransform(TransformMatrix matrix, TransformModifyMode modifyMode)
        {
            TransformModifyMode mode = modifyMode;
            switch (mode)
            {
                case TransformModifyMode.Identity:
                {
                    this.worldTransform = new TransformMatrix();
                    break;
                }
                case TransformModifyMode.LeftMultiply:
                {
                    this.worldTransform.Multiply(matrix, MatrixOrder.Prepend);
                    break;
                }
                case TransformModifyMode.RightMultiply:
                {
                    this.worldTransform.Multiply(matrix, MatrixOrder.Append);
                    break;
                }
                case TransformModifyMode.Set:
                {
                    this.SetTransform(matrix);
                    break;
                }
            }
        }

        /// <summary>
        /// A zero on either side makes both sides 0, e.g. (0, 50) becomes (0, 0).
        /// </summary>
        private static SizeF ToSquareSize(SizeF size)
        {
            float single = Math.Abs(size.Width);
            float height = Math.Abs(size.Height);
            float single1 = single < height ? single : height;
            single = Math.Sign(size.Width) * single1;
            height = Math.Sign(size.Height) * single1;
            return new SizeF(single, height);
        }

        /// <summary>
        /// Asking for the clip creates a System.Drawing Region, which starts infinite, so after
        /// this call HasClipRegion reports true even though nothing was clipped.
        /// </summary>
        internal Region ClipRegion()
        {
            if (this.clipRegion == null)
            {
                this.clipRegion = new Region();
            }
            return this.clipRegion;
        }

        internal void SetClipRegion(Region region)
        {
            this.clipRegion = region;
        }

        internal bool HasClipRegion()
        {
            return this.clipRegion != null;
        }
    }
}
