using System.Drawing;

namespace Aspose.Rendering.Aspose.Foundation5956749
{
    /// <summary>
    /// A text container.
    /// </summary>
    [System.Serializable]
    internal sealed class GarmenixGlyphs : GarmenixNode, dtp
    {
        /// <summary>
        /// Brush and color are kept in step: mColor is derived from mBrush in SetBrush, and
        /// mOutlineColor from mOutline in SetOutline.
        /// </summary>
        private object mTag;
        private readonly myq mFont;
        private gih mColor;
        private nf mBrush;
        private gih mOutlineColor;
        private jvo mOutline;
        private float mOutlineWidth;
        private string mText;
        private gpg mRenderTransform;
        private GarmenixPath mClip;
        private idh mHyperlink;
        private readonly float mCharSpace;
        private vny _indices;

        /// <summary>
        /// Initializes a new instance of the GarmenixGlyphs class.
        /// </summary>
        /// <param name="font">Glyphs font.</param>
        /// <param name="color">Glyphs color.</param>
        /// <param name="outlineColor">Glyphs outline color.</param>
        /// <param name="origin">Starting location.</param>
        /// <param name="text">Text string.</param>
        /// <param name="size">Text size.</param>
        public GarmenixGlyphs(myq font, gih color, gih outlineColor, PointF origin, string text, SizeF size, float charSpace)
            :
            this(font, color, outlineColor, 0.5f, origin, text, size, charSpace)
        { }

        /// <summary>
        /// Initializes a new instance of the GarmenixGlyphs class.
        /// </summary>
        /// <param name="font">Glyphs font.</param>
        /// <param name="color">Glyphs color.</param>
        /// <param name="outlineColor">Glyphs outline color.</param>
        /// <param name="origin">Starting location.</param>
        /// <param name="text">Text string.</param>
        /// <param name="size">Text size.</param>
        public GarmenixGlyphs(myq font, nf color, jvo outlineColor, PointF origin, string text, SizeF size, float charSpace)
            :
            this(font, color, outlineColor, 0.5f, origin, text, size, charSpace)
        { }

        private PointF mOrigin = PointF.Empty;
        private SizeF mSize = SizeF.Empty;

        /// <summary>
        /// Initializes a new instance of the GarmenixGlyphs class.
        /// </summary>
        /// <param name="font">Glyphs font.</param>
        /// <param name="color">Glyphs color.</param>
        /// <param name="outlineColor">Glyphs outline color.</param>
        /// <param name="outlineWidth">Glyphs outline width.</param>
        /// <param name="origin">Starting location.</param>
        /// <param name="text">Text string.</param>
        /// <param name="size">Text size.</param>
        public GarmenixGlyphs(myq font, nf color, jvo outlineColor, float outlineWidth, PointF origin, string text, SizeF size, float charSpace)
        {
            // Font and text are required because the bounds and metric methods read both without
            // null checks.
            if (font == null)
                throw new System.ArgumentNullException(ciq.aljq(-1651923537));

            if (text == null)
                throw new System.ArgumentNullException(ciq.aljq(-1651923548));

            mFont = font;
            // Called through the setters rather than assigning fields so that mColor and
            // mOutlineColor are derived as well.
            SetBrush(color);
            SetOutline(outlineColor);
            mOutlineWidth = outlineWidth;
            mOrigin = origin;
            mText = text;
            mSize = size;
            mCharSpace = charSpace;
        }

        /// <summary>
        /// Initializes a new instance of the GarmenixGlyphs class.
        /// </summary>
        /// <param name="font">Glyphs font.</param>
        /// <param name="color">Glyphs color.</param>
        /// <param name="outlineColor">Glyphs outline color.</param>
        /// <param name="outlineWidth">Glyphs outline width.</param>
        /// <param name="origin">Starting location.</param>
        /// <param name="text">Text string.</param>
        /// <param name="size">Text size.</param>
        public GarmenixGlyphs(myq font, gih color, gih outlineColor, float outlineWidth, PointF origin, string text, SizeF size, float charSpace)
            :
            this(font, new uex(color), new jvo(outlineColor), outlineWidth, origin, text, size, charSpace)
        {
        }

        /// <summary>
        /// Accepts visitor.
        /// </summary>
        /// <param name="visitor">Visitor object.</param>
        public override void Accept(lfo visitor)
        {
            visitor.xtk(this);
        }

        /// <summary>
        /// Gets glyphs font.
        /// </summary>
        public myq GetFont()
        {
            return mFont;
        }

        /// <summary>
        /// Gets glyph color.
        /// </summary>
        public gih GetColor()
        {
            return mColor;
        }

        /// <summary>
        /// Gets brush.
        /// </summary>
        public nf GetBrush()
        {
            return mBrush;
        }
        public void SetBrush(nf m)
        {
            mBrush = m;
            if (mBrush != null)
            {
                // A color is known only for a brush of kind lek.dxuw; for any other brush, mColor
                // is set to the fallback gih.bbhs.
                mColor = mBrush.dxut() == lek.dxuw ? ((uex)mBrush).dgqj() : gih.bbhs;
            }
            else
            {
                mColor = gih.bbhs;
            }
        }

        /// <summary>
        /// Gets glyph outline color.
        /// </summary>
        public gih GetOutlineColor()
        {
            return mOutlineColor;
        }

        /// <summary>
        /// Gets outline.
        /// </summary>
        public jvo GetOutline()
        {
            return mOutline;
        }
        public void SetOutline(jvo m)
        {
            mOutline = m;
            // A null outline resets the color; an outline with no inner brush leaves the previous
            // color unchanged.
            if (mOutline == null)
            {
                mOutlineColor = gih.bbhs;
            }
            else
            {
                if (mOutline.egws() != null)
                {
                    mOutlineColor = mOutline.egws().dxut() == lek.dxuw ? ((uex)mOutline.egws()).dgqj() : gih.bbhs;
                }
            }
        }

        /// <summary>
        /// Gets glyph outline width.
        /// </summary>
        public float GetOutlineWidth()
        {
            return mOutlineWidth;
        }

        /// <summary>
        /// Gets or sets starting location of the glyphs (left bottom corner).
        /// </summary>
        public PointF GetOrigin()
        {
            return mOrigin;
        }
        public void SetOrigin(PointF m)
        {
            mOrigin = m;
        }

        /// <summary>
        /// Gets glyphs string.
        /// </summary>
        public string GetText()
        {
            return mText;
        }

        #region dtp Members

        /// <summary>
        /// Transformation between node and page system.
        /// </summary>
        public gpg GetRenderTransform()
        {
            return mRenderTransform;
        }
        public void SetRenderTransform(gpg value)
        {
            mRenderTransform = value;
        }

        /// <summary>
        /// Optional clip path.
        /// </summary>
        public GarmenixPath GetClip()
        {
            return mClip;
        }
        public void SetClip(GarmenixPath value)
        {
            mClip = value;
        }

        #endregion

        /// <summary>
        /// Gets the left top point of the text.
        /// </summary>
        public PointF GetLeftTop()
        {
            return new PointF(GetLeft(), GetTop());
        }

        /// <summary>
        /// Glyph size.
        /// </summary>
        public SizeF GetSize()
        {
            return mSize;
        }
        public void SetSize(SizeF m)
        {
            mSize = m;
        }

        /// <summary>
        /// Gets top of the text in real world coordinates.
        /// </summary>
        public float GetTop()
        {
            // Origin is the baseline; the top sits caew above it in a y-down system.
            return mOrigin.Y - mFont.caew();
        }

        /// <summary>
        /// Gets bottom of the text in real world coordinates.
        /// </summary>
        public float GetBottom()
        {
            // The bottom lies caex below the baseline.
            return mOrigin.Y + mFont.caex();
        }

        /// <summary>
        /// Gets left of the text in real world coordinates.
        /// </summary>
        public float GetLeft()
        {
            return mOrigin.X;
        }

        /// <summary>
        /// Hyperlink anchor if presented.
        /// </summary>
        public idh GetHyperlink()
        {
            return mHyperlink;
        }
        public void SetHyperlink(idh m)
        {
            mHyperlink = m;
        }

        /// <summary>
        /// Gets char space.
        /// </summary>
        public float GetCharSpace()
        {
            return mCharSpace;
        }

        /// <summary>
        /// Adds text to the end of the glyphs string without applying text metrics to increase performance.
        /// </summary>
        public void AppendText(string str, float width)
        {
            mText += str;
            mSize = new SizeF(mSize.Width + width, mSize.Height);
        }

        /// <summary>
        /// Clears text.
        /// </summary>
        public void ClearText()
        {
            mText = string.Empty;
            // Clearing also drops the stored width, so later AppendText calls start measuring from
            // zero.
            mSize = new SizeF(0f, mSize.Height);
        }

        /// <summary>
        /// Gets bounds of the glyphs in model space.
        /// </summary>
        public RectangleF GetBounds()
        {
            // Bounds start at the font top rather than the baseline and use the stored size, not a
            // fresh measurement.
            return new RectangleF(GetLeft(), GetTop(), GetSize().Width, GetSize().Height);
        }

        public object GetTag()
        {
            return mTag;
        }
        public void SetTag(object m)
        {
            mTag = m;
        }

        public vny GetIndices()
        {
            return _indices;
        }
        public void SetIndices(vny m)
        {
            _indices = m;
        }
    }
}
