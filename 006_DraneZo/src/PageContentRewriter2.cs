/*
 * Finds page content that is invisible or that depends on transparency, then rewrites the page so
 * invisible operators are dropped and transparency-dependent areas are replaced by rasterized
 * patches. RewriteContents runs a PageVisitor over the page. That visitor enters forms through
 * ProcessContents and rates pattern content through FormVisitor. Every visitor reads and writes
 * the rewriter's shared current state, state stack and running path rectangle. For each content
 * stream, the visitors record operator positions to neutralize or remove, plus page-space
 * rectangles whose look must be kept. RectangleMerger splits those rectangles into non-overlapping
 * pieces; each piece is cut from one rendered page bitmap and drawn back on top of the page.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using DraneZo;
using DraneZo.Devices;
using DraneZo.Operators;
using Matrix = DraneZo.Matrix;
using Point = DraneZo.Point;
using Rectangle = DraneZo.Rectangle;

internal sealed partial class PageContentRewriter2
{
    /// <summary>
    /// One edge event of a rectangle in RectangleMerger's sweep. A Start event sits at the
    /// lower-left corner and an End event at the upper-right corner. Both carry the same Bounds, so
    /// the pair can be matched through the merger's active set.
    /// </summary>
    internal struct SweepEvent
    {
        public readonly SweepEventKind Kind;

        public readonly RectangleF Bounds;

        public readonly double SweepX;

        public readonly double SweepY;

        public SweepEvent(SweepEventKind kind, Rectangle rect, double x, double y)
        {
            Kind = kind;
            // Bounds is a float copy of the rectangle and serves only as its identity key in
            // activeRects. Two rectangles that are equal after conversion to float share one key,
            // so the End event of either one removes that shared entry.
            Bounds = new RectangleF((float)rect.LowerLeftX, (float)rect.LowerLeftY, (float)rect.Width, (float)rect.Height);
            SweepX = x;
            SweepY = y;
        }
    }

    /// <summary>
    /// Holds the part of the graphics state the visitors track: CTM, text matrix and font, stroke
    /// and fill opacity, blend mode, pattern color-space flags with their pattern nodes, a
    /// soft-mask flag and a rectangular clip. The live instance is
    /// PageContentRewriter2.currentState, and copies made by Clone are kept on stateStack.
    /// </summary>
    internal sealed class GraphicsState2
    {
        /// <summary>
        /// Page-space clip bounds, or null when no clip applies; set from the running path
        /// rectangle by the Clip handler and read by ClipToState.
        /// </summary>
        private Rectangle clipRect;

        public IFontDescriptor font;

        public double fontSize;

        private bool strokeIsPattern;

        private bool fillIsPattern;

        private BlendMode blendMode;

        private IDocumentNode strokePattern;

        private string strokePatternName;

        private IDocumentNode fillPattern;

        private string fillPatternName;

        private bool hasSoftMask;

        /// <summary>
        /// Opacities start at 1.0, fully opaque, until a GS handler changes them.
        /// </summary>
        private double strokeOpacity = 1.0;

        private double fillOpacity = 1.0;

        private Matrix ctm = new Matrix();

        public Matrix textMatrix = new Matrix();

        public Rectangle GetClipRect()
        {
            return clipRect;
        }

        /// <summary>
        /// Stores a clone, so later changes to the caller's rectangle (usually the shared
        /// currentRect) cannot alter the clip; null clears the clip.
        /// </summary>
        public void SetClipRect(Rectangle rect)
        {
            if (rect != null)
            {
                clipRect = (Rectangle)rect.Clone();
            }
            else
            {
                clipRect = null;
            }
        }

        public bool GetStrokeIsPattern()
        {
            return strokeIsPattern;
        }

        public void SetStrokeIsPattern(bool value)
        {
            strokeIsPattern = value;
        }

        public bool GetFillIsPattern()
        {
            return fillIsPattern;
        }

        public void SetFillIsPattern(bool value)
        {
            fillIsPattern = value;
        }

        public Matrix GetCtm()
        {
            return ctm;
        }

        public double GetStrokeOpacity()
        {
            return strokeOpacity;
        }

        public void SetStrokeOpacity(double value)
        {
            strokeOpacity = value;
        }

        public double GetFillOpacity()
        {
            return fillOpacity;
        }

        public void SetFillOpacity(double value)
        {
            fillOpacity = value;
        }

        public BlendMode GetBlendMode()
        {
            return blendMode;
        }

        public void SetBlendMode(BlendMode value)
        {
            blendMode = value;
        }

        public IDocumentNode GetStrokePattern()
        {
            return strokePattern;
        }

        public void SetStrokePattern(IDocumentNode value)
        {
            strokePattern = value;
        }

        public string GetStrokePatternName()
        {
            return strokePatternName;
        }

        public void SetStrokePatternName(string value)
        {
            strokePatternName = value;
        }

        public IDocumentNode GetFillPattern()
        {
            return fillPattern;
        }

        public void SetFillPattern(IDocumentNode value)
        {
            fillPattern = value;
        }

        public string GetFillPatternName()
        {
            return fillPatternName;
        }

        public void SetFillPatternName(string value)
        {
            fillPatternName = value;
        }

        public bool GetHasSoftMask()
        {
            return hasSoftMask;
        }

        public void SetHasSoftMask(bool value)
        {
            hasSoftMask = value;
        }

        /// <summary>
        /// Both matrices and the clip rect are copied into new objects, so state changed after a
        /// save does not reach the saved copy. Font and pattern node references are shared; the
        /// shown handlers only ever replace those references.
        /// </summary>
        public GraphicsState2 Clone()
        {
            GraphicsState2 obj = new GraphicsState2();
            obj.SetStrokeOpacity(GetStrokeOpacity());
            obj.SetFillOpacity(GetFillOpacity());
            obj.ctm = new Matrix(ctm.A, ctm.B, ctm.C, ctm.D, ctm.E, ctm.F);
            obj.textMatrix = new Matrix(textMatrix.A, textMatrix.B, textMatrix.C, textMatrix.D, textMatrix.E, textMatrix.F);
            obj.font = font;
            obj.fontSize = fontSize;
            obj.SetBlendMode(GetBlendMode());
            obj.SetStrokeIsPattern(GetStrokeIsPattern());
            obj.SetFillIsPattern(GetFillIsPattern());
            obj.SetClipRect(clipRect);
            obj.SetStrokePattern(GetStrokePattern());
            obj.SetStrokePatternName(GetStrokePatternName());
            obj.SetFillPattern(GetFillPattern());
            obj.SetFillPatternName(GetFillPatternName());
            obj.SetHasSoftMask(GetHasSoftMask());
            return obj;
        }

        public void ConcatMatrix(Matrix matrix)
        {
            // Every concatenation, from matrix operators and from form matrices, goes through
            // here. The argument's Multiply with the current CTM replaces ctm.
            ctm = matrix.Multiply(ctm);
        }

        /// <summary>
        /// True only when a soft mask is active together with a pattern color space for stroke or
        /// fill; a soft mask with plain colors gives false.
        /// </summary>
        public bool RequiresTransparencyGroup()
        {
            if (!GetHasSoftMask())
            {
                return false;
            }
            if (GetStrokeIsPattern())
            {
                return true;
            }
            return GetFillIsPattern();
        }
    }

    /// <summary>
    /// Walks one content stream, either the page or a form reached through VisitForm, and records
    /// its findings in the owner: operators to neutralize, earlier pattern color setters to remove,
    /// hidden images, and visible page-space rectangles to rasterize. Path operators grow
    /// owner.currentRect in page space through the CTM. The paint, text, image and form handlers
    /// then decide what that rectangle means.
    /// </summary>
    internal sealed class PageVisitor : OperatorVisitorBase
    {
        /// <summary>
        /// Position of the operator being visited, counted as list index plus one; this is the
        /// number stored by MarkForReplace and later given to the collection indexer in
        /// RewriteContents.
        /// </summary>
        private int operatorIndex;

        /// <summary>
        /// True when options.IsEnabled is false. When it is false, the handlers that collect
        /// regions do nothing, yet strokes, fills and images judged invisible are still marked;
        /// RewriteContents then applies none of the marks.
        /// </summary>
        private readonly bool canRewrite;

        /// <summary>
        /// Bitmap and bounds caches are both keyed by the image stream's GetDepth value. Either may
        /// be null, which only turns that cache off.
        /// </summary>
        private readonly ContentBuffer2 bitmapCache;

        private readonly Dictionary<int, Rectangle> boundsCache;

        public PageVisitor(PageContentRewriter2 rewriter, Resources resourceSet, OperatorCollection operatorList, double opacityScale, ContentContext2 context, ContentBuffer2 cache, Dictionary<int, Rectangle> imageBounds)
            : base(rewriter, resourceSet, operatorList, opacityScale, context)
        {
            bitmapCache = cache;
            boundsCache = imageBounds;
            canRewrite = !owner.options.IsEnabled;
        }

        public void RunOperators()
        {
            List<Operator> list = operators.GetOperators();
            for (int index = 0; index < list.Count; index++)
            {
                // Assigned before Accept so that every handler called for this operator sees its
                // position.
                operatorIndex = index + 1;
                list[index].Accept(this);
            }
        }

        public override void Visit(GRestore op)
        {
            // The running path rectangle is dropped before the state is popped, so path bounds
            // never carry across a restore.
            SetCurrentRect(null);
            base.Visit(op);
        }

        public override void Visit(Re op)
        {
            // Only the two given corners are transformed and added; under a rotating or skewing
            // CTM the other two corners are not included.
            SetCurrentRect(PageContentRewriter2.ExtendRectByPoints(GetCurrentRect(), op.X, op.Y, op.X + op.Width, op.Y + op.Height, GetCurrentState().GetCtm()));
        }

        public override void Visit(LineTo op)
        {
            Point point = new Point(op.X, op.Y);
            // Points are mapped to page space before the rectangle grows, so currentRect holds
            // page coordinates.
            SetCurrentRect(PageContentRewriter2.ExtendRect(GetCurrentRect(), point, GetCurrentState().GetCtm()));
        }

        public override void Visit(MoveTo op)
        {
            Point point = new Point(op.X, op.Y);
            SetCurrentRect(PageContentRewriter2.ExtendRect(GetCurrentRect(), point, GetCurrentState().GetCtm()));
        }

        public override void Visit(ClosePathStroke op)
        {
            HandleStroke();
            // The stroke is judged by stroke opacity. The paint check runs only when fill opacity
            // reaches the threshold, so VisitPaint's below-threshold branch cannot fire from here.
            if (GetCurrentState().GetFillOpacity() >= owner.opacityThreshold)
            {
                VisitPaint();
            }
        }

        public override void Visit(SelectFont op)
        {
            // The font resource is looked up by name in the current resources; descriptor and size
            // are used only by AddTextBounds to size text boxes.
            GetCurrentState().font = resources.Fonts[op.Name].GetDescriptor();
            GetCurrentState().fontSize = op.Size;
        }

        public override void Visit(SetTextMatrix op)
        {
            // The operator's matrix object is stored as is, not copied.
            GetCurrentState().textMatrix = op.Matrix;
        }

        public override void Visit(Stroke op)
        {
            HandleStroke();
        }

        public override void Visit(MoveTextPosition op)
        {
            double x = op.X;
            double y = op.Y;
            // The text matrix becomes a pure translation and replaces whatever it held. For
            // example, operands 72 and 700 give a matrix with E 72 and F 700.
            GetCurrentState().textMatrix = new Matrix(1.0, 0.0, 0.0, 1.0, x, y);
        }

        public override void Visit(Clip op)
        {
            // The clip becomes the bounds of the current path, copied by SetClipRect. A null path
            // rectangle clears the clip.
            GetCurrentState().SetClipRect(GetCurrentRect());
        }

        /// <summary>
        /// Sorts each drawn image into one of four cases. A semi-transparent image keeps its whole
        /// area as a region. An image under a soft mask, or with a partial mask, keeps only its
        /// opaque area. An image whose soft mask is fully opaque has the mask stripped. A fully
        /// transparent image is hidden and its operator neutralized.
        /// </summary>
        protected override void VisitImage(XImage image)
        {
            // Fill opacity is multiplied by scale, the value the enclosing pass handed to
            // ProcessContents. For example, a fill of 0.5 at scale 0.5 gives 0.25, which lies
            // between the 0.01 threshold and 1, so the whole image area is kept.
            double value = GetCurrentState().GetFillOpacity() * scale;
            if (owner.opacityThreshold < value && value < 1.0)
            {
                AddImageBounds(image, false);
            }
            else if (GetCurrentState().GetHasSoftMask())
            {
                AddImageBounds(image, true);
            }
            else
            {
                // Only reached at full opacity, or at or below the threshold, with no soft mask in
                // the state. For example, 0.005 fails the strict test above and lands here, so the
                // image is rated from its own mask data.
                switch (ClassifyImage(PdfObjectFactory.CreateImage(image.Source)))
                {
                    case ContentVisibility.None:
                        break;
                    case ContentVisibility.Opaque:
                        // RemoveSoftMask also clears the running rectangle, so an opaque image
                        // leaves no region behind.
                        RemoveSoftMask(image);
                        break;
                    case ContentVisibility.Partial:
                        AddImageBounds(image, true);
                        break;
                    case ContentVisibility.Transparent:
                        // The rectangle is cleared so the hidden image's area does not join the
                        // next path's bounds.
                        SetCurrentRect(null);
                        owner.AddHiddenImage(image);
                        owner.MarkForReplace(contentKey, operatorIndex);
                        break;
                }
            }
        }

        /// <summary>
        /// Turns the image into a page-space visible rectangle. With measureOpaqueArea false it
        /// uses the whole unit square; otherwise it uses the box around the pixels GetOpaqueBounds
        /// finds, scaled into the unit square. An image fills the unit square of its user space, so
        /// the CTM then maps either box onto the page before it is recorded and the operator is
        /// marked.
        /// </summary>
        private void AddImageBounds(XImage image, bool measureOpaqueArea)
        {
            if (!canRewrite)
            {
                SetCurrentRect(null);
                return;
            }
            Rectangle value;
            if (measureOpaqueArea)
            {
                int imageId = image.GetStreamObject().GetDepth();
                if (boundsCache == null || !boundsCache.TryGetValue(imageId, out value))
                {
                    Bitmap bitmap;
                    if (bitmapCache == null || !bitmapCache.TryGetBitmap(imageId, out bitmap))
                    {
                        // The decoded bitmap is added to bitmapCache, so a later draw of the same
                        // image stream skips decoding.
                        bitmap = image.ToBitmap(System.Drawing.Imaging.ImageFormat.Png);
                        if (bitmapCache != null)
                        {
                            bitmapCache.AddBitmap(imageId, bitmap);
                        }
                    }
                    Rectangle rectangle = GetOpaqueBounds(bitmap);
                    int width = bitmap.Width;
                    int height = bitmap.Height;
                    // An image with no counting pixel is handled as hidden. Because this returns
                    // before the Add below, empty results never enter boundsCache, and such an
                    // image is measured again on every draw.
                    if (rectangle.IsEmpty)
                    {
                        SetCurrentRect(null);
                        owner.AddHiddenImage(image);
                        owner.MarkForReplace(contentKey, operatorIndex);
                        return;
                    }
                    // Pixel bounds become unit-square fractions with y flipped, since bitmap rows
                    // count downward. For example, on a 200x100 bitmap, LowerLeftX 50, Width 100,
                    // UpperRightY 60 and Height 40 give x from 0.25 to 0.75 and y from 0.4 to 0.8.
                    value = new Rectangle(rectangle.LowerLeftX / width, 1.0 - rectangle.UpperRightY / height, (rectangle.LowerLeftX + rectangle.Width) / width, 1.0 - (rectangle.UpperRightY - rectangle.Height) / height, true);
                    if (boundsCache != null)
                    {
                        boundsCache.Add(imageId, value);
                    }
                }
            }
            else
            {
                value = new Rectangle(0.0, 0.0, 1.0, 1.0, true);
            }
            // currentRect is set only so AddVisibleRect receives the page-space box, then cleared
            // so the image area does not join the next path's bounds.
            SetCurrentRect(GetCurrentState().GetCtm().Transform(value));
            owner.AddVisibleRect(GetCurrentRect());
            owner.MarkForReplace(contentKey, operatorIndex);
            SetCurrentRect(null);
        }

        /// <summary>
        /// Finds the smallest pixel box holding every pixel whose byte at offset
        /// BitmapBuffer.GetStride(column) in its row is above zero. Four scans narrow it: the first
        /// such row from the top, the last from the bottom, then the leftmost and rightmost
        /// columns, searched only inside those rows. Returns Rectangle.Empty when no pixel counts.
        /// For example, on a 4x4 bitmap where only (1,1) and (2,2) count, the result is X 1, Y 1,
        /// Width 2, Height 2.
        /// </summary>
        private static Rectangle GetOpaqueBounds(Bitmap bitmap)
        {
            bool found = false;
            int position = 0;
            System.Drawing.Rectangle result = new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height);
            // Rows are read in the bitmap's own pixel format; the finally below unlocks the bits
            // even if a read throws.
            BitmapData bitmapData = bitmap.LockBits(result, ImageLockMode.ReadOnly, bitmap.PixelFormat);
            try
            {
                for (position = 0; position < bitmap.Height; position++)
                {
                    byte[] row = BitmapBuffer.ReadRow(bitmapData, position);
                    for (int column = 0; column < bitmap.Width; column++)
                    {
                        if (row[BitmapBuffer.GetStride(column)] > 0)
                        {
                            result.Y = position;
                            found = true;
                            break;
                        }
                    }
                    if (found)
                    {
                        break;
                    }
                }
                if (!found)
                {
                    return Rectangle.Empty;
                }
                found = false;
                // This scan stops at result.Y, and that row is known to hold a counting pixel, so
                // Height is always set.
                for (position = bitmap.Height - 1; position >= result.Y; position--)
                {
                    byte[] row = BitmapBuffer.ReadRow(bitmapData, position);
                    for (int column = 0; column < bitmap.Width; column++)
                    {
                        if (row[BitmapBuffer.GetStride(column)] > 0)
                        {
                            result.Height = position - result.Y + 1;
                            found = true;
                            break;
                        }
                    }
                    if (found)
                    {
                        break;
                    }
                }
                found = false;
                // Column scans look only at the rows between the top and bottom found above, which
                // keeps them inside the vertical extent.
                for (position = 0; position < bitmap.Width; position++)
                {
                    for (int line = result.Y; line < result.Y + result.Height; line++)
                    {
                        if (BitmapBuffer.ReadRow(bitmapData, line)[BitmapBuffer.GetStride(position)] > 0)
                        {
                            result.X = position;
                            found = true;
                            break;
                        }
                    }
                    if (found)
                    {
                        break;
                    }
                }
                found = false;
                for (position = bitmap.Width - 1; position >= result.X; position--)
                {
                    for (int line = result.Y; line < result.Y + result.Height; line++)
                    {
                        if (BitmapBuffer.ReadRow(bitmapData, line)[BitmapBuffer.GetStride(position)] > 0)
                        {
                            result.Width = position - result.X + 1;
                            found = true;
                            break;
                        }
                    }
                    if (found)
                    {
                        break;
                    }
                }
            }
            finally
            {
                bitmap.UnlockBits(bitmapData);
            }
            return Rectangle.FromRect(result);
        }

        /// <summary>
        /// Reached only for images ClassifyImage rated Opaque, a result only ClassifySoftMask
        /// returns, meaning every mask byte held the opaque value. The entry is removed from the
        /// image dictionary under the same StringTable5 key the GS handler checks for the soft-mask
        /// flag. The removed mask's depth value goes into the owner's imageIds when that set
        /// exists.
        /// </summary>
        private void RemoveSoftMask(XImage image)
        {
            SetCurrentRect(null);
            if (!canRewrite || !((INamedNodeCollection)image.Source).Contains(StringTable5.Lookup(-845036517)))
            {
                return;
            }
            IFlowNode softMask = ((INamedNodeCollection)image.Source)[StringTable5.Lookup(-845036517)].AsNode();
            ((INamedNodeCollection)image.Source).Remove(StringTable5.Lookup(-845036517));
            if (owner.GetImageIds() != null)
            {
                owner.GetImageIds().Add(softMask.GetDepth());
            }
        }

        /// <summary>
        /// A semi-transparent form, or one with a blend mode other than Normal or Compatible, is
        /// not entered: its BBox, mapped by the CTM, becomes one visible region and the operator
        /// that drew it is marked. Any other form is walked by a new PageVisitor through
        /// ProcessContents.
        /// </summary>
        protected override void VisitForm(XForm form)
        {
            double value = GetCurrentState().GetFillOpacity() * scale;
            if ((owner.opacityThreshold < value && value < 1.0) || !IsNormalBlend(GetCurrentState().GetBlendMode()))
            {
                if (canRewrite)
                {
                    SetCurrentRect(GetCurrentState().GetCtm().Transform(form.BBox));
                    owner.AddVisibleRect(GetCurrentRect());
                    owner.MarkForReplace(contentKey, operatorIndex);
                }
                SetCurrentRect(null);
                return;
            }
            // State is saved around every form, so the form's contents cannot change the state
            // seen after it.
            owner.stateStack.Push(GetCurrentState().Clone());
            if (form.Matrix != null)
            {
                GetCurrentState().ConcatMatrix(form.Matrix);
            }
            // The nested pass takes the current stroke opacity as its scale and the XForm as its
            // context, so its marks are recorded against the form's own contents with positions
            // counted from that stream's start.
            owner.ProcessContents(form.Contents, form.GetResources(), GetCurrentState().GetStrokeOpacity(), form);
            SetCurrentState(owner.stateStack.Pop());
        }

        public override void Visit(ConcatenateMatrix op)
        {
            GetCurrentState().ConcatMatrix(op.Matrix);
        }

        public override void Visit(CurveTo op)
        {
            // All three points are added. A cubic Bézier stays inside the hull of its control
            // points, so together with the start point already added by earlier path operators,
            // the curve is covered.
            SetCurrentRect(PageContentRewriter2.ExtendRectByPoints(GetCurrentRect(), op.X1, op.Y1, op.X2, op.Y2, op.X3, op.Y3, GetCurrentState().GetCtm()));
        }

        /// <summary>
        /// Text at or below the threshold fill opacity is neutralized outright. This test uses
        /// &lt;= while VisitPaint uses &lt;, so at a fill opacity of exactly 0.01 text is removed
        /// but a path fill is kept. Semi-transparent text, or text that needs a group, adds its box
        /// as a region without being marked. Opaque text goes to pattern handling.
        /// </summary>
        protected override void VisitTextShow(TextShowOperator op)
        {
            if (!canRewrite)
            {
                return;
            }
            if (GetCurrentState().GetFillOpacity() <= owner.opacityThreshold)
            {
                owner.MarkForReplace(contentKey, operatorIndex);
            }
            else if (GetCurrentState().GetFillOpacity() < 1.0 || GetCurrentState().RequiresTransparencyGroup())
            {
                AddTextBounds(op);
            }
            else
            {
                HandlePatternPaint();
            }
        }

        /// <summary>
        /// The box runs from the text origin to the measured width and to ascent minus descent. It
        /// is mapped by the text matrix and then by the CTM through ExtendRectByRect, which
        /// transforms only two opposite corners. For example, at size 12 a width of 50 with ascent
        /// 9 and descent -3 gives a 50x12 box before mapping. The running rectangle is not cleared
        /// afterwards.
        /// </summary>
        private void AddTextBounds(TextShowOperator op)
        {
            string text = op.Text;
            double size = GetCurrentState().fontSize;
            IFontDescriptor font = GetCurrentState().font;
            double width = font.GetFormat().MeasureString(text, size);
            double height = font.GetFormat().GetAscent(size) - font.GetFormat().GetDescent(size);
            Rectangle rectangle = new Rectangle(0.0, 0.0, width, height, true);
            rectangle = GetCurrentState().textMatrix.Transform(rectangle);
            SetCurrentRect(owner.ExtendRectByRect(GetCurrentRect(), rectangle));
            owner.AddVisibleRect(GetCurrentRect());
        }

        /// <summary>
        /// Stroke opacity at or below the threshold marks the operator and sets hasImages; 0.01 is
        /// marked, 0.02 is not. Visible strokes add no region.
        /// </summary>
        private void HandleStroke()
        {
            if (GetCurrentState().GetStrokeOpacity() > owner.opacityThreshold)
            {
                return;
            }
            owner.MarkForReplace(contentKey, operatorIndex);
            owner.SetHasImages(true);
        }

        /// <summary>
        /// The threshold test comes first, so an invisible fill is marked even when rewriting is
        /// off or there is no path rectangle. A null or single-point rectangle gives nothing to
        /// keep. Semi-transparent fills, fills with another blend mode and fills that need a group
        /// keep their path box as a region and are marked; fully opaque fills go to pattern
        /// handling. currentRect is not reset here.
        /// </summary>
        protected override void VisitPaint()
        {
            if (GetCurrentState().GetFillOpacity() < owner.opacityThreshold)
            {
                owner.MarkForReplace(contentKey, operatorIndex);
                owner.SetHasImages(true);
                return;
            }
            if (!canRewrite || GetCurrentRect() == null || GetCurrentRect().IsPoint)
            {
                return;
            }
            if (GetCurrentState().GetFillOpacity() < 1.0 || (GetCurrentState().GetBlendMode() != BlendMode.Normal && GetCurrentState().GetBlendMode() != BlendMode.Compatible) || GetCurrentState().RequiresTransparencyGroup())
            {
                owner.AddVisibleRect(GetCurrentRect());
                owner.MarkForReplace(contentKey, operatorIndex);
                return;
            }
            HandlePatternPaint();
        }

        /// <summary>
        /// Rates the active pattern's content with a FormVisitor, saving and restoring the state
        /// around it because FormVisitor changes the shared current state. Visible or Partial
        /// content keeps the path box as a region; Transparent content keeps nothing. In both cases
        /// the painting operator is marked and the nearest earlier pattern color setter is queued
        /// for removal. A None or Opaque rating changes nothing.
        /// </summary>
        private void HandlePatternPaint()
        {
            PageContents patternForm = GetActivePatternForm();
            if (patternForm == null)
            {
                return;
            }
            owner.stateStack.Push(GetCurrentState().Clone());
            // The pattern's name is passed as the key, so FormVisitor.VisitPattern does not enter
            // the same pattern again directly.
            FormVisitor formVisitor = new FormVisitor(owner, patternForm.GetResources(), patternForm.Contents, GetCurrentState().GetStrokeOpacity(), GetActiveFormKey(), patternForm);
            formVisitor.VisitAll();
            SetCurrentState(owner.stateStack.Pop());
            if (formVisitor.GetHasVisibleContent() || formVisitor.GetVisibility() == ContentVisibility.Partial)
            {
                owner.AddVisibleRect(GetCurrentRect());
                owner.MarkForReplace(contentKey, operatorIndex);
                // The scan starts at the position just before the current operator and stops at
                // the first setter. MarkForRemoval ignores a position that is already queued, so
                // several paints after one setter queue it once.
                for (int index = operatorIndex - 1; index >= 1; index--)
                {
                    if (operators[index] is SetAdvancedColor || operators[index] is SetAdvancedColorStroke)
                    {
                        owner.MarkForRemoval(contentKey, index);
                        break;
                    }
                }
            }
            else if (formVisitor.GetVisibility() == ContentVisibility.Transparent)
            {
                owner.MarkForReplace(contentKey, operatorIndex);
                for (int index = operatorIndex - 1; index >= 1; index--)
                {
                    if (operators[index] is SetAdvancedColor || operators[index] is SetAdvancedColorStroke)
                    {
                        owner.MarkForRemoval(contentKey, index);
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rates a pattern's content, and the forms it draws, without recording regions or marks in the
    /// owner. hasVisibleContent means something semi-transparent, blended or soft-masked was found.
    /// visibility carries a ContentVisibility from images, or Transparent from fills and text below
    /// the threshold. Path, text-position, clip and matrix operators are ignored, so no geometry is
    /// tracked.
    /// </summary>
    internal sealed class FormVisitor : OperatorVisitorBase
    {
        /// <summary>
        /// Name of the pattern being rated; VisitPattern skips a nested pattern with this same
        /// name.
        /// </summary>
        private readonly string patternKey;

        private bool hasVisibleContent;

        private ContentVisibility visibility;

        public FormVisitor(PageContentRewriter2 rewriter, Resources resourceSet, OperatorCollection operatorList, double opacityScale, string key, ContentContext2 context)
            : base(rewriter, resourceSet, operatorList, opacityScale, context)
        {
            patternKey = key;
        }

        public bool GetHasVisibleContent()
        {
            return hasVisibleContent;
        }

        private void SetHasVisibleContent(bool value)
        {
            hasVisibleContent = value;
        }

        public ContentVisibility GetVisibility()
        {
            return visibility;
        }

        private void SetVisibility(ContentVisibility value)
        {
            visibility = value;
        }

        public override void Visit(Re op)
        {
        }

        public override void Visit(LineTo op)
        {
        }

        public override void Visit(MoveTo op)
        {
        }

        /// <summary>
        /// Here this operator counts only as a paint; there is no separate stroke test.
        /// </summary>
        public override void Visit(ClosePathStroke op)
        {
            VisitPaint();
        }

        public override void Visit(SelectFont op)
        {
        }

        public override void Visit(SetTextMatrix op)
        {
        }

        public override void Visit(Stroke op)
        {
        }

        public override void Visit(MoveTextPosition op)
        {
        }

        public override void Visit(Clip op)
        {
        }

        public override void Visit(ConcatenateMatrix op)
        {
        }

        public override void Visit(CurveTo op)
        {
        }

        /// <summary>
        /// No position counter is kept, since this visitor never marks operators.
        /// </summary>
        public void VisitAll()
        {
            List<Operator> list = operators.GetOperators();
            foreach (Operator item in list)
            {
                item.Accept(this);
            }
        }

        /// <summary>
        /// A fill below the threshold turns a None or Opaque rating into Transparent and leaves
        /// Transparent or Partial alone. Once content is visible or Partial, the result is final
        /// and later paints are skipped. When a pattern is active, VisitPattern then overwrites
        /// both results with the nested pattern's, including a hasVisibleContent just set to true.
        /// </summary>
        protected override void VisitPaint()
        {
            if (GetCurrentState().GetFillOpacity() < owner.opacityThreshold)
            {
                if (GetVisibility() == ContentVisibility.None || GetVisibility() == ContentVisibility.Opaque)
                {
                    SetVisibility(ContentVisibility.Transparent);
                }
                owner.SetHasImages(true);
                return;
            }
            if (GetHasVisibleContent() || GetVisibility() == ContentVisibility.Partial)
            {
                return;
            }
            if (GetCurrentState().GetFillOpacity() < 1.0 || (GetCurrentState().GetBlendMode() != BlendMode.Normal && GetCurrentState().GetBlendMode() != BlendMode.Compatible) || GetCurrentState().RequiresTransparencyGroup())
            {
                SetHasVisibleContent(true);
            }
            VisitPattern();
        }

        /// <summary>
        /// Rates a nested pattern with its own FormVisitor under a saved and restored state. The
        /// nested pattern's name becomes the key for the next level down.
        /// </summary>
        private void VisitPattern()
        {
            PageContents patternForm = GetActivePatternForm();
            string text = GetActiveFormKey();
            if (patternForm == null || text == patternKey)
            {
                return;
            }
            owner.stateStack.Push(GetCurrentState().Clone());
            FormVisitor formVisitor = new FormVisitor(owner, patternForm.GetResources(), patternForm.Contents, GetCurrentState().GetStrokeOpacity(), text, patternForm);
            formVisitor.VisitAll();
            SetCurrentState(owner.stateStack.Pop());
            SetHasVisibleContent(formVisitor.GetHasVisibleContent());
            SetVisibility(formVisitor.GetVisibility());
        }

        /// <summary>
        /// At or below the threshold the rating becomes Transparent whatever it was before; visible
        /// or Partial results end the scan as in VisitPaint.
        /// </summary>
        protected override void VisitTextShow(TextShowOperator op)
        {
            if (GetHasVisibleContent() || GetVisibility() == ContentVisibility.Partial)
            {
                return;
            }
            if (GetCurrentState().GetFillOpacity() <= owner.opacityThreshold)
            {
                SetVisibility(ContentVisibility.Transparent);
                return;
            }
            if (GetCurrentState().GetFillOpacity() < 1.0 || GetCurrentState().RequiresTransparencyGroup())
            {
                SetHasVisibleContent(true);
            }
            VisitPattern();
        }

        /// <summary>
        /// A semi-transparent image, or a soft mask in the state, counts as visible content.
        /// Otherwise the image's own mask data sets the rating and replaces any earlier one, so a
        /// later None image resets a Transparent rating.
        /// </summary>
        protected override void VisitImage(XImage image)
        {
            if (GetHasVisibleContent() || GetVisibility() == ContentVisibility.Partial)
            {
                return;
            }
            double value = GetCurrentState().GetFillOpacity() * scale;
            if ((owner.opacityThreshold < value && value < 1.0) || GetCurrentState().GetHasSoftMask())
            {
                SetHasVisibleContent(true);
            }
            else
            {
                SetVisibility(ClassifyImage(PdfObjectFactory.CreateImage(image.Source)));
            }
        }

        /// <summary>
        /// A semi-transparent form counts as visible without being entered. Otherwise a nested
        /// FormVisitor with the same patternKey rates its content. Visible content accumulates with
        /// OR, while the rating is replaced by the nested one. The state is saved only when the
        /// form has a matrix, and the pop below uses the same test, so pushes and pops stay paired.
        /// </summary>
        protected override void VisitForm(XForm form)
        {
            if (GetHasVisibleContent() || GetVisibility() == ContentVisibility.Partial)
            {
                return;
            }
            double value = GetCurrentState().GetFillOpacity() * scale;
            if (owner.opacityThreshold < value && value < 1.0)
            {
                SetHasVisibleContent(true);
                return;
            }
            if (form.Matrix != null)
            {
                owner.stateStack.Push(GetCurrentState().Clone());
                GetCurrentState().ConcatMatrix(form.Matrix);
            }
            FormVisitor formVisitor = new FormVisitor(owner, form.GetResources(), form.Contents, GetCurrentState().GetStrokeOpacity(), patternKey, form);
            formVisitor.VisitAll();
            SetHasVisibleContent(GetHasVisibleContent() || formVisitor.GetHasVisibleContent());
            SetVisibility(formVisitor.GetVisibility());
            // This edits the form's dictionary, the one place in FormVisitor that changes the
            // document instead of only rating it.
            form.FormObject.AsDictionary().Remove(StringTable5.Lookup(-844180493));
            if (form.Matrix != null)
            {
                SetCurrentState(owner.stateStack.Pop());
            }
        }
    }

    /// <summary>
    /// Common dispatch for both visitors. It handles graphics-state, color-space and pattern color
    /// operators itself, and routes fills, text shows and named image or form resources to the
    /// abstract hooks. Current state, state stack and running rectangle belong to the owner, so
    /// nested and top-level visitors all work on the same objects.
    /// </summary>
    internal abstract class OperatorVisitorBase : IOperatorSelector
    {
        protected PageContentRewriter2 owner;

        protected Resources resources;

        protected OperatorCollection operators;

        /// <summary>
        /// Multiplier for fill opacity in image and form checks: 1.0 for the page, and the
        /// enclosing stroke opacity for a nested form or pattern.
        /// </summary>
        protected double scale;

        private INamedNodeCollection extGStates;

        /// <summary>
        /// Key under which this visitor's operator positions are recorded: the page, or the form or
        /// pattern whose contents are being walked.
        /// </summary>
        protected readonly ContentContext2 contentKey;

        protected OperatorVisitorBase(PageContentRewriter2 rewriter, Resources resourceSet, OperatorCollection operatorList, double opacityScale, ContentContext2 context)
        {
            owner = rewriter;
            resources = resourceSet;
            operators = operatorList;
            scale = opacityScale;
            contentKey = context;
        }

        public abstract void Visit(Re op);

        public abstract void Visit(LineTo op);

        public abstract void Visit(MoveTo op);

        public abstract void Visit(ClosePathStroke op);

        public abstract void Visit(SelectFont op);

        public abstract void Visit(SetTextMatrix op);

        public abstract void Visit(Stroke op);

        public abstract void Visit(MoveTextPosition op);

        public abstract void Visit(Clip op);

        public abstract void Visit(ConcatenateMatrix op);

        public abstract void Visit(CurveTo op);

        protected abstract void VisitPaint();

        protected abstract void VisitTextShow(TextShowOperator op);

        protected abstract void VisitImage(XImage image);

        protected abstract void VisitForm(XForm form);

        protected PageContentRewriter2.GraphicsState2 GetCurrentState()
        {
            return owner.currentState;
        }

        protected void SetCurrentState(PageContentRewriter2.GraphicsState2 state)
        {
            owner.currentState = state;
        }

        protected Rectangle GetCurrentRect()
        {
            return owner.currentRect;
        }

        protected void SetCurrentRect(Rectangle rect)
        {
            owner.currentRect = rect;
        }

        /// <summary>
        /// Caches the dictionary found under a StringTable5 key of the resources. When the key is
        /// missing, null is returned and nothing is cached, so the lookup repeats on each call.
        /// </summary>
        protected INamedNodeCollection GetExtGStates()
        {
            if (extGStates == null)
            {
                if (!resources.GetDictionary().Contains(StringTable5.Lookup(-845082634)))
                {
                    return null;
                }
                extGStates = resources.GetDictionary()[StringTable5.Lookup(-845082634)].AsDictionary();
            }
            return extGStates;
        }

        public void Visit(Fill op)
        {
            VisitPaint();
        }

        public void Visit(ObsoleteFill op)
        {
        }

        public void Visit(EOFill op)
        {
            VisitPaint();
        }

        public void Visit(SetGrayStroke op)
        {
        }

        public void Visit(SetGray op)
        {
        }

        /// <summary>
        /// Copies up to four entries of the named dictionary into the current state: stroke
        /// opacity, fill opacity, blend mode and the soft-mask flag. An absent entry leaves its
        /// value unchanged. The blend mode name goes through Enum.Parse, which throws for a name
        /// that is not a BlendMode member. The soft-mask flag becomes true only when its entry
        /// reads as a dictionary; any other value turns it off.
        /// </summary>
        public void Visit(GS op)
        {
            if (GetExtGStates() == null || !GetExtGStates().Contains(op.Name))
            {
                return;
            }
            INamedNodeCollection state = GetExtGStates()[op.Name].AsDictionary();
            if (state == null)
            {
                return;
            }
            if (state.Contains(StringTable5.Lookup(-845047517)))
            {
                GetCurrentState().SetStrokeOpacity(state[StringTable5.Lookup(-845047517)].AsNumber().ToDouble());
            }
            if (state.Contains(StringTable5.Lookup(-844688473)))
            {
                GetCurrentState().SetFillOpacity(state[StringTable5.Lookup(-844688473)].AsNumber().ToDouble());
            }
            if (state.Contains(StringTable5.Lookup(-845047510)))
            {
                GetCurrentState().SetBlendMode((BlendMode)Enum.Parse(typeof(BlendMode), state[StringTable5.Lookup(-845047510)].AsName().GetName()));
            }
            if (state.Contains(StringTable5.Lookup(-845036517)))
            {
                GetCurrentState().SetHasSoftMask(state[StringTable5.Lookup(-845036517)].AsDictionary() != null);
            }
        }

        public void Visit(ClosePath op)
        {
        }

        public void Visit(SetFlat op)
        {
        }

        public void Visit(ID op)
        {
        }

        public void Visit(SetColorRenderingIntent op)
        {
        }

        public void Visit(SetLineCap op)
        {
        }

        public void Visit(SetMiterLimit op)
        {
        }

        public void Visit(MP op)
        {
        }

        public void Visit(EndPath op)
        {
        }

        public void Visit(GSave op)
        {
            // Pushes a copy, so later changes affect only the live state until the matching
            // restore.
            owner.stateStack.Push(GetCurrentState().Clone());
        }

        public virtual void Visit(GRestore op)
        {
            // Virtual so PageVisitor can drop the path rectangle first. Stack.Pop throws on an
            // empty stack, so unpaired restore operators surface as an exception.
            SetCurrentState(owner.stateStack.Pop());
        }

        public void Visit(SetRGBColorStroke op)
        {
        }

        public void Visit(SetRGBColor op)
        {
        }

        public void Visit(SetCMYKColorStroke op)
        {
        }

        public void Visit(SetCMYKColor op)
        {
        }

        public void Visit(SetWordSpacing op)
        {
        }

        public void Visit(MoveTextPositionSetLeading op)
        {
        }

        public void Visit(ShowText op)
        {
            VisitTextShow(op);
        }

        public void Visit(SetGlyphsPositionShowText op)
        {
            VisitTextShow(op);
        }

        public void Visit(SetTextLeading op)
        {
        }

        public void Visit(SetTextRenderingMode op)
        {
        }

        public void Visit(SetTextRise op)
        {
        }

        public void Visit(SetColorStroke op)
        {
        }

        public void Visit(SetColor op)
        {
        }

        /// <summary>
        /// Name and resolved pattern are stored together, so GetActiveFormKey and
        /// GetActivePatternForm describe the same pattern; an unknown name stores a null pattern.
        /// </summary>
        public void Visit(SetAdvancedColorStroke op)
        {
            GetCurrentState().SetStrokePatternName(op.PatternName);
            GetCurrentState().SetStrokePattern(GetPattern(op.PatternName));
        }

        public void Visit(SetAdvancedColor op)
        {
            GetCurrentState().SetFillPatternName(op.PatternName);
            GetCurrentState().SetFillPattern(GetPattern(op.PatternName));
        }

        private IDocumentNode GetPattern(string name)
        {
            // Yields null for an empty name, for resources without patterns, and for a name those
            // patterns lack.
            if (string.IsNullOrEmpty(name) || resources.GetResourceHandle().GetPatterns() == null || !resources.GetResourceHandle().GetPatterns().Contains(name))
            {
                return null;
            }
            return PdfObjectFactory.CreateNode(resources.GetResourceHandle().GetPatterns()[name].AsNode());
        }

        public void Visit(ShFill op)
        {
        }

        public void Visit(MoveToNextLine op)
        {
        }

        public void Visit(SetCharacterSpacing op)
        {
        }

        public void Visit(CurveTo2 op)
        {
        }

        public void Visit(EOClip op)
        {
        }

        public void Visit(SetHorizontalTextScaling op)
        {
        }

        public void Visit(CurveTo1 op)
        {
        }

        public void Visit(SetLineWidth op)
        {
        }

        public void Visit(SetLineJoin op)
        {
        }

        public void Visit(EX op)
        {
        }

        public void Visit(ET op)
        {
        }

        public void Visit(EMC op)
        {
        }

        public void Visit(EI op)
        {
        }

        public void Visit(DP op)
        {
        }

        /// <summary>
        /// Images are checked before forms, so a name found in both resolves to the image; a name
        /// found in neither is ignored.
        /// </summary>
        public void Visit(Do op)
        {
            string name = op.Name;
            if (resources.Images.ContainsName(name))
            {
                XImage image = resources.Images[name];
                VisitImage(image);
            }
            else if (resources.Forms.ContainsName(name))
            {
                XForm form = resources.Forms[name];
                VisitForm(form);
            }
        }

        public void Visit(SetDash op)
        {
        }

        public void Visit(SetCharWidth op)
        {
        }

        public void Visit(SetCharWidthBoundingBox op)
        {
        }

        public void Visit(SetColorSpaceStroke op)
        {
            // The flag is recomputed on every color-space change, so switching to any other space
            // clears it.
            GetCurrentState().SetStrokeIsPattern(op.Name == StringTable5.Lookup(-845087208));
        }

        public void Visit(SetColorSpace op)
        {
            GetCurrentState().SetFillIsPattern(op.Name == StringTable5.Lookup(-845087208));
        }

        public void Visit(BX op)
        {
        }

        public void Visit(BT op)
        {
        }

        public void Visit(BMC op)
        {
        }

        public void Visit(BI op)
        {
        }

        public void Visit(BDC op)
        {
        }

        public void Visit(FillStroke op)
        {
        }

        public void Visit(ClosePathFillStroke op)
        {
            VisitPaint();
        }

        public void Visit(EOFillStroke op)
        {
        }

        public void Visit(ClosePathEOFillStroke op)
        {
            VisitPaint();
        }

        public void Visit(MoveToNextLineShowText op)
        {
            VisitTextShow(op);
        }

        public void Visit(SetSpacingMoveToNextLineShowText op)
        {
            VisitTextShow(op);
        }

        public void Visit(TextOperator op)
        {
        }

        /// <summary>
        /// Fill takes precedence over stroke. A pattern node that is not a PageContents yields
        /// null, and the pattern handlers then do nothing.
        /// </summary>
        protected PageContents GetActivePatternForm()
        {
            IDocumentNode pattern;
            if (GetCurrentState().GetFillIsPattern())
            {
                pattern = GetCurrentState().GetFillPattern();
            }
            else if (GetCurrentState().GetStrokeIsPattern())
            {
                pattern = GetCurrentState().GetStrokePattern();
            }
            else
            {
                pattern = null;
            }
            return pattern as PageContents;
        }

        /// <summary>
        /// Uses the same precedence as GetActivePatternForm, so the returned name belongs to that
        /// pattern.
        /// </summary>
        protected string GetActiveFormKey()
        {
            if (GetCurrentState().GetFillIsPattern())
            {
                return GetCurrentState().GetFillPatternName();
            }
            if (GetCurrentState().GetStrokeIsPattern())
            {
                return GetCurrentState().GetStrokePatternName();
            }
            return string.Empty;
        }

        /// <summary>
        /// A soft mask decides the rating when present. Otherwise, a mask whose dictionary has the
        /// StringTable5 numeric entry above 1 rates Partial. A missing dictionary, a missing entry,
        /// or a value of 1 or less rates None, and so does an image with no mask at all.
        /// </summary>
        protected static ContentVisibility ClassifyImage(PdfImage image)
        {
            if (image.GetSoftMask() != null)
            {
                return ClassifySoftMask(image.GetSoftMask());
            }
            if (image.GetMask() != null)
            {
                Appearance mask = image.GetMask().GetMaskDictionary();
                if (mask == null || !((INamedNodeCollection)mask).Contains(StringTable5.Lookup(-845034253)) || ((INamedNodeCollection)mask)[StringTable5.Lookup(-845034253)].AsNumber().ToInt32() <= 1)
                {
                    return ContentVisibility.None;
                }
                return ContentVisibility.Partial;
            }
            return ContentVisibility.None;
        }

        /// <summary>
        /// Reads the mask's decoded stream byte by byte. All bytes at the transparent value give
        /// Transparent; all at the opaque value give Opaque; the first byte matching neither gives
        /// Partial. An empty stream gives Transparent, since both flags stay true. A decode array
        /// without exactly two entries, or with a bound strictly between 0 and 1, gives Partial
        /// without reading.
        /// </summary>
        private static ContentVisibility ClassifySoftMask(Appearance softMask)
        {
            IItemList3 decode = (((INamedNodeCollection)softMask).Contains(StringTable5.Lookup(-845037291)) ? ((INamedNodeCollection)softMask)[StringTable5.Lookup(-845037291)].AsArray() : null);
            bool inverted = false;
            if (decode != null)
            {
                if (decode.Count() != 2)
                {
                    return ContentVisibility.Partial;
                }
                double low = decode[0].AsNumber().ToDouble();
                double high = decode[1].AsNumber().ToDouble();
                if ((low > 0.0 && low < 1.0) || (high > 0.0 && high < 1.0))
                {
                    return ContentVisibility.Partial;
                }
                // Descending bounds swap the roles of 0 and 255. For example, [1 0] makes 255
                // transparent and 0 opaque, so a stream of zeros only rates Opaque.
                inverted = low > high;
            }
            byte transparentValue;
            byte opaqueValue;
            if (!inverted)
            {
                transparentValue = 0;
                opaqueValue = byte.MaxValue;
            }
            else
            {
                transparentValue = byte.MaxValue;
                opaqueValue = 0;
            }
            bool allTransparent = true;
            bool allOpaque = true;
            System.IO.Stream stream = softMask.GetStream().Decode();
            int value;
            while ((value = stream.ReadByte()) >= 0)
            {
                allTransparent = allTransparent && value == transparentValue;
                allOpaque = allOpaque && value == opaqueValue;
                if (!allTransparent && !allOpaque)
                {
                    return ContentVisibility.Partial;
                }
            }
            if (!allTransparent)
            {
                return ContentVisibility.Opaque;
            }
            return ContentVisibility.Transparent;
        }

        protected static bool IsNormalBlend(BlendMode mode)
        {
            if (mode != BlendMode.Normal)
            {
                return mode == BlendMode.Compatible;
            }
            return true;
        }
    }

    /// <summary>
    /// Splits the union of rectangles into non-overlapping rectangles with a sweep. Along the
    /// primary axis it steps between distinct event positions, and inside each strip it scans the
    /// cross axis for runs covered by an active rectangle. Each run becomes a rectangle or extends
    /// an earlier one it continues. For example, horizontally, A (0,0)-(2,2) and B (1,1)-(3,3) give
    /// (0,0)-(1,2), (1,0)-(2,3) and (2,1)-(3,3).
    /// </summary>
    internal sealed class RectangleMerger
    {
        [Serializable]
        internal sealed class SweepComparers
        {
            public static readonly SweepComparers Instance = new SweepComparers();

            public static Comparison<SweepEvent> byXComparer;

            public static Comparison<SweepEvent> byYComparer;

            /// <summary>
            /// Orders by x, breaking ties within PdfUtilities.AreDoublesEqual by y; Math.Sign keeps
            /// the result at -1, 0 or 1.
            /// </summary>
            internal int CompareByX(SweepEvent first, SweepEvent second)
            {
                if (PdfUtilities.AreDoublesEqual(first.SweepX, second.SweepX))
                {
                    return Math.Sign(first.SweepY - second.SweepY);
                }
                return Math.Sign(first.SweepX - second.SweepX);
            }

            internal int CompareByY(SweepEvent first, SweepEvent second)
            {
                if (PdfUtilities.AreDoublesEqual(first.SweepY, second.SweepY))
                {
                    return Math.Sign(first.SweepX - second.SweepX);
                }
                return Math.Sign(first.SweepY - second.SweepY);
            }
        }

        /// <summary>
        /// Events sorted along the sweep axis, x when horizontal; secondaryEvents holds the same
        /// events sorted across it.
        /// </summary>
        private readonly List<SweepEvent> primaryEvents;

        private readonly List<SweepEvent> secondaryEvents;

        /// <summary>
        /// Rectangles whose Start has been passed on the primary axis and whose End has not yet
        /// been passed.
        /// </summary>
        private readonly HashSet<RectangleF> activeRects;

        private readonly bool horizontal;

        public RectangleMerger(List<Rectangle> rects, bool horizontalSweep)
        {
            horizontal = horizontalSweep;
            List<SweepEvent> list = CreateEvents(rects);
            // The comparison delegates are created on first use and kept in static fields for
            // later mergers.
            list.Sort(SweepComparers.byXComparer ?? (SweepComparers.byXComparer = SweepComparers.Instance.CompareByX));
            List<SweepEvent> list2 = new List<SweepEvent>(list);
            list2.Sort(SweepComparers.byYComparer ?? (SweepComparers.byYComparer = SweepComparers.Instance.CompareByY));
            if (horizontalSweep)
            {
                primaryEvents = list;
                secondaryEvents = list2;
            }
            else
            {
                primaryEvents = list2;
                secondaryEvents = list;
            }
            activeRects = new HashSet<RectangleF>();
        }

        /// <summary>
        /// The loop stops one event short of the end, because each step needs the following event
        /// to bound its strip.
        /// </summary>
        public List<Rectangle> GetMergedRects()
        {
            List<Rectangle> list = new List<Rectangle>();
            for (int i = 0; i < primaryEvents.Count - 1; i++)
            {
                SweepEvent current = primaryEvents[i];
                if (current.Kind == SweepEventKind.Start)
                {
                    activeRects.Add(current.Bounds);
                }
                else
                {
                    activeRects.Remove(current.Bounds);
                }
                SweepEvent next = primaryEvents[i + 1];
                // All events at one primary position are applied before a strip is measured, so
                // zero-width strips are skipped.
                if (IsSamePosition(current, next, horizontal))
                {
                    continue;
                }
                double? lowerLeftX;
                double? upperRightX;
                double? lowerLeftY;
                double? upperRightY;
                if (horizontal)
                {
                    lowerLeftX = current.SweepX;
                    upperRightX = next.SweepX;
                    lowerLeftY = null;
                    upperRightY = null;
                }
                else
                {
                    lowerLeftX = null;
                    upperRightX = null;
                    lowerLeftY = current.SweepY;
                    upperRightY = next.SweepY;
                }
                SweepSegment(lowerLeftX, lowerLeftY, upperRightX, upperRightY, list);
            }
            return list;
        }

        /// <summary>
        /// Walks the cross-axis events of active rectangles with a depth counter. The run's start
        /// is taken when depth rises to 1. A run closes at an End when no active event follows, or
        /// when depth is back to 0 and the next active event lies elsewhere. Where one rectangle
        /// ends exactly where another starts, their runs therefore merge.
        /// </summary>
        private void SweepSegment(double? lowerLeftX, double? lowerLeftY, double? upperRightX, double? upperRightY, List<Rectangle> result)
        {
            int depth = 0;
            for (int i = 0; i < secondaryEvents.Count; i++)
            {
                SweepEvent sweepEvent = secondaryEvents[i];
                if (!activeRects.Contains(sweepEvent.Bounds))
                {
                    continue;
                }
                switch (sweepEvent.Kind)
                {
                    case SweepEventKind.Start:
                        depth++;
                        if (depth == 1)
                        {
                            if (horizontal)
                            {
                                lowerLeftY = sweepEvent.SweepY;
                            }
                            else
                            {
                                lowerLeftX = sweepEvent.SweepX;
                            }
                        }
                        break;
                    case SweepEventKind.End:
                        {
                            depth--;
                            SweepEvent? nextActive = FindNextActive(i);
                            if (!nextActive.HasValue || (depth == 0 && !IsSamePosition(nextActive.Value, sweepEvent, !horizontal)))
                            {
                                if (horizontal)
                                {
                                    upperRightY = sweepEvent.SweepY;
                                }
                                else
                                {
                                    upperRightX = sweepEvent.SweepX;
                                }
                                AddOrExtend(result, lowerLeftX.Value, lowerLeftY.Value, upperRightX.Value, upperRightY.Value);
                            }
                            break;
                        }
                }
            }
        }

        private static bool IsSamePosition(SweepEvent first, SweepEvent second, bool byX)
        {
            if (byX)
            {
                return PdfUtilities.AreDoublesEqual(first.SweepX, second.SweepX);
            }
            return PdfUtilities.AreDoublesEqual(first.SweepY, second.SweepY);
        }

        /// <summary>
        /// Searches from the newest result backward. A match is widened in place by moving its
        /// upper-right corner; otherwise a new rectangle is added.
        /// </summary>
        private void AddOrExtend(List<Rectangle> result, double lowerLeftX, double lowerLeftY, double upperRightX, double upperRightY)
        {
            for (int index = result.Count - 1; index >= 0; index--)
            {
                Rectangle rectangle = result[index];
                if (CanExtend(rectangle, lowerLeftX, lowerLeftY, upperRightX, upperRightY))
                {
                    rectangle.UpperRightX = upperRightX;
                    rectangle.UpperRightY = upperRightY;
                    return;
                }
            }
            result.Add(new Rectangle(lowerLeftX, lowerLeftY, upperRightX, upperRightY, true));
        }

        /// <summary>
        /// Horizontally, the old rectangle's right edge must meet the new left edge with equal
        /// bottom and top. Vertically, its top must meet the new bottom with equal left and right.
        /// Every comparison goes through PdfUtilities.AreDoublesEqual.
        /// </summary>
        private bool CanExtend(Rectangle rect, double lowerLeftX, double lowerLeftY, double upperRightX, double upperRightY)
        {
            if (horizontal)
            {
                return PdfUtilities.AreDoublesEqual(rect.UpperRightX, lowerLeftX) && PdfUtilities.AreDoublesEqual(rect.LowerLeftY, lowerLeftY) && PdfUtilities.AreDoublesEqual(rect.UpperRightY, upperRightY);
            }
            if (PdfUtilities.AreDoublesEqual(rect.UpperRightY, lowerLeftY) && PdfUtilities.AreDoublesEqual(rect.LowerLeftX, lowerLeftX))
            {
                return PdfUtilities.AreDoublesEqual(rect.UpperRightX, upperRightX);
            }
            return false;
        }

        private SweepEvent? FindNextActive(int start)
        {
            // Looks only after position start, and skips events of rectangles outside the current
            // strip.
            for (int i = 1; i + start < secondaryEvents.Count; i++)
            {
                SweepEvent sweepEvent = secondaryEvents[start + i];
                if (activeRects.Contains(sweepEvent.Bounds))
                {
                    return sweepEvent;
                }
            }
            return null;
        }

        /// <summary>
        /// Each rectangle gives exactly two events, so the lists hold twice as many events as
        /// rectangles.
        /// </summary>
        private static List<SweepEvent> CreateEvents(List<Rectangle> rects)
        {
            List<SweepEvent> list = new List<SweepEvent>();
            foreach (Rectangle item in rects)
            {
                list.Add(new SweepEvent(SweepEventKind.Start, item, item.LowerLeftX, item.LowerLeftY));
                list.Add(new SweepEvent(SweepEventKind.End, item, item.UpperRightX, item.UpperRightY));
            }
            return list;
        }
    }

    /// <summary>
    /// Page render made on the first RasterizeRegion call and reused by every later one.
    /// </summary>
    private Bitmap pageBitmap;

    /// <summary>
    /// Set from outside through SetImageIds and filled with depth values of removed masks and
    /// hidden images; while null, nothing is collected.
    /// </summary>
    private HashSet<int> imageIds;

    /// <summary>
    /// Save, matrix, draw and restore groups, one group per rasterized region, appended to the page
    /// at the end of RewriteContents.
    /// </summary>
    private List<Operator> overlayOperators = new List<Operator>();

    private Stack<GraphicsState2> stateStack = new Stack<GraphicsState2>();

    private bool hasImages;

    private GraphicsState2 currentState = new GraphicsState2();

    /// <summary>
    /// Page-space bounds of the path built so far, or null; shared by every visitor and cleared by
    /// restores and image and form handling.
    /// </summary>
    private Rectangle currentRect;

    /// <summary>
    /// Opacities below this value (at or below it, for strokes and text) count as invisible.
    /// </summary>
    private double opacityThreshold = 0.01;

    private Page page;

    /// <summary>
    /// Page-space regions whose look must be kept; AddVisibleRect keeps out rectangles an entry
    /// already covers.
    /// </summary>
    private readonly List<Rectangle> visibleRects;

    /// <summary>
    /// Operator positions per content stream; their operators are replaced in place, so positions
    /// stay valid.
    /// </summary>
    private readonly Dictionary<ContentContext2, List<int>> operatorsToReplace;

    /// <summary>
    /// Positions per content stream whose operators are deleted once all replacements are done.
    /// </summary>
    private readonly Dictionary<ContentContext2, List<int>> operatorsToRemove;

    private readonly List<XImage> hiddenImages;

    internal readonly ReferenceSlot options;

    private readonly Dictionary<int, Rectangle> imageBoundsCache;

    public PageContentRewriter2(Page targetPage, ReferenceSlot rewriteOptions)
    {
        currentState.SetStrokeOpacity(1.0);
        currentState.SetFillOpacity(1.0);
        page = targetPage;
        options = rewriteOptions;
        visibleRects = new List<Rectangle>();
        operatorsToReplace = new Dictionary<ContentContext2, List<int>>();
        operatorsToRemove = new Dictionary<ContentContext2, List<int>>();
        hiddenImages = new List<XImage>();
        imageBoundsCache = new Dictionary<int, Rectangle>();
    }

    public HashSet<int> GetImageIds()
    {
        return imageIds;
    }

    public void SetImageIds(HashSet<int> value)
    {
        imageIds = value;
    }

    public bool GetHasImages()
    {
        return hasImages;
    }

    private void SetHasImages(bool value)
    {
        hasImages = value;
    }

    /// <summary>
    /// Renders the page once, at the given resolution times the page's user unit; 300 with a user
    /// unit of 2 gives 600, truncated to an int. Rotation is cleared for the render and then set
    /// back, so pixel rows line up with the unrotated page rectangle used by RasterizeRegion.
    /// </summary>
    private Bitmap RenderPageBitmap(int resolution)
    {
        if (pageBitmap == null)
        {
            Rotation rotate = page.Rotate;
            if (rotate != Rotation.None)
            {
                page.Rotate = Rotation.None;
            }
            int baseResolution = resolution;
            int scaledResolution = resolution;
            if (page.PageObject.GetPageDictionary().GetUserUnit() != null && page.PageObject.GetPageDictionary().GetUserUnit().AsNumber() != null)
            {
                scaledResolution = (int)(baseResolution * page.PageObject.GetPageDictionary().GetUserUnit().AsNumber().ToDouble());
            }
            JpegDevice jpegDevice = new JpegDevice(new Resolution(scaledResolution));
            jpegDevice.RenderingOptions.SetFlatteningMode(true);
            jpegDevice.RenderingOptions.SetBitmapCache(options.GetHandle());
            RenderedPage renderedPage = jpegDevice.RenderPage(page);
            pageBitmap = (renderedPage.GetImageData() as IBitmapSource).Image;
            if (rotate != Rotation.None)
            {
                page.Rotate = rotate;
            }
        }
        return pageBitmap;
    }

    /// <summary>
    /// A null rect gives a zero-size rectangle at the point. A point already inside returns the
    /// same instance; otherwise a new rectangle covers both.
    /// </summary>
    private static Rectangle ExtendRect(Rectangle rect, double x, double y)
    {
        if (rect == null)
        {
            return new Rectangle(x, y, x, y, true);
        }
        if (ContainsPoint(rect, x, y))
        {
            return rect;
        }
        return new Rectangle(Math.Min(x, rect.LowerLeftX), Math.Min(y, rect.LowerLeftY), Math.Max(x, rect.UpperRightX), Math.Max(y, rect.UpperRightY), true);
    }

    private static Rectangle ExtendRect(Rectangle rect, Point point, Matrix matrix)
    {
        double x;
        double y;
        matrix.Transform(point.X, point.Y, out x, out y);
        return ExtendRect(rect, x, y);
    }

    /// <summary>
    /// The minimum and maximum corners of the transformed points are added as two points, which
    /// grows rect to cover all three.
    /// </summary>
    private static Rectangle ExtendRectByPoints(Rectangle rect, double x1, double y1, double x2, double y2, double x3, double y3, Matrix matrix)
    {
        double maxX = double.MinValue;
        double maxY = double.MinValue;
        double minX = double.MaxValue;
        double minY = double.MaxValue;
        UpdateBounds(x1, y1, matrix, ref maxX, ref maxY, ref minX, ref minY);
        UpdateBounds(x2, y2, matrix, ref maxX, ref maxY, ref minX, ref minY);
        UpdateBounds(x3, y3, matrix, ref maxX, ref maxY, ref minX, ref minY);
        rect = ExtendRect(rect, maxX, maxY);
        rect = ExtendRect(rect, minX, minY);
        return rect;
    }

    private static void UpdateBounds(double x, double y, Matrix matrix, ref double maxX, ref double maxY, ref double minX, ref double minY)
    {
        double transformedX;
        double transformedY;
        matrix.Transform(x, y, out transformedX, out transformedY);
        maxX = Math.Max(maxX, transformedX);
        maxY = Math.Max(maxY, transformedY);
        minX = Math.Min(minX, transformedX);
        minY = Math.Min(minY, transformedY);
    }

    private static Rectangle ExtendRectByPoints(Rectangle rect, double x1, double y1, double x2, double y2, Matrix matrix)
    {
        double maxX = double.MinValue;
        double maxY = double.MinValue;
        double minX = double.MaxValue;
        double minY = double.MaxValue;
        UpdateBounds(x1, y1, matrix, ref maxX, ref maxY, ref minX, ref minY);
        UpdateBounds(x2, y2, matrix, ref maxX, ref maxY, ref minX, ref minY);
        rect = ExtendRect(rect, maxX, maxY);
        rect = ExtendRect(rect, minX, minY);
        return rect;
    }

    /// <summary>
    /// An instance method because it reads the current CTM; the text-space box is already mapped by
    /// the text matrix before it gets here.
    /// </summary>
    private Rectangle ExtendRectByRect(Rectangle rect, Rectangle other)
    {
        double x;
        double y;
        currentState.GetCtm().Transform(other.LowerLeftX, other.LowerLeftY, out x, out y);
        rect = ExtendRect(rect, x, y);
        currentState.GetCtm().Transform(other.UpperRightX, other.UpperRightY, out x, out y);
        return ExtendRect(rect, x, y);
    }

    /// <summary>
    /// Operator collection updates are suspended for the whole walk and resumed in finally, even if
    /// a handler throws. Each call makes a new PageVisitor, which shares the owner's state, the
    /// bounds cache and the bitmap cache from options.GetHandle().
    /// </summary>
    private void ProcessContents(OperatorCollection contents, Resources resources, double scale, ContentContext2 context)
    {
        contents.SuppressUpdate();
        try
        {
            PageVisitor visitor = new PageVisitor(this, resources, contents, scale, context, options.GetHandle(), imageBoundsCache);
            visitor.RunOperators();
        }
        finally
        {
            contents.ResumeUpdate();
        }
    }

    /// <summary>
    /// Cuts one region out of the page bitmap, adds the cut as a Flate image resource and queues
    /// operators that draw it over the region. A region only partly on the page is clipped to the
    /// page first, and returns early if nothing remains. Width and height default to the region's
    /// size in pixels and are at least 1.
    /// </summary>
    private void RasterizeRegion(Rectangle region, double? width, double? height)
    {
        Rectangle rectangle = page.Rect;
        if (!rectangle.ContainsRotated(region, 0.0))
        {
            region = region.Intersect(rectangle);
        }
        if (region == null)
        {
            return;
        }
        Bitmap bitmap = RenderPageBitmap(300);
        double scaleX = (double)bitmap.Width / rectangle.Width;
        double scaleY = (double)bitmap.Height / rectangle.Height;
        if (!width.HasValue || !height.HasValue)
        {
            width = scaleX * region.Width;
            height = scaleY * region.Height;
        }
        height = Math.Max(height.Value, 1.0);
        width = Math.Max(width.Value, 1.0);
        double x = scaleX * region.LowerLeftX;
        // Page y grows upward and bitmap rows grow downward, so the top edge is measured from the
        // page top. For example, a 612x792 page rendered to 2550x3300 pixels scales by about
        // 4.1667, and region (100,700)-(200,750) becomes pixel rectangle X 416, Y 175, width 417,
        // height 209.
        double y = scaleY * (rectangle.Height - region.UpperRightY);
        System.Drawing.Rectangle rectangle2 = new System.Drawing.Rectangle((int)Math.Floor(x), (int)Math.Floor(y), (int)Math.Ceiling(width.Value), (int)Math.Ceiling(height.Value));
        System.Drawing.Rectangle rectangle3 = new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height);
        if (!rectangle3.Contains(rectangle2))
        {
            // A pixel rectangle that reaches past the bitmap is cut to it; one that shrinks to
            // zero width or height is skipped below.
            rectangle2.Intersect(rectangle3);
        }
        if (rectangle2.Width == 0 || rectangle2.Height == 0)
        {
            return;
        }
        Bitmap bitmap2 = null;
        string text;
        try
        {
            bitmap2 = CropBitmap(bitmap, rectangle2);
            ImageSource3 imageSource = new ImageSource3();
            imageSource.SetBitmap(bitmap2);
            imageSource.SetFilter(ImageFilterType.Flate);
            page.Resources.Images.AddImage(imageSource, out text);
        }
        finally
        {
            // Only a separate crop is disposed; when CropBitmap returned the cached page bitmap
            // itself, it must stay alive for later regions.
            if (bitmap2 != null && bitmap2 != bitmap)
            {
                bitmap2.Dispose();
            }
        }
        overlayOperators.Add(new GSave());
        // Scales the unit square to the region's size and moves it to the region's corner, since
        // an image fills the unit square.
        overlayOperators.Add(new ConcatenateMatrix(region.Width, 0.0, 0.0, region.Height, region.LowerLeftX, region.LowerLeftY));
        overlayOperators.Add(new Do(text));
        overlayOperators.Add(new GRestore());
    }

    /// <summary>
    /// Returns the source itself when the area covers the whole bitmap. Otherwise it draws the area
    /// into a new 24-bit RGB bitmap, which has no alpha channel.
    /// </summary>
    private static Bitmap CropBitmap(Bitmap source, System.Drawing.Rectangle area)
    {
        if (area.X == 0 && area.Y == 0 && area.Width == source.Width && area.Height == source.Height)
        {
            return source;
        }
        Bitmap bitmap = new Bitmap(area.Width, area.Height, PixelFormat.Format24bppRgb);
        using (Graphics graphics = Graphics.FromImage(bitmap))
        {
            graphics.SmoothingMode = SmoothingMode.HighQuality;
            graphics.InterpolationMode = InterpolationMode.High;
            graphics.DrawImage(source, new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height), area, GraphicsUnit.Pixel);
        }
        return bitmap;
    }

    /// <summary>
    /// Clips the rect to the current clip first. It is dropped if an existing entry contains it. If
    /// it contains an entry, it replaces the first such entry only, and other entries it also
    /// covers remain.
    /// </summary>
    internal void AddVisibleRect(Rectangle rect)
    {
        if (rect == null)
        {
            return;
        }
        rect = ClipToState(rect);
        for (int i = 0; i < visibleRects.Count; i++)
        {
            Rectangle rectangle = visibleRects[i];
            if (rectangle.ContainsRotated(rect, 0.0))
            {
                return;
            }
            if (rect.ContainsRotated(rectangle, 0.0))
            {
                visibleRects[i] = rect;
                return;
            }
        }
        visibleRects.Add(rect);
    }

    /// <summary>
    /// When clip and rect do not overlap, the clip rect itself is returned in place of the rect.
    /// </summary>
    private Rectangle ClipToState(Rectangle rect)
    {
        if (currentState.GetClipRect() == null)
        {
            return rect;
        }
        Rectangle rectangle = currentState.GetClipRect().Intersect(rect);
        if (rectangle != null)
        {
            return rectangle;
        }
        return currentState.GetClipRect();
    }

    public void RewriteContents()
    {
        Document.EnterProcessing();
        try
        {
            ProcessContents(page.Contents, page.Resources, 1.0, page);
            // Any recorded replacement also counts, in addition to hasImages already set by the
            // visitors.
            SetHasImages(GetHasImages() || operatorsToReplace.Count > 0);
            if (!options.IsEnabled)
            {
                if (visibleRects.Count > 0)
                {
                    // Rasterizing comes first because the page bitmap is rendered on the first
                    // RasterizeRegion call, so it captures the content before any operator below
                    // is replaced or removed.
                    RasterizeVisibleRects();
                }
                foreach (KeyValuePair<ContentContext2, List<int>> current in operatorsToReplace)
                {
                    OperatorCollection contents = current.Key.Contents;
                    contents.SuppressUpdate();
                    try
                    {
                        foreach (int item in current.Value)
                        {
                            // Replacing in place keeps every position in this stream valid for the
                            // removal pass that follows.
                            contents[item] = new EndPath();
                        }
                    }
                    finally
                    {
                        contents.ResumeUpdate();
                    }
                }
                foreach (ContentContext2 key in operatorsToRemove.Keys)
                {
                    OperatorCollection contents2 = key.Contents;
                    contents2.SuppressUpdate();
                    try
                    {
                        List<int> list = operatorsToRemove[key];
                        // Walking the list backwards means that, for positions recorded in
                        // ascending order, removing a later operator does not shift an earlier
                        // one.
                        for (int index = list.Count - 1; index >= 0; index--)
                        {
                            contents2.Remove(contents2[list[index]]);
                        }
                    }
                    finally
                    {
                        contents2.ResumeUpdate();
                    }
                }
                foreach (XImage item2 in hiddenImages)
                {
                    CollectImageIds(item2);
                }
            }
            if (overlayOperators.Count > 0 && !options.IsEnabled)
            {
                // The original content is wrapped in a save and restore pair, so whatever state it
                // leaves does not reach the overlay operators appended after it.
                page.Contents.Insert(1, new GSave());
                page.Contents.Add(new GRestore());
                page.Contents.Add(overlayOperators);
            }
        }
        finally
        {
            Document.ExitProcessing();
        }
    }

    private void RasterizeVisibleRects()
    {
        Rectangle pageRect = page.GetPageRect(true);
        // The sweep runs along the page's longer side.
        RectangleMerger merger = new RectangleMerger(visibleRects, pageRect.Width > pageRect.Height);
        foreach (Rectangle item in merger.GetMergedRects())
        {
            RasterizeRegion(item, null, null);
        }
    }

    private static bool ContainsPoint(Rectangle rect, double x, double y)
    {
        // Edges count as inside, so a point on the boundary does not grow the rectangle.
        if (rect.LowerLeftX <= x && x <= rect.UpperRightX && rect.LowerLeftY <= y)
        {
            return y <= rect.UpperRightY;
        }
        return false;
    }

    private void AddHiddenImage(XImage image)
    {
        hiddenImages.Add(image);
    }

    /// <summary>
    /// Duplicates are allowed; replacing the same position twice has the same effect as once.
    /// </summary>
    private void MarkForReplace(ContentContext2 context, int index)
    {
        if (!operatorsToReplace.ContainsKey(context))
        {
            operatorsToReplace[context] = new List<int>();
        }
        operatorsToReplace[context].Add(index);
    }

    /// <summary>
    /// Duplicates are ignored, because deleting the same position twice would delete a different
    /// operator the second time.
    /// </summary>
    private void MarkForRemoval(ContentContext2 context, int index)
    {
        if (!operatorsToRemove.ContainsKey(context))
        {
            operatorsToRemove[context] = new List<int>();
        }
        if (!operatorsToRemove[context].Contains(index))
        {
            operatorsToRemove[context].Add(index);
        }
    }

    /// <summary>
    /// Records the hidden image's depth value and, when its dictionary holds the same StringTable5
    /// key RemoveSoftMask removes, the depth value of the node stored there; nothing happens while
    /// imageIds is null.
    /// </summary>
    private void CollectImageIds(XImage image)
    {
        if (GetImageIds() != null)
        {
            GetImageIds().Add(image.GetStreamObject().GetDepth());
            if (image.GetStreamObject().AsDictionary().Contains(StringTable5.Lookup(-845036517)))
            {
                IFlowNode softMask = image.GetStreamObject().AsDictionary()[StringTable5.Lookup(-845036517)].AsNode();
                GetImageIds().Add(softMask.GetDepth());
            }
        }
    }
}
