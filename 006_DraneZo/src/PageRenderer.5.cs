using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.InteropServices;

/// <summary>
/// Renders page content to the drawing surface
/// </summary>
[ComVisible(true)]
[Validation(ValidationMode.Strict)]
internal sealed class PageRenderer : RenderBase<PageRenderer.RenderState, PageContext>
{
    private ViewHost viewHost;
    private RenderSurface surface;
    private LayoutManager layoutManager;
    private ResourceCache resourceCache;
    private readonly PathBuilder pathBuilder = new PathBuilder();
    private Stack<Tuple<string, FillMode>> pendingPaths = new Stack<Tuple<string, FillMode>>();

    /// <summary>
    /// PageRenderer constructor
    /// </summary>
    public PageRenderer(PageContext context, DocumentSource source)
        : base(context, source)
    {
    }

    /// <summary>
    /// PageRenderer constructor
    /// </summary>
    public PageRenderer(PageContext context, string fileName)
        : base(context, fileName)
    {
    }

    /// <summary>
    /// PageRenderer constructor
    /// </summary>
    public PageRenderer(PageContext context, Stream stream)
        : base(context, stream)
    {
    }

    /// <summary>
    /// Performs necessary actions after the content stream rendering
    /// </summary>
    public override void CloseOpenGroups()
    {
        // Ends every group that BeginGroup opened and that is still open, so that depth returns to
        // 0. The state's depth is the authority on how many groups are open.
        while (GetState().GetDepth() != 0)
        {
            surface.GetDrawingContext().EndGroup();

            RenderState state = GetState();
            state.SetDepth(state.GetDepth() - 1);

            // The stack can hold fewer entries than depth, because EndAnnotation pops an entry
            // without pushing it back. The count check avoids popping an empty stack.
            if (pendingPaths.Count > 0)
                pendingPaths.Pop();
        }

        // The base runs only after all groups on the drawing context are closed.
        base.CloseOpenGroups();
    }

    /// <summary>
    /// Moves the current point to the specified coordinate
    /// </summary>
    /// <param name="point"></param>
    public override void MoveTo(PointF point)
    {
        pathBuilder.MoveTo(point);
    }

    /// <summary>
    /// Appends a straight line segment from the current point to the specified coordinate
    /// </summary>
    /// <param name="point"></param>
    public override void LineTo(PointF point)
    {
        pathBuilder.LineTo(point);
    }

    /// <summary>
    /// Appends a Bezièr curve to the path.
    /// Current point will be replaced by the endpoint of the curve.
    /// </summary>
    public override void CurveTo(PointF point1, PointF point2, PointF point3)
    {
        pathBuilder.CurveTo(point1, point2, point3);
    }

    /// <summary>
    /// Adds a restangle to path
    /// </summary>
    /// <param name="r"></param>
    public override void AddRectangle(RectangleF r)
    {
        pathBuilder.AddRectangle(r);
    }

    /// <summary>
    /// Closes current path
    /// </summary>
    public override void ClosePath()
    {
        pathBuilder.Close();
    }

    /// <summary>
    /// Starts a group with the current path and clears the path
    /// </summary>
    public override void BeginGroup(FillMode filling)
    {
        // The id must be read before Reset clears the path.
        string name = pathBuilder.GetPathId();
        surface.GetDrawingContext().BeginGroup(name, GetState(), filling);

        pathBuilder.Reset();

        RenderState state = GetState();
        // Each BeginGroup adds one level. CloseOpenGroups later ends that many groups.
        state.SetDepth(state.GetDepth() + 1);

        // Name and fill mode are kept so EndAnnotation can reopen the same group after closing it
        // around the alternate text.
        pendingPaths.Push(Tuple.Create(name, filling));
    }

    /// <summary>
    /// Fills current path and clears it
    /// </summary>
    public override void FillPath(FillMode filling)
    {
        string name = pathBuilder.GetPathId();
        // Winding fills reference the path id with a "K" prefix. Other fill modes use the id as it
        // is.
        surface.GetDrawingContext().PaintPath(filling == FillMode.Winding ? "K" + name : name, GetState(), TextRenderModes.RenderMode.Fill);

        pathBuilder.Reset();
    }

    /// <summary>
    /// Strokes current path and clears it
    /// </summary>
    public override void StrokePath(FillMode filling)
    {
        string name = pathBuilder.GetPathId();
        surface.GetDrawingContext().PaintPath(filling == FillMode.Winding ? "K" + name : name, GetState(), TextRenderModes.RenderMode.Stroke);

        pathBuilder.Reset();
    }

    /// <summary>
    /// Paints a TextPath with It's current font, fill and stroke
    /// </summary>
    public override void DrawText()
    {
        // Text painting always uses the plain id, whatever the fill mode.
        surface.GetDrawingContext().PaintPath(pathBuilder.GetPathId(), GetState(), TextRenderModes.RenderMode.Text);
        pathBuilder.Reset();
    }

    /// <summary>
    /// Paints a string
    /// </summary>
    public override void DrawTextAt(string s, PointF point)
    {
        surface.GetDrawingContext().DrawString(s, point, GetState(), false);
    }

    /// <summary>
    /// Does nothing in this renderer.
    /// </summary>
    public override void ReserveTextSpace(string s, PointF point)
    {
    }

    public override bool BeginAnnotation(Annotation annotation, RectangleF r)
    {
        // Only Mcid-type annotations get alternate text. The method returns true for every
        // annotation.
        if (AnnotationHelper.GetElementType(annotation).Tag.Equals(AnnotationKinds.ElementType.Mcid))
            DrawElementWithAlt(annotation, r);

        return true;
    }

    /// <summary>
    /// Sets new image dimensions for drawing page in points
    /// </summary>
    public override void SetOutputSize(SizeF imageSizeInPoints)
    {
        base.SetOutputSize(imageSizeInPoints);

        // The surface is sized in points before the layout manager receives the same size.
        surface.SetDimensions(imageSizeInPoints.Width, imageSizeInPoints.Height);
        surface.SetPageSize(imageSizeInPoints);

        LayoutHelper.SetGraphics<RenderState, PageContext>(layoutManager, this, imageSizeInPoints);
    }

    /// <summary>
    /// Performs necessary actions before the page rendering
    /// </summary>
    public override void BeforePageRendering()
    {
        // The surface page is started before the base page work runs.
        surface.BeginPage();
        base.BeforePageRendering();
    }

    /// <summary>
    /// Performs necessary actions when document has been processed
    /// </summary>
    public override void ReleaseResources()
    {
        // Only the owner finishes the surface and writes the output, so the output is written
        // once. Other instances just release base resources.
        if (RenderBase<RenderState, PageContext>.Owners.IsOwner(this))
        {
            surface.Finish();
            viewHost.Write(GetOutput());

            surface = null;
            viewHost = null;
        }

        base.ReleaseResources();
    }

    public override void EndAnnotation(Annotation annotation)
    {
        // Mirrors the check in BeginAnnotation, so alt text is ended only for annotations that may
        // have started it.
        if (AnnotationHelper.GetElementType(annotation).Tag.Equals(AnnotationKinds.ElementType.Mcid)) {
            Tuple<string, FillMode> alt = null;
            // The innermost pending group is closed so that ending the alt text is not nested
            // inside it. It is then reopened with the same name and fill mode. Depth is not
            // changed, and the entry is not pushed back.
            if (pendingPaths.Count != 0) {
                alt = pendingPaths.Pop();
                surface.GetDrawingContext().EndGroup();
            }

            DrawElementWithAltEnd(annotation);

            if (alt != null) {
                surface.GetDrawingContext().BeginGroup(alt.Item1, GetState(), alt.Item2);
            }
        }
    }

    /// <summary>
    /// Paints the image
    /// </summary>
    public override void DrawImage(byte[] s, ImageFormatKind format, RectangleF r)
    {
        if (format == ImageFormatKind.Jpeg)
        {
            using (MemoryStream ms = new MemoryStream(s))
            {
                using (System.Drawing.Image image = System.Drawing.Image.FromStream(ms))
                {
                    // Only 24-bit RGB JPEGs whose resolution is not 96 dpi on either axis are
                    // re-encoded as PNG. All other images pass through unchanged.
                    if (image.PixelFormat == System.Drawing.Imaging.PixelFormat.Format24bppRgb && (image.HorizontalResolution != 96f || image.VerticalResolution != 96f))
                    {
                        MemoryStream ms2 = new MemoryStream();
                        image.Save(ms2, System.Drawing.Imaging.ImageFormat.Png);

                        s = ms2.ToArray();
                        format = ImageFormatKind.Png;
                    }
                }
            }
        }

        surface.GetDrawingContext().DrawImage(s, format, r, GetState());
    }

    private void DrawElementWithAlt(Annotation annotation, RectangleF r)
    {
        // DrawElementWithAltEnd checks the same property, so begin and end stay paired.
        if (AnnotationHelper.HasProperty(annotation, AnnotationKinds.PropertyKey.AltText))
        {
            string s = AnnotationHelper.GetStringProperty(annotation, AnnotationKinds.PropertyKey.AltText);
            surface.GetDrawingContext().BeginAltText(new TextAnnotation(r, s));
        }
    }

    private void DrawElementWithAltEnd(Annotation annotation)
    {
        if (AnnotationHelper.HasProperty(annotation, AnnotationKinds.PropertyKey.AltText))
        {
            surface.GetDrawingContext().EndAltText();
        }
    }

    /// <summary>
    /// File extension for images
    /// </summary>
    protected override string GetContentTypeName()
    {
        return @".svg";
    }

    [Validation(ValidationMode.Strict)]
    public sealed class RenderState : Pen
    {
        /// <summary>
        /// Number of groups opened while this state is current.
        /// </summary>
        private int depth;

        internal int GetDepth()
        {
            return this.depth;
        }

        internal void SetDepth(int value)
        {
            this.depth = value;
        }

        public override Pen Clone()
        {
            RenderState state = (RenderState)base.Clone();
            // A clone starts with depth 0, so it never counts groups that were opened on the
            // original.
            state.SetDepth(0);
            return state;
        }
    }
}
