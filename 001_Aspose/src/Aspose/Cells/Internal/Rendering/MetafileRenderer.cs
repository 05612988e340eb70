/*
 * Turns metafile drawing records into a tree of Garmenix canvases, paths, glyph runs and images,
 * whose root is exposed by Canvas. Each record callback builds a path or glyph run and stamps it
 * with the device context's pen, brush, fill mode and transform. It then adds the result to the
 * current canvas, mCanvas. SaveDC, IntersectClipRect and SelectClipPath open nested child canvases
 * and RestoreDC returns to a saved one, so clipping and saved state become nesting in the tree.
 * Between BeginPath and EndPath, LineTo, Polyline, PolyBezier, PolyPolyline and Polygon collect
 * figures into a temporary path instead of drawing, and FillPath, StrokePath or StrokeFillPath
 * later draws that path. Initialize has to run before drawing, because it hangs mCanvas under the
 * root and sets the metafile-to-output scale.
 */
using Aspose.Cells.Rendering;
using Aspose.Cells.Internal.Rendering.TrueType;
using Aspose.Cells.Internal.Rendering;
using Aspose.Cells.Internal.Imaging.Internal.MemoryStream.Streams;

namespace Aspose.Cells.Internal.Rendering
{
    using System.Drawing;
    using System.Drawing.Drawing2D;

    internal class MetafileRenderer : MetafileRecordHandler
    {
        internal TextHandler TextHandler
        {
            get
            {
                return _textHandler;
            }
        }

        private TextHandler _textHandler;

        /// <summary>
        ///   Temp path when listing points 
        /// </summary>
        private GarmenixPath mTempPath;

        /// <summary>
        ///  Temp figure when listing points 
        /// </summary>
        private GarmenixPathFigure mTempFigure;

        /// <summary>
        ///  Determine if we are listing points
        /// </summary>
        private bool mIsTempPath = false;

        /// <summary>
        ///  DC save restore
        /// </summary>
        internal readonly System.Collections.Stack CanvasStack = new System.Collections.Stack();

        /// <summary>
        ///  Current canvas
        /// </summary>
        private GarmenixCanvas mCanvas = new GarmenixCanvas();

        /// <summary>
        ///  Root canvas, where we hold all the data
        /// </summary>
        private readonly GarmenixCanvas mRootCanvas = new GarmenixCanvas();

        /// <summary>
        ///  The bounds of the metafile
        /// </summary>
        private RectangleF mBoundRect = new RectangleF();

        /// <summary>
        /// Whether unsupported record met.
        /// </summary>
        internal bool IsUnsupportedRecordMet = false;

        internal MetafileRenderer(MetafileContext context, TextHandler textHandler) : base(context)
        {
            mIsRenderer = true;
            // The text handler is kept for Arabic text handling and font substitution in
            // AddGlyphs.
            _textHandler = textHandler;
        }

        internal override void Initialize(PointF origin, SizeF size)
        {
            // TransformCanvas builds the root transform from the output origin and size and
            // attaches the current canvas beneath the root.
            TransformCanvas(origin, size);
        }

        internal override void TextOut(PointF origin, string text)
        {
            AddText(origin, text);
        }

        internal override void ExtTextOut(PointF origin, string text)
        {
            AddText(origin, text);
        }

        /// <summary>
        /// Add text to the canvas
        /// </summary>
        /// <param name="origin">The origin point</param>
        /// <param name="text">The string to add</param>
        private void AddText(PointF origin, string text)
        {
            AddGlyphs(origin, text);

            // With UpdateCP set in the text alignment, the current position moves to the text
            // origin after the text is added; otherwise it stays where it was.
            if ((DC.TextAlign & GdiTextAlign.UpdateCP) == GdiTextAlign.UpdateCP)
                CurrentPosition = origin;
        }

        internal override void SetPixel(PointF position, Color color)
        {
            // A pixel is drawn as a zero-length line that carries its own pen in the given color,
            // so SetUpAndAddPath is called without stroke and keeps that pen instead of taking the
            // DC pen.
            GarmenixPath path = GarmenixPath.FromLine(position, position);
            path.Pen = new AsposePen(color);
            SetUpAndAddPath(path, false, false);
        }

        internal override void LineTo(PointF endPoint)
        {
            // Inside BeginPath/EndPath the segment from the current position is appended to the
            // open figure and nothing is drawn yet.
            if (mIsTempPath)
            {
                TempFigureCreate();
                mTempFigure.AddPolyLine(new PointF[] {CurrentPosition, endPoint});
            }
            else
            {
                GarmenixPath path = GarmenixPath.FromLine(CurrentPosition, endPoint);
                SetUpAndAddPath(path, true, false);
            }
        }

        internal override void Rectangle(RectangleF bounds)
        {
            GarmenixPath path = GarmenixPath.CreateRectanglePath(bounds);
            // Both flags are true, so the rectangle is outlined with the DC pen and filled with
            // the DC brush; DrawRectangle and FillRectangle below each use only one of them.
            SetUpAndAddPath(path, true, true);
        }

        internal void DrawRectangle(RectangleF bounds)
        {
            GarmenixPath path = GarmenixPath.CreateRectanglePath(bounds);
            SetUpAndAddPath(path, true, false);
        }

        internal override void FillRectangle(RectangleF bounds)
        {
            GarmenixPath path = GarmenixPath.CreateRectanglePath(bounds);
            SetUpAndAddPath(path, false, true);
        }

        internal void FillRectangle(RectangleF bounds, Brush brush)
        {
            GarmenixPath path = GarmenixPath.CreateRectanglePath(bounds);
            path.Brush = brush;

            // The supplied brush replaces the DC brush and no pen is set; with a null brush
            // nothing is added.
            if (path.Brush == null)
                return;


            path.FillMode = MapFillMode(DC.FillMode);
            path.RenderTransform = DC.Transform;
            mCanvas.Add(path);
        }

        internal override void Polyline(PointF[] points)
        {
            if (mIsTempPath)
            {
                TempFigureCreate();
                mTempFigure.AddPolyLine(points);
            }
            else
            {
                GarmenixPath path = MetafileFigureFactory.CreatePoly(points, false);
                SetUpAndAddPath(path, true, false);
            }
        }


        internal override void PolyBezier(PointF[] points)
        {
            if (mIsTempPath)
            {
                // In path mode the first Bezier point becomes the current position before the
                // points are appended to the open figure.
                if (points.Length > 0)
                {
                    CurrentPosition = points[0];
                }

                TempFigureCreate();
                mTempFigure.AddPolyBezier(points);
            }
            else
            {
                GarmenixPath path = MetafileFigureFactory.CreateBezier(points);
                SetUpAndAddPath(path, true, false);
                // The drawn path is remembered in mTempPath, so a following FillPath, StrokePath
                // or SelectClipPath acts on this shape; several shape methods below do the same.
                mTempPath = path;
            }
        }

        internal override void PolyPolyline(PointF[][] points)
        {
            if (mIsTempPath)
            {
                TempFigureCreate();
                for (int i = 0; i < points.GetLength(0); i++)
                {
                    // Every sub-polyline goes into the same open figure rather than opening a
                    // figure of its own.
                    mTempFigure.AddPolyLine(points[i]);
                }
            }
            else
            {
                GarmenixPath path = MetafileFigureFactory.CreatePolyPoly(points, false);
                SetUpAndAddPath(path, true, false);
                mTempPath = path;
            }
        }

        internal override void Polygon(PointF[] points)
        {
            if (mIsTempPath)
            {
                TempFigureCreate();
                mTempFigure.AddPolyLine(points);
            }
            else
            {
                GarmenixPath path = MetafileFigureFactory.CreatePoly(points, true);
                SetUpAndAddPath(path, true, true);
                mTempPath = path;
            }
        }

        internal void FillPolygon(PointF[] points)
        {
            GarmenixPath path = MetafileFigureFactory.CreatePoly(points, true);
            SetUpAndAddPath(path, false, true);
            mTempPath = path;
        }

        internal void DrawPolygon(PointF[] points)
        {
            GarmenixPath path = MetafileFigureFactory.CreatePoly(points, true);
            SetUpAndAddPath(path, true, false);
        }

        internal override void PolyPolygon(PointF[][] points)
        {
            GarmenixPath path = MetafileFigureFactory.CreatePolyPoly(points, true);
            SetUpAndAddPath(path, true, true);
            mTempPath = path;
        }

        internal override void Arc(RectangleF bounds, PointF start, PointF end)
        {
            GarmenixPath path = MetafileFigureFactory.CreateArc(bounds, start, end);
            SetUpAndAddPath(path, true, false);
            mTempPath = path;
        }

        internal void DrawArc(RectangleF bounds, float startAngle, float sweepAngle)
        {
            GarmenixPath path = MetafileFigureFactory.CreateArc(bounds, startAngle, sweepAngle);
            SetUpAndAddPath(path, true, false);
        }

        internal override void Ellipse(RectangleF bounds)
        {
            GarmenixPath path = MetafileFigureFactory.CreateEllipse(bounds);
            SetUpAndAddPath(path, true, true);
            mTempPath = path;
        }

        internal void DrawEllipse(RectangleF bounds)
        {
            GarmenixPath path = MetafileFigureFactory.CreateEllipse(bounds);
            SetUpAndAddPath(path, true, false);
        }

        internal void FillEllipse(RectangleF bounds)
        {
            GarmenixPath path = MetafileFigureFactory.CreateEllipse(bounds);
            SetUpAndAddPath(path, false, true);
            mTempPath = path;
        }

        internal override void Pie(RectangleF bounds, PointF start, PointF end)
        {
            GarmenixPath path = MetafileFigureFactory.CreatePie(bounds, start, end);
            SetUpAndAddPath(path, true, true);
            mTempPath = path;
        }

        internal void DrawPie(RectangleF bounds, float startAngle, float sweepAngle)
        {
            GarmenixPath path = MetafileFigureFactory.CreatePie(bounds, startAngle, sweepAngle);
            SetUpAndAddPath(path, true, false);
            mTempPath = path;
        }

        internal void FillPie(RectangleF bounds, float startAngle, float sweepAngle)
        {
            GarmenixPath path = MetafileFigureFactory.CreatePie(bounds, startAngle, sweepAngle);
            SetUpAndAddPath(path, false, true);
        }

        internal void DrawCurve(PointF[] points, float tension)
        {
            // The cardinal spline with the given tension is converted to Bezier control points and
            // drawn as an open Bezier; DrawClosedCurve and FillClosedCurve ask for the closed
            // conversion.
            PointF[] pts = MetafileFigureFactory.CardinalToBezier(points, false, tension);
            DrawBezier(pts);
        }

        internal void DrawClosedCurve(PointF[] points, float tension)
        {
            PointF[] pts = MetafileFigureFactory.CardinalToBezier(points, true, tension);
            DrawBezier(pts);
        }

        internal void DrawBezier(PointF[] points)
        {
            GarmenixPath path = MetafileFigureFactory.CreateBezier(points);
            SetUpAndAddPath(path, true, false);
        }

        internal void FillClosedCurve(PointF[] points, float tension)
        {
            PointF[] pts = MetafileFigureFactory.CardinalToBezier(points, true, tension);
            FillBezier(pts);
        }

        internal void FillBezier(PointF[] points)
        {
            GarmenixPath path = MetafileFigureFactory.CreateBezier(points);
            SetUpAndAddPath(path, false, true);
        }

        internal void DrawPath(PointF[] points, PathPointType[] pointTypes, bool closed)
        {
            GarmenixPath path = MetafileFigureFactory.CreatePath(points, pointTypes, closed);
            SetUpAndAddPath(path, true, false);
        }

        internal void FillPath(PointF[] points, PathPointType[] pointTypes, bool closed)
        {
            GarmenixPath path = MetafileFigureFactory.CreatePath(points, pointTypes, closed);
            SetUpAndAddPath(path, false, true);
        }

        internal override void Chord(RectangleF bounds, PointF start, PointF end)
        {
            GarmenixPath path = MetafileFigureFactory.CreateChord(bounds, start, end);
            SetUpAndAddPath(path, true, true);
        }

        internal override void RoundRect(RectangleF bounds, SizeF ellipse)
        {
            GarmenixPath path = MetafileFigureFactory.CreateRoundRect(bounds, ellipse);
            SetUpAndAddPath(path, true, true);
        }

        internal override void StretchBlt(RectangleF srcBounds, RectangleF dstBounds, byte[] imageBytes)
        {
            GarmenixCanvas canvasParent = new GarmenixCanvas();
            // Large destinations get an image stored at reduced size and scaled back up by an
            // inner canvas. A 12000 x 3000 destination gives scale 4, so the image is placed at a
            // quarter of the destination coordinates with size 3000 x 750, and the inner matrix
            // multiplies by 4 to restore 12000 x 3000.
            float scaleX = GetImageScale(dstBounds.Width, dstBounds.Height);
            PointF newLocation = new PointF(dstBounds.Left / scaleX, dstBounds.Top / scaleX);
            SizeF newSize = new SizeF(dstBounds.Width / scaleX, dstBounds.Height / scaleX);
            GarmenixImage img = new GarmenixImage(newLocation, newSize, imageBytes);
            GarmenixCanvas canvas = new GarmenixCanvas();
            canvas.RenderTransform = new Matrix(scaleX, 0f, 0f, scaleX, 0f, 0f);
            canvas.Add(img);
            canvasParent.Add(canvas);
            // The outer canvas carries the DC transform, so the inner scale-up is applied first
            // and the world transform after it.
            canvasParent.RenderTransform = DC.Transform;
            mCanvas.Add(canvasParent);
        }

        internal void StretchBlt(RectangleF srcBounds, RectangleF dstBounds, Matrix matrix, Color bkColor, GdiRasterOperation dwRop, byte[] imageBytes)
        {
            GarmenixCanvas canvasParent = new GarmenixCanvas();

            float scaleX = GetImageScale(dstBounds.Width, dstBounds.Height);
            PointF newLocation = new PointF(dstBounds.Left / scaleX, dstBounds.Top / scaleX);
            SizeF newSize = new SizeF(dstBounds.Width / scaleX, dstBounds.Height / scaleX);
            GarmenixImage img = new GarmenixImage(newLocation, newSize, imageBytes);
            img.Rop = dwRop;
            GarmenixCanvas canvas = new GarmenixCanvas();
            canvas.RenderTransform = new Matrix(scaleX, 0f, 0f, scaleX, 0f, 0f);
            canvas.Add(img);
            canvasParent.Add(canvas);
            canvasParent.RenderTransform = DC.Transform;
            // The record's own matrix is multiplied onto the DC transform of the outer canvas, and
            // the raster operation travels with the image.
            canvasParent.RenderTransform.Multiply(matrix);
            mCanvas.Add(canvasParent);
        }

        /// <summary>
        /// Returns a power of two. Sizes up to 10000 on both sides give 1; once either side exceeds
        /// 10000, both are halved until each is at most 5000. For example, 12000 x 3000 becomes
        /// 6000 x 1500 and then 3000 x 750, giving 4. A 9000 x 9000 destination stays at 1 because
        /// the loop never starts.
        /// </summary>
        private static float GetImageScale(float destWidth, float destHeight)
        {
            float MaxImageSize = 1000.0f * 10;
            float allowedMaxImageSize = 1000.0f * 5;
            float currentScale = 1f;
            float width = destWidth;
            float height = destHeight;
            if (width > MaxImageSize || height > MaxImageSize)
            {
                while (width > allowedMaxImageSize || height > allowedMaxImageSize)
                {
                    width /= 2.0f;
                    height /= 2.0f;
                    currentScale *= 2.0f;
                }
            }
            return currentScale;
        }        

        internal override void IntersectClipRect(RectangleF clipRect)
        {
            // The clip becomes a new child of the current canvas and later drawing goes into it,
            // so repeated calls narrow clipping by nesting until RestoreDC or a copy or default
            // SelectClipPath moves elsewhere.
            GarmenixPath path = new GarmenixPath(clipRect);
            GarmenixCanvas canvas = new GarmenixCanvas();
            canvas.Clip = path;
            mCanvas.Add(canvas);
            mCanvas = canvas;
        }

        /// <summary>
        /// Stroke takes the DC pen and fill takes the DC brush. A fill under the XorPen binary
        /// raster operation is still added but sets IsUnsupportedRecordMet. A path left with
        /// neither pen nor brush is dropped; a pen set beforehand, as in SetPixel, keeps the path.
        /// </summary>
        private void SetUpAndAddPath(GarmenixPath path, bool isStroke, bool isFill)
        {
            if (isStroke)
            {
                path.Pen = AsposePen.FromGdiPen(DC.Pen);
            }
            if (isFill)
            {
                path.Brush = DC.Brush;
                if (DC.BinaryRasterOperation == GdiBinaryRasterOperation.XorPen)
                {
                    IsUnsupportedRecordMet = true;
                }
            }
            if (path.Pen == null && path.Brush == null)
                return;

            path.FillMode = MapFillMode(DC.FillMode);
            path.RenderTransform = DC.Transform;
            mCanvas.Add(path);
        }

        [Aspose.Cells.Internal.Porting.JavaThrows(true)]
        internal static FillMode MapFillMode(GdiFillMode mode)
        {
            switch (mode)
            {
                case GdiFillMode.Alternate:
                    return FillMode.Alternate;
                case GdiFillMode.Winding:
                    return FillMode.Winding;
                default:
                    throw PalInternal.BuildCellsException(Internal.ExceptionType.InvalidData, "Unknown GDI fill mode[" + mode.ToString() + "].");
            }
        }

        /// <summary>
        /// Builds the root matrix from metafile units to output. When both size components are
        /// negative, no scaling is applied. Otherwise the scale is target size over metafile size,
        /// so a 200 x 100 metafile drawn into 400 x 50 gives 2 and 0.5. If either area is zero or
        /// negative, 0.0001 replaces both ratios.
        /// </summary>
        private void TransformCanvas(PointF origin, SizeF size)
        {
            SizeF metafileSize = Metafile.Size;
            float scaleX, scaleY;
            if (size.Width < 0 && size.Height < 0)
            {
                scaleX = 1;
                scaleY = 1;
            }
            else
            {
                scaleX = size.Width / metafileSize.Width;
                scaleY = size.Height / metafileSize.Height;
                if (metafileSize.Width * metafileSize.Height <= 0 || size.Width * size.Height <= 0)
                {
                    scaleX = 0.0001f;
                    scaleY = 0.0001f;
                }
            }
            // The matrix scales and then offsets by origin. The translation below is prepended, so
            // Location is moved to (0,0) first, and a metafile point at Location.X + 10 lands at
            // origin.X + 10 * scaleX.
            mRootCanvas.RenderTransform = new Matrix(scaleX, 0, 0, scaleY, origin.X, origin.Y);

            // Translate the upper left of the metafile location to (0,0)
            mRootCanvas.RenderTransform.Translate(-Metafile.Location.X, -Metafile.Location.Y);
            // Hanging the current canvas under the root is what lets everything drawn later reach
            // Canvas.
            mRootCanvas.Add(mCanvas);
        }

        /// <summary>
        /// Builds one canvas holding the text run, under the DC transform combined with the glyph
        /// transform, and places its background rectangle before it.
        /// </summary>
        private void AddGlyphs(PointF origin, string text)
        {
            GlyphsFont glyphsFont = DC.GlyphFont;
            text = _textHandler.HandleArabicText(text);
            // If the selected font cannot show the text, a symbolic font is retried with each code
            // moved to 0xF000 plus its low byte, so 0x41 becomes 0xF041. If that also fails, the
            // text handler may name a substitute font; a null name keeps the original font.
            if (!FontConfigsHelper.GetFontCache().IsFontCanShowText(glyphsFont.Name, glyphsFont.Style, text))
            {
                // For symbolic fonts, map the char codes into the 0xF000 range and try them.
                string strSymbolic = null;
                if (glyphsFont.TTFont.IsSymbolic)
                {
                    System.Text.StringBuilder strbldChars = new System.Text.StringBuilder(text.Length);
                    for (int j = 0; j < text.Length; j++)
                    {
                        int c = (int)text[j];
                        strbldChars.Append((char)((c & 0xff) + 0xf000));
                    }
                    strSymbolic = strbldChars.ToString();
                }

                if (strSymbolic != null && FontConfigsHelper.GetFontCache().IsFontCanShowText(glyphsFont.Name, glyphsFont.Style, strSymbolic))
                {
                    text = strSymbolic;
                }
                else
                {
                    string fontName = _textHandler.GetSubstituteFontName(glyphsFont.Name, glyphsFont.Style, text);
                    if(fontName != null)
                    {
                        glyphsFont = GlyphsFont.FetchFont(fontName, glyphsFont.Size, glyphsFont.Style);
                    }                    
                }
            }

            GarmenixGlyphs glyphs = new GarmenixGlyphs(glyphsFont, DC.TextColor, origin, DC.CharacterExtra, text);
            if (glyphsFont.IsUnderline)
            {
                glyphs.FontUnderlineType = FontUnderlineType.Single;
            }

            GarmenixCanvas canvas = new GarmenixCanvas();
            canvas.RenderTransform = DC.Transform;
            // GetGlyphsTransform receives origin by reference and may rewrite it, so origin is
            // only used after this call.
            canvas.RenderTransform.Multiply(DC.GetGlyphsTransform(ref origin, glyphs.Size, glyphs.GlyphsFont));
            
            // The signs of the text-out scales mirror the canvas. Dividing the origin by the same
            // sign, so origin X 50 with sign -1 becomes -50, brings the run's start back to X 50
            // once the prepended mirror is applied.
            float sx = System.Math.Sign(DC.TextoutXScale);
            float sy = System.Math.Sign(DC.TextoutYScale);
            canvas.RenderTransform.Scale(sx, sy);
            glyphsFont = GlyphsFont.FetchFont(glyphsFont.Name, glyphsFont.Size, glyphsFont.Style);
            glyphs.Origin = new PointF(origin.X / sx, origin.Y / sy);
            // With per-character advances, each character gets its own glyph run at a running x
            // position. OutputDx is consumed one entry per UTF-16 unit, so a character that
            // converts to two units advances by two entries. Advances of 10 and 12 put the second
            // character at origin X + 10 and the third at origin X + 22.
            if (DC.OutputDx != null)
            {
                float xLocation = origin.X;
                Int32Char[] chars = Int32CharUtil.Instance.StringToInt32CharArray(text);
                int index = 0;
                for (int i = 0; i < chars.Length; i++)
                {
                    PointF textPointLocation = new PointF(xLocation / sx, origin.Y / sy);
                    string subText = Int32CharUtil.Instance.Int32CharToInt16CharString(chars[i].CharCode);
                    GarmenixGlyphs glyph = new GarmenixGlyphs(glyphsFont, DC.TextColor, textPointLocation, DC.CharacterExtra, subText);
                    if (glyphsFont.IsUnderline)
                    {
                        glyph.FontUnderlineType = FontUnderlineType.Single;
                    }

                    canvas.Add(glyph);
                    for (int j = 0; j < subText.Length; j++)
                    {
                        xLocation += (float)DC.OutputDx[index++];
                    }
                }
            }
            else
            {
                glyphs.GlyphsFont = glyphsFont;
                canvas.Add(glyphs);
            }

            // The background is added to the current canvas before the text canvas, so it is drawn
            // beneath the text.
            FillGlyphsBackground(glyphs, canvas);
            mCanvas.Add(canvas);
        }

        /// <summary>
        /// Covers the whole run's rectangle with the DC background color. Nothing is added when the
        /// mode is transparent and the color is white; any other combination, including transparent
        /// with a non-white color, adds the rectangle.
        /// </summary>
        private void FillGlyphsBackground(GarmenixGlyphs glyphs, GarmenixCanvas parentCanvas)
        {
            RectangleF rect = new RectangleF(glyphs.Origin, glyphs.Size);
            GarmenixPath path = GarmenixPath.CreateRectanglePath(rect);
            path.Brush = new System.Drawing.SolidBrush(DC.BackgroundColor);

            if (DC.BackgroundMode == GdiBackgroundMode.Transparent
                && DC.BackgroundColor.R == 255
                && DC.BackgroundColor.G == 255
                && DC.BackgroundColor.B == 255)
                return;

            // The text canvas transform is cloned and shifted up by the font ascent, so the
            // rectangle sits above the glyph origin rather than below it.
            path.RenderTransform = parentCanvas.RenderTransform.Clone();

            path.RenderTransform.Translate(0,
                                           -glyphs.GlyphsFont.Ascent);

            mCanvas.Add(path);
        }

        internal GarmenixCanvas Canvas
        {
            get
            {
                // The root carries the metafile-to-output transform, so this is the tree to
                // render, not the current drawing canvas.
                return mRootCanvas;
            }
        }


        /// <summary>
        /// create temporary path figure if not exists
        /// </summary>
        private void TempFigureCreate()
        {
            if (mTempFigure == null)
                mTempFigure = new GarmenixPathFigure();
        }

        internal void StartNewFigure()
        {
            // Commits the open figure to the temporary path as an open figure; CloseFigure does
            // the same but closed, and both do nothing when no figure is open.
            AddCurrentFigure(false);
        }

        internal void CloseFigure()
        {
            AddCurrentFigure(true);
        }

        /// <summary>
        /// Begin to save temp path
        /// </summary>
        internal void BeginPath()
        {
            // Entering path mode discards any earlier temporary path, including one remembered
            // from a directly drawn shape.
            mIsTempPath = true;
            mTempPath = new GarmenixPath();
            mTempFigure = null;
        }

        /// <summary>
        /// We got everything, let's show it
        /// </summary>
        internal void EndPath()
        {
            // The last figure is committed open and the transform is captured now. Path mode ends,
            // but the path stays in mTempPath until it is filled, stroked, used as a clip or
            // dropped by RestoreDC.
            AddCurrentFigure(false);
            SetTempPathRenderTransformIfNotSet();
            mIsTempPath = false;
        }

        internal void SetTempPathRenderTransformIfNotSet()
        {
            if (mIsTempPath && mTempPath.RenderTransform == null)
            {
                // The DC transform is cloned, so later changes to the DC matrix leave the captured
                // one unchanged; a transform that is already set is kept.
                mTempPath.RenderTransform = DC.Transform.Clone();
            }
        }

        /// <summary>
        /// Close the temp figure and add to the temp path
        /// </summary>
        private void AddCurrentFigure(bool closed)
        {
            if (mTempFigure == null)
                return;

            // Each committed figure also refreshes the path's fill mode from the DC; clearing
            // mTempFigure makes the next segment start a new figure.
            mTempFigure.IsClosed = closed;
            mTempPath.FillMode = MapFillMode(DC.FillMode);
            mTempPath.Add(mTempFigure);

            mTempFigure = null;
        }

        /// <summary>
        /// Fill the temp path
        /// </summary>
        internal void FillPath()
        {
            // Nothing is drawn without a temporary path or a DC brush. The open figure is
            // committed closed before filling.
            if (mTempPath == null || DC.Brush == null)
                return;

            AddCurrentFigure(true);
            mTempPath.Brush = DC.Brush;

            DrawTempPath();
        }

        /// <summary>
        /// Stroke the temp path
        /// </summary>
        internal void StrokePath()
        {
            if (mTempPath == null || DC.Pen == null)
                return;

            // The open figure is committed open here, so the stroke is not joined back to its
            // start.
            AddCurrentFigure(false);

            mTempPath.Pen = AsposePen.FromGdiPen(DC.Pen);
            DrawTempPath();
        }

        /// <summary>
        /// Stroke and fill the temp path
        /// </summary>
        internal void StrokeFillPath()
        {
            // The path is drawn when either a pen or a brush is present, and each attribute is
            // taken from the DC as it stands.
            if (mTempPath == null || (DC.Brush == null && DC.Pen == null))
                return;

            AddCurrentFigure(false);

            mTempPath.Brush = DC.Brush;
            mTempPath.Pen = AsposePen.FromGdiPen(DC.Pen);

            DrawTempPath();
        }

        /// <summary>
        /// Save DC
        /// </summary>
        internal void SaveDC()
        {
            // The new canvas is nested under the current one and the current one is pushed. Clips
            // added after the save hang below the new canvas, so returning to the pushed canvas in
            // RestoreDC leaves them behind.
            GarmenixCanvas canvas = new GarmenixCanvas();
            mCanvas.Add(canvas);
            CanvasStack.Push(mCanvas);
            mCanvas = canvas;
        }

        /// <summary>
        /// Restore DC
        /// </summary>
        internal void RestoreDC()
        {
            // Stack.Pop throws InvalidOperationException when RestoreDC has no matching SaveDC.
            // Any temporary path and figure are dropped as well.
            mCanvas = (GarmenixCanvas)CanvasStack.Pop();

            // Clear the temp path
            mTempPath = null;
            mTempFigure = null;
        }

        /// <summary>
        /// Draw the temp path
        /// </summary>
        private void DrawTempPath()
        {
            // Clearing mTempPath after adding it makes a second fill or stroke without a new path
            // return early.
            mTempPath.FillMode = MapFillMode(DC.FillMode);
            mCanvas.Add(mTempPath);
            mTempPath = null;
        }

        /// <summary>
        /// Select a clip path
        /// </summary>
        internal void SelectClipPath(GdiRegionMode mode)
        {
            // The open figure is committed closed so it can serve as a clip region.
            AddCurrentFigure(true);

            GarmenixCanvas canvas = new GarmenixCanvas();
            switch (mode)
            {
                case GdiRegionMode.RGN_AND:
                    // The temporary path clips a new child of the current canvas. If that path was
                    // already drawn onto the current canvas, as shapes that set mTempPath are, it
                    // is removed so that it only clips.
                    canvas.Clip = mTempPath;
                    mCanvas.Add(canvas);
                    mCanvas.GetChildren().Remove(mTempPath);
                    mCanvas = canvas;
                    mTempPath = null;
                    break;
                case GdiRegionMode.RGN_COPY:
                    // The new canvas becomes a sibling under the current canvas's parent, so the
                    // current canvas's clip no longer applies; with no parent, only the temporary
                    // path is cleared.
                    if (mCanvas.Parent != null)
                    {
                        mCanvas.Parent.Add(canvas);
                        mCanvas = canvas;
                        mCanvas.Clip = mTempPath;
                    }
                    mTempPath = null;
                    break;
                default:
                    // Any other mode attaches the clip canvas directly to the root, leaving every
                    // nested clip behind.
                    canvas.Clip = mTempPath;
                    mRootCanvas.Add(canvas);
                    mCanvas = canvas;
                    mTempPath = null;
                    break;
            }
        }

        /// <summary>
        /// Select a clip path
        /// </summary>
        internal void SelectClipPath(GdiRegionMode mode, GarmenixPath path)
        {
            AddCurrentFigure(true);

            GarmenixCanvas canvas = new GarmenixCanvas();
            // Only RGN_COPY does anything beyond committing the figure: it clips a new sibling of
            // the current canvas with the given path.
            if (mode == GdiRegionMode.RGN_COPY)
            {
                if (mCanvas.Parent != null)
                {
                    mCanvas.Parent.Add(canvas);
                    mCanvas = canvas;
                    mCanvas.Clip = path;
                }
                mTempPath = null;
            }
        }

        internal void AddCanvas(GarmenixCanvas canvas)
        {
            // The canvas is inserted into the current canvas, so it lies inside any clip in
            // effect.
            mCanvas.Add(canvas);
        }

        /// <summary>
        ///  current canvas
        /// </summary>
        internal GarmenixCanvas CurCanvas
        {
            get { return mCanvas; }
            set { mCanvas = value; }
        }

        internal RectangleF BoundRect
        {
            get { return mBoundRect; }
            set { mBoundRect = value; }
        }
    }
}
