using System.Drawing;

namespace DraneZo.Facades
{
	/// <summary>
	/// Class TextProperties
	/// </summary>
	public sealed class TextProperties
	{
		private System.Drawing.Color color;
		private double textSize;
		/// <summary>
		/// These flags let a consumer tell an explicit value from a default. Assigning Color its
		/// default value still marks it as specified.
		/// </summary>
		private bool isColorSpecified = false;
		private bool isTextSizeSpecified = false;

		/// <summary>
		/// Initializes a new instance of the <see cref="TextProperties"/> class.
		/// </summary>
		/// <param name="textSize">Size of the text.</param>
		public TextProperties(double textSize)
		{
			// The only constructor takes a size, so size always starts as specified. Colour stays
			// unspecified until assigned.
			this.textSize = textSize;
			this.isTextSizeSpecified = true;
		}

		/// <summary>
		/// Gets or sets the color.
		/// </summary>
		/// <value>The color.</value>
		public System.Drawing.Color Color
		{
			get { return color; }
			set
			{
				color = value;
				this.isColorSpecified = true;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance is color specified.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance is color specified; otherwise, <c>false</c>.
		/// </value>
		public bool IsColorSpecified
		{
			get { return isColorSpecified; }
		}

		/// <summary>
		/// Gets or sets the size of the text.
		/// </summary>
		/// <value>The size of the text.</value>
		public double TextSize
		{
			get { return textSize; }
			set
			{
				textSize = value;
				this.isTextSizeSpecified = true;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance is text size specified.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance is text size specified; otherwise, <c>false</c>.
		/// </value>
		public bool IsTextSizeSpecified
		{
			get { return isTextSizeSpecified; }
		}
	}
}
