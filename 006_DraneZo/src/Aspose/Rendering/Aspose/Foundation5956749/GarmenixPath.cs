namespace Aspose.Rendering.Aspose.Foundation5956749
{
    using System.Drawing;
    using System.Drawing.Drawing2D;

    /// <summary>
    /// Path
    /// </summary>
    [System.Serializable]
    internal sealed class GarmenixPath : GarmenixCompositeNode, dtp
    {
        private jvo mPen;
        private nf mBrush;
        private GarmenixPath mClip;
        private gpg mRenderTransform;
        /// <summary>
        /// Alternate (even-odd) fill unless changed.
        /// </summary>
        private FillMode mFillMode = FillMode.Alternate;
        private idh mHyperlink;

        /// <summary>
        /// Initializes a new instance of the GarmenixPath class.
        /// </summary>
        public GarmenixPath()
        {
        }

        /// <summary>
        /// Initializes a new instance of the GarmenixPath class.
        /// </summary>
        /// <param name="pn">Pen</param>
        public GarmenixPath(jvo pn)
        {
            mPen = pn;
        }

        public jvo GetPen()
        {
            return mPen;
        }
        public void SetPen(jvo m)
        {
            mPen = m;
        }
        public nf GetBrush()
        {
            return mBrush;
        }
        public void SetBrush(nf m)
        {
            mBrush = m;
        }

        #region dtp Members

        public GarmenixPath GetClip()
        {
            return mClip;
        }
        public void SetClip(GarmenixPath value)
        {
            mClip = value;
        }

        public gpg GetRenderTransform()
        {
            return mRenderTransform;
        }
        public void SetRenderTransform(gpg value)
        {
            mRenderTransform = value;
        }

        #endregion

        public FillMode GetFillMode()
        {
            return mFillMode;
        }
        public void SetFillMode(FillMode m)
        {
            mFillMode = m;
        }

        /// <summary>
        /// Only the last child counts; nested paths are checked recursively. An empty path counts
        /// as open.
        /// </summary>
        public bool IsClosed()
        {
            if (GetChildCount() == 0)
                return false;
            GarmenixNode figure = this[GetChildCount() - 1];
            GarmenixPathFigure tmp = figure as GarmenixPathFigure;
            if (tmp != null)
            {
                return tmp.IsClosed();
            }
            GarmenixPath path = figure as GarmenixPath;
            return path != null && path.IsClosed();
        }

        public idh GetHyperlink()
        {
            return mHyperlink;
        }
        public void SetHyperlink(idh m)
        {
            mHyperlink = m;
        }

        /// <summary>
        /// Accepts visitor oblect.
        /// </summary>
        /// <param name="visitor">Visitor oblect.</param>
        public override void Accept(lfo visitor)
        {
            visitor.xtk(this);
            base.Accept(visitor);
            visitor.xtl(this);
        }

        /// <summary>
        /// Creates Path from points.
        /// </summary>
        /// <param name="points">Points.</param>
        /// <param name="isClosed">Is figure closed or open.</param>
        /// <returns>Created path.</returns>
        public static GarmenixPath FromPoints(PointF[] points, bool isClosed)
        {
            GarmenixPath path = new GarmenixPath();
            path.Add(GarmenixPathFigure.FromPoints(points, isClosed));
            return path;
        }

        /// <summary>
        /// Creates Path from rerctangle.
        /// </summary>
        /// <param name="rect">Rectangle to draw.</param>
        /// <returns>Resulting path.</returns>
        public static GarmenixPath FromRectangle(RectangleF rect)
        {
            GarmenixPath path = new GarmenixPath();
            path.Add(GarmenixPathFigure.FromRectangle(rect));
            return path;
        }

        /// <summary>
        /// Creates Path from rerctangle.
        /// </summary>
        /// <param name="rect">Rectangle to draw.</param>
        /// <param name="pen">Pen</param>
        /// <returns>Resulting path.</returns>
        public static GarmenixPath FromRectangle(RectangleF rect, jvo pen)
        {
            GarmenixPath path = GarmenixPath.FromRectangle(rect);
            path.SetPen(pen);
            return path;
        }

        /// <summary>
        /// Creates path.
        /// </summary>
        /// <param name="start">Start pointb.</param>
        /// <param name="end">End point.</param>
        /// <returns>Result path.</returns>
        public static GarmenixPath FromLine(PointF start, PointF end)
        {
            GarmenixPath path = new GarmenixPath();
            path.Add(GarmenixPathFigure.FromLine(start, end));
            return path;
        }

        /// <summary>
        /// Creates marker path.
        /// </summary>
        /// <param name="pnt">Marker location.</param>
        /// <param name="pen">Pen.</param>
        /// <returns>New Path.</returns>
        public static GarmenixPath CreateMarker(PointF pnt, jvo pen)
        {
            GarmenixPath path = GarmenixPath.FromRectangle(new RectangleF(pnt.X - 1, pnt.Y - 1, 2, 2));
            path.SetPen(pen);
            return path;
        }

        /// <summary>
        /// Converts string to path.
        /// </summary>
        /// <param name="glyph">Glyph to convert.</param>
        /// <returns>Resulting path.</returns>
        public static GarmenixPath FromGlyphs(GarmenixGlyphs glyph)
        {
            return FromString(glyph.GetText(), glyph.GetFont());
        }

        /// <summary>
        /// Converts string to path.
        /// </summary>
        /// <param name="str">String to convert.</param>
        /// <param name="font">Font to use.</param>
        /// <returns>Resulting path.</returns>
        public static GarmenixPath FromString(string str, myq font)
        {
            return FromString(str, font, (nf)null, (jvo)null);
        }

        /// <summary>
        /// Converts string to path.
        /// </summary>
        /// <param name="str">String to convert.</param>
        /// <param name="font">Font to use.</param>
        /// <param name="brush">Brush used to draw text.</param>
        /// <param name="outline">Outline pen.</param>
        /// <returns>Resulting path.</returns>
        public static GarmenixPath FromString(string str, myq font, nf brush, jvo outline)
        {
            // Glyph outlines use a 20480-unit em, so this scale turns outline units into font
            // units.
            float emsize = font.ejku() / 20480f;
            // The pen width is divided by the same scale to keep the stroke width after the scaled
            // transform; this changes the caller's pen object.
            if (outline != null && outline.egwp() != 1f)
            {
                outline.bozn(outline.egwp() / emsize);
            }

            kad ttf = font.caeu();
            hav ttfMap = new hav(ttf, false);

            // Each character is registered before the glyph table is read, so every glyph used is
            // in it.
            foreach (char c in str)
                ttfMap.bedf(c);

            System.Collections.Hashtable glyphs = ttfMap.bedf();

            GarmenixPath res = new GarmenixPath();
            float offset = 0;

            foreach (char c in str)
            {
                // Spaces add no path but still move the pen by their advance.
                if (c != ' ')
                {
                    int gid = ttfMap.bedf(c);
                    GarmenixPath path = ((kil)glyphs[gid]).ehkr();
                    path.SetBrush(brush);
                    path.SetPen(outline);

                    path.SetRenderTransform(new gpg());
                    // Both calls prepend, so the translation by (offset, 20480) applies first and
                    // the scale second.
                    path.GetRenderTransform().bcon(emsize, emsize, MatrixOrder.Prepend);
                    path.GetRenderTransform().bcoo(offset, 20480, MatrixOrder.Prepend);
                    res.Add(path);
                }

                // The advance is scaled by 1024 divided by the font's egzn value and rounded
                // through oxa.ekzz before being added.
                offset += oxa.ekzz(ttf.egzl().cqsd(c).cctd() * 1024 / ttf.egzn());
            }

            res.SetBrush(brush);
            res.SetPen(outline);

            return res;
        }

        /// <summary>
        /// Transforms path.
        /// </summary>
        /// <param name="matrix">Transformation matrix.</param>
        public void Transform(gpg matrix)
        {
            // Every child is cast to GarmenixPathFigure; a nested GarmenixPath child throws
            // InvalidCastException.
            for (int i = 0; i < GetChildCount(); i++)
            {
                GarmenixPathFigure figure = (GarmenixPathFigure)this[i];
                figure.Transform(matrix);
            }
        }

        /// <summary>
        /// Deep clone of this GarmenixPath object.
        /// </summary>
        public GarmenixPath Clone()
        {
            GarmenixPath result = new GarmenixPath();

            // Pen, brush, clip and transform are shared by reference; only figures and segments
            // are copied.
            result.mPen = mPen;
            result.mBrush = mBrush;
            result.mClip = mClip;
            result.mRenderTransform = mRenderTransform;
            result.SetFillMode(this.mFillMode);

            for (int i = 0; i < this.GetChildCount(); i++)
            {
                // Like Transform, this expects figures only.
                GarmenixPathFigure sourceFigure = (GarmenixPathFigure)this[i];
                result.Add(sourceFigure.Clone());
            }

            return result;
        }
    }
}
