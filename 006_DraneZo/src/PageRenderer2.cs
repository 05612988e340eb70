/*
 * Builds the drawing setup for one PDF page or content map and then holds the per-page state that
 * rendering code reads and changes. The page constructor reads layout options from an attribute
 * store (offset, scale, margins, resolution, rotation, alignment, page size, fit or fixed size)
 * and combines them with the page's crop or media box and its /Rotate-style angle into one
 * transform, via ComputeFormTransform. That transform and the options create the canvas, and
 * setting the canvas picks the shared path factory. Afterwards the instance serves as a context:
 * content resolution through a push/pop stack with an override, a font stack, flags, and two font
 * passes (embedding and substitution) that read and write the font cache of the current content.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DraneZo;
using DraneZo.Text;

internal sealed class PageRenderer2
{
    /// <summary>
    /// Pushed content maps take precedence over the override and the default content in GetContent;
    /// the most recent push wins.
    /// </summary>
    private readonly Stack<IDocumentNodeMap> contentStack = new Stack<IDocumentNodeMap>();
    private readonly IPageContext source;
    private readonly IPdfDocument page;
    private readonly IDocumentNodeMap content;
    private IDocumentNodeMap overrideContent;
    private IPageContext2 canvas;
    private IPathFactory colorSpace;
    private Stack<InlineImageOperator> fontStack = new Stack<InlineImageOperator>();
    private bool marked;
    private bool clipped;
    private bool embedded;
    private bool compressed;
    private DraneZo.RenderingOptions renderingOptions;
    private bool interpolate;
    private int pageIndex;
    private ConditionEvaluator drawState = new ConditionEvaluator();
    private IFontSession parentContext;
    private SaveFormat outputFormat;
    private bool flattened;
    private BlankPageDetector resourceCache = new BlankPageDetector();

    /// <summary>
    /// Pixels-per-inch used in place of the configured resolution when the TargetImage option's
    /// IsHidden is true.
    /// </summary>
    private float targetImageResolution = 220f;
    /// <summary>
    /// True until SetEmbedFonts changes it; EmbedTrueTypeFonts round-trips each font through a
    /// stream only while this is set.
    /// </summary>
    private bool embedFonts = true;

    /// <summary>
    /// Page-based setup: the page context is required, the PDF document may be null, and the
    /// default content is the node map of the page resources.
    /// </summary>
    private PageRenderer2(IPdfDocument pdfPage, IPageContext facadesColl)
    {
        if (facadesColl == null)
        {
            throw new ArgumentNullException(StringDecoder2.DecodeString(1581179832));
        }
        this.source = facadesColl;
        this.page = pdfPage;
        this.content = this.source.GetResources().GetNodeMap();
    }

    /// <summary>
    /// Sets only the content map; source and page stay null, so GetSource and GetPage return null
    /// for instances built this way.
    /// </summary>
    private PageRenderer2(IDocumentNodeMap ape)
    {
        this.content = ape;
    }

    /// <summary>
    /// Content-map setup without page geometry: the canvas uses the given matrix as is. The
    /// document provider is registered only when pdfPage is non-null, taken from its forms'
    /// document handle.
    /// </summary>
    public PageRenderer2(IPdfDocument pdfPage, IDocumentNodeMap ape, IAttributeStore g, IMatrix trString) : this(ape)
    {
        if (pdfPage != null)
        {
            g.SetAttribute(
                OptionKey.DocumentProvider,
                new PdfDocumentProvider(pdfPage.GetForms().GetDocument()
                    .GetHandle()));
        }

        this.SetCanvas(ObjectFactory6.CreateMatrixWithOptions(g, trString));
    }

    /// <summary>
    /// Full page setup. Defaults are no offset, scale 1, zero margins, rotation 0, portrait, and
    /// top-left alignment; each is replaced only when its attribute is present. flag2 is true for
    /// any store that is not a GraphicsHolder and makes ComputeFormTransform scale the form to the
    /// page via ImageDownscaler.
    /// </summary>
    public PageRenderer2(IPdfDocument pdfPage, IPageContext facadesColl, IAttributeStore g) : this(pdfPage, facadesColl)
    {
        bool flag2 = !(g is GraphicsHolder);
        float num = 0;
        float num2 = 0;
        var scaleX = (float)1;
        float num3 = 0;
        float num4 = 0;
        float bottomMargin = 0;
        float topMargin = 0;
        var rotation = 0;
        var isPortrait = true;
        float num8 = 0;
        float num9 = 0;
        var alignmetPosition = VerticalAlignment.Top;
        var alignmetPositionHorizontal = HorizontalAlignment.Left;
        
        // Receive horizontal & vertical offsets
        if (g.HasAttribute(OptionKey.Offset))
        {
            Point2 point = (Point2) g.GetAttribute(OptionKey.Offset);
            num = (float)point.X;
            // The Y offset is negated here; the fit branch below likewise uses negated top
            // spacing, so positive values move content down.
            num2 = (float) -point.Y;
        }

        if (g.HasAttribute(OptionKey.Scale))
        {
            scaleX = ((FloatValue2) g.GetAttribute(OptionKey.Scale)).Value;
        }

        // Receive margins
        if (g.HasAttribute(OptionKey.Margins))
        {
            FloatRect2 margins = (FloatRect2) g.GetAttribute(OptionKey.Margins);
            num3 = margins.X;
            // The margin rectangle is read field by field: X and Height narrow the width of the
            // available area, Y and Width narrow its height.
            num4 = margins.Y;
            bottomMargin = margins.Height;
            topMargin = margins.Width;
        }

        // A missing resolution is written back into the store as 72x72, so the later cast of the
        // Resolution attribute cannot find it absent and the pixel size equals the point size.
        if (!g.HasAttribute(OptionKey.Resolution))
        {
            g.SetAttribute(OptionKey.Resolution, new VectorKey(new FloatPair3(72f, 72f)));
        }

        // Receive rotation
        if (g.HasAttribute(OptionKey.Rotation))
        {
            rotation = ((LevelHolder) g.GetAttribute(OptionKey.Rotation)).GetLevel();
        }

        if (g.HasAttribute(OptionKey.VerticalAlignment))
        {
            alignmetPosition = ((VerticalAlignOption) g.GetAttribute(OptionKey.VerticalAlignment)).Value;
        }

        if (g.HasAttribute(OptionKey.HorizontalAlignment))
        {
            alignmetPositionHorizontal = ((AlignmentWrapper) g.GetAttribute(OptionKey.HorizontalAlignment)).Alignment;
        }

        FloatPair3 formXObjectSize = ((VectorKey) g.GetAttribute(OptionKey.Resolution)).location;

        if (g.HasAttribute(OptionKey.PageSize))
        {
            PairKey fmb = (PairKey) g.GetAttribute(OptionKey.PageSize);
            // Portrait means the page size's Minor exceeds its Major; this steers the extra
            // rotation in ComputeFormTransform.
            isPortrait = fmb.Minor > fmb.Major;
        }

        // Produces the form size in pixels and the base transform cuz; each of the three branches
        // below starts from them.
        this.ComputeFormTransform(facadesColl, g, formXObjectSize, num, num2, isPortrait, rotation, flag2, out var pdfFormWidth, out var pdfFormHeight,
            out var cuz);
        
        var trString = cuz;

        // If scale width and height are specified
        if (g.HasAttribute(OptionKey.FitToPage))
        {
            var rectangle = (PairKey) g.GetAttribute(OptionKey.PageSize);
            var num13 = (int) pdfFormWidth;
            var num14 = (int) pdfFormHeight;
            
            var num15 = rectangle.Major - num3 - bottomMargin;
            var num16 = rectangle.Minor - num4 - topMargin;

            // Width and height ratios are compared and the smaller is used, so the aspect ratio is
            // kept. Example: an available 500x700 area and a 1000x1000 form give 0.5 and 0.7, so
            // scale 0.5 and a 500x500 result.
            var num17 = num15 / pdfFormWidth;
            var num18 = num16 / pdfFormHeight;

            var definedScale = Math.Min(num17, num18);
            // When both ratios are exactly 1 the truncated form size is kept unchanged.
            if (!(num17 == 1 && num18 == 1))
            {
                num13 = (int) (pdfFormWidth * definedScale);
                num14 = (int) (pdfFormHeight * definedScale);
            }

            // Alignment offsets are the leftover space (full for Right/Bottom, half for Center),
            // taken as absolute values. With the example above and scale 1, Center gives a
            // vertical offset of (700 - 500) / 2 = 100.
            switch (alignmetPositionHorizontal)
            {
                case HorizontalAlignment.Right:
                    num8 = (float) Math.Abs(num15 - num13 * scaleX);
                    break;
                case HorizontalAlignment.Center:
                    num8 = (float) Math.Abs((num15 - num13 * scaleX) / 2);
                    break;
                case HorizontalAlignment.Left:
                    // nothing is required
                    break;
            }

            switch (alignmetPosition)
            {
                case VerticalAlignment.Bottom:
                    num9 = (float) Math.Abs(num16 - num14 * scaleX);
                    break;
                case VerticalAlignment.Center:
                    num9 = (float) Math.Abs((num16 - num14 * scaleX) / 2);
                    break;
                case VerticalAlignment.Top:
                    // nothing is required
                    break;
            }

            // Uniform scale times the user scale, shifted by margin plus alignment on X and by the
            // negated margin plus alignment on Y, then combined with the base transform; the
            // output size is stored back as truncated integers.
            trString = ObjectFactory6.CreateStyleFromBounds(
                (float)definedScale * scaleX,
                0f,
                0f,
                (float)definedScale * scaleX,
                num3 + num8,
                -num4 - num9,
                g.GetAttributeNames());
            trString.Multiply(cuz);
            g.SetAttribute(OptionKey.Size, new IntPoint2((int) (num13 * scaleX), (int) (num14 * scaleX)));
        }
        // If no scale is specified, we'll scale with scale factor
        else if (g.HasAttribute(OptionKey.Size))
        {
            IntPoint2 size = (IntPoint2) g.GetAttribute(OptionKey.Size);
            var widthScale = (float)(size.X / pdfFormWidth) * scaleX;
            var heightScale = (float)(size.Y / pdfFormHeight) * scaleX;
            // If given a defined size perform scaling
            trString = ObjectFactory6.CreateStyleFromBounds(widthScale, 0f, 0f, heightScale, 0f, 0f, g.GetAttributeNames());
            trString.Multiply(cuz);
        }
        // Scale using margins
        else
        {
            if (g.HasAttribute(OptionKey.PageSize))
            {
                // Without fit or fixed size, the form is drawn at its natural size times scaleX.
                // Alignment offsets apply only on an axis where that is smaller than the space
                // left after margins; otherwise they stay 0.
                var formRect = (PairKey)g.GetAttribute(OptionKey.PageSize);
                var region = formRect.Major - num3 - bottomMargin;
                var region2 = formRect.Minor - num4 - topMargin;
                if (pdfFormWidth * scaleX < region)
                {
                    switch (alignmetPositionHorizontal)
                    {
                        case HorizontalAlignment.Right:
                            num8 = (float) Math.Abs(region - pdfFormWidth * scaleX);
                            break;
                        case HorizontalAlignment.Center:
                            num8 = (float) Math.Abs((region - pdfFormWidth * scaleX) / 2);
                            break;
                        case HorizontalAlignment.Left:
                            // nothing is required
                            break;
                    }
                }

                if (pdfFormHeight * scaleX < region2)
                {
                    switch (alignmetPosition)
                    {
                        case VerticalAlignment.Top:
                            // nothing is required
                            break;
                        case VerticalAlignment.Bottom:
                            num9 = (float) Math.Abs(region2 - pdfFormHeight * scaleX);
                            break;
                        case VerticalAlignment.Center:
                            num9 = (float) Math.Abs((region2 - pdfFormHeight * scaleX) / 2);
                            break;
                    }
                }
            }

            // Only the diagonal of the base transform is multiplied by scaleX; the off-diagonal
            // terms and the offsets keep their values, apart from the alignment shift.
            trString = ObjectFactory6.CreateStyleFromBounds(
                (float)trString.GetM11() * scaleX,
                trString.GetM12(),
                trString.GetM21(),
                (float)trString.GetM22() * scaleX,
                trString.GetOffsetX() + num8,
                trString.GetOffsetY() - num9,
                g.GetAttributeNames());
            // The guard applies only when the unscaled width itself is below 1 and the scale is
            // positive. Example: a width of 0.4 at scale 1 truncates to 0 and is stored as 1.
            var roundFormWidth = (int)(pdfFormWidth * scaleX);
            // a non-zero width that rounds down to 0 is kept at 1
            if (pdfFormWidth < 1 && scaleX > 0 && roundFormWidth == 0)
            {
                roundFormWidth = 1;
            }
            var roundFormHeight = (int)(pdfFormHeight * scaleX);
            // a non-zero height that rounds down to 0 is kept at 1
            if (pdfFormHeight < 1 && scaleX > 0 && roundFormHeight == 0)
            {
                roundFormHeight = 1;
            }
            g.SetAttribute(OptionKey.Size,
                new IntPoint2(roundFormWidth, roundFormHeight));
        }

        // With a document present, a type string is taken from the metadata entry if it exists,
        // using its name or text form. Otherwise it comes from the first of two form entries that
        // exists, and it stays empty when none is found.
        if (this.page != null)
        {
            var type = string.Empty;
            if (this.page.GetMetadata().GetDictionary()
                .ContainsKey(StringDecoder2.DecodeString(1581179469)))
            {
                var pdfSubType = this.page.GetMetadata().GetDictionary()
                    .GetChild(StringDecoder2.DecodeString(1581179469));
                if (pdfSubType.HasYuv())
                {
                    type = pdfSubType.GetYuv().GetName();
                }
                else if (pdfSubType.HasEpg())
                {
                    type = pdfSubType.GetEpg().GetText();
                }
            }
            else if (this.page.GetForms().GetEntries()
                .HasKey(StringDecoder2.DecodeString(1581179483)))
            {
                type = this.page.GetForms().GetEntries()[StringDecoder2.DecodeString(1581179483)]
                    .ToString();
            }
            else if (this.page.GetForms().GetEntries()
                .HasKey(StringDecoder2.DecodeString(1581179518)))
            {
                type = this.page.GetForms().GetEntries()[StringDecoder2.DecodeString(1581179518)]
                    .ToString();
            }

            // A match on that type switches the condition evaluator to inverted mode.
            if (type == StringDecoder2.DecodeString(1581179395))
            {
                this.drawState.SetInverted(true);
            }

            if (this.page.GetForms().GetCondition() != null)
            {
                this.drawState.SetContext(new ContentHolder2(this.page.GetForms().GetCondition()));
            }

            // The document provider comes from the page context's document here, not from pdfPage.
            g.SetAttribute(
                OptionKey.DocumentProvider,
                new PdfDocumentProvider(facadesColl.GetDocument().GetHandle()));
        }

        // Creating the canvas also runs InitPathFactory through SetCanvas, which throws for render
        // flags other than Default and Extended.
        this.SetCanvas(ObjectFactory6.CreateMatrixWithOptions(g, trString));

        CoordinateHolder dictionaryItem2;

        // Crop box unless the option asks for the media box, matching the choice made in
        // ComputeFormTransform.
        if (g.HasAttribute(OptionKey.PageCoordinateType))
        {
            dictionaryItem2 = (CoordinateHolder) g.GetAttribute(OptionKey.PageCoordinateType);
        }
        else
        {
            dictionaryItem2 = new CoordinateHolder(PageCoordinateType.CropBox);
        }

        var rectangle2 = dictionaryItem2.GetCoordinateType() == PageCoordinateType.MediaBox
            ? facadesColl.GetResources().GetMediaBox()
            : facadesColl.GetResources().GetCropBox();

        // Closed rectangle path tracing the chosen box: top-left, bottom-left, bottom-right,
        // top-right, and back to the start.
        var pdfAnnotationBorder = ObjectFactory6.CreateBorder(g.GetAttributeNames());
        pdfAnnotationBorder.MoveTo((float)rectangle2.GetLeft(),
            (float)rectangle2.GetTop());
        pdfAnnotationBorder.LineTo((float)rectangle2.GetLeft(),
            (float)rectangle2.GetBottom());
        pdfAnnotationBorder.LineTo((float)rectangle2.GetRight(),
            (float)rectangle2.GetBottom());
        pdfAnnotationBorder.LineTo((float)rectangle2.GetRight(),
            (float)rectangle2.GetTop());
        pdfAnnotationBorder.LineTo((float)rectangle2.GetLeft(),
            (float)rectangle2.GetTop());
        pdfAnnotationBorder.CloseFigure();

        // The box outline is drawn only on a PdfGraphicsRenderer canvas whose option store is an
        // EntryCollection10 reporting enabled. The origin is moved to the box's left-top first.
        if (this.GetCanvas() is PdfGraphicsRenderer && (g as EntryCollection10)?.IsEnabled() == true)
        {
            this.GetCanvas().SetOrigin((float)rectangle2.GetLeft(), (float)rectangle2.GetTop());
            this.GetCanvas().CurrentSegment().AddPath(pdfAnnotationBorder);
            this.GetCanvas().RenderImage();
        }
    }

    /// <summary>
    /// Both accepted flag values get the same shared service; any other value throws, which also
    /// aborts SetCanvas.
    /// </summary>
    private void InitPathFactory()
    {
        switch (this.GetCanvas().Resources())
        {
            case RenderFlags2.Default:
            case RenderFlags2.Extended:
                this.colorSpace = SharedServices2.GetSharedService();
                return;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Works whatever the order of the box edges: the first two outputs get the larger of
    /// right/left and bottom/top, the next two the smaller. The differences are therefore never
    /// negative; for edges 100 and 400 the width is 300 either way.
    /// </summary>
    private void GetBoxBounds(IAxisRange rectangle, out float minX, out float minY, out float maxX, out float maxY, out float regionWidth,
        out float regionHeight)
    {
        minX = (float) Math.Max(rectangle.GetRight(), rectangle.GetLeft());
        minY = (float) Math.Max(rectangle.GetBottom(), rectangle.GetTop());
        maxX = (float) Math.Min(rectangle.GetLeft(), rectangle.GetRight());
        maxY = (float) Math.Min(rectangle.GetTop(), rectangle.GetBottom());
        regionWidth = minX - maxX;
        regionHeight = minY - maxY;
    }

    /// <summary>
    /// Finds the page box, the effective rotation and the pixel size, and returns a transform that
    /// maps that box to start at the given offset at the target resolution. On return formWidth and
    /// formHeight are pixels, not points.
    /// </summary>
    private void ComputeFormTransform(IPageContext pdfCollection, IAttributeStore g, FloatPair3 formXObjectSize, float offsetX, float offsetY,
        bool isPortraitShape, int rotationMultiple, bool isRecursive, out double formWidth, out double formHeight, out IMatrix trfm)
    {
        double num = 0.0;
        
        CoordinateHolder dictionaryItem;
        if (g.HasAttribute(OptionKey.PageCoordinateType))
        {
            dictionaryItem = (CoordinateHolder) g.GetAttribute(OptionKey.PageCoordinateType);
        }
        else
        {
            dictionaryItem = new CoordinateHolder(PageCoordinateType.CropBox);
        }

        IAxisRange rectangle = pdfCollection.GetResources().GetCropBox();
        IAxisRange rectangle2 = pdfCollection.GetResources().GetMediaBox();
        
        // Media box bounds; num4 and num5 are reused below for the chosen box's width and height.
        this.GetBoxBounds(rectangle2, out var num2, out var num3, out var num4, out var num5, out var num6, out var num7);

        float num8;
        float num9;
        float num10;
        float num11;

        // The crop box is used only when it is narrower or shorter than the media box; otherwise
        // the media box is used even when the crop box was requested.
        if (dictionaryItem.GetCoordinateType() == PageCoordinateType.CropBox)
        {
            this.GetBoxBounds(rectangle, out var num12, out var num13, out var num14, out var num15, out var num16,
                out var num17);
            if (num16 < num6 || num17 < num7)
            {
                num8 = num12;
                num9 = num13;
                num10 = num14;
                num11 = num15;
                num4 = num16;
                num5 = num17;
            }
            else
            {
                num8 = num2;
                num9 = num3;
                num10 = num4;
                num11 = num5;
                num4 = num6;
                num5 = num7;
            }
        }
        else
        {
            num8 = num2;
            num9 = num3;
            num10 = num4;
            num11 = num5;
            num4 = num6;
            num5 = num7;
        }

        INumericValue pdfMatrix = pdfCollection.GetResources().GetRotate();
        if (pdfMatrix != null)
        {
            num = pdfMatrix.DoubleValue();
            // The page angle is brought into [0, 360), so -90 becomes 270 and 450 becomes 90.
            while (num < 0.0)
            {
                num += 360.0;
            }

            while (num >= 360.0)
            {
                num -= 360.0;
            }
        }

        // With a rotation option, width and height are swapped once per started quarter turn of
        // the page angle: 90 swaps once, 180 twice, 270 three times. If the resulting shape
        // disagrees with the portrait flag, the option value is added to the angle.
        if (rotationMultiple != 0)
        {
            for (var i = 0; (double) i < num / 90.0; ++i)
            {
                var num18 = num4;
                num4 = num5;
                num5 = num18;
            }

            if (isPortraitShape && num4 > num5 || !isPortraitShape && num5 > num4)
            {
                num += rotationMultiple;
            }
        }

        // Transform the coordinates
        IMatrix pdfMatrix2;

        // Rotation is about the larger corner values of the box; with no angle an identity matrix
        // is used.
        if (num != 0)
        {
            pdfMatrix2 = this.CreateRotationMatrix(num, num8, num9, g.GetAttributeNames());
        }
        else
        {
            pdfMatrix2 = ObjectFactory6.CreateStyleFromBounds(1f, 0f, 0f, 1f, 0f, 0f, g.GetAttributeNames());
        }

        // Both opposite corners are rotated, and their bounding box gives the rotated size in
        // points.
        pdfMatrix2.TransformPoint(num10, num11, out num10, out num11);
        pdfMatrix2.TransformPoint(num8, num9, out num8, out num9);

        var num20 = Math.Max(num8, num10);
        var num21 = Math.Max(num9, num11);
        var num22 = Math.Min(num10, num8);
        var num23 = Math.Min(num11, num9);
        var num24 = num20 - num22;
        var num25 = num21 - num23;
        formWidth = num24;
        formHeight = num25;
        // True for any option store that is not a GraphicsHolder; the size is then fitted to the
        // page through the document's downscaler.
        if (isRecursive)
        {
            // Calc to page size
            ImageDownscaler.FromContext(pdfCollection.GetResolvedSettings()).ScaleToFit(pdfCollection, formXObjectSize.X, formXObjectSize.Y, ref formWidth,
                ref formHeight);
        }

        var isTargetImage = false;
        if (g.HasAttribute(OptionKey.TargetImage))
        {
            isTargetImage = ((LineStyle8) g.GetAttribute(OptionKey.TargetImage)).IsHidden;
        }

        // Points to pixels at resolution/72. Example: 612 points at 144 dpi gives 1224 pixels, a
        // factor of 2.
        formWidth = (isTargetImage ? this.targetImageResolution : (float) formXObjectSize.X) * formWidth / 72;
        formHeight = (isTargetImage ? this.targetImageResolution : (float) formXObjectSize.Y) * formHeight / 72;
        // Pixels per point on each axis, taken from the sizes before and after conversion.
        var num28 = (float) (formWidth / num24);
        var num29 = (float) (formHeight / num25);
        // Scale plus offset, then translation by the negated minimum corner so the rotated box
        // starts at the offset, and finally the rotation.
        trfm = ObjectFactory6.CreateStyleFromBounds(num28, 0f, 0f, num29, offsetX, offsetY, g.GetAttributeNames());
        trfm.Translate((float) -num22, (float) -num23);
        trfm.Multiply(pdfMatrix2);
    }

    private IMatrix CreateRotationMatrix(double angle, float w, float h, RenderFlags2 lines)
    {
        var numbers = RotationMatrixValues(angle, w, h);
        return ObjectFactory6.CreateStyleFromBounds((float) numbers[0], (float) numbers[1], (float) numbers[2], (float)numbers[3], (float)numbers[4], (float)numbers[5], lines);
    }

    /// <summary>
    /// Returns [cos, -sin, sin, cos, tx, ty] for the normalized integer angle. The translation is
    /// set only for 0, 90, 180 and 270 and is zero for any other angle. Example: 90 gives roughly
    /// [0, -1, 1, 0, 0, w]; 180 gives [-1, 0, 0, -1, w, h].
    /// </summary>
    internal static double[] RotationMatrixValues(double angle, float w, float h)
    {
        angle = PdfUtility.NormalizeAngle((int) angle);
        var angleRad = angle * Math.PI / 180.0;
        float num3 = 0;
        float num4 = 0;
        switch ((int) angle)
        {
            case 0:
                num3 = 0;
                num4 = 0;
                break;
            case 90:
                num3 = 0;
                num4 = w;
                break;
            case 180:
                num3 = w;
                num4 = h;
                break;
            case 270:
                num3 = h;
                num4 = 0;
                break;
        }

        return new double[]
        {
            (float)Math.Cos(angleRad),
            -(float)Math.Sin(angleRad),
            (float)Math.Sin(angleRad),
            (float)Math.Cos(angleRad),
            num3,
            num4
        };
    }
    
    /// <summary>
    /// Reads the angle from the first two entries as atan2(m[1], m[0]). For a matrix from
    /// RotationMatrixValues this returns the negated angle, e.g. -90 for 90.
    /// </summary>
    internal static float GetAngleDegrees(float[] matrix)
    {
        return (float) (Math.Atan2(matrix[1], matrix[0]) * 180.0 / Math.PI);
    }

    public ConditionEvaluator GetDrawState()
    {
        return this.drawState;
    }

    public BlankPageDetector GetResourceCache()
    {
        return this.resourceCache;
    }

    
    public IPageContext GetSource()
    {
        return this.source;
    }

    public int GetPageIndex()
    {
        return this.pageIndex;
    }

    public void SetPageIndex(int a)
    {
        this.pageIndex = a;
    }


    public IPdfDocument GetPage()
    {
        return this.page;
    }

    public IPageContext2 GetCanvas()
    {
        return this.canvas;
    }

    /// <summary>
    /// Null is rejected before assignment, and the path factory is rebuilt each time the canvas
    /// changes.
    /// </summary>
    private void SetCanvas(IPageContext2 originalArtboard)
    {
        if (originalArtboard == null)
        {
            throw new ArgumentNullException();
        }

        this.canvas = originalArtboard;
        this.InitPathFactory();
    }

    public IPathFactory GetColorSpace()
    {
        return this.colorSpace;
    }

    /// <summary>
    /// Gets the last pushed content, otherwise the override or the default content.
    /// </summary>
    public IDocumentNodeMap GetContent()
    {
        // Order: the top of the pushed stack, then the override if set, then the content given at
        // construction.
        if (this.contentStack.Count > 0)
        {
            return this.contentStack.Peek();
        }

        if (this.overrideContent == null)
        {
            return this.content;
        }
        else
        {
            return this.overrideContent;
        }
    }

    /// <summary>
    /// Copies each top-level entry of the first map into a new cache, then adds the entries of
    /// resourcesToMerge[dictionaryKey] under the same key. Existing entries win: target {F1} plus
    /// {F1, F2} only adds F2.
    /// </summary>
    internal IDocumentNodeMap MergeResources(IDocumentNodeMap pdfDocumentData, IDocumentNodeMap resourcesToMerge, string dictionaryKey)
    {
        var dictionary = new ResourceCache3((DocumentContext)pdfDocumentData);
        foreach (var key in pdfDocumentData.Keys())
        {
            var dictionaryItem = ((INamedValueMap)pdfDocumentData)[key];
            dictionary.SetChild(key, dictionaryItem);
        }

        // If the entry to merge does not resolve to a map, the plain copy is returned with nothing
        // merged.
        if (!(NodeTraversal2.GetOwnerOrSelf(((INamedValueMap)resourcesToMerge)[dictionaryKey]) is INamedValueMap newResources))
        {
            return dictionary;
        }

        // A missing key gets an empty dictionary so there is somewhere to merge into.
        if (!dictionary.ContainsKey(dictionaryKey))
        {
            dictionary.SetChild(dictionaryKey,
                new DictionaryNode((DocumentContext)pdfDocumentData));
        }

        if (!(NodeTraversal2.GetOwnerOrSelf(dictionary[dictionaryKey]) is INamedValueMap targetResources))
        {
            return dictionary;
        }

        foreach (var key in newResources.Keys())
        {
            if (!targetResources.ContainsKey(key))
            {
                targetResources.SetChild(key, newResources[key]);
            }
        }

        return dictionary;
    }

    public void ClearOverrideContent()
    {
        this.overrideContent = null;
    }

    public void PushContent(IDocumentNodeMap resource)
    {
        this.contentStack.Push(resource);
    }

    public IDocumentNodeMap PopContent()
    {
        // An empty stack yields null rather than an exception.
        if (this.contentStack.Count == 0)
        {
            return null;
        }

        return this.contentStack.Pop();
    }

    public Stack<InlineImageOperator> GetFontStack()
    {
        return this.fontStack;
    }

    public bool IsMarked()
    {
        return this.marked;
    }

    public void SetMarked(bool a)
    {
        this.marked = a;
    }

    public bool IsInterpolated()
    {
        return this.interpolate;
    }

    public void SetInterpolate(bool a)
    {
        this.interpolate = a;
    }

    public bool ShouldEmbedFonts()
    {
        return this.embedFonts;
    }

    public void SetEmbedFonts(bool a)
    {
        this.embedFonts = a;
    }

    public DraneZo.RenderingOptions GetRenderingOptions()
    {
        return this.renderingOptions;
    }

    public void SetRenderingOptions(DraneZo.RenderingOptions a)
    {
        this.renderingOptions = a;
    }

    public bool IsEmbedded()
    {
        return this.embedded;
    }

    public void SetEmbedded(bool a)
    {
        this.embedded = a;
    }

    public bool IsCompressed()
    {
        return this.compressed;
    }

    public void SetCompressed(bool a)
    {
        this.compressed = a;
    }

    public bool IsClipped()
    {
        return this.clipped;
    }

    public void SetClipped(bool a)
    {
        this.clipped = a;
    }

    public IFontSession GetParentContext()
    {
        return this.parentContext;
    }

    public void SetParentContext(IFontSession a)
    {
        this.parentContext = a;
    }

    /// <summary>
    /// Rebuilds the embedded-font table from the local fonts of the current content, one registry
    /// per key, with every font of the key added in order. The registry is stored only after all
    /// fonts of a key succeed.
    /// </summary>
    public void EmbedTrueTypeFonts()
    {
        FontResourceRegistry pdfFont = null;
        foreach (var ttfFontItem in this.GetContent().GetResolvedSettings().GetFontCache().GetLocalFonts().GetEntries())
        {
            pdfFont = null;
            var key = ttfFontItem.Key;
            var pdfFontData = ttfFontItem.Value;
            var ttfCollection = pdfFontData.GetResources();
            try
            {
                for (var i = 0; i < ttfCollection.Count; i++)
                {
                    OpenTypeFont ttfFont = ttfCollection[i];
                    if (this.ShouldEmbedFonts())
                    {
                        // Saving and reloading as TrueType happens only while embedding is on;
                        // otherwise the loaded font object is added as is.
                        using (var stream1 = new MemoryStream())
                        {
                            ttfFont.Save(stream1);
                            ttfFont = (OpenTypeFont)PdfElement.FromIdWithOptions(FontFormat.TrueType, new ByteArrayStream2(stream1.ToArray()));
                        }
                    }

                    if (pdfFont == null)
                    {
                        pdfFont = new FontResourceRegistry(key);
                    }

                    pdfFont.AddResource(ttfFont);
                    pdfFont.MergeWrapper(pdfFontData, ttfFont.Author());
                }

                this.GetContent().GetResolvedSettings().GetFontCache().GetEmbeddedFonts().SetEntry(key, pdfFont);
            }
            catch
            {
                pdfFont = null;
                var key2 = ttfFontItem.Key;
                var pdfFontData2 = ttfFontItem.Value;
                var ttfFonts = pdfFontData2.GetResources();
                
                for (var i = 0; i < ttfFonts.Count; i++)
                {
                    var ttfFont2 = ttfFonts[i];
                    using (var stream2 = new MemoryStream())
                    {
                        ttfFont2 = ttfFonts[i];
                    }

                    if (pdfFont == null)
                    {
                        pdfFont = new FontResourceRegistry(key2);
                    }

                    pdfFont.AddResource(ttfFont2);
                    pdfFont.MergeWrapper(pdfFontData2, ttfFont2.Author());
                }

                this.GetContent().GetResolvedSettings().GetFontCache().GetEmbeddedFonts().SetEntry(key2, pdfFont);
            }
        }
    }

    /// <summary>
    /// The cache kind is switched before the loop, and the subset font list is read from the cache
    /// afterwards.
    /// </summary>
    public void SubstituteFonts()
    {
        this.GetContent().GetResolvedSettings().GetFontCache().SetKind(ResourceCacheKind.NewTtfFonts);
        var font = this.GetContent().GetResolvedSettings().GetFontCache().GetSubsetFonts();

        // Loop over all fonts
        foreach (var localFont in font.Fonts.GetValues())
        {
            if (!(localFont is FontResource resized))
            {
                continue;
            }

            var substitution = resized.GetSubstitution();
            if (substitution == null)
            {
                continue;
            }

            // Only font resources with a simple substitution that reports itself substituted have
            // their font file reset; all others are skipped.
            if (substitution is SimpleFontSubstitution simpleFontSubstitution && simpleFontSubstitution.IsSubstituted())
            {
                resized.ResetFontFile();
            }
        }
    }

    public SaveFormat GetOutputFormat()
    {
        return this.outputFormat;
    }

    public void SetOutputFormat(SaveFormat a)
    {
        this.outputFormat = a;
    }

    public bool IsFlattened()
    {
        return this.flattened;
    }

    public void SetFlattened(bool a)
    {
        this.flattened = a;
    }
}
