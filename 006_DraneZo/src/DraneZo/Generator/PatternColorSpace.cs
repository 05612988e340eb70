/*
 * Abstract base for pattern color spaces that stores the pattern type and its placement transform
 * (position, scale, rotation angle and skew) along with a matrices count. Derived classes
 * implement Clone and can use CopyTo to carry every stored value into the new instance.
 */
namespace DraneZo.Generator
{
    /// <summary>
    /// Abstraction of pattern color space.
    /// </summary>
    public abstract class PatternColorSpace
    {
        /// <summary>
        /// Matrices count.
        /// </summary>
        private int matricesCount = 0;

		/// <summary>
		/// The defaults describe an untransformed pattern: zero offset, rotation and skew, and a
		/// scale of 1 on both axes.
		/// </summary>
		protected internal PatternType patternType =PatternType.Unknown;
		protected internal float xPos=0f;
		protected internal float yPos=0f;
		protected internal float xScale=1f;
		protected internal float yScale=1f;
		protected internal float rotationAngle=0f;
		protected internal float skewX=0f;
		protected internal float skewY=0f;

        /// <summary>
        /// Sets only the type; every transform value keeps its default until a setter or CopyTo
        /// changes it.
        /// </summary>
        public PatternColorSpace(PatternType pt)
        {
			patternType =pt;
        }
        /// <summary>
        /// Creates new ColorSpace that is copy of this one.
        /// </summary>
        

		public abstract object Clone();

        /// <summary>
        /// Copies all nine stored values, including the private matrices count that derived classes
        /// cannot reach directly.
        /// </summary>
        internal void CopyTo(PatternColorSpace other)
        {
            other.matricesCount = this.matricesCount;
			other.patternType=this.patternType;
			other.rotationAngle=this.rotationAngle;
			other.skewX=this.skewX;
			other.skewY=this.skewY;
			other.xPos=this.xPos;
			other.xScale=this.xScale;
			other.yPos=this.yPos;
			other.yScale=this.yScale;
        }

        /// <summary>
        /// No method here derives this value; it returns whatever SetMatricesCount last stored, or
        /// 0 by default.
        /// </summary>
        internal int GetMatricesCount()
        {
            return this.matricesCount;
        }

        internal void SetMatricesCount(int count)
        {
            this.matricesCount = count;
        }

		public PatternType GetPatternType()
		{
			return patternType;
		}

		public void SetPatternType(PatternType pt)
		{
			patternType =pt;
		}

		public float GetxPos()
		{
			return xPos;
		}

		public void SetxPos(float x)
		{
			xPos =x;
		}

		public float GetyPos()
		{
			return yPos;
		}

		public void SetyPos(float y)
		{
			yPos =y;
		}

		public float GetxScale()
		{
			return xScale;
		}

		public void SetxScale(float x)
		{
			xScale=x;
		}

		public float GetyScale()
		{
			return yScale;
		}

		public void SetyScale(float y)
		{
			yScale=y;
		}

		public float GetRotationAngle()
		{
			return rotationAngle;
		}

		public void SetRotationAngle(float an)
		{
			rotationAngle =an;
		}

		public float GetSkewX()
		{
			return skewX;
		}

		public void SetSkewX(float skx)
		{
			skewX =skx;
		}

		public float GetSkewY()
		{
			return skewY;
		}

		public void SetSkewY(float sky)
		{
			skewY =sky;
		}
    }
}
