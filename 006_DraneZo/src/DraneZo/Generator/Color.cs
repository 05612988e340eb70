/*
 * Holds a colour in one of several colour-space representations, with ColorSpaceType choosing
 * which field counts: an RGB System.Drawing.Color, a CmykColorSpace, a GrayColorSpace or a
 * PatternColorSpace. Each constructor sets the type together with its matching value, and the
 * PatternColorSpace setter switches the type to Pattern when a non-null pattern is assigned. Clone
 * copies every representation that is held, not only the active one. Equals compares only the
 * components of the active space, and ToPdf writes the active space as a PDF colour operator with
 * components scaled to 0 to 1.
 */
using System;
using System.Globalization;


namespace DraneZo.Generator
{
	/// <summary>
	/// Representing RGB-Color.
	/// </summary>
	[Obsolete("DraneZo.Generator namespace is obsolete")]
	public class Color
	{
		#region Private data


		// colorSpace type
		private ColorSpaceType colorSpaceType = ColorSpaceType.Unknown;

		// RGB-color
		private System.Drawing.Color rgbColorSpace;

		// CMYK-color
		private CmykColorSpace cmykColorSpace;

		// Gray-color
		private GrayColorSpace grayColorSpace;
		
		// pattern
		private PatternColorSpace patternColorSpace;

		#endregion


		#region Constructors

		/// <summary>
		/// Constructor.
		/// </summary>
		public Color()
		{

		}


		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="grayValue">Gray value.</param>
		public Color(byte grayValue)
		{
			this.ColorSpaceType = ColorSpaceType.Gray;
			this.GrayColorSpace = new GrayColorSpace();
			this.GrayColorSpace.GrayValue = grayValue;
		}

		/// <summary>
		/// Construts with three parameters.
		/// </summary>
		/// <param name="r">R.</param>
		/// <param name="g">G.</param>
		/// <param name="b">B.</param>
		public Color(byte r, byte g, byte b)
		{
			this.ColorSpaceType = ColorSpaceType.Rgb;
			// FromArgb with three arguments sets alpha to 255, so a colour built from bytes is
			// opaque.
			RgbColorSpace = System.Drawing.Color.FromArgb(r, g, b);
		}


		/// <summary>
		/// Internal constructor.
		/// </summary>
		/// <param name="color">Color</param>
		internal Color(System.Drawing.Color color): this(color.R, color.G, color.B)
		{
		}


		/// <summary>
		/// Construts with fout parameters.
		/// </summary>
		/// <param name="c">C.</param>
		/// <param name="m">M.</param>
		/// <param name="y">Y.</param>
		/// <param name="k">K.</param>
		public Color(byte c, byte m, byte y, byte k)
		{
			this.ColorSpaceType = ColorSpaceType.Cmyk;
			this.CmykColorSpace = new CmykColorSpace();
			this.CmykColorSpace.C = c;
			this.CmykColorSpace.M = m;
			this.CmykColorSpace.Y = y;
			this.CmykColorSpace.K = k;
		}

		/// <summary>
		/// Sets color
		/// </summary>
		/// <param name="colorName">String color name, for example "#000000" or "Red".</param>
		public Color(string colorName)
		{
			ColorSpaceType = ColorSpaceType.Rgb;

			// A string is parsed as hex only when it has seven characters and begins with '#':
			// "#FF0000" gives r=255, g=0, b=0. A hex string without '#' goes to FromName, and a
			// null colorName throws on Length.
			if (colorName.Length == 7 && colorName.Substring(0, 1).Equals("#"))
			{
				int r = Convert.ToInt32(colorName.Substring(1, 2), 16);
				int g = Convert.ToInt32(colorName.Substring(3, 2), 16);
				int b = Convert.ToInt32(colorName.Substring(5, 2), 16);

				RgbColorSpace = System.Drawing.Color.FromArgb(r, g, b);
			}
			else
			{
				// FromName does not throw for an unknown name; it returns a colour whose ARGB
				// value is 0.
				RgbColorSpace = System.Drawing.Color.FromName(colorName);
			}
		}

		#endregion


		#region Public properties

		/// <summary>
		/// Gets/sets ColorSpaceType.
		/// </summary>
		public ColorSpaceType ColorSpaceType
		{
			get { return colorSpaceType; }
			set { colorSpaceType = value; }
		}


		/// <summary>
		/// Gets/sets RGB-ColorSpace.
		/// </summary>
		public System.Drawing.Color RgbColorSpace
		{
			get	{ return rgbColorSpace; }
			set	{ rgbColorSpace = value; }
		}

	
		/// <summary>
		/// Gets/sets CMYK-ColorSpace.
		/// </summary>
		public CmykColorSpace CmykColorSpace
		{
			get	{ return cmykColorSpace; }
			set	{ cmykColorSpace = value; }
		}


		/// <summary>
		/// Gets/sets Gray-ColorSpace.
		/// </summary>
		public GrayColorSpace GrayColorSpace
		{
			get	{ return grayColorSpace; }
			set	{ grayColorSpace = value; }
		}


		/// <summary>
		/// Gets/sets pattern.
		/// </summary>
		public PatternColorSpace PatternColorSpace
		{
			get { return patternColorSpace; }
            set
            {
                // A null assignment is ignored, so both the previous pattern and the current
                // ColorSpaceType stay as they were.
                if (value != null)
                {
                    patternColorSpace = value;
					// Assigning a pattern changes the type as a side effect, which overrides any
					// ColorSpaceType set earlier.
					this.colorSpaceType = ColorSpaceType.Pattern;
                }
			}
		}
		#endregion


		#region Internal methods

		/// <summary>
		/// Clone.
		/// </summary>
		/// <returns></returns>
		internal object Clone()
		{
			// Every held representation is copied whatever the active type is, so data left from
			// an earlier colour space carries over into the copy.
			Color newColor = new Color();

			if (this.CmykColorSpace != null)
			{
				newColor.CmykColorSpace = (CmykColorSpace)this.CmykColorSpace.Clone();
			}
			newColor.ColorSpaceType = this.ColorSpaceType;

			if (this.GrayColorSpace != null)
			{
				newColor.GrayColorSpace = (GrayColorSpace)this.GrayColorSpace.Clone();
			}
			// System.Drawing.Color is a struct, so this assignment copies the value.
			newColor.RgbColorSpace = this.RgbColorSpace;

			if (patternColorSpace != null)
			{
				// Writes the field directly rather than through the setter, so the clone keeps the
				// ColorSpaceType copied above and is not forced to Pattern.
				newColor.patternColorSpace = (PatternColorSpace)this.patternColorSpace.Clone();
			}
			return newColor;
		}


		/// <summary>
		/// Indicates whether the current object is equal to another object ("the other object").
		/// </summary>
		/// <param name="other">Other color.</param>
		/// <returns>bool</returns>
		internal bool Equals(Color other)
		{	
			bool equality = true;

			if (other == null)
			{
				return false;
			}

			// Colours in different spaces are never equal, even RGB black and gray 0.
			if (this.ColorSpaceType != other.ColorSpaceType)
			{
				return false;	
			}

			// Types without a case here, such as Unknown, compare equal as soon as the types
			// match.
			switch (this.ColorSpaceType)
			{
				case ColorSpaceType.Rgb:
					System.Drawing.Color c = RgbColorSpace;
					// Alpha is compared too, so two colours with equal R, G and B but different
					// alpha are unequal.
					if (c.A != other.RgbColorSpace.A)
					{
						return false;
					}
					c = RgbColorSpace;
					if (c.R != other.RgbColorSpace.R)
					{
						return false;
					}
					c = RgbColorSpace;
					if (c.G != other.RgbColorSpace.G)
					{
						return false;
					}
					c = RgbColorSpace;
					if (c.B != other.RgbColorSpace.B)
					{
						return false;
					}
					break;
				case ColorSpaceType.Cmyk:
					// When the type is Cmyk, both colours must hold a CmykColorSpace, because it
					// is read without a null check; the Gray case below has the same requirement
					// for GrayColorSpace.
					if (this.CmykColorSpace.C != other.CmykColorSpace.C)
					{
						return false;
					}
					if (this.CmykColorSpace.M != other.CmykColorSpace.M)
					{
						return false;
					}
					if (this.CmykColorSpace.Y != other.CmykColorSpace.Y)
					{
						return false;
					}
					if (this.CmykColorSpace.K != other.CmykColorSpace.K)
					{
						return false;
					}
					break;
				case ColorSpaceType.Gray:
					if (this.GrayColorSpace.GrayValue != other.GrayColorSpace.GrayValue)
					{
						return false;
					}
					break;
				case ColorSpaceType.Pattern:
					// Equality of patterns is left to the other colour's PatternColorSpace.Equals,
					// which is passed this colour's pattern.
					if (!other.PatternColorSpace.Equals(patternColorSpace))
					{
						return false;
					}
					break;
			}
			return equality;
		}


		/// <summary>
		/// Represent color to PDF-document format.
		/// </summary>
		/// <param name="isStroking">Indicates stroking.</param>
		/// <returns>string</returns>
		internal string ToPdf(bool isStroking)
		{
			// The en-US number format keeps the decimal separator a period whatever the current
			// culture is.
			NumberFormatInfo numberFormat = Tmp.NumberFormatInfo_en_US;
			string colorValue = string.Empty;
			string str = string.Empty;
			switch (this.colorSpaceType)
			{
				case ColorSpaceType.Rgb:
					// Each byte is divided by 255 to reach PDF's 0 to 1 range; for example, RGB
					// 255,0,0 becomes "1 0 0" followed by "rg".
					colorValue = (RgbColorSpace.R / 255F).ToString(numberFormat) + " " +
								 (RgbColorSpace.G / 255F).ToString(numberFormat) + " " +
								 (RgbColorSpace.B / 255F).ToString(numberFormat);
					str = "rg";
					break;
				case ColorSpaceType.Cmyk:
					colorValue = (this.CmykColorSpace.C / 255F).ToString(numberFormat) + " " +
								 (this.CmykColorSpace.M / 255F).ToString(numberFormat) + " " +
								 (this.CmykColorSpace.Y / 255F).ToString(numberFormat) + " " +
								 (this.CmykColorSpace.K / 255F).ToString(numberFormat);
					str = "k";
					break;
				case ColorSpaceType.Gray:
					colorValue = (this.GrayColorSpace.GrayValue / 255F).ToString(numberFormat);
					str = "g";
					break;
				default:
					// Pattern and Unknown have no case, so ToPdf throws ApplicationException for
					// them.
					throw new System.ApplicationException("Unsupported color " + colorSpaceType + " mode");
			}
			// PDF uses upper-case operators for stroking and lower-case for non-stroking, so red
			// as a stroke colour becomes "1 0 0 RG".
			if (isStroking)
			{
				str = str.ToUpper();
			}
			colorValue = colorValue + " " + str;
			return colorValue;
		}
		#endregion
	}
}
