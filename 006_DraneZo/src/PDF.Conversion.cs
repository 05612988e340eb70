/*
 * Finds page content drawn with partial alpha, non-normal blending, soft masks or near-zero alpha,
 * and rewrites the page so that content is either drawn as flat images or dropped. ApplyChanges
 * drives one pass. BoundsCollectingVisitor walks the operators, descending into forms through
 * ScanOperators and into patterns through ContentScanVisitor, and every visitor shares the
 * renderer's currentState, stateStack and pathBounds. Operators to blank or delete are recorded by
 * position, invisible images are queued, and areas to flatten are gathered by AddRegion. Unless
 * AnalysisOnly is set, RectangleSweeper then merges those areas, each one is cropped from a cached
 * page rendering and drawn back as an overlay, and the recorded edits are applied.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using DraneZo;
using DraneZo.Devices;
using DraneZo.Operators;
using Matrix = DraneZo.Matrix;
using Point = DraneZo.Point;
using Rectangle = DraneZo.Rectangle;

internal sealed partial class PageRenderer10
{
    /// <summary>
    /// Page rendering that RenderPage caches on first use. Every later RasterizeRegion crops from
    /// this same bitmap, so it is not disposed here, and CropBitmap's result is disposed only when
    /// it is a different object.
    /// </summary>
    private Bitmap pageImage;
    /// <summary>
    /// Set from outside through SetObjectIds. When non-null it collects the object ids of images
    /// queued for removal, their soft masks, and soft masks stripped by RemoveSoftMask. When null,
    /// those ids are not recorded.
    /// </summary>
    private HashSet<int> objectIds;
    /// <summary>
    /// Raised when a stroke or path is replaced with EndPath because its alpha is below the
    /// threshold. ApplyChanges also raises it whenever any replacement was recorded.
    /// </summary>
    private bool contentChanged;
    /// <summary>
    /// Page-space bounds of the path built since the last reset. Path operators grow it through
    /// ExtendBounds, and the visitors reach it through GetClipRect and SetClipRect. Null means no
    /// points have been added yet.
    /// </summary>
    private Rectangle pathBounds;
    /// <summary>
    /// Alpha cut-off used by every visitor. Values at or near it count as invisible, and values not
    /// within it of 1 count as partly transparent. With 0.01, a fill alpha of 0.5 is partial and
    /// 0.005 is invisible.
    /// </summary>
    private double alphaThreshold = 0.01;
    private Page page;
    /// <summary>
    /// Saved states pushed by GSave and by form and pattern scans, and popped by GRestore. Nested
    /// visitors reach the renderer through the same reference, so they all share this one stack.
    /// </summary>
    private Stack<GraphicsState2> stateStack = new Stack<GraphicsState2>();
    /// <summary>
    /// Live graphics state that the visitors read and replace. GSave pushes a clone of it, so
    /// changes made afterwards do not alter the saved copy.
    /// </summary>
    private GraphicsState2 currentState = new GraphicsState2();
    /// <summary>
    /// Page-space areas that must be flattened. AddRegion keeps out entries already contained in
    /// another entry.
    /// </summary>
    private readonly List<Rectangle> regions;
    /// <summary>
    /// For each content owner (page, form or pattern), the positions of operators to overwrite with
    /// EndPath in ApplyChanges. A position may be recorded twice; overwriting it again has the same
    /// effect.
    /// </summary>
    private readonly Dictionary<IPageContent2, List<int>> replacedOperators;
    /// <summary>
    /// For each content owner, the positions of pattern color operators to delete. MarkForRemoval
    /// keeps each position at most once.
    /// </summary>
    private readonly Dictionary<IPageContent2, List<int>> removedOperators;
    /// <summary>
    /// Images whose drawing operator was replaced. ApplyChanges only reports their ids through
    /// RegisterObjectIds.
    /// </summary>
    private readonly List<XImage> removedImages;
    /// <summary>
    /// Operators that draw the flattened images. ApplyChanges appends them after the page's
    /// original content.
    /// </summary>
    private List<Operator> overlayOperators = new List<Operator>();
    internal readonly RenderOptions renderOptions;
    /// <summary>
    /// Opaque-area bounds for each image object id, in the image's unit square, so an image drawn
    /// many times is decoded and scanned only once. The same dictionary is handed to every
    /// BoundsCollectingVisitor.
    /// </summary>
    private readonly Dictionary<int, Rectangle> imageBounds;

    /// <summary>
    /// Starts with a fully opaque state, empty edit lists and no cached page bitmap. Nothing is
    /// scanned until ApplyChanges runs.
    /// </summary>
    public PageRenderer10(Page page, RenderOptions renderOptions)
    {
        currentState.SetStrokeAlpha(1);
        currentState.SetFillAlpha(1);
        this.page = page;
        this.renderOptions = renderOptions;
        regions = new List<Rectangle>();
        replacedOperators = new Dictionary<IPageContent2, List<int>>();
        removedOperators = new Dictionary<IPageContent2, List<int>>();
        removedImages = new List<XImage>();
        imageBounds = new Dictionary<int, Rectangle>();
    }

    public HashSet<int> GetObjectIds()
    {
        return objectIds;
    }

    public void SetObjectIds(HashSet<int> ids)
    {
        objectIds = ids;
    }

    public bool GetContentChanged()
    {
        return contentChanged;
    }

    /// <summary>
    /// Private, so only ApplyChanges and the visitors nested in this class can raise the flag.
    /// </summary>
    private void SetContentChanged(bool changed)
    {
        contentChanged = changed;
    }

    /// <summary>
    /// Renders the whole page once at the given dpi and caches the bitmap. Later calls return the
    /// cached bitmap whatever resolution they pass.
    /// </summary>
    private Bitmap RenderPage(int resolution)
    {
        if (pageImage == null)
        {
            // Rotation is cleared for the render and put back afterwards. This keeps the bitmap's
            // pixel rows aligned with the unrotated page rectangle that RasterizeRegion uses for
            // scaling.
            Rotation rotation = page.Rotate;

            if (rotation != Rotation.None)
            {
                page.Rotate = Rotation.None;
            }

            // A page UserUnit scales the dpi so the enlarged page keeps the same pixel density.
            // For example, 300 dpi with a UserUnit of 2 renders at 600.
            int scaledResolution = resolution;

            if (page.EnginePage.GetPageDictionary().GetUserUnit() != null)
            {
                if (page.EnginePage.GetPageDictionary().GetUserUnit().GetSm() != null)
                {
                    scaledResolution = (int)(resolution * page.EnginePage.GetPageDictionary().GetUserUnit().GetSm().ToDouble());
                }
            }

            // The shared bitmap cache from the options is passed to the device, so images decoded
            // earlier can be reused during this render.
            JpegDevice device = new JpegDevice(new Resolution(scaledResolution));
            device.RenderingOptions.SetUseNewImaging(true);
            device.RenderingOptions.SetBitmapCache(renderOptions.GetBitmapCache());

            IPageContext2 context = device.ProcessPage(page);
            // The rendered image is taken from the page context's current image, which the code
            // expects to be a BitmapWrapper.
            pageImage = (context.CurrentImage() as BitmapWrapper).GetBitmap();

            if (rotation != Rotation.None)
            {
                page.Rotate = rotation;
            }
        }

        return pageImage;
    }

    /// <summary>
    /// Grows the bounds to include (x, y), creating a zero-size rectangle at the point when bounds
    /// is null. A new rectangle is returned unless the point is already inside. For bounds
    /// (0,0)-(10,10) and point (15,-2), the result is (0,-2)-(15,10).
    /// </summary>
    private static Rectangle ExtendBounds(Rectangle bounds, double x, double y)
    {
        if (bounds == null)
        {
            return new Rectangle(x, y, x, y, true);
        }

        if (ContainsPoint(bounds, x, y))
        {
            return bounds;
        }

        return new Rectangle(
            Math.Min(x, bounds.LLX), Math.Min(y, bounds.LLY),
            Math.Max(x, bounds.URX), Math.Max(y, bounds.URY), true);
    }

    /// <summary>
    /// Maps a path point through the matrix, normally the CTM, into page space before extending the
    /// bounds.
    /// </summary>
    private static Rectangle ExtendBounds(Rectangle bounds, Point point, Matrix matrix)
    {
        double x, y;
        matrix.Transform(point.X, point.Y, out x, out y);
        return ExtendBounds(bounds, x, y);
    }

    /// <summary>
    /// Passes each of the three points through UpdateExtremes with the matrix, then extends the
    /// bounds by the resulting maximum and minimum corners. Used for the CurveTo control points.
    /// </summary>
    private static Rectangle ExtendByPoints(Rectangle bounds, double x1, double y1, double x2, double y2, double x3, double y3,
        Matrix matrix)
    {
        double maxX = x1, maxY = y1;
        double minX = x1, minY = y1;
        UpdateExtremes(x1, y1, matrix, ref maxX, ref maxY, ref minX, ref minY);
        UpdateExtremes(x2, y2, matrix, ref maxX, ref maxY, ref minX, ref minY);
        UpdateExtremes(x3, y3, matrix, ref maxX, ref maxY, ref minX, ref minY);
        bounds = ExtendBounds(bounds, maxX, maxY);
        bounds = ExtendBounds(bounds, minX, minY);
        return bounds;
    }

    /// <summary>
    /// Transforms one point and widens the running minimum and maximum by it.
    /// </summary>
    private static void UpdateExtremes(double x, double y, Matrix matrix, ref double maxX, ref double maxY, ref double minX, ref double minY)
    {
        double transformedX, transformedY;
        matrix.Transform(x, y, out transformedX, out transformedY);
        maxX = Math.Max(maxX, transformedX);
        maxY = Math.Max(maxY, transformedY);
        minX = Math.Min(minX, transformedX);
        minY = Math.Min(minY, transformedY);
    }

    /// <summary>
    /// Two-point form of the same step, used for the opposite corners of a Re rectangle.
    /// </summary>
    private static Rectangle ExtendByPoints(Rectangle bounds, double x1, double y1, double x2, double y2, Matrix matrix)
    {
        double maxX = x1, maxY = y1;
        double minX = x1, minY = y1;
        UpdateExtremes(x1, y1, matrix, ref maxX, ref maxY, ref minX, ref minY);
        UpdateExtremes(x2, y2, matrix, ref maxX, ref maxY, ref minX, ref minY);
        bounds = ExtendBounds(bounds, maxX, maxY);
        bounds = ExtendBounds(bounds, minX, minY);
        return bounds;
    }

    /// <summary>
    /// Extends the bounds by a rectangle's lower-left and upper-right corners after mapping them
    /// through the current CTM. AddTextBounds uses it once the text box has been placed with the
    /// text matrix.
    /// </summary>
    private Rectangle ExtendByRectangle(Rectangle bounds, Rectangle rectangle)
    {
        double x, y;
        currentState.GetCtm().Transform(rectangle.LLX, rectangle.LLY, out x, out y);
        bounds = ExtendBounds(bounds, x, y);
        currentState.GetCtm().Transform(rectangle.URX, rectangle.URY, out x, out y);
        return ExtendBounds(bounds, x, y);
    }

    /// <summary>
    /// Runs a BoundsCollectingVisitor over one operator collection with the collection's updates
    /// suspended, and resumes them even if the visitor throws. Called for the page and,
    /// recursively, for each form that is drawn normally.
    /// </summary>
    private void ScanOperators(OperatorCollection operators, Resources resources, double parentAlpha, IPageContent2 owner)
    {
        operators.SuppressUpdate();

        try
        {
            BoundsCollectingVisitor visitor = new BoundsCollectingVisitor(this, resources, operators, parentAlpha, owner, renderOptions.GetBitmapCache(), imageBounds);
            visitor.VisitAll();
        }
        finally
        {
            operators.ResumeUpdate();
        }
    }

    /// <summary>
    /// Crops one page-space region from the cached page rendering, stores it in the page resources
    /// as a Flate-compressed image, and queues operators that draw it over exactly that region.
    /// </summary>
    private void RasterizeRegion(Rectangle region, double? width, double? height)
    {
        var pageRect = page.Rect;

        // Parts outside the page rectangle are cut off. A region that misses the page entirely
        // becomes null and is skipped.
        if (!pageRect.ContainsRect(region, 0))
        {
            region = region.Intersect(pageRect);
        }

        if (region == null)
        {
            return;
        }

        var pageBitmap = RenderPage(300);
        // Pixels per page unit on each axis. For a 612 x 792 page rendered to 2550 x 3300 pixels,
        // both scales are about 4.167.
        var scaleX = (double)pageBitmap.Width / pageRect.Width;
        var scaleY = (double)pageBitmap.Height / pageRect.Height;

        // Callers pass no size, so the pixel size is the region size times the scale. The Math.Max
        // steps below keep at least one pixel on each axis.
        if (!width.HasValue || !height.HasValue)
        {
            var scaledWidth = scaleX * region.Width;
            var scaledHeight = scaleY * region.Height;
            width = scaledWidth;
            height = scaledHeight;
        }

        height = Math.Max(height.Value, 1d);
        width = Math.Max(width.Value, 1d);
        var left = scaleX * region.LLX;
        // Page y grows upward while bitmap rows grow downward, so the top pixel row comes from the
        // page height minus the region top. For URY 700 on a 792-high page at scale 4.167, top is
        // 92 * 4.167 ≈ 383.3, floored to 383.
        var top = scaleY * (pageRect.Height - region.URY);
        // Flooring the origin and taking the ceiling of the size rounds outward, so partially
        // covered edge pixels are included.
        var sourceRect = new System.Drawing.Rectangle((int)Math.Floor(left), (int)Math.Floor(top), (int)Math.Ceiling(width.Value), (int)Math.Ceiling(height.Value));
        var bitmapRect = new System.Drawing.Rectangle(0, 0, pageBitmap.Width, pageBitmap.Height);

        // Rounding can push the rectangle past the bitmap edge, so it is clipped to the bitmap. An
        // empty result is dropped just below.
        if (!bitmapRect.Contains(sourceRect))
        {
            sourceRect.Intersect(bitmapRect);
        }

        if (sourceRect.Width == 0 || sourceRect.Height == 0)
        {
            return;
        }

        Bitmap cropped = null;
        List<Operator> operators;

        try
        {
            cropped = CropBitmap(pageBitmap, sourceRect);
            ImageExportSettings settings = new ImageExportSettings();
            settings.SetSourceImage(cropped);
            settings.SetFilterType(ImageFilterType.Flate);
            // AddImage returns the resource name under which the cropped bitmap was stored; the Do
            // operator refers to that name.
            page.Resources.Images.AddImage(settings, out string imageName);

            // The matrix maps the image's unit square onto the region: it scales by the region's
            // width and height, then moves to its lower-left corner. GSave and GRestore keep that
            // matrix from affecting later overlay operators.
            operators = new List<Operator>
            {
                new GSave(),
                new ConcatenateMatrix(region.Width, 0, 0, region.Height, region.LLX, region.LLY),
                new Do(imageName),
                new GRestore()
            };
        }

        finally
        {
            // The cropped copy is no longer needed once it has been added. The cached page bitmap
            // must stay alive for later regions.
            if (cropped != null && cropped != pageBitmap)
            {
                cropped.Dispose();
            }
        }

        // Only queued here; the overlay is written into the page content at the end of
        // ApplyChanges.
        overlayOperators.AddRange(operators);
    }

    /// <summary>
    /// Returns the source unchanged when the area covers the whole bitmap. Otherwise it returns a
    /// new 24-bit RGB bitmap with that area copied in, so callers must compare the result with the
    /// source before disposing it.
    /// </summary>
    private static Bitmap CropBitmap(Bitmap source, System.Drawing.Rectangle area)
    {
        if (area.X == 0 && area.Y == 0 && area.Width == source.Width && area.Height == source.Height)
        {
            return source;
        }

        var cropped = new Bitmap(area.Width, area.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

        using (var graphics = System.Drawing.Graphics.FromImage(cropped))
        {
            graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
            graphics.DrawImage(source, new System.Drawing.Rectangle(0, 0, cropped.Width, cropped.Height), area, GraphicsUnit.Pixel);
        }

        return cropped;
    }

    /// <summary>
    /// Adds a page-space region after clipping it to the current state's clip rectangle. It is
    /// skipped if an existing region contains it. If it contains an existing region, it replaces
    /// the first such entry found and the loop stops there. Null regions are ignored.
    /// </summary>
    internal void AddRegion(Rectangle region)
    {
        if (region == null)
        {
            return;
        }

        region = ClipToState(region);

        for (int i = 0; i < regions.Count; i++)
        {
            Rectangle existing = regions[i];

            if (existing.ContainsRect(region, 0))
            {
                return;
            }

            if (region.ContainsRect(existing, 0))
            {
                regions[i] = region;
                return;
            }
        }

        regions.Add(region);
    }

    /// <summary>
    /// Intersects the region with the current state's clip rectangle. With no clip, the region is
    /// returned as is; when the two do not overlap, the clip rectangle itself is returned.
    /// </summary>
    private Rectangle ClipToState(Rectangle region)
    {
        if (currentState.GetClipRect() == null)
        {
            return region;
        }

        Rectangle clipped = currentState.GetClipRect().Intersect(region);

        if (clipped == null)
        {
            return currentState.GetClipRect();
        }

        return clipped;
    }

    /// <summary>
    /// Runs the whole pass: the scan, then, unless AnalysisOnly is set, region flattening and the
    /// recorded edits. Everything is bracketed by Document.StartProcessing and EndProcessing, and
    /// EndProcessing runs even on failure.
    /// </summary>
    public void ApplyChanges()
    {
        Document.StartProcessing();

        try
        {
            // The page is scanned with a parent alpha of 1, and the page itself owns the recorded
            // positions.
            ScanOperators(page.Contents, page.Resources, 1, page);

            // Text, images and flattened areas are replaced without raising the flag, so any
            // recorded replacement counts as a content change here.
            if (GetContentChanged() || this.replacedOperators.Count > 0)
            {
                SetContentChanged(true);
            }

            if (!renderOptions.AnalysisOnly)
            {
                // Regions are rendered before any operator is edited, so the cropped images still
                // show the original transparent content.
                if (regions.Count > 0)
                {
                    RasterizeRegions();
                }

                // Replacing with EndPath keeps the operator count unchanged, so it is done before
                // removals, which shift later positions.
                foreach (var entry in replacedOperators)
                {
                    var contents = entry.Key.Contents;
                    contents.SuppressUpdate();

                    try
                    {
                        foreach (int index in entry.Value)
                        {
                            // EndPath ends the current path without painting, so the replaced
                            // painting, image or text operator draws nothing.
                            contents[index] = new EndPath();
                        }
                    }
                    finally
                    {
                        contents.ResumeUpdate();
                    }
                }

                foreach (var entry in this.removedOperators)
                {
                    var contents = entry.Key.Contents;
                    contents.SuppressUpdate();

                    try
                    {
                        var indices = entry.Value;

                        // Positions were recorded in scan order, so deleting from the last one
                        // backwards leaves the earlier positions valid.
                        for (int i = indices.Count - 1; i >= 0; i--)
                        {
                            // Remove takes the operator object, which is looked up through its
                            // recorded position.
                            contents.Remove(contents[indices[i]]);
                        }
                    }
                    finally
                    {
                        contents.ResumeUpdate();
                    }
                }

                // For queued images, only their object ids are recorded, through
                // RegisterObjectIds.
                foreach (var image in removedImages)
                {
                    RegisterObjectIds(image);
                }

                if (overlayOperators.Count > 0)
                {
                    // The GSave inserted at position 1 and the GRestore appended wrap the original
                    // content. Any state it leaves behind, such as a changed CTM, then does not
                    // affect the overlay operators added after it.
                    page.Contents.Insert(1, new GSave());
                    page.Contents.Add(new GRestore());
                    page.Contents.Add(overlayOperators);
                }
            }
        }
        finally
        {
            Document.EndProcessing();
        }
    }


    /// <summary>
    /// Merges the collected regions into fewer rectangles and rasterizes each one. The sweep runs
    /// along x when the page rectangle is wider than tall, and along y otherwise.
    /// </summary>
    private void RasterizeRegions()
    {
        Rectangle pageRect = page.GetPageRect(true);
        RectangleSweeper sweeper = new RectangleSweeper(regions, pageRect.Width > pageRect.Height);

        foreach (Rectangle region in sweeper.GetMergedRects())
        {
            RasterizeRegion(region, null, null);
        }
    }




    /// <summary>
    /// Inclusive test, so a point lying on an edge counts as inside.
    /// </summary>
    private static bool ContainsPoint(Rectangle bounds, double x, double y)
    {
        return bounds.LLX <= x && x <= bounds.URX && bounds.LLY <= y && y <= bounds.URY;
    }

    private void QueueImage(XImage image)
    {
        removedImages.Add(image);
    }

    /// <summary>
    /// Records a position to overwrite with EndPath, creating the owner's list on first use.
    /// </summary>
    private void MarkForEndPath(IPageContent2 owner, int index)
    {
        if (!replacedOperators.ContainsKey(owner))
        {
            replacedOperators[owner] = new List<int>();
        }

        replacedOperators[owner].Add(index);
    }

    /// <summary>
    /// Like MarkForEndPath, but ignores a position already recorded. Two paints can share one
    /// preceding color operator, and deleting that position twice would remove the operator that
    /// slid into it.
    /// </summary>
    private void MarkForRemoval(IPageContent2 owner, int index)
    {
        if (!removedOperators.ContainsKey(owner))
        {
            removedOperators[owner] = new List<int>();
        }

        if (!removedOperators[owner].Contains(index))
        {
            removedOperators[owner].Add(index);
        }
    }

    /// <summary>
    /// Adds the image's stream object id and, when its dictionary has an SMask entry, the soft
    /// mask's id. Does nothing when no id set was supplied.
    /// </summary>
    private void RegisterObjectIds(XImage image)
    {
        if (GetObjectIds() != null)
        {
            GetObjectIds().Add(image.GetEngineStream().GetObjectId());

            if (image.GetEngineStream().GetOsu().ContainsKey("SMask"))
            {
                var softMask = image.GetEngineStream().GetOsu()["SMask"].GetWav();
                GetObjectIds().Add(softMask.GetObjectId());
            }
        }
    }

    /// <summary>
    /// Sweep-line merge of possibly overlapping rectangles into a list of rectangles covering their
    /// union. Each rectangle yields a start event at its lower-left corner and an end event at its
    /// upper-right corner. Events sorted along the main axis cut the plane into strips, and within
    /// each strip the events sorted along the other axis give the covered intervals.
    /// </summary>
    internal sealed class RectangleSweeper
    {
        /// <summary>
        /// Events ordered along the sweep axis: x for a horizontal sweep, y otherwise.
        /// </summary>
        private readonly List<SweepEvent> primaryEvents;
        /// <summary>
        /// Events ordered along the cross axis, scanned once per strip.
        /// </summary>
        private readonly List<SweepEvent> secondaryEvents;
        /// <summary>
        /// Rectangles whose start has been passed and whose end has not, keyed by their float
        /// bounds. Identical rectangles share one key.
        /// </summary>
        private readonly HashSet<RectangleF> activeBounds;
        private readonly bool horizontal;

        /// <summary>
        /// Builds both orders from one event list. Ties on the first key, within epsilon, fall back
        /// to the second key. The list events was itself sorted in place by x, so a vertical sweep
        /// only needs to swap the two references.
        /// </summary>
        public RectangleSweeper(List<Rectangle> rectangles, bool horizontal)
        {
            this.horizontal = horizontal;
            List<SweepEvent> events = CreateEvents(rectangles);
            primaryEvents = events;
            primaryEvents.Sort((first, second) =>
            {
                if (CommonHelpers.IsWithinEpsilon(first.X, second.X))
                {
                    return Math.Sign(first.Y - second.Y);
                }

                return Math.Sign(first.X - second.X);
            });
            secondaryEvents = new List<SweepEvent>(events);
            secondaryEvents.Sort((first, second) =>
            {
                if (CommonHelpers.IsWithinEpsilon(first.Y, second.Y))
                {
                    return Math.Sign(first.X - second.X);
                }

                return Math.Sign(first.Y - second.Y);
            });

            if (!horizontal)
            {
                primaryEvents = secondaryEvents;
                secondaryEvents = events;
            }

            activeBounds = new HashSet<RectangleF>();
        }

        /// <summary>
        /// Walks the sweep events. After each event, the active set covers the strip from this
        /// event's coordinate to the next event's, and SweepStrip emits the covered runs of that
        /// strip; consecutive events at the same coordinate produce no strip. Example, horizontal,
        /// with A (0,0)-(10,10) and B (5,5)-(15,15): strips 0..5, 5..10 and 10..15 give
        /// (0,0)-(5,10), (5,0)-(10,15) and (10,5)-(15,15).
        /// </summary>
        public List<Rectangle> GetMergedRects()
        {
            List<Rectangle> result = new List<Rectangle>();

            // The last event never starts a strip, since nothing lies beyond it.
            for (int i = 0; i < primaryEvents.Count - 1; i++)
            {
                SweepEvent current = primaryEvents[i];

                if (current.Kind == SweepKind.Start)
                {
                    activeBounds.Add(current.Bounds);
                }
                else
                {
                    activeBounds.Remove(current.Bounds);
                }

                SweepEvent next = primaryEvents[i + 1];

                if (AreAligned(current, next, horizontal))
                {
                    continue;
                }

                double? left, right, bottom, top;

                if (horizontal)
                {
                    // A horizontal sweep fixes the strip's x extent and SweepStrip finds its y
                    // extent. A vertical sweep does the reverse.
                    left = current.X;
                    right = next.X;
                    bottom = null;
                    top = null;
                }
                else
                {
                    left = null;
                    right = null;
                    bottom = current.Y;
                    top = next.Y;
                }

                SweepStrip(left, bottom, right, top, result);
            }

            return result;
        }

        /// <summary>
        /// Scans the cross-axis events of active rectangles while tracking nesting depth. The event
        /// that raises depth to 1 opens a run, and the event that lowers it to 0 closes the run. A
        /// run stays open when another active event follows at the same coordinate, so touching
        /// rectangles continue it.
        /// </summary>
        private void SweepStrip(double? left, double? bottom, double? right, double? top, List<Rectangle> result)
        {
            int depth = 0;

            for (int i = 0; i < secondaryEvents.Count; i++)
            {
                SweepEvent sweepEvent = secondaryEvents[i];

                if (!activeBounds.Contains(sweepEvent.Bounds))
                {
                    continue;
                }

                switch (sweepEvent.Kind)
                {
                    case SweepKind.Start:
                        depth++;

                        // Starts inside a run that is already open only deepen the nesting.
                        if (depth != 1)
                        {
                            continue;
                        }

                        if (horizontal)
                        {
                            bottom = sweepEvent.Y;
                        }
                        else
                        {
                            left = sweepEvent.X;
                        }

                        break;
                    case SweepKind.End:
                        depth--;
                        SweepEvent? next = FindNextActive(i);

                        // Keeps the run open while other rectangles are still active, or when the
                        // next active event lies at this end's coordinate, so abutting rectangles
                        // join.
                        if (next != null && (depth != 0 || AreAligned(next.Value, sweepEvent, !horizontal)))
                        {
                            continue;
                        }

                        if (horizontal)
                        {
                            top = sweepEvent.Y;
                        }
                        else
                        {
                            right = sweepEvent.X;
                        }

                        AddOrExtend(result, left.Value, bottom.Value, right.Value, top.Value);
                        break;
                }
            }
        }

        /// <summary>
        /// Compares x coordinates when byX is true and y coordinates otherwise, within the shared
        /// epsilon.
        /// </summary>
        private static bool AreAligned(SweepEvent first, SweepEvent second, bool byX)
        {
            if (byX)
            {
                return CommonHelpers.IsWithinEpsilon(first.X, second.X);
            }

            return CommonHelpers.IsWithinEpsilon(first.Y, second.Y);
        }

        /// <summary>
        /// Extends the newest compatible rectangle in place instead of adding a new one, searching
        /// from the end. A run that continues unchanged across adjacent strips therefore ends up as
        /// a single rectangle.
        /// </summary>
        private void AddOrExtend(List<Rectangle> result, double llx, double lly, double urx, double ury)
        {
            for (int i = result.Count - 1; i >= 0; i--)
            {
                Rectangle existing = result[i];

                if (CanExtend(existing, llx, lly, urx, ury))
                {
                    existing.URX = urx;
                    existing.URY = ury;
                    return;
                }
            }

            result.Add(new Rectangle(llx, lly, urx, ury, true));
        }

        /// <summary>
        /// For a horizontal sweep, the existing rectangle must end on x where the new one starts
        /// and span the same y range; a vertical sweep swaps the axes. Example: (0,0)-(5,10)
        /// becomes (0,0)-(8,10) when the next strip yields (5,0)-(8,10).
        /// </summary>
        private bool CanExtend(Rectangle existing, double llx, double lly, double urx, double ury)
        {
            if (horizontal)
            {
                return CommonHelpers.IsWithinEpsilon(existing.URX, llx) && CommonHelpers.IsWithinEpsilon(existing.LLY, lly) && CommonHelpers.IsWithinEpsilon(existing.URY, ury);
            }

            return CommonHelpers.IsWithinEpsilon(existing.URY, lly) && CommonHelpers.IsWithinEpsilon(existing.LLX, llx) && CommonHelpers.IsWithinEpsilon(existing.URX, urx);
        }

        /// <summary>
        /// Returns the first later cross-axis event that belongs to an active rectangle, or null
        /// when none remains.
        /// </summary>
        private SweepEvent? FindNextActive(int index)
        {
            for (int offset = 1; index + offset < secondaryEvents.Count; offset++)
            {
                SweepEvent candidate = secondaryEvents[index + offset];

                if (activeBounds.Contains(candidate.Bounds))
                {
                    return candidate;
                }
            }

            return null;
        }

        /// <summary>
        /// Two events per rectangle, both pointing to it through the same bounds key.
        /// </summary>
        private static List<SweepEvent> CreateEvents(List<Rectangle> rectangles)
        {
            List<SweepEvent> events = new List<SweepEvent>();

            foreach (Rectangle rectangle in rectangles)
            {
                events.Add(new SweepEvent(SweepKind.Start, rectangle, rectangle.LLX, rectangle.LLY));
                events.Add(new SweepEvent(SweepKind.End, rectangle, rectangle.URX, rectangle.URY));
            }

            return events;
        }
    }


    /// <summary>
    /// Shared base of the two content walkers. It handles the state-changing operators the same way
    /// for both (GSave, GRestore, GS, color spaces, pattern colors, Do) and routes painting, text,
    /// image and form operators to abstract hooks. All state lives in the renderer, so nested
    /// visitors created for forms and patterns see and change the same current state and stack.
    /// </summary>
    internal abstract class GraphicsStateVisitor : IOperatorSelector
    {
        protected PageRenderer10 renderer;
        protected Resources resources;
        protected OperatorCollection Operators;
        /// <summary>
        /// Alpha inherited from the content that draws this one, namely the stroke alpha at the
        /// point where the form or pattern is entered. Image and form checks multiply the fill
        /// alpha by it.
        /// </summary>
        protected double parentAlpha;
        /// <summary>
        /// ExtGState dictionary of the resources, looked up on first use.
        /// </summary>
        private INamedValueMap extGStates;
        /// <summary>
        /// Content that owns the operator positions recorded during this walk.
        /// </summary>
        protected readonly IPageContent2 owner;

        protected GraphicsStateVisitor(PageRenderer10 renderer, Resources resources, OperatorCollection operators, double parentAlpha, IPageContent2 owner)
        {
            this.renderer = renderer;
            this.resources = resources;
            Operators = operators;
            this.parentAlpha = parentAlpha;
            this.owner = owner;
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

        protected GraphicsState2 GetState()
        {
            return renderer.currentState;
        }

        protected void SetState(GraphicsState2 state)
        {
            renderer.currentState = state;
        }

        /// <summary>
        /// These accessors read and write the renderer's path bounds, not the state's clip
        /// rectangle, which only the Clip handling sets.
        /// </summary>
        protected Rectangle GetClipRect()
        {
            return renderer.pathBounds;
        }

        protected void SetClipRect(Rectangle bounds)
        {
            renderer.pathBounds = bounds;
        }

        /// <summary>
        /// Returns null without caching when the resources have no ExtGState entry, so in that case
        /// the lookup repeats on every call.
        /// </summary>
        protected INamedValueMap GetExtGStates()
        {
            if (extGStates == null)
            {
                if (!resources.GetResourceDictionary().ContainsKey("ExtGState"))
                {
                    return null;
                }

                extGStates = resources.GetResourceDictionary()["ExtGState"].GetOsu();
            }

            return extGStates;
        }

        public void Visit(Fill op)
        {
            OnPathPainted();
        }

        public void Visit(ObsoleteFill op)
        {
        }

        public void Visit(EOFill op)
        {
            OnPathPainted();
        }

        public void Visit(SetGrayStroke op)
        {
        }

        public void Visit(SetGray op)
        {
        }

        /// <summary>
        /// Applies the named ExtGState. CA sets stroke alpha, ca sets fill alpha, BM sets the blend
        /// mode parsed from its name, and SMask sets the soft-mask flag only when its value
        /// resolves to a dictionary. Unknown names are ignored.
        /// </summary>
        public void Visit(GS op)
        {
            if (GetExtGStates() == null || !GetExtGStates().ContainsKey(op.Name))
            {
                return;
            }

            INamedValueMap state = GetExtGStates()[op.Name].GetOsu();

            if (state == null)
            {
                return;
            }

            if (state.ContainsKey("CA"))
            {
                GetState().SetStrokeAlpha(state["CA"].GetSm().ToDouble());
            }

            if (state.ContainsKey("ca"))
            {

                GetState().SetFillAlpha(state["ca"].GetSm().ToDouble());
            }

            if (state.ContainsKey("BM"))
            {
                GetState().SetBlendMode((BlendMode)Enum.Parse(typeof(BlendMode), state["BM"].GetYuv().GetName()));
            }

            if (state.ContainsKey("SMask"))
            {
                GetState().SetHasSoftMask(state["SMask"].GetOsu() != null);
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

        /// <summary>
        /// Pushes a clone, so later edits to the live state leave the saved one intact.
        /// </summary>
        public void Visit(GSave op)
        {
            renderer.stateStack.Push(GetState().Clone());
        }

        /// <summary>
        /// A GRestore with nothing saved leaves the state unchanged, because TryPop fails.
        /// </summary>
        public virtual void Visit(GRestore op)
        {
            if (renderer.stateStack.TryPop(out GraphicsState2 restored))
            {
                SetState(restored);
            }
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
            OnTextShown(op);
        }

        public void Visit(SetGlyphsPositionShowText op)
        {
            OnTextShown(op);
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

        public void Visit(SetAdvancedColorStroke op)
        {
            GetState().SetStrokePatternName(op.PatternName);
            GetState().SetStrokePattern(ResolvePattern(op.PatternName));
        }

        public void Visit(SetAdvancedColor op)
        {
            GetState().SetFillPatternName(op.PatternName);
            GetState().SetFillPattern(ResolvePattern(op.PatternName));
        }

        /// <summary>
        /// Resolves a pattern name through the engine resources. Returns null for an empty name, a
        /// missing pattern dictionary or an unknown name.
        /// </summary>
        private IImageSource ResolvePattern(string name)
        {
            if (!string.IsNullOrEmpty(name))
            {
                if(this.resources.GetEngineResources().GetPatterns() != null)
                { 
                    if (this.resources.GetEngineResources().GetPatterns().ContainsKey(name))
                    {
                        return PdfObjectFactory.ResolveAnnotationAppearance(resources.GetEngineResources().GetPatterns()[name].GetWav());
                    }
                }
            }

            return null;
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
        /// Do names either an image or a form in the current resources; any other name is ignored.
        /// </summary>
        public void Visit(Do op)
        {
            var name = op.Name;

            if (resources.Images.ContainsImage(name))
            {
                var image = resources.Images[name];
                OnImage(image);
            }
            else if (resources.Forms.ContainsForm(name))
            {
                var form = resources.Forms[name];
                OnForm(form);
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

        /// <summary>
        /// Only the color space named Pattern marks stroking as patterned; selecting any other
        /// space clears the flag.
        /// </summary>
        public void Visit(SetColorSpaceStroke op)
        {
            GetState().SetStrokeIsPattern(op.Name == "Pattern");
        }

        public void Visit(SetColorSpace op)
        {
            GetState().SetFillIsPattern(op.Name == "Pattern");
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
            OnPathPainted();
        }

        public void Visit(EOFillStroke op)
        {
        }

        public void Visit(ClosePathEOFillStroke op)
        {
            OnPathPainted();
        }

        public void Visit(MoveToNextLineShowText op)
        {
            OnTextShown(op);
        }

        public void Visit(SetSpacingMoveToNextLineShowText op)
        {
            OnTextShown(op);
        }

        public void Visit(TextOperator op)
        {
        }

        protected abstract void OnPathPainted();

        protected abstract void OnTextShown(TextShowOperator op);

        protected abstract void OnImage(XImage image);

        protected abstract void OnForm(XForm form);

        /// <summary>
        /// Picks the fill pattern first and the stroke pattern second, and returns it only when it
        /// is a PageContent2, the content kind that can be scanned. Otherwise returns null.
        /// </summary>
        protected PageContent2 GetPatternForm()
        {
            IImageSource pattern;

            if (GetState().GetFillIsPattern())
            {
                pattern = GetState().GetFillPattern();
            }
            else if (GetState().GetStrokeIsPattern())
            {
                pattern = GetState().GetStrokePattern();
            }
            else
            {
                pattern = null;
            }

            return pattern as PageContent2;
        }

        /// <summary>
        /// Follows the same fill-before-stroke choice as GetPatternForm, and returns an empty
        /// string when neither is patterned.
        /// </summary>
        protected string GetPatternName()
        {
            if (GetState().GetFillIsPattern())
            {
                return GetState().GetFillPatternName();
            }

            if (GetState().GetStrokeIsPattern())
            {
                return GetState().GetStrokePatternName();
            }

            return string.Empty;
        }

        /// <summary>
        /// Classifies an image's transparency. When ColorSpaceObject returns a stream, that
        /// stream's samples decide through ClassifyMask. Otherwise, a Filter parameter under a key
        /// produced by StringDecoder2 with an integer value above 1 gives Partial, and everything
        /// else gives None.
        /// </summary>
        protected static ImageClassification ClassifyImage(IPdfPageRenderer image)
        {
            if (image.ColorSpaceObject() != null)
            {
                return ClassifyMask(image.ColorSpaceObject());
            }

            if (image.Filter() != null)
            {
                PdfStream parameters = image.Filter().GetAbma();

                if (parameters != null && parameters.ContainsKey(StringDecoder2.GetString(1580231550)) && parameters[StringDecoder2.GetString(1580231550)].GetSm().ToInt() > 1)
                {
                    return ImageClassification.Partial;
                }
            }

            return ImageClassification.None;
        }

        /// <summary>
        /// Reads the mask data byte by byte. Returns Invisible when all bytes equal the transparent
        /// value and Opaque when all equal the opaque value. The loop stops at the first byte that
        /// breaks both runs and returns Partial. Empty data counts as Invisible.
        /// </summary>
        private static ImageClassification ClassifyMask(PdfStream mask)
        {
            IMutableNodeList decode = mask.ContainsKey("Decode") ? mask["Decode"].GetSdl() : null;
            bool allTransparent;
            bool inverted;
            double first, second;

            if (decode != null)
            {
                // A Decode array of any other length, or with an end strictly between 0 and 1, is
                // treated as Partial without reading the data.
                if (decode.GetCount() != 2)
                {
                    return ImageClassification.Partial;
                }

                first = decode[0].GetSm().ToDouble();
                second = decode[1].GetSm().ToDouble();

                if ((0 < first && first < 1) || (0 < second && second < 1))
                {
                    return ImageClassification.Partial;
                }

                // A decreasing Decode, such as [1 0], swaps which byte value means transparent.
                inverted = first > second;
            }
            else
            {
                inverted = false;
            }

            byte transparentValue, opaqueValue;

            if (!inverted)
            {
                transparentValue = 0;
                opaqueValue = 255;
            }
            else
            {
                transparentValue = 255;
                opaqueValue = 0;
            }

            var stream = mask.GetData().OpenStream();
            allTransparent = true;
            bool allOpaque = true;
            int value;

            do
            {
                value = stream.ReadByte();

                if (value < 0)
                {
                    return allTransparent ? ImageClassification.Invisible : ImageClassification.Opaque;
                }

                // Example: the bytes 0, 0, 255 with no Decode break both runs at the third byte,
                // so the loop ends with Partial.
                allTransparent = allTransparent && value == transparentValue;
                allOpaque = allOpaque && value == opaqueValue;
            } while (allTransparent || allOpaque);

            return ImageClassification.Partial;
        }

        /// <summary>
        /// Normal and Compatible are the blend modes treated as ordinary painting.
        /// </summary>
        protected static bool IsNormalBlend(BlendMode mode)
        {
            if (mode == BlendMode.Normal)
            {
                return true;
            }

            return mode == BlendMode.Compatible;
        }
    }


    /// <summary>
    /// Graphics state tracked by the walkers: CTM, stroke and fill alpha, blend mode, pattern use,
    /// soft-mask flag, clip bounds and text state.
    /// </summary>
    internal sealed class GraphicsState2
    {
        private Rectangle clipRect;
        private double strokeAlpha = 1;
        private double fillAlpha = 1;
        private Matrix ctm = new Matrix();
        private bool strokeIsPattern;
        private bool fillIsPattern;
        private BlendMode blendMode;
        private IImageSource strokePattern;
        private string strokePatternName;
        private IImageSource fillPattern;
        private string fillPatternName;
        private bool hasSoftMask;

        /// <summary>
        /// Public text-state fields. Clone copies them, duplicating the text matrix by value.
        /// </summary>
        public IDocumentNode3 Font;
        public double FontSize;
        public Matrix TextMatrix = new Matrix();

        public Rectangle GetClipRect()
        {
            return clipRect;
        }

        /// <summary>
        /// Stores a clone, so later edits to the caller's rectangle do not change this state.
        /// </summary>
        public void SetClipRect(Rectangle rect)
        {
            if (rect == null)
            {
                clipRect = null;
                return;
            }

            clipRect = (Rectangle)rect.Clone();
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

        /// <summary>
        /// Returns the live matrix, not a copy.
        /// </summary>
        public Matrix GetCtm()
        {
            return ctm;
        }

        public double GetStrokeAlpha()
        {
            return strokeAlpha;
        }

        public void SetStrokeAlpha(double value)
        {
            strokeAlpha = value;
        }

        public double GetFillAlpha()
        {
            return fillAlpha;
        }

        public void SetFillAlpha(double value)
        {
            fillAlpha = value;
        }

        public BlendMode GetBlendMode()
        {
            return blendMode;
        }

        public void SetBlendMode(BlendMode value)
        {
            blendMode = value;
        }

        public IImageSource GetStrokePattern()
        {
            return strokePattern;
        }

        public void SetStrokePattern(IImageSource value)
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

        public IImageSource GetFillPattern()
        {
            return fillPattern;
        }

        public void SetFillPattern(IImageSource value)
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
        /// Copies both matrices and the clip rectangle into new objects. Font and pattern sources
        /// are shared references.
        /// </summary>
        public GraphicsState2 Clone()
        {
            GraphicsState2 copy = new GraphicsState2();
            copy.SetStrokeAlpha(GetStrokeAlpha());
            copy.SetFillAlpha(GetFillAlpha());
            copy.ctm = new Matrix(ctm.A, ctm.B, ctm.C, ctm.D, ctm.E, ctm.F);
            copy.TextMatrix = new Matrix(TextMatrix.A, TextMatrix.B, TextMatrix.C, TextMatrix.D, TextMatrix.E, TextMatrix.F);
            copy.Font = Font;
            copy.FontSize = FontSize;
            copy.SetBlendMode(GetBlendMode());
            copy.SetStrokeIsPattern(GetStrokeIsPattern());
            copy.SetFillIsPattern(GetFillIsPattern());
            copy.SetClipRect(clipRect);
            copy.SetStrokePattern(GetStrokePattern());
            copy.SetStrokePatternName(GetStrokePatternName());
            copy.SetFillPattern(GetFillPattern());
            copy.SetFillPatternName(GetFillPatternName());
            copy.SetHasSoftMask(GetHasSoftMask());
            return copy;
        }

        /// <summary>
        /// Left-multiplies, so the new matrix applies before the existing CTM, as a PDF cm operator
        /// does.
        /// </summary>
        public void MultiplyCtm(Matrix matrix)
        {
            ctm = matrix.Multiply(ctm);
        }

        /// <summary>
        /// True only when a soft mask is active and either fill or stroke uses a pattern.
        /// </summary>
        public bool NeedsRasterization()
        {
            return GetHasSoftMask() && (GetStrokeIsPattern() || GetFillIsPattern());
        }
    }

    /// <summary>
    /// Immutable sweep event. X and Y are the corner it stands for, and Bounds identifies its
    /// rectangle in the active set.
    /// </summary>
    internal struct SweepEvent
    {
        public readonly SweepKind Kind;
        public readonly RectangleF Bounds;
        public readonly double X;
        public readonly double Y;

        public SweepEvent(SweepKind kind, Rectangle rectangle, double x, double y)
        {
            Kind = kind;
            // Float bounds serve as the key, so rectangles that differ only below float precision
            // collapse into one.
            Bounds = new RectangleF((float)rectangle.LLX, (float)rectangle.LLY, (float)rectangle.Width, (float)rectangle.Height);
            X = x;
            Y = y;
        }
    }

    /// <summary>
    /// Scans pattern and form content and reports whether what it draws can stay as it is, is
    /// wholly invisible (Invisible), or needs flattening (needsFallback or Partial). It records no
    /// operator positions; its caller acts on the result.
    /// </summary>
    internal sealed class ContentScanVisitor : GraphicsStateVisitor
    {
        /// <summary>
        /// Set on partial alpha, non-normal blending, soft-masked images or patterns under a soft
        /// mask. Nested pattern scans can overwrite it with their own result.
        /// </summary>
        private bool needsFallback;
        /// <summary>
        /// Latest classification of what has been drawn; None until something is seen.
        /// </summary>
        private ImageClassification nestedResult;
        /// <summary>
        /// Name of the pattern being scanned, used to skip a pattern that draws itself.
        /// </summary>
        private readonly string patternName;

        public ContentScanVisitor(PageRenderer10 renderer, Resources resources, OperatorCollection operators, double parentAlpha, string patternName, IPageContent2 owner) : base(renderer, resources, operators, parentAlpha, owner)
        {
            this.patternName = patternName;
        }

        public bool GetNeedsFallback()
        {
            return needsFallback;
        }

        private void SetNeedsFallback(bool value)
        {
            needsFallback = value;
        }

        public ImageClassification GetNestedResult()
        {
            return nestedResult;
        }

        private void SetNestedResult(ImageClassification value)
        {
            nestedResult = value;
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
        /// Of the abstract operators, only ClosePathStroke leads to the painting checks here. Path
        /// building is ignored because this scan needs no bounds.
        /// </summary>
        public override void Visit(ClosePathStroke op)
        {
            OnPathPainted();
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
        /// Visits every operator in order without tracking positions.
        /// </summary>
        public void VisitOperators()
        {
            foreach (Operator op in Operators.GetOperatorList())
            {
                op.Accept(this);
            }
        }

        /// <summary>
        /// Invisible fill turns the result into Invisible unless it is already Partial or
        /// Invisible, and marks the content as changed. Otherwise, once fallback or Partial has
        /// been reached, nothing later can undo it, so the rest is skipped.
        /// </summary>
        protected override void OnPathPainted()
        {
            if (GetState().GetFillAlpha() < renderer.alphaThreshold)
            {
                if (GetNestedResult() == ImageClassification.None || GetNestedResult() == ImageClassification.Opaque)
                {
                    SetNestedResult(ImageClassification.Invisible);
                }

                renderer.SetContentChanged(true);
                return;
            }

            if (GetNeedsFallback() || GetNestedResult() == ImageClassification.Partial)
            {
                return;
            }

            if (!CommonHelpers.IsWithinTolerance(GetState().GetFillAlpha(), 1, renderer.alphaThreshold) || (GetState().GetBlendMode() != BlendMode.Normal && GetState().GetBlendMode() != BlendMode.Compatible) || GetState().NeedsRasterization())
            {
                SetNeedsFallback(true);
            }

            ScanPattern();
        }

        /// <summary>
        /// Scans the active pattern's own content with a nested visitor, saving and restoring the
        /// state around it; the nested outcome replaces this visitor's flags. A pattern with the
        /// same name as the one being scanned is skipped, which stops self-reference.
        /// </summary>
        private void ScanPattern()
        {
            var pattern = GetPatternForm();
            var name = GetPatternName();

            if (pattern == null || name == patternName)
            {
                return;
            }

            renderer.stateStack.Push(GetState().Clone());
            ContentScanVisitor nested = new ContentScanVisitor(renderer, pattern.GetResources(), pattern.Contents, GetState().GetStrokeAlpha(), name, pattern);
            nested.VisitOperators();

            if (renderer.stateStack.TryPop(out GraphicsState2 restored))
            {
                SetState(restored);
            }

            SetNeedsFallback(nested.GetNeedsFallback());
            SetNestedResult(nested.GetNestedResult());
        }

        /// <summary>
        /// Text follows the painted-path rules in a different order: fallback or Partial stops
        /// first, alpha at or below the threshold gives Invisible, and blend mode is not checked.
        /// </summary>
        protected override void OnTextShown(TextShowOperator op)
        {
            if (GetNeedsFallback() || GetNestedResult() == ImageClassification.Partial)
            {
                return;
            }

            if (GetState().GetFillAlpha() <= renderer.alphaThreshold)
            {
                SetNestedResult(ImageClassification.Invisible);
                return;
            }

            if (!CommonHelpers.IsWithinTolerance(GetState().GetFillAlpha(), 1, renderer.alphaThreshold) || GetState().NeedsRasterization())
            {
                SetNeedsFallback(true);
            }

            ScanPattern();
        }

        /// <summary>
        /// Example: fill 0.5 with parent 1 gives 0.5, which is above 0.01 and not near 1, so
        /// fallback is set. Fill 0.005 gives 0.005, which is not above the threshold, so the image
        /// is classified. A soft mask always forces fallback.
        /// </summary>
        protected override void OnImage(XImage image)
        {
            if (GetNeedsFallback() || GetNestedResult() == ImageClassification.Partial)
            {
                return;
            }

            var alpha = GetState().GetFillAlpha() * parentAlpha;

            if (renderer.alphaThreshold < alpha && !CommonHelpers.IsWithinTolerance(alpha, 1, renderer.alphaThreshold) || GetState().GetHasSoftMask())
            {
                SetNeedsFallback(true);
                return;
            }

            SetNestedResult(ClassifyImage(PdfObjectFactory.CreateImageRenderer(image.EngineImage)));
        }

        /// <summary>
        /// A form drawn at partial alpha forces fallback. Otherwise its content is scanned with the
        /// form matrix applied, and the nested results are merged: fallback by OR, classification
        /// replaced.
        /// </summary>
        protected override void OnForm(XForm form)
        {
            if (GetNeedsFallback() || GetNestedResult() == ImageClassification.Partial)
            {
                return;
            }

            var alpha = GetState().GetFillAlpha() * parentAlpha;

            if (renderer.alphaThreshold < alpha && !CommonHelpers.IsWithinTolerance(alpha, 1, renderer.alphaThreshold))
            {
                SetNeedsFallback(true);
                return;
            }

            var matrix = form.Matrix;

            if (matrix != null)
            {
                renderer.stateStack.Push(GetState().Clone());
                GetState().MultiplyCtm(matrix);
            }

            var nested = new ContentScanVisitor(renderer, form.GetResources(), form.Contents, GetState().GetStrokeAlpha(), patternName, form);
            nested.VisitOperators();
            SetNeedsFallback(GetNeedsFallback() || nested.GetNeedsFallback());
            SetNestedResult(nested.GetNestedResult());
            // After scanning, one entry of the form dictionary, whose key comes from
            // StringDecoder2, is removed.
            form.EngineForm.GetOsu().RemoveChild(StringDecoder2.GetString(1581210437));

            // Pops only when a form matrix caused the push above.
            if (form.Matrix != null && renderer.stateStack.TryPop(out GraphicsState2 restored))
            {
                SetState(restored);
            }
        }
    }

    /// <summary>
    /// Main walk over page and form content. It follows the CTM and the path bounds, and for each
    /// painting, text, image or form operator it decides whether to leave it, replace it with
    /// EndPath, strip an image's soft mask, or add its page-space area to the renderer's regions
    /// for flattening.
    /// </summary>
    internal sealed class BoundsCollectingVisitor : GraphicsStateVisitor
    {
        /// <summary>
        /// Position of the operator being visited, equal to the loop index plus one. MarkForEndPath
        /// records this value, and ApplyChanges later passes it to the collection indexer.
        /// </summary>
        private int operatorIndex;
        /// <summary>
        /// False in AnalysisOnly mode. No regions are collected and soft masks are kept, but
        /// invisible paths, strokes and images are still recorded.
        /// </summary>
        private readonly bool collectBounds;
        private readonly BitmapCache bitmapCache;
        private readonly Dictionary<int, Rectangle> imageBoundsCache;

        public BoundsCollectingVisitor(PageRenderer10 renderer, Resources resources, OperatorCollection operators, double parentAlpha, IPageContent2 owner, BitmapCache bitmapCache, Dictionary<int, Rectangle> imageBoundsCache) : base(
            renderer, resources, operators, parentAlpha, owner)
        {
            this.bitmapCache = bitmapCache;
            this.imageBoundsCache = imageBoundsCache;
            collectBounds = !renderer.renderOptions.AnalysisOnly;
        }

        public void VisitAll()
        {
            var operators = Operators.GetOperatorList();

            for (int i = 0; i < operators.Count; i++)
            {
                operatorIndex = i + 1;
                operators[i].Accept(this);
            }
        }

        /// <summary>
        /// Restoring the state also discards any path bounds built inside the saved block.
        /// </summary>
        public override void Visit(GRestore op)
        {
            SetClipRect(null);
            base.Visit(op);
        }

        /// <summary>
        /// Re describes a rectangle at (X, Y) of size Width by Height; its two opposite corners are
        /// added through the CTM.
        /// </summary>
        public override void Visit(Re op)
        {
            SetClipRect(ExtendByPoints(GetClipRect(), op.X, op.Y, op.X + op.Width, op.Y + op.Height, GetState().GetCtm()));
        }

        public override void Visit(LineTo op)
        {
            var point = new Point(op.X, op.Y);
            SetClipRect(PageRenderer10.ExtendBounds(GetClipRect(), point, GetState().GetCtm()));
        }

        public override void Visit(MoveTo op)
        {
            var point = new Point(op.X, op.Y);
            SetClipRect(PageRenderer10.ExtendBounds(GetClipRect(), point, GetState().GetCtm()));
        }

        /// <summary>
        /// Stroke alpha at or below the threshold replaces the operator. The fill check follows
        /// only when fill alpha reaches the threshold, so OnPathPainted never sees an invisible
        /// fill from this path.
        /// </summary>
        public override void Visit(ClosePathStroke op)
        {
            HandleStroke();
            if (GetState().GetFillAlpha() >= renderer.alphaThreshold)
            {
                OnPathPainted();
            }
        }

        /// <summary>
        /// Font and size are kept for AddTextBounds, which measures text with them.
        /// </summary>
        public override void Visit(SelectFont op)
        {
            GetState().Font = resources.Fonts[op.Name].GetEngineFont();
            GetState().FontSize = op.Size;
        }

        public override void Visit(SetTextMatrix op)
        {
            GetState().TextMatrix = op.Matrix;
        }

        public override void Visit(Stroke op)
        {
            HandleStroke();
        }

        /// <summary>
        /// Sets the text matrix to a translation by the operands.
        /// </summary>
        public override void Visit(MoveTextPosition op)
        {
            var x = op.X;
            var y = op.Y;
            GetState().TextMatrix = new Matrix(1, 0, 0, 1, x, y);
        }

        /// <summary>
        /// The current path bounds become the state's clip rectangle, which AddRegion later clips
        /// against. It applies until a later Clip or GRestore replaces it.
        /// </summary>
        public override void Visit(Clip op)
        {
            GetState().SetClipRect(GetClipRect());
        }

        /// <summary>
        /// Semi-transparent images flatten their whole unit square, and soft-masked images flatten
        /// only their opaque part. Otherwise the image's own transparency decides: opaque images
        /// lose their soft mask, partial ones flatten their opaque part, and invisible ones are
        /// dropped.
        /// </summary>
        protected override void OnImage(XImage image)
        {
            var alpha = GetState().GetFillAlpha() * parentAlpha;

            if (renderer.alphaThreshold < alpha && !CommonHelpers.IsWithinTolerance(alpha, 1, renderer.alphaThreshold))
            {
                AddImageBounds(image, false);
                return;
            }

            if (GetState().GetHasSoftMask())
            {
                AddImageBounds(image, true);
                return;
            }

            switch (ClassifyImage(PdfObjectFactory.CreateImageRenderer(image.EngineImage)))
            {
                case ImageClassification.None:
                    break;
                case ImageClassification.Opaque:
                    RemoveSoftMask(image);
                    break;
                case ImageClassification.Partial: // can't know, if the extracted image will contain transparency.
                    AddImageBounds(image, true);
                    break;
                case ImageClassification.Invisible:
                    SetClipRect(null);
                    renderer.QueueImage(image);
                    renderer.MarkForEndPath(owner, operatorIndex);
                    break;
            }
        }

        /// <summary>
        /// Maps the image's unit square, or only its opaque part when visibleOnly is set, through
        /// the CTM into a page region. The region is recorded and the Do is replaced with EndPath.
        /// Without bound collection, it only resets the path bounds.
        /// </summary>
        private void AddImageBounds(XImage image, bool visibleOnly)
        {
            if (!collectBounds)
            {
                SetClipRect(null);
                return;
            }

            Rectangle unitBounds;

            if (visibleOnly)
            {
                int objectId = image.GetEngineStream().GetObjectId();

                // Opaque bounds are looked up by object id first. The bitmap is decoded as PNG
                // only when both caches miss, and it is stored for reuse when a bitmap cache
                // exists.
                if (imageBoundsCache == null || !imageBoundsCache.TryGetValue(objectId, out unitBounds))
                {
                    if (bitmapCache == null || !bitmapCache.TryGetValue(objectId, out Bitmap bitmap))
                    {
                        bitmap = image.ToBitmap(System.Drawing.Imaging.ImageFormat.Png);

                        if (bitmapCache != null)
                        {
                            bitmapCache.Add(objectId, bitmap);
                        }
                    }

                    var opaqueBounds = GetOpaqueBounds(bitmap);
                    int width = bitmap.Width;
                    int height = bitmap.Height;

                    // No pixel with alpha above zero means nothing shows, so the image is dropped
                    // like an invisible one.
                    if (opaqueBounds.IsEmpty)
                    {
                        SetClipRect(null);
                        renderer.QueueImage(image);
                        renderer.MarkForEndPath(owner, operatorIndex);
                        return;
                    }

                    // The pixel box is divided by the bitmap size, and its vertical values are
                    // subtracted from 1, because bitmap rows run top-down while the image's unit
                    // square runs bottom-up.
                    unitBounds = new Rectangle(
                        (double)opaqueBounds.LLX / width, 1d - (double)opaqueBounds.URY / height,
                        (double)(opaqueBounds.LLX + opaqueBounds.Width) / width, 1d - (double)(opaqueBounds.URY - opaqueBounds.Height) / height,
                        true);

                    if (imageBoundsCache != null)
                    {
                        imageBoundsCache.Add(objectId, unitBounds);
                    }
                }
            }
            else
            {
                unitBounds = new Rectangle(0, 0, 1, 1, true);
            }

            // The CTM maps the unit square to where the image lands on the page.
            SetClipRect(GetState().GetCtm().Transform(unitBounds));
            renderer.AddRegion(GetClipRect());
            renderer.MarkForEndPath(owner, operatorIndex);
            SetClipRect(null);
        }

        /// <summary>
        /// Finds the smallest pixel box holding every pixel whose alpha byte is above zero. It
        /// scans rows from the top, then from the bottom, then columns from the left and from the
        /// right within the rows found. Returns Rectangle.Empty when no such pixel exists. Example:
        /// a 4 x 4 bitmap whose only visible pixel is at column 2, row 1 gives x 2, y 1, width 1,
        /// height 1.
        /// </summary>
        private static Rectangle GetOpaqueBounds(Bitmap bitmap)
        {
            BitmapData data;
            int top, bottom, left, right;
            bool found;
            var bounds = new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height);
            // Bits are locked read-only and unlocked in the finally block, even when a scan
            // throws.
            data = bitmap.LockBits(bounds, ImageLockMode.ReadOnly, bitmap.PixelFormat);

            try
            {
                for (top = 0, found = false; top < bitmap.Height; top++)
                {
                    Span<byte> row = PixelSource.GetRowSpan(data, top);

                    for (int x = 0; x < bitmap.Width; x++)
                    {
                        if (row[PixelSource.GetAlphaIndex(x)] > 0)
                        {
                            bounds.Y = top;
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

                // The scan stops at the top row already found, so the height is at least 1.
                for (bottom = bitmap.Height - 1, found = false; bottom >= bounds.Y; bottom--)
                {
                    Span<byte> row = PixelSource.GetRowSpan(data, bottom);

                    for (int x = 0; x < bitmap.Width; x++)
                    {
                        if (row[PixelSource.GetAlphaIndex(x)] > 0)
                        {
                            bounds.Height = bottom - bounds.Y + 1;
                            found = true;
                            break;
                        }
                    }

                    if (found)
                    {
                        break;
                    }
                }

                // Column scans check only the rows inside the vertical range found above.
                for (left = 0, found = false; left < bitmap.Width; left++)
                {
                    for (int y = bounds.Y; y < bounds.Y + bounds.Height; y++)
                    {
                        Span<byte> row = PixelSource.GetRowSpan(data, y);

                        if (row[PixelSource.GetAlphaIndex(left)] > 0)
                        {
                            bounds.X = left;
                            found = true;
                            break;
                        }
                    }

                    if (found)
                    {
                        break;
                    }
                }

                for (right = bitmap.Width - 1, found = false; right >= bounds.X; right--)
                {
                    for (int y = bounds.Y; y < bounds.Y + bounds.Height; y++)
                    {
                        Span<byte> row = PixelSource.GetRowSpan(data, y);

                        if (row[PixelSource.GetAlphaIndex(right)] > 0)
                        {
                            bounds.Width = right - bounds.X + 1;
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
                bitmap.UnlockBits(data);
            }

            return Rectangle.FromRect(bounds);
        }

        /// <summary>
        /// An image classified Opaque does not need its soft mask, so the SMask entry is removed
        /// and its object id recorded. In AnalysisOnly mode, or when there is no SMask, nothing
        /// changes.
        /// </summary>
        private void RemoveSoftMask(XImage image)
        {
            SetClipRect(null);

            if (!collectBounds || !((INamedValueMap)image.EngineImage).ContainsKey("SMask"))
            {
                return;
            }

            var softMask = ((INamedValueMap)image.EngineImage)["SMask"].GetWav();
            ((INamedValueMap)image.EngineImage).RemoveChild("SMask");

            if (renderer.GetObjectIds() != null)
            {
                renderer.GetObjectIds().Add(softMask.GetObjectId());
            }
        }

        /// <summary>
        /// Forms painted at partial alpha or with a non-normal blend are flattened over their BBox
        /// mapped through the CTM, and their Do is replaced. Otherwise the walk descends into the
        /// form's content with its matrix applied, recording positions against the form.
        /// </summary>
        protected override void OnForm(XForm form)
        {
            var alpha = GetState().GetFillAlpha() * parentAlpha;

            if (renderer.alphaThreshold < alpha && !CommonHelpers.IsWithinTolerance(alpha, 1, renderer.alphaThreshold) || !IsNormalBlend(GetState().GetBlendMode()))
            {
                if (collectBounds)
                {
                    //it it needs the object detection, we have to do its bbox calculation, at least
                    SetClipRect(GetState().GetCtm().Transform(form.BBox));
                    renderer.AddRegion(GetClipRect());
                    renderer.MarkForEndPath(owner, operatorIndex);
                }

                SetClipRect(null);
                return;
            }

            Matrix matrix = form.Matrix;
            renderer.stateStack.Push(GetState().Clone());

            if (matrix != null)
            {
                GetState().MultiplyCtm(matrix);
            }

            // The form's content is walked with the current stroke alpha as parent alpha. The
            // state is restored afterwards, so the form's CTM changes do not leak out.
            renderer.ScanOperators(form.Contents, form.GetResources(), GetState().GetStrokeAlpha(), form);

            if (renderer.stateStack.TryPop(out GraphicsState2 restored))
            {
                SetState(restored);
            }
        }

        public override void Visit(ConcatenateMatrix op)
        {
            GetState().MultiplyCtm(op.Matrix);
        }

        /// <summary>
        /// The three Bezier points are added through the CTM.
        /// </summary>
        public override void Visit(CurveTo op)
        {
            SetClipRect(ExtendByPoints(GetClipRect(), op.X1, op.Y1, op.X2, op.Y2, op.X3, op.Y3, GetState().GetCtm()));
        }

        /// <summary>
        /// In AnalysisOnly mode, text is not checked. Invisible fill replaces the text operator,
        /// while partial fill or a pattern under a soft mask flattens the text box. Otherwise a
        /// pattern fill is scanned.
        /// </summary>
        protected override void OnTextShown(TextShowOperator op)
        {
            if (!collectBounds)
            {
                return;
            }

            if (GetState().GetFillAlpha() <= renderer.alphaThreshold)
            {
                renderer.MarkForEndPath(owner, operatorIndex);
                return;
            }

            if (!CommonHelpers.IsWithinTolerance(GetState().GetFillAlpha(), 1, renderer.alphaThreshold) || GetState().NeedsRasterization())
            {
                AddTextBounds(op);
                return;
            }

            ScanPatternFill();
        }

        /// <summary>
        /// Builds the text box from the measured width and the font's ascent minus descent at the
        /// current size. The box is placed with the text matrix and then the CTM, and added as a
        /// region. Example: width 50, ascent 8 and descent -2 give a 50 by 10 box before the
        /// transforms.
        /// </summary>
        private void AddTextBounds(TextShowOperator op)
        {
            var text = op.Text;
            double fontSize = GetState().FontSize;
            var font = GetState().Font;
            var width = font.FontSet().MeasureString(text, fontSize);
            var height = font.FontSet().GetAscent(fontSize) -
                    font.FontSet().GetDescent(fontSize);
            var bounds = new Rectangle(0, 0, width, height, true);
            bounds = GetState().TextMatrix.Transform(bounds);
            SetClipRect(renderer.ExtendByRectangle(GetClipRect(), bounds));
            renderer.AddRegion(GetClipRect());
        }

        /// <summary>
        /// Stroking at or below the threshold alpha draws nothing visible, so the stroke is
        /// replaced with EndPath and the content marked as changed.
        /// </summary>
        private void HandleStroke()
        {
            if (GetState().GetStrokeAlpha() > renderer.alphaThreshold)
            {
                return;
            }

            renderer.MarkForEndPath(owner, operatorIndex);
            renderer.SetContentChanged(true);
        }

        /// <summary>
        /// Invisible fill replaces the operator. Otherwise, when bounds exist and are more than a
        /// single point, partial fill, non-normal blending or a pattern under a soft mask flattens
        /// the path area. Fully opaque normal painting goes on to the pattern check.
        /// </summary>
        protected override void OnPathPainted()
        {
            if (GetState().GetFillAlpha() < renderer.alphaThreshold)
            {
                renderer.MarkForEndPath(owner, operatorIndex);
                renderer.SetContentChanged(true);
                return;
            }

            if (!collectBounds || GetClipRect() == null || GetClipRect().IsPoint)
            {
                return;
            }

            if (!CommonHelpers.IsWithinTolerance(GetState().GetFillAlpha(), 1, renderer.alphaThreshold) || (GetState().GetBlendMode() != BlendMode.Normal && GetState().GetBlendMode() != BlendMode.Compatible) || GetState().NeedsRasterization())
            {
                renderer.AddRegion(GetClipRect());
                renderer.MarkForEndPath(owner, operatorIndex);
                return;
            }

            ScanPatternFill();
        }

        /// <summary>
        /// Scans the active pattern's content. If it needs flattening, the path area is added as a
        /// region. If it needs flattening or is wholly invisible, the paint operator becomes
        /// EndPath and the nearest preceding pattern color operator is deleted. Any other result
        /// leaves the content as it is.
        /// </summary>
        private void ScanPatternFill()
        {
            PageContent2 pattern = GetPatternForm();

            if (pattern == null)
            {
                return;
            }

            renderer.stateStack.Push(GetState().Clone());
            ContentScanVisitor scanner = new ContentScanVisitor(renderer, pattern.GetResources(), pattern.Contents, GetState().GetStrokeAlpha(), GetPatternName(), pattern);
            scanner.VisitOperators();

            if (renderer.stateStack.TryPop(out GraphicsState2 restored))
            {
                SetState(restored);
            }

            if (scanner.GetNeedsFallback() || scanner.GetNestedResult() == ImageClassification.Partial)
            {
                renderer.AddRegion(GetClipRect());
                renderer.MarkForEndPath(owner, operatorIndex);

                // Walks back from the position just before the current operator to find the color
                // operator that selected the pattern, stopping at the first one found.
                for(int i = operatorIndex - 1; i >=1; i--)
                { 
                    if(this.Operators[i] is SetAdvancedColor || this.Operators[i] is SetAdvancedColorStroke)
                    {
                        renderer.MarkForRemoval(owner, i);
                        break;
                    }
                }
                return;
            }

            // Only a wholly invisible pattern is dropped here; patterns that draw opaquely stay in
            // place.
            if (scanner.GetNestedResult() != ImageClassification.Invisible)
            {
                return;
            }

            renderer.MarkForEndPath(owner, operatorIndex);

            for (int i = operatorIndex - 1; i >= 1; i--)
            {
                if (this.Operators[i] is SetAdvancedColor || this.Operators[i] is SetAdvancedColorStroke)
                {
                    renderer.MarkForRemoval(owner, i);
                    break;
                }
            }
        }
    }
}
