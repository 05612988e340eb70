/*
 * Stores the settings of a custom line cap: fill and stroke paths, base cap, base inset, stroke
 * join and width scale. The shorter constructors chain to the four-argument one and fill in
 * LineCap.Flat and an inset of 0. Getter and setter methods read or replace each setting except
 * the two paths, which stay as built.
 */
namespace SelneNo
{
    using System;

    [Serializable]
    internal sealed class CustomLineCap
    {
        private GraphicsPath fillPath;
        private GraphicsPath strokePath;
        private LineCap baseCap;
        private float baseInset;
        /// <summary>
        /// No constructor sets strokeJoin or widthScale, so they start at the enum's zero value and
        /// 0f until their setters are called.
        /// </summary>
        private LineJoin strokeJoin;
        private float widthScale;

        public CustomLineCap(GraphicsPath fillPath, GraphicsPath strokePath) : this(fillPath, strokePath, LineCap.Flat)
        {
        }

        public CustomLineCap(GraphicsPath fillPath, GraphicsPath strokePath, LineCap baseCap) : this(fillPath, strokePath, baseCap, 0f)
        {
        }

        public CustomLineCap(GraphicsPath fillPath, GraphicsPath strokePath, LineCap baseCap, float baseInset)
        {
            // Both paths are stored as given, with no null check.
            this.fillPath = fillPath;
            this.strokePath = strokePath;
            this.baseCap = baseCap;
            this.baseInset = baseInset;
        }

        public LineJoin StrokeJoin()
        {
            return this.strokeJoin;
        }

        public void StrokeJoin(LineJoin line)
        {
            this.strokeJoin = line;
        }

        public LineCap BaseCap()
        {
            return this.baseCap;
        }

        public void BaseCap(LineCap baseCap)
        {
            this.baseCap = baseCap;
        }

        public float BaseInset()
        {
            return this.baseInset;
        }

        public void BaseInset(float baseInset)
        {
            this.baseInset = baseInset;
        }

        public float WidthScale()
        {
            return this.widthScale;
        }

        public  void WidthScale(float width)
        {
            this.widthScale = width;
        }
    }
}
