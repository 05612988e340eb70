/*
 * Holds the shape of a custom line cap: a fill path, a stroke path, a base cap, a base inset, a
 * stroke join and a width scale. Each setting is read and written through plain get/set pairs,
 * with no checks and no derived values.
 */
namespace Aspose.Presentation.Graphics.Visual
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
        /// No constructor sets this, so it keeps the default LineJoin value until SetStrokeJoin is
        /// called.
        /// </summary>
        private LineJoin strokeJoin;
        /// <summary>
        /// Also left out of the constructors, so it reads 0 until SetWidthScale stores a value.
        /// </summary>
        private float widthScale;

        /// <summary>
        /// Chains to the three-argument form with LineCap.Flat as the base cap, and that form then
        /// supplies an inset of 0.
        /// </summary>
        public CustomLineCap(GraphicsPath fillPath, GraphicsPath strokePath) : this(fillPath, strokePath, LineCap.Flat)
        {
        }

        public CustomLineCap(GraphicsPath fillPath, GraphicsPath strokePath, LineCap baseCap) : this(fillPath, strokePath, baseCap, 0f)
        {
        }

        public CustomLineCap(GraphicsPath fillPath, GraphicsPath strokePath, LineCap baseCap, float baseInset)
        {
            // The path references are stored as given, with no copy and no null check.
            this.fillPath = fillPath;
            this.strokePath = strokePath;
            this.baseCap = baseCap;
            this.baseInset = baseInset;
        }

        public LineJoin GetStrokeJoin()
        {
            return this.strokeJoin;
        }


        public void SetStrokeJoin(LineJoin value)
        {
            this.strokeJoin = value;
        }


        public LineCap GetBaseCap()
        {
            return this.baseCap;
        }


        public void SetBaseCap(LineCap value)
        {
            this.baseCap = value;
        }


        public float GetBaseInset()
        {
            return this.baseInset;
        }


        public void SetBaseInset(float value)
        {
            this.baseInset = value;
        }


        public float GetWidthScale()
        {
            return this.widthScale;
        }


        public void SetWidthScale(float value)
        {
            this.widthScale = value;
        }
    }
}
