using System;
using Microsoft.Win32;
using System.Security.Permissions;
using System.Drawing;

namespace DraneZo.Generator
{
    /// <summary>
    /// Represents ellipse graph.
    /// </summary>
    [Obsolete("DraneZo.Generator namespace is obsolete")]
    public class Ellipse : ClosedShape
    {
        private float mLeft = 0;
        private float mBottom = 0;
        private float mWidth = 0;
        private float mHeight = 0;

        /// <summary>
        /// Class representing ellipse
        /// </summary>
        public Ellipse()
        {
            // Defaults for a new ellipse: solid outline (both dash lengths 0), unfilled, line
            // width 1, black RGB stroke. The fill colour is set to black even though IsFilled is
            // false, so switching IsFilled on later fills black.
            GraphInfo.DashLengthInBlack = 0F;
            GraphInfo.DashLengthInWhite = 0F;
            GraphInfo.IsFilled = false;
            GraphInfo.LineWidth = 1F;
            GraphInfo.Color.ColorSpaceType = ColorSpaceType.Rgb;
            GraphInfo.Color.RgbColorSpace = System.Drawing.Color.Black;
            GraphInfo.FillColor.ColorSpaceType = ColorSpaceType.Rgb;
            GraphInfo.FillColor.RgbColorSpace = System.Drawing.Color.Black;
        }

        /// <summary>
        /// Class representing ellipse
        /// </summary>
        /// <param name="left">Left-most coordinate</param>
        /// <param name="bottom">Bottom-most coordinate</param>
        /// <param name="width">width</param>
        /// <param name="height">Height</param>
        public Ellipse(float left, float bottom, float width, float height)
        {
            // Applies the same defaults as the parameterless constructor before placing the shape,
            // so size and position are the only differences.
            GraphInfo.DashLengthInBlack = 0F;
            GraphInfo.DashLengthInWhite = 0F;
            GraphInfo.IsFilled = false;
            GraphInfo.LineWidth = 1F;
            GraphInfo.Color.ColorSpaceType = ColorSpaceType.Rgb;
            GraphInfo.Color.RgbColorSpace = System.Drawing.Color.Black;
            GraphInfo.FillColor.ColorSpaceType = ColorSpaceType.Rgb;
            GraphInfo.FillColor.RgbColorSpace = System.Drawing.Color.Black;

            this.Left = left;
            this.Bottom = bottom;
            this.Width = width;
            this.Height = height;
        }

        /// <summary>
        /// Constructor for this class with graph declared as Graph
        /// </summary>
        /// <param name="graph">Using this object sets of graph object</param>
        public Ellipse(Graph graph)
        {
            // Takes every drawing setting from the given graph's GraphInfo instead of the
            // defaults. A null graph throws NullReferenceException here. Position and size stay 0.
            GraphInfoHelper.CopyGraphInfo(this.GraphInfo, graph.GraphInfo, false);
        }

        /// <summary>
        /// Constructor for this class with graph declared as Graph
        /// </summary>
        /// <param name="graph">Using this object sets of graph object</param>
        /// <param name="left">Left-most coordinate</param>
        /// <param name="bottom">Bottom-most coordinate</param>
        /// <param name="width">width</param>
        /// <param name="height">Height</param>
        public Ellipse(Graph graph, float left, float bottom, float width, float height)
        {
            GraphInfoHelper.CopyGraphInfo(this.GraphInfo, graph.GraphInfo, false);
            this.Left = left;
            this.Bottom = bottom;
            this.Width = width;
            this.Height = height;
        }

        /// <summary>
        /// Gets or sets the left position coordinate of this object relative to the page
        /// </summary>
        public float Left
        {
            get { return mLeft; }
            set { mLeft = value; }
        }

        /// <summary>
        /// Gets or sets the bottom position coordinate of this object relative to the page
        /// </summary>
        public float Bottom
        {
            get { return mBottom; }
            set { mBottom = value; }
        }

        /// <summary>
        /// Gets or sets Width of this object. relative to the page
        /// </summary>
        public float Width
        {
            get { return mWidth; }
            set { mWidth = value; }
        }

        /// <summary>
        /// Gets or sets Height of this object. relative to the page
        /// </summary>
        public float Height
        {
            get { return mHeight; }
            set { mHeight = value; }
        }

        /// <summary>
        /// Starts from the parameterless constructor, then replaces its default GraphInfo with a
        /// clone of this one, so the copy's styling is taken from the original and not from the
        /// defaults. Fields are assigned directly; the property setters do nothing extra.
        /// </summary>
        internal override object CloneShape()
        {
            Ellipse new_ellipse = new Ellipse();
            new_ellipse.mBottom = this.mBottom;
            new_ellipse.GraphInfo = this.GraphInfo.Clone() as GraphInfo;
            new_ellipse.mHeight = this.mHeight;
            new_ellipse.mLeft = this.mLeft;
            new_ellipse.mWidth = this.mWidth;

            return new_ellipse;
        }

    }
}
