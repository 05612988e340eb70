using System;

namespace DraneZo.Text
{
	/// <summary>
	/// Contains the text paragraph position.
	/// </summary>
	public sealed class Position
	{
		/// <summary>
		/// The method for initializing <see cref="T:DraneZo.Text.Position" />.
		/// </summary>
		/// <param name="xIndent">Horizontal position of the paragraph.</param>
		/// <param name="yIndent">Vertical position of the paragraph.</param>
		public Position(double xIndent, double yIndent)
		{
			this.xIndent = xIndent;
			this.yIndent = yIndent;
		}

		/// <summary>
		/// Sets and gets the indent value from the left edge of the page. The indent is specified in units of 1/72 inch.
		/// </summary>
		public double XIndent
		{
			get
			{
				return this.xIndent;
			}
			set
			{
				this.xIndent = value;
			}
		}

		/// <summary>
		/// Sets and gets the vertical indent value. The indent is specified in units of 1/72 inch.
		/// </summary>
		public double YIndent
		{
			get
			{
				return this.yIndent;
			}
			set
			{
				this.yIndent = value;
			}
		}

		/// <summary>
		/// (Overrides <see cref="M:System.Object.ToString" />.) Converts a position to its string representation.
		/// </summary>
		/// <returns>Returns a string representation of a position.</returns>
		public override string ToString()
		{
			return string.Format(StringTable5.Lookup(-844438902), this.xIndent, this.yIndent);
		}

		/// <summary>
		/// (Overrides <see cref="M:System.Object.Equals(System.Object)" />.) Compares two positions for equality.
		/// </summary>
		/// <param name="obj">The position to compare.</param>
		/// <returns>Returns a Boolean value of equality.</returns>
		public override bool Equals(object obj)
		{
			Position position = obj as Position;
			if (position != null)
			{
				return Math.Abs(position.XIndent - this.XIndent) < 0.0001 && Math.Abs(position.YIndent - this.YIndent) < 0.0001;
			}
			return base.Equals(obj);
		}

		private double xIndent;

		private double yIndent;
	}
}
