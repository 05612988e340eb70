using System;
using System.Globalization;
using Aspose.Cells.Format;

namespace Aspose.Cells.FormulaModel
{
	/// <summary>
	/// Complex number.
	/// </summary>
	internal class ComplexNumber
	{
		#region NONSHARING
		private double real;
		private double imaginary;
		/// <summary>
		/// A suffix of (char)0 means none was given. Suffix shows it as "i", and in arithmetic it
		/// adopts the other operand's suffix.
		/// </summary>
		private char suffix;
		#endregion

		#region properties
		/// <summary>
		/// Real part of complex number.
		/// </summary>
		public double Real
		{
			get
			{
				return this.real;
			}
			set
			{
				this.real = value;
			}
		}
		/// <summary>
		/// Imaginary part of complex number.
		/// </summary>
		public double Imaginary
		{
			get
			{
				return this.imaginary;
			}
			set
			{
				this.imaginary = value;
			}
		}
		/// <summary>
		/// Imaginary unit of complex number.
		/// It's value should be i or j.
		/// </summary>
		public string Suffix
		{
			get
			{
				return this.suffix == (char)0 ? "i" : this.suffix.ToString();
			}
		}

		/// <summary>
		/// Imaginary unit of complex number.
		/// It's value should be i or j.
		/// </summary>
		internal char SuffixChar
		{
			get
			{
				return this.suffix;
			}
		}

		/// <summary>
		/// Checks whether the suffix of this complex number can be combined with another suffix.
		/// </summary>
		internal bool CombinableSuffix(char another)
		{
			// A zero suffix combines with anything. 'i' and 'j' do not combine with each other.
			return this.suffix == another || another == (char)0 || this.suffix == (char)0;
		}

		#endregion
		#region constructors
		/// <summary>
		/// Parameterless constructor.
		/// </summary>
		public ComplexNumber()
		{
			real = (double)0;
			imaginary = (double)0;
			// Unlike the (x, y) constructor, this sets 'i' explicitly instead of leaving the
			// suffix zero.
			suffix = 'i';
		}
		/// <summary>
		/// Constructor with parameters.
		/// </summary>
		/// <param name="x">X coordinates.</param>
		/// <param name="y">Y coordinates.</param>
		public ComplexNumber(double x, double y)
		{
			real = x;
			imaginary = y;
			suffix = (char)0;
		}

		/// <summary>
		/// Constructor with parameters.
		/// </summary>
		/// <param name="x">X coordinates.</param>
		/// <param name="y">Y coordinates.</param>
		/// <param name="s">Suffix of complex number.</param>
		public ComplexNumber(double x, double y, char s)
		{
			real = x;
			imaginary = y;
			suffix = s;
		}

		/// <summary>
		/// Converts a string that represents a complex number to a ComplexNumber object which represents the value of the string.
		/// </summary>
		/// <param name="str">A String value.</param>
		/// <param name="relInfo">Locale information for number separators.</param>
		/// <returns>The ComplexNumber value that is equivalent to the number contained in str. If str is not a valid complex number, returns null.</returns>
		public static ComplexNumber Parse(string str, FormatRelInfo relInfo)
		{
			if (str.Length < 1)
			{
				return null;
			}
			string s = str.Trim();
			if (s.Length < 1)
			{
				return null;
			}
			// Any group separator rejects the input, so a string like "1,000+2i" under a comma
			// group separator is rejected.
			if (s.IndexOf(relInfo.LocaleNumberFormatConstants.NumberGroupSeparator) > -1)
			{
				return null;
			}
			// A literal '.' is rejected when it is not the locale separator. The locale separator
			// is then mapped to '.' so the invariant culture can parse the rest, for example
			// "1,5+2i" becomes "1.5+2i".
			if (relInfo.LocaleNumberFormatConstants.NumberDecimalSeparator != '.')
			{
				if (s.IndexOf('.') > -1)
				{
					return null;
				}
				s = s.Replace(relInfo.LocaleNumberFormatConstants.NumberDecimalSeparator, '.');
			}
			// One character: "i" or "j" gives 0+1i with that suffix, and a digit gives a real
			// number with no suffix.
			if (s.Length == 1)
			{
				// Relation := s is imaginary(i, j) or real
				char c = s[0];
				switch (c)
				{
					case 'i':
					case 'j':
						return new ComplexNumber(0, 1, c);
					default:
						if (c >= '0' && c <= '9')
						{
							return new ComplexNumber(c - '0', 0);
						}
						return null;
				}
			}
			else
			{
				char c = s[s.Length - 1];
				if (c == 'i' || c == 'j')
				{
					// Two characters ending in i/j: a digit gives a pure imaginary value, and "+i"
					// or "-i" gives ±1.
					if (s.Length == 2)
					{
						c = s[0];
						if (c >= '0' && c <= '9') // handles 1i 3i etc. without sign
						{
							return new ComplexNumber(0, c - '0', s[1]);

						}
						switch (c) // Quick solution on +i, -i.
						{
							case '-':
								return new ComplexNumber(0, -1, s[1]);
							case '+':
								return new ComplexNumber(0, 1, s[1]);
							default:
								return null;
						}
					}
					// The backward search covers indices 1..Length-2, so a leading sign at index 0
					// is never taken as the separator. For "-1+2i", the '-' is skipped and the '+'
					// at index 2 is found.
					int lastSepIndex = s.LastIndexOf('-', s.Length - 2, s.Length - 2);
					if (lastSepIndex > -1)
					{
						// Looks for a '+' after the '-', so whichever sign is rightmost becomes
						// the separator.
						int x = s.LastIndexOf('+', s.Length - 2, s.Length - lastSepIndex - 2);
						if (x > lastSepIndex)
						{
							lastSepIndex = x;
						}
					}
					else
					{
						lastSepIndex = s.LastIndexOf('+', s.Length - 2, s.Length - 2);
					}
					// OR with 0x20 folds 'E' to 'e'. A sign after an exponent marker belongs to
					// the number, so the separator is searched for further left. For "1+2e-3i",
					// the separator becomes the '+' at index 1, giving real 1 and imaginary 0.002.
					if (lastSepIndex > 0 && (s[lastSepIndex - 1] | 0x20) == 'e') // 1.5e+-i, 2.5e-+i, 3.5e-1+i, 4.5e+1-i.
					{
						int mul = s.LastIndexOf('+', lastSepIndex - 1, lastSepIndex);
						if (mul < 0)
						{
							lastSepIndex = s.LastIndexOf('-', lastSepIndex - 1, lastSepIndex);
						}
						else
						{
							lastSepIndex = s.LastIndexOf('-', lastSepIndex - 1, lastSepIndex - mul - 1);
							if (lastSepIndex < 0)
							{
								lastSepIndex = mul;
							}
						}
					}
					// No separator after index 0, so everything before the suffix is the imaginary
					// part. For example, "-2.5i" gives 0-2.5i.
					if (lastSepIndex <= 0)
					{
						if (!NumberHelper.IsInvariantCultureNumber(s, 0, s.Length - 1))
						{
							return null;
						}
						return new ComplexNumber(0, double.Parse(s.Substring(0, s.Length - 1), CultureInfo.InvariantCulture), s[s.Length - 1]);
					}
					int imStart = lastSepIndex;
					bool imMinus = false;
					// A sign just before the separator is the real separator, and the later sign
					// belongs to the imaginary number. "1+-2i" gives 1-2i, and "1--2i" gives 1+2i.
					switch (s[lastSepIndex - 1])
					{
						case '+':
							lastSepIndex--;
							break;
						case '-':
							lastSepIndex--;
							imMinus = true;
							break;
						// Otherwise imStart stays on the sign, so the imaginary substring keeps
						// it, for example "-4" from "3-4i".
						default:
							if (char.IsWhiteSpace(s[lastSepIndex + 1])) // sign followed by whitespace before the imaginary part.
							{
								if (s[lastSepIndex] == '-')
								{
									imMinus = true;
								}
								imStart += 2;
								while (char.IsWhiteSpace(s[imStart]))
								{
									imStart++;
								}
							}
							break;
					}
					if (!NumberHelper.IsInvariantCultureNumber(s, 0, lastSepIndex))
					{
						return null;
					}
					// The separator sits right before the suffix, so the imaginary part is ±1. For
					// example, "3-i" gives 3-1i.
					if (lastSepIndex == s.Length - 2)
					{
						return new ComplexNumber(double.Parse(s.Substring(0, lastSepIndex), CultureInfo.InvariantCulture), (imMinus || s[lastSepIndex] == '-') ? -1 : 1, s[s.Length - 1]);
					}
					if (!NumberHelper.IsInvariantCultureNumber(s, imStart, s.Length - 1))
					{
						return null;
					}
					double im = double.Parse(s.Substring(imStart, s.Length - imStart - 1), CultureInfo.InvariantCulture);
					return new ComplexNumber(double.Parse(s.Substring(0, lastSepIndex), CultureInfo.InvariantCulture), imMinus ? -im : im, s[s.Length - 1]);
				}
				else
				{
					// No suffix: only a string ending in a digit can be a plain real number. It
					// gets no suffix.
					if (c >= '0' & c <= '9')
					{
						if (NumberHelper.IsInvariantCultureNumber(s))
						{
							return new ComplexNumber(double.Parse(s, CultureInfo.InvariantCulture), 0);
						}
					}
				}
			}
			return null;
		}
		#endregion
		#region methods
		/// <summary>To string.
		/// </summary>
		public override string ToString()// By Default, decimal separator is '.'
		{
			return ToString('.');
		}
		/// <summary>To string with decimal separator specified.
		/// </summary>
		/// <param name="decimalSeparator">Decimal separator to use.</param>
		public string ToString(char decimalSeparator)
		{
			if (NumberHelper.IsZero(real)) // r = 0 covered
			{
				if (NumberHelper.IsZero(imaginary)) // r = i = 0 covered
				{
					return "0";
				}
				if (CalcMath.IsEqual(imaginary, 1)) // r = 0, i = 1 covered
				{
					return Suffix;
				}
				if (CalcMath.IsEqual(imaginary, -1)) // r = 0, i = -1 covered
				{
					return "-" + Suffix;
				}
				return
					FormulaBuildRelInfo.DoubleToString(imaginary, decimalSeparator) +
					Suffix; // r = 0, i is arbitrary
			}
			else // r not 0
			{
				if (NumberHelper.IsZero(imaginary)) // r is arbitrary and i = 0 covered
				{
					return FormulaBuildRelInfo.DoubleToString(real, decimalSeparator);
				}
				if (CalcMath.IsEqual(imaginary, 1)) // r is arbitrary and i = 1 covered
				{
					return FormulaBuildRelInfo.DoubleToString(real, decimalSeparator) + "+" + Suffix;
				}
				if (CalcMath.IsEqual(imaginary, -1)) // r is arbitrary and i = -1 covered
				{
					return FormulaBuildRelInfo.DoubleToString(real, decimalSeparator) + "-" + Suffix;
				}
				if (imaginary > 0)
				{
					return
						FormulaBuildRelInfo.DoubleToString(real, decimalSeparator) +
						"+" +
						FormulaBuildRelInfo.DoubleToString(imaginary, decimalSeparator) +
						Suffix; // r is arbitrary and i > 0 covered
				}
				// Negative imaginary part: no '+' is inserted, because the sign comes from the
				// formatted imaginary value, for example "3-2i".
				return
					FormulaBuildRelInfo.DoubleToString(real, decimalSeparator) +
					FormulaBuildRelInfo.DoubleToString(imaginary, decimalSeparator) +
					Suffix;
			}
		}

		private char CombineSuffix(char s1, char s2)
		{
			if (s1 == (char)0)
			{
				return s2;
			}
			if (s2 == (char)0)
			{
				return s1;
			}
			// Mixing 'i' and 'j' yields 'j'.
			return (s1 == 'j' || s2 == 'j') ? 'j' : 'i';
		}
		/// <summary>Add complex number and this complex number.
		/// </summary>
		/// <param name="c">A complex number to be added.</param>
		/// <returns>The sum of the two complex number.</returns>
		public ComplexNumber Add(ComplexNumber c)
		{
			double r = this.real + c.real;
			double i = this.imaginary + c.imaginary;
			return new ComplexNumber(r, i, CombineSuffix(this.suffix, c.suffix));
		}
		/// <summary>Subtract complex number and this complex number.
		/// </summary>
		public ComplexNumber Subtract(ComplexNumber c)
		{
			Double r = this.real - c.real;
			Double i = this.imaginary - c.imaginary;
			return new ComplexNumber(r, i, CombineSuffix(this.suffix, c.suffix));
		}
		/// <summary>Multiply complex number and this complex number.
		/// </summary>
		public ComplexNumber Multiply(ComplexNumber c)
		{
			Double r = this.real * c.real - this.imaginary * c.imaginary;
			Double i = this.real * c.imaginary + this.imaginary * c.real;
			return new ComplexNumber(r, i, CombineSuffix(this.suffix, c.suffix));
		}
		/// <summary>Divide this complex number with divisor complex number.
		/// </summary>
		public ComplexNumber Div(ComplexNumber c)
		{
			// A zero divisor returns null instead of producing infinities or NaN.
			if (NumberHelper.IsZero(c.real) && NumberHelper.IsZero(c.imaginary))
			{
				return null;
			}
			// Multiplies by the divisor's conjugate. For example, (1+2i)/(3+4i) gives m = 25, real
			// (3+8)/25 = 0.44 and imaginary (6-4)/25 = 0.08.
			double m = c.real * c.real + c.imaginary * c.imaginary;
			return new ComplexNumber(
				(this.real * c.real + this.imaginary * c.imaginary) / m,
				(this.imaginary * c.real - this.real * c.imaginary) / m,
				CombineSuffix(this.suffix, c.suffix)
				);
		}
		/// <summary>Get the absolute value of this complex number.
		/// </summary>
		public double Abs()
		{
			return Math.Sqrt(this.real * this.real + this.imaginary * this.imaginary);
		}
		/// <summary>Get the natural Logarithm of this complex number.
		/// </summary>
		public ComplexNumber Ln()
		{
			// Principal logarithm: Atan2 puts the argument in (-π, π].
			double abs = Math.Log(Math.Sqrt(this.real * this.real + this.imaginary * this.imaginary));
			double arg = Math.Atan2(this.imaginary, this.real);
			return new ComplexNumber(abs, arg, this.suffix);
		}
		/// <summary>
		/// Get the square root of this complex number.
		/// </summary>
		public ComplexNumber Sqrt()
		{
			double abs = Math.Sqrt(this.real * this.real + this.imaginary * this.imaginary);
			double arg = Math.Atan2(this.imaginary, this.real);
			// Principal root by halving the argument. For -4, abs is 4 and arg is π, giving about
			// 0+2i.
			return new ComplexNumber(Math.Sqrt(abs) * Math.Cos(arg / 2), Math.Sqrt(abs) * Math.Sin(arg / 2), this.suffix);
		}
		/// <summary>
		/// Get the sinusoidal value of this complex number.
		/// </summary>
		public ComplexNumber Sin()
		{
			return new ComplexNumber(Math.Sin(this.real) * Math.Cosh(this.imaginary), Math.Cos(this.real) * Math.Sinh(this.imaginary), this.suffix);
		}
		/// <summary>
		/// Gets the cosine value of this complex number.
		/// </summary>
		public ComplexNumber Cos()
		{
			double r = Math.Cos(this.real) * Math.Cosh(this.imaginary);
			double i = -(Math.Sin(this.real) * Math.Sinh(this.imaginary));
			return new ComplexNumber(r, i, this.suffix);
		}
		/// <summary>
		/// Gets the value about power of this complex number.
		/// </summary>
		/// <param name="n">Coefficient about power.</param>
		public ComplexNumber Pow(double n)
		{
			double abs = Math.Sqrt(this.real * this.real + this.imaginary * this.imaginary);
			double arg = Math.Atan2(this.imaginary, this.real);

			// De Moivre's formula with the principal argument, so fractional n gives the principal
			// value.
			double r = Math.Pow(abs, n) * Math.Cos(n * arg);
			double i = Math.Pow(abs, n) * Math.Sin(n * arg);
			return new ComplexNumber(r, i, this.suffix);
		}
		/// <summary>
		/// Gets the exponential function value of this complex number.
		/// </summary>
		public ComplexNumber Exp()
		{
			double r = Math.Pow(Math.E, this.real) * Math.Cos(this.imaginary);
			double i = Math.Pow(Math.E, this.real) * Math.Sin(this.imaginary);
			return new ComplexNumber(r, i, this.suffix);
		}
		/// <summary>
		/// Gets argument of this complex number.
		/// </summary>
		public double Argument()
		{
			return Math.Atan2(this.imaginary, this.real);
		}
		/// <summary>
		/// Gets the conjugate of this complex number.
		/// </summary>
		public ComplexNumber Conjugate()
		{
			return new ComplexNumber(this.real, -this.imaginary, this.suffix);
		}
		#endregion

	}
}
