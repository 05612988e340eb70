using System;
using System.Drawing;

namespace DraneZo.Generator
{
    /// <summary>
    /// Used for drawing arc.
    /// </summary>
    [Obsolete("DraneZo.Generator namespace is obsolete")]
    public class Arc : NonClosedShape
    {
        private float m_PosX;
        private float m_PosY;
        private float radius;
        private float alpha;
        private float beta;

        /// <summary>
        /// Initializes a new instance of the Arc class.
        /// </summary>
        public Arc()
        {
            // Defaults give a solid (both dash lengths zero), 1-wide, black outline. The fill
            // colour is black too but unused while IsFilled is false.
            GraphInfo.DashLengthInBlack = 0;
            GraphInfo.DashLengthInWhite = 0;
            GraphInfo.IsFilled = false;
            GraphInfo.LineWidth = 1;
            GraphInfo.Color.ColorSpaceType = ColorSpaceType.Rgb;
            GraphInfo.Color.RgbColorSpace = System.Drawing.Color.Black;
            GraphInfo.FillColor.ColorSpaceType = ColorSpaceType.Rgb;
            GraphInfo.FillColor.RgbColorSpace = System.Drawing.Color.Black;
        }

        /// <summary>
        /// Initializes a new instance of the Arc class.
        /// </summary>
        /// <param name="xPosition">X coordinate of the center of the arc.</param>
        /// <param name="yPosition">Y coordinate of the center of the arc.</param>
        /// <param name="radius">Radius of the arc.</param>
        /// <param name="alpha">Angle of the start of the arc.</param>
        /// <param name="beta">Angle of the end of the arc.</param>
        public Arc(float xPosition, float yPosition, float radius, float alpha, float beta)
        {
            GraphInfo.DashLengthInBlack = 0;
            GraphInfo.DashLengthInWhite = 0;
            GraphInfo.IsFilled = false;
            GraphInfo.LineWidth = 1;
            GraphInfo.Color.ColorSpaceType = ColorSpaceType.Rgb;
            GraphInfo.Color.RgbColorSpace = System.Drawing.Color.Black;
            GraphInfo.FillColor.ColorSpaceType = ColorSpaceType.Rgb;
            GraphInfo.FillColor.RgbColorSpace = System.Drawing.Color.Black;
            this.PosX = xPosition;
            this.PosY = yPosition;
            this.Radius = radius;
            this.Alpha = alpha;
            this.Beta = beta;
        }

        /// <summary>
        /// Initializes a new instance of the Arc class with specified parameters.
        /// </summary>
        /// <param name="graph">Represents the surface for drawing graph elements.</param>
        public Arc(Graph graph)
        {
            // Takes its initial line settings from the graph's GraphInfo instead of the fixed
            // black defaults. The graph must be non-null.
            GraphInfoRef.SetInitValue(this.GraphInfo, graph.GraphInfo, false);
        }

        /// <summary>
        /// Initializes a new instance of the Arc class.
        /// </summary>
        /// <param name="graph">Represents the surface for drawing graph elements.</param>
        /// <param name="xPosition">X coordinate of the center of the arc.</param>
        /// <param name="yPosition">Y coordinate of the center of the arc.</param>
        /// <param name="radius">Radius of the arc.</param>
        /// <param name="alpha">Angle of the start of the arc.</param>
        /// <param name="beta">Angle of the end of the arc.</param>
        public Arc(Graph graph, float xPosition, float yPosition, float radius, float alpha, float beta)
        {
            GraphInfoRef.SetInitValue(this.GraphInfo, graph.GraphInfo, false);
            this.PosX = xPosition;
            this.PosY = yPosition;
            this.Radius = radius;
            this.Alpha = alpha;
            this.Beta = beta;
        }

        /// <summary>
        /// Gets or sets X coordinate of the center of the arc.
        /// </summary>
        /// <remarks>In Points</remarks>
        public float PosX
        {
            get { return this.m_PosX; }
            set { this.m_PosX = value; }
        }

        /// <summary>
        /// Gets or sets Y coordinate of the center of the arc.
        /// </summary>
        /// <remarks>In Points</remarks>
        public float PosY
        {
            get { return m_PosY; }
            set { m_PosY = value; }
        }

        /// <summary>
        /// Gets or sets a radius of the arc.
        /// </summary>
        /// <remarks>In Points</remarks>
        public float Radius
        {
            get { return radius; }
            set { radius = value; }
        }

        /// <summary>
        /// Gets or sets angle of the start of the arc.
        /// </summary>
        public float Alpha
        {
            get { return alpha; }
            set { alpha = value; }
        }

        /// <summary>
        /// Gets or sets angle of the end of the arc.
        /// </summary>
        public float Beta
        {
            get { return beta; }
            set { beta = value; }
        }
        
        internal override object Clone()
        {
            // GraphInfo is cloned, so restyling the copy leaves this arc's line settings
            // unchanged.
            Arc arc = new Arc();
            arc.Alpha = this.Alpha;
            arc.Beta = this.Beta;
            arc.GraphInfo = this.GraphInfo.Clone() as GraphInfo;
            arc.Radius = this.Radius;
            arc.PosX = this.PosX;
            arc.PosY = this.PosY;

            return arc;
        }

        /// <summary>
        /// Returns the point on the circle at angle Alpha: (PosX + Radius·cos, PosY + Radius·sin).
        /// Example: centre (100, 100), radius 50, Alpha 0 gives (150, 100).
        /// </summary>
        internal override float[] GetStartingPoint()
        {
            float x = (float)(this.m_PosX + this.radius * MathUtil.Cos(this.alpha));
            float y = (float)(this.m_PosY + this.radius * MathUtil.Sin(this.alpha));
            float[] point = new float[2] { x, y };
            return point;
        }

        /// <summary>
        /// Same formula as GetStartingPoint but using Beta. When Alpha equals Beta, the start and
        /// end points coincide.
        /// </summary>
        internal override float[] GetEndPoint()
        {
            float x = this.m_PosX + this.radius * (float)MathUtil.Cos(this.beta);
            float y = this.m_PosY + this.radius * (float)MathUtil.Sin(this.beta);
            float[] point = new float[2] { x, y };
            return point;
        }
    }
}
