/*
 * Wraps a linear or path gradient GDI+ brush together with a wrap mode and a bounds rectangle. The
 * constructor rejects every other brush type. Clone copies the inner brush and carries over the
 * mode and bounds. ReleaseInnerBrush disposes the wrapped brush.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DraneZo
{
    internal sealed class WrappedBrush2 : Brush
    {
        private Brush innerBrush;
        private RectangleF bounds;
        /// <summary>
        /// Stays Clamp until SetWrapMode changes it.
        /// </summary>
        private WrapMode wrapMode = WrapMode.Clamp;
        public WrappedBrush2(Brush brush)
        {
            // A SolidBrush or a null argument fails here, since the is test is false for null.
            if (!(brush is LinearGradientBrush) && !(brush is PathGradientBrush))
                throw new System.ArgumentException(StringDecoder2.GetString(1580210081));
            this.innerBrush = brush;
        }

        public WrapMode GetWrapMode()
        {
            return this.wrapMode;
        }

        public void SetWrapMode(WrapMode value)
        {
            this.wrapMode = value;
        }

        public Brush GetInnerBrush()
        {
            return this.innerBrush;
        }

        public RectangleF GetBounds()
        {
            return this.bounds;
        }

        public void SetBounds(RectangleF value)
        {
            this.bounds = value;
        }

        public override object Clone()
        {
            // Goes through the constructor, so the type check runs again. The cloned inner brush
            // is its own GDI+ object, separate from this wrapper's.
            WrappedBrush2 clone = new WrappedBrush2((Brush)this.innerBrush.Clone());
            clone.SetWrapMode(this.wrapMode);
            clone.SetBounds(this.bounds);
            return clone;
        }

        /// <summary>
        /// The reference is kept after disposal, so call Clone before this, not after.
        /// </summary>
        public void ReleaseInnerBrush()
        {
            this.innerBrush.Dispose();
        }
    }
}
