/*
 * Wraps a System.Drawing Graphics so that drawing, clipping and transform calls are passed
 * straight to it. SetGraphics must run before any drawing or transform method, because each of
 * those dereferences the stored Graphics. Transforms are kept only in the Graphics object's own
 * matrix. A canvas made by CreateTransformed shares the same Graphics, so its translation also
 * moves the source canvas, and Release disposes that shared object. BuildPolylinePath turns
 * coordinate arrays into a GraphicsPath, skipping vertices that lie within one unit of the last
 * kept one.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System;
using System.Collections.Concurrent;



namespace DraneZo.Drawing
{
    internal class GraphicsCanvas : GraphicsElement
    {
        /// <summary>
        /// Pre-boxed booleans that callers can reuse instead of boxing a new bool each time.
        /// </summary>
        public static readonly object TrueValue = true;
        public static readonly object FalseValue = false;

        /// <summary>
        /// Every drawing and transform method uses this. It stays null until SetGraphics is called.
        /// </summary>
        protected internal Graphics graphics;

        protected int Quality;
        protected int Style;
        /// <summary>
        /// Defaults to 32-bit ARGB and is carried over by the copy constructor.
        /// </summary>
        protected PixelFormat pixelFormat = PixelFormat.Format32bppArgb;

        protected internal double Zoom;

        /// <summary>
        /// SetGraphics sets this to 1.
        /// </summary>
        protected internal int Phase;

        /// <summary>
        /// IsRenderable reports false until SetVisible(true) is called.
        /// </summary>
        protected internal bool visible = false;

        private QuantizedColor quantizedColor;

        private static bool fastPathEnabled = false;
        private static bool debugMode = false;

        /// <summary>
        /// Copies Quality, Style, pixelFormat and visible only. The Graphics, Zoom and Phase keep
        /// their defaults, so a copy needs SetGraphics before it can draw.
        /// </summary>
        protected internal GraphicsCanvas(GraphicsCanvas source) : base(source)
        {
            Quality = source.Quality;
            Style = source.Style;
            pixelFormat = source.pixelFormat;
            visible = source.visible;
        }

        protected internal GraphicsCanvas()
        {
        }

        // This function assigns the given Graphics object to this raster object.
        protected internal virtual void SetGraphics(Graphics g)
        {
            graphics = g;
            Phase = 1;
        }

        // This function returns a new instance of GraphicsElement which
        // points to the clipped raster object
        protected internal virtual GraphicsElement CreateTransformed(float x, float y, float w, float h)
        {
            // The new canvas draws through the same Graphics object, so the translation applied
            // next changes that shared matrix.
            GraphicsCanvas newRas = new GraphicsCanvas(this);
            newRas.SetGraphics(graphics);
            newRas.Translate(x, y);
            // The clip starts at 0,0 in the translated space, which is (x, y) in the earlier
            // coordinates. For example, x=10, y=20, w=100, h=50 covers 10..110 by 20..70.
            newRas.SetClipRect(0, 0, w, h);
            return newRas;
        }

        #region Dispose model 

        internal override GraphicsElement Clone4()
        {
            // The copy has no Graphics until SetGraphics is called on it.
            var ras = new GraphicsCanvas(this);
            return ras;
        }

        internal override void Release()
        {
            // Disposes the Graphics, which any canvas made by CreateTransformed from this one also
            // uses.
            graphics.Dispose();
        }

      

        #endregion

        protected internal virtual bool DrawImage(Image iImage, int x, int y, Color color, Graphics.DrawImageAbort cb)
        {
            // Only the image area is filled with the colour before drawing.
            using (var brush = new SolidBrush(color)) graphics.FillRectangle(brush, x, y, iImage.Width, iImage.Height);
            // The image is drawn after the fill, so its transparent pixels show the fill colour.
            graphics.DrawImage(iImage, x, y);
            return true; ;
        }

        protected internal virtual bool DrawImage(Image iImage, int x, int y, Graphics.DrawImageAbort cb)
        {
            graphics.DrawImage(iImage, x, y);
            return true;
        }

        protected internal virtual bool DrawImage(Image iImage, int x, int y, int width, int height, Color color, Graphics.DrawImageAbort cb)
        {
            // Unlike the first overload, the fill colour is first passed through ToColorWrapper.
            using (var brush = new SolidBrush(ToColorWrapper(color).Color)) graphics.FillRectangle(brush, x, y, width, height);
            graphics.DrawImage(iImage, x, y, width, height);
            return true;
        }

        protected internal virtual bool DrawImage(Image iImage, int x, int y, int width, int height, Graphics.DrawImageAbort cb)
        {
            graphics.DrawImage(iImage, x, y, width, height);
            return true;
        }

        protected internal virtual bool DrawImage(Image iImage, int x, int y, int width, int height, int sx1, int sx2, int sx3, int sx4, Color color, Graphics.DrawImageAbort cb)
        {
            // Here width and height act as a second corner rather than sizes. The rectangle spans
            // between the two corners in either order: x=10, width=4 gives left 4 and width 6.
            Rectangle dest = new Rectangle(Math.Min(x, width), Math.Min(y, height), Math.Abs(width - x), Math.Abs(height - y));
            using (var brush = new SolidBrush(ToColorWrapper(color).Color)) graphics.FillRectangle(brush, dest);
            // The source origin is (sx1, sx2) as given, and its size is the distance to (sx3,
            // sx4). So sx1=20, sx3=5 reads 15 pixels starting at x=20, measured in the current
            // page unit.
            graphics.DrawImage(iImage, dest, sx1, sx2, Math.Abs(sx3 - sx1), Math.Abs(sx4 - sx2), graphics.PageUnit);
            return true;
        }

        protected internal virtual bool DrawImage(Image iImage, int x, int y, int width, int height, int sx1, int sx2, int sx3, int sx4, Graphics.DrawImageAbort cb)
        {
            // Uses the same corner arithmetic as the overload above, but with no fill and no image
            // attributes.
            graphics.DrawImage(iImage, new Rectangle(Math.Min(x, width), Math.Min(y, height), Math.Abs(width - x), Math.Abs(height - y)), sx1, sx2, Math.Abs(sx3 - sx1), Math.Abs(sx4 - sx2), graphics.PageUnit, null);
            return true;
        }

        internal override void FillRectangle(double x, double y, double width, double height)
        {
            graphics.FillRectangle(GetDefaultBrush(), (float)x, (float)y, (float)width, (float)height);
        }

        internal override void SetClip(GraphicsPath region)
        {
            // A null region leaves the existing clip as it was.
            if (region != null)
                graphics.Clip = new Region(region);
        }

        internal RectangleF ClipBounds()
        {
            return graphics.ClipBounds;
        }

        internal override void DrawOutline(GraphicsPath paths)
        {
            graphics.DrawPath(GetOutlinePen(), paths);
        }

        internal override void DrawImage(Bitmap iImage, Matrix af, Color color)
        {
            // Graphics.Transform returns a copy, so savedMtr and unityMtr are independent matrices
            // and the saved state is unaffected by the multiply.
            Matrix savedMtr = graphics.Transform;
            Matrix unityMtr = graphics.Transform;
            // Multiply prepends by default, so af acts on image coordinates before the canvas
            // transform is applied.
            unityMtr.Multiply(af);
            graphics.Transform = unityMtr;
            graphics.DrawImage(iImage, 0, 0);
            // Restores the earlier transform so that later drawing is not affected by af.
            graphics.Transform = savedMtr;
        }

        internal override void DrawString(string s, double x, double y)
        {
            // Remaps the characters through the transform state's char map before drawing them
            // with that state's font.
            s = FontSubsetter3.ApplyCharMap(s, GetTransformState().GetCharMap());
            graphics.DrawString(s, GetTransformState().GetFont(), GetDefaultBrush(), (float)x, (float)y);
        }

        internal override void FillOutline(GraphicsPath paths)
        {
            graphics.FillPath(GetDefaultBrush(), paths);
        }

        internal override Matrix GetTransform()
        {
            return graphics.Transform;
        }

        internal override void SetTransform(Matrix af)
        {
            graphics.Transform = af;
        }

        internal override void ApplyTransform(Matrix af1)
        {
            // Replaces the whole transform rather than composing af with the current one.
            SetTransform(af1);
        }

        internal override void Rotate(double angle)
        {
            // The angle arrives in radians and is converted to degrees without rounding.
            float angle2 = (float)(angle / (2.0d * Math.PI) * 360);
            // For example, an angle of π/2 becomes 90 degrees. RotateTransform prepends the
            // rotation to the current matrix.
            graphics.RotateTransform(angle2);
        }

        internal override void Rotate(double angle, double x, double y)
        {
            // The matrix is a copy, so it must be written back after RotateAt or the rotation is
            // lost.
            Matrix matrix = graphics.Transform;
            // As in the one-argument overload, the angle is converted from radians to degrees.
            matrix.RotateAt((float)(angle / (2.0d * Math.PI) * 360), new PointF((float)x, (float)y));
            graphics.Transform = matrix;
        }

        internal override void Scale(double x, double y)
        {
            graphics.ScaleTransform((float)x, (float)y);
        }

        internal override void Shear(double sx, double sy)
        {
            Matrix matrix = graphics.Transform;
            matrix.Shear((float)sx, (float)sy);
            // Writing the matrix back is what applies the shear, because Transform returned a
            // copy.
            graphics.Transform = matrix;
        }

        internal override void Translate(double x, double y)
        {
            graphics.TranslateTransform((float)x, (float)y);
        }

        protected internal virtual void SetBounds(double _s1, double _s2, double _s3, double _s4)
        {
            var args = new double[4];
            args[0] = _s1;
            args[1] = _s2;
            args[2] = _s3;
            args[3] = _s4;

            double _x, _x2, _y, _y2;
            _x = args[0];
            _x2 = args[2];
            _y = args[1];
            _y2 = args[3];

            // The values keep their argument order. Casting truncates toward zero: 2.9 becomes 2
            // and -2.9 becomes -2.
            SetBounds((int)_x, (int)_y, (int)_x2, (int)_y2);
        }

        protected internal virtual void SetClipRect(double _s1, double _s2, double _s3, double _s4)
        {
            double _x, _x2, _y, _y2;
            _x = _s1;
            _x2 = _s3;
            _y = _s2;
            _y2 = _s4;
            // The coordinates truncate toward zero, the same as in SetBounds.
            SetClipRect((int)_x, (int)_y, (int)_x2, (int)_y2);
        }

        protected internal virtual ShadedColor ToColorWrapper(Color c)
        {
            ShadedColor korKnown = ShadedColor.Create(c);
            return korKnown;
        }

        internal override bool IsRenderable()
        {
            return visible;
        }

        internal void SetVisible(bool transparentRtlState)
        {
            visible = transparentRtlState;
        }

        public override string ToString()
        {
            // If no Graphics has been set, this yields "Raster []".
            return "Raster [" + graphics + "]";
        }

        internal static bool IsFastPathEnabled()
        {
            // A static flag shared by all canvases; it starts false.
            return fastPathEnabled;
        }

        internal static bool IsDebugMode()
        {
            return debugMode;
        }

      

        /// <summary>
        /// Creates GraphicsPath with provided X and Y line points. Also takes into account dublicated
        /// vertices near begginning and end of paths
        /// </summary>
        /// <param name="xp">array of X coordinates</param>
        /// <param name="yp">array of Y coordinates</param>
        /// <param name="np">array lenght</param>
        /// <param name="close">close graphical paths</param>
        /// <returns>Desired GraphicsPath</returns>
        protected internal virtual GraphicsPath BuildPolylinePath(double[] xp, double[] yp, int np, bool close)
        {
            // The Winding fill mode decides how self-intersecting outlines are filled. If np is
            // zero or less, an empty path is returned. The arrays must hold at least np entries.
            var path = new GraphicsPath(FillMode.Winding);
            if (np > 0)
            {
                path.StartFigure();
                var last = new PointF((float)xp[0], (float)yp[0]);
                // When closing, a last point within one unit of the first is dropped, because
                // CloseFigure will join back to the start anyway.
                if (close &&
                    Math.Abs(xp[np - 1] - last.X) < 1 &&
                    Math.Abs(yp[np - 1] - last.Y) < 1)
                {
                    np--;
                }

                for (int i = 1; i < np; ++i)
                {
                    // Only a move of more than one unit on either axis adds a segment. For (0,0),
                    // (0.5,0.5), (3,0), the middle point is skipped and one line runs from (0,0)
                    // to (3,0).
                    if (Math.Abs(xp[i] - last.X) > 1 || Math.Abs(yp[i] - last.Y) > 1)
                    {
                        var point = new PointF((float)xp[i], (float)yp[i]);
                        path.AddLine(last, point);
                        last = point;
                    }
                }

                if (close)
                {
                    // Joins the last kept point back to the first point.
                    path.CloseFigure();
                }
            }

            return path;
        }
    }
}
