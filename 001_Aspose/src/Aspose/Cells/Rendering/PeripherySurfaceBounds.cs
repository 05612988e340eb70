using System.Drawing;


namespace Aspose.Cells.Rendering
{
    ///
    /// Used to represent the 3-D Chart PeripherySurface bounds
    ///

    internal struct PeripherySurfaceBounds
    {
        /// 
        /// The left angle of colSurface
        /// 
        private float m_startAngle;

        /// 
        /// The right angle of colSurface
        /// 
        private float m_endAngle;

        /// 
        /// The left point of colSurface
        /// 
        private PointF m_startPoint;

        /// 
        /// The right point of colSurface
        /// 
        private PointF m_endPoint;


        /// 
        /// Constructor
        /// 
        /// The left angle of colSurface
        /// The right angle of colSurface
        /// The left point of colSurface
        /// The right point of colSurface
        public PeripherySurfaceBounds(float startAngle, float endAngle, PointF startPoint, PointF endPoint)
        {
            // The four values are set only here and the struct has no setters, so a bounds value
            // never changes after construction; copies stay independent.
            this.m_startAngle = startAngle;
            this.m_endAngle = endAngle;
            this.m_startPoint = startPoint;
            this.m_endPoint = endPoint;
        }

        /// 
        /// The left angle of colSurface
        /// 
        public float StartAngle
        {
            get { return this.m_startAngle; }
        }

        /// 
        /// The ending angle of colSurface
        /// 
        public float EndAngle
        {
            // Angles and points are passed in as given; the constructor does not check that the
            // end angle lies after the start angle.
            get { return this.m_endAngle; }
        }

        /// 
        /// The left point of colSurface
        /// 
        public PointF StartPoint
        {
            get { return this.m_startPoint; }
        }

        /// 
        /// The right point of colSurface
        /// 
        public PointF EndPoint
        {
            get { return this.m_endPoint; }
        }
    }
}
