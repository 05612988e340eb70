namespace DraneZo.Generator
{
    using System;

    /// <summary>
    /// Represents info about margin in inches.
    /// </summary>
    [Obsolete("DraneZo.Generator namespace is obsolete")]
    public class MarginInfo : ICloneable
	{
		/// <summary>
		/// Inner and outer are the facing-page sides. They are separate from left and right and are
		/// not set by the single-value constructor.
		/// </summary>
		private float left, right, top, bottom, inner, outer;

		/// <summary>
		/// Gets or sets the left margin in inches.
		/// </summary>
		public float Left
		{
			get{return this.left;}
			set{this.left = value;}
		}

		/// <summary>
		/// Gets or sets the right margin in inches.
		/// </summary>
		public float Right
		{
			get{return this.right;}
			set{this.right = value;}
		}

		/// <summary>
		/// Gets or sets the top margin in inches.
		/// </summary>
		public float Top
		{
			get{return this.top;}
			set{this.top = value;}
		}

		/// <summary>
		/// Gets or sets the bottom margin in inches.
		/// </summary>
		public float Bottom
		{
			get{return this.bottom;}
			set{this.bottom = value;}
		}

        /// <summary>
        /// Gets or sets the inner margin in inches.
        /// </summary>
        public float Inner
        {
            get { return this.inner; }
            set { this.inner = value; }
        }

        /// <summary>
        /// Gets or sets the outer margin in inches.
        /// </summary>
        public float Outer
        {
            get { return this.outer; }
            set { this.outer = value; }
        }

		/// <summary>
		/// Initializes a new instance of the 
		/// DraneZo.Generator.MarginInfo class.
		/// </summary>
		public MarginInfo()
		{
		}

		/// <summary>
		/// Initializes a new instance of the 
		/// DraneZo.Generator.MarginInfo class. With the specified margin.
		/// </summary>
		internal MarginInfo(float defaultMargin)
		{
			// Sets the four plain sides only; inner and outer stay 0.
			this.left = this.right = this.top = this.bottom = defaultMargin;
		}

		#region ICloneable Members

		/// <summary>
		/// Clones the margin info.
		/// </summary>
		/// <returns>Return cloned margin info.</returns>
		public object Clone()
		{
			// All six values are copied into a new object, so edits to the copy leave this one
			// unchanged.
			MarginInfo info = new MarginInfo();
			info.Left = this.Left;
			info.Right = this.Right;
			info.Top = this.Top;
			info.Bottom = this.Bottom;
            info.Inner = this.Inner;
            info.Outer = this.Outer;
			return info;
		}
		#endregion
	}
}
