/*
 * Evaluates worksheet functions that take a fixed number of arguments: maths, trigonometry,
 * rounding, statistics, financial, text, complex-number, information, bitwise and reference
 * functions. Every entry point first converts its operands through ValueConverter2. It collects
 * numbers, strings, booleans, dates or parsed complex values into fixed-size arrays, and returns
 * the first conversion error unchanged. It then switches on the WorksheetFunctionCode. The result
 * is a NumberValue, StringValue2, BoolValue or a shared ErrorValue instance. The multi-case
 * evaluators return null for codes they do not handle. Workbook settings such as TextEncoding,
 * Locale, Date1904 and IsDoubleByte are read through the EvalContext3 and change results for the
 * text, date and formatting functions.
 */
using System;
using System.Text;
using Aspose.Cells;

/// <summary>
/// Holds only static evaluators and keeps no state between calls. The one instance-free helper
/// type, ReferenceWalker, is nested at the end.
/// </summary>
internal sealed class ValueFactory
{
	/// <summary>
	/// Converts the first count operands to doubles, using opType to decide which value kinds
	/// convert, and computes the function named by z. Arguments are read by position, so array[0]
	/// is the first argument and array[1] the second. Integer-valued arguments are truncated with
	/// casts toward zero. Codes not listed in the switch return null.
	/// </summary>
	public static FormulaValue2 EvaluateMathFunction(WorksheetFunctionCode z, FormulaValue2[] opers, EvalContext3 c, ConversionMode opType, int count)
	{
		double[] array = new double[count];
		ErrorValue num;
		// CollectNumbers fills the array from operand 0 onward and reports a non-null ErrorValue
		// on failure. That error is returned before any function-specific check runs.
		if ((num = ValueConverter2.CollectNumbers(opers, c, 0, array, opType)) != null)
		{
			return num;
		}
		switch (z)
		{
			case WorksheetFunctionCode.ABS:
				return new NumberValue(Math.Abs(array[0]));
			case WorksheetFunctionCode.EVEN:
				{
					double num2 = array[0];
					// A value that is already an exact multiple of 2 (within 1E-14) is returned as
					// is. This also covers 0.
					if (Math.Abs(num2 % 2.0) < 1E-14)
					{
						return new NumberValue(num2);
					}
					bool b = num2 < 0.0;
					// Works on the magnitude and restores the sign at the end. Adding 1 and
					// flooring gives the next integer up. If that integer is odd, one more is
					// added. Example: 2.5 becomes 3.5, then 3, which is odd, so the result is 4.
					// Example: 1.2 becomes 2.2, then 2, which is even, so the result is 2.
					// Example: -2.5 gives -4.
					num2 = Math.Abs(num2);
					num2 += 1.0;
					num2 = Math.Floor(num2);
					if (num2 % 2.0 >= 1E-14)
					{
						return new NumberValue(b ? (-num2 - 1.0) : (num2 + 1.0));
					}
					return new NumberValue(b ? (-num2) : num2);
				}
			case WorksheetFunctionCode.ODD:
				{
					double num3 = array[0];
					bool num4 = num3 < 0.0;
					// Rounds the magnitude up to an integer and bumps it by one when that integer
					// is even. Example: 2.5 gives 3. Example: 2 gives 3. Example: 0 gives 1.
					// Example: -2.5 gives -3.
					num3 = Math.Ceiling(Math.Abs(num3));
					if (num3 % 2.0 > 1E-14)
					{
						return new NumberValue(num4 ? (-num3) : num3);
					}
					return new NumberValue(num4 ? (-num3 - 1.0) : (num3 + 1.0));
				}
			case WorksheetFunctionCode.FACT:
				if (array[0] < 0.0)
				{
					return ErrorValue.NumError;
				}
				// The argument is truncated to int before the factorial, so FACT(5.9) is computed
				// as FACT(5).
				return new NumberValue(Statistics.Factorial((int)array[0]));
			case WorksheetFunctionCode.INT:
				// TrimPrecision is applied before flooring, so a value that sits just below an
				// integer after trimming is not pushed down a whole unit.
				return new NumberValue(Math.Floor(DecimalRounder.TrimPrecision(array[0])));
			case WorksheetFunctionCode.ISEVEN:
				// The cast truncates toward zero, so ISEVEN(3.7) tests 3 and returns FALSE, and
				// ISEVEN(-2.5) tests -2 and returns TRUE. A negative odd value gives a remainder
				// of -1, which is still non-zero.
				if ((int)array[0] % 2 != 0)
				{
					return BoolValue.FalseInstance;
				}
				return BoolValue.TrueInstance;
			case WorksheetFunctionCode.ISODD:
				// Uses the same truncation as ISEVEN. For -3 the remainder is -1, which is not 0,
				// so the result is TRUE.
				if ((int)array[0] % 2 == 0)
				{
					return BoolValue.FalseInstance;
				}
				return BoolValue.TrueInstance;
			case WorksheetFunctionCode.ACOS:
				if (array[0] > 1.0 || array[0] < -1.0)
				{
					return ErrorValue.NumError;
				}
				return new NumberValue(Math.Acos(array[0]));
			case WorksheetFunctionCode.ACOSH:
				if (array[0] < 1.0)
				{
					return ErrorValue.NumError;
				}
				// Computes the inverse hyperbolic cosine as ln(x + sqrt(x*x - 1)). The domain
				// check above keeps the square root real.
				return new NumberValue(Math.Log(array[0] + Math.Sqrt(array[0] * array[0] - 1.0)));
			case WorksheetFunctionCode.ASIN:
				if (array[0] > 1.0 || array[0] < -1.0)
				{
					return ErrorValue.NumError;
				}
				return new NumberValue(Math.Asin(array[0]));
			case WorksheetFunctionCode.ASINH:
				// Computes the inverse hyperbolic sine as ln(x + sqrt(x*x + 1)), which is defined
				// for every real x.
				return new NumberValue(Math.Log(array[0] + Math.Sqrt(array[0] * array[0] + 1.0)));
			case WorksheetFunctionCode.ATAN:
				return new NumberValue(Math.Atan(array[0]));
			case WorksheetFunctionCode.ATANH:
			case WorksheetFunctionCode.FISHER:
				// ATANH and FISHER share the formula 0.5 * ln((1 + x) / (1 - x)). Both are
				// open-interval functions, so exactly 1 and -1 are rejected.
				if (array[0] >= 1.0 || array[0] <= -1.0)
				{
					return ErrorValue.NumError;
				}
				return new NumberValue(0.5 * Math.Log((1.0 + array[0]) / (1.0 - array[0])));
			case WorksheetFunctionCode.COS:
				return new NumberValue(Math.Cos(array[0]));
			case WorksheetFunctionCode.COSH:
				return new NumberValue(Math.Cosh(array[0]));
			case WorksheetFunctionCode.EXP:
				{
					double num5 = Math.Exp(array[0]);
					// Math.Exp overflows to infinity for large arguments (about 709.8 and above),
					// and that case is reported as #NUM.
					if (double.IsInfinity(num5))
					{
						return ErrorValue.NumError;
					}
					return new NumberValue(num5);
				}
			case WorksheetFunctionCode.GAMMALN:
				if (array[0] <= 0.0)
				{
					return ErrorValue.NumError;
				}
				return new NumberValue(SpecialFunctions.LogGamma(array[0]));
			case WorksheetFunctionCode.LN:
				if (array[0] <= 0.0)
				{
					return ErrorValue.NumError;
				}
				return new NumberValue(Math.Log(array[0]));
			case WorksheetFunctionCode.LOG10:
				if (array[0] <= 0.0)
				{
					return ErrorValue.NumError;
				}
				return new NumberValue(Math.Log10(array[0]));
			case WorksheetFunctionCode.SIGN:
				if (array[0] < 0.0)
				{
					return new NumberValue(-1.0);
				}
				if (array[0] > 0.0)
				{
					return new NumberValue(1.0);
				}
				return new NumberValue(0.0);
			case WorksheetFunctionCode.SIN:
				return new NumberValue(Math.Sin(array[0]));
			case WorksheetFunctionCode.SINH:
				return new NumberValue(Math.Sinh(array[0]));
			case WorksheetFunctionCode.TAN:
				{
					double num6 = Math.Tan(array[0]);
					if (double.IsInfinity(num6))
					{
						return ErrorValue.NumError;
					}
					return new NumberValue(num6);
				}
			case WorksheetFunctionCode.COT:
				{
					double num7 = Math.Tan(array[0]);
					// A zero tangent would divide by zero and gives #DIV/0!. An infinite tangent
					// gives a cotangent of 0.
					if (num7 == 0.0)
					{
						return ErrorValue.DivideByZero;
					}
					if (double.IsInfinity(num7))
					{
						return NumberValue.Zero;
					}
					return new NumberValue(1.0 / num7);
				}
			case WorksheetFunctionCode.TANH:
				return new NumberValue(Math.Tanh(array[0]));
			case WorksheetFunctionCode.COTH:
				{
					double num8 = Math.Tanh(array[0]);
					// Uses the same guards as COT, applied to the hyperbolic tangent.
					if (num8 == 0.0)
					{
						return ErrorValue.DivideByZero;
					}
					if (double.IsInfinity(num8))
					{
						return NumberValue.Zero;
					}
					return new NumberValue(1.0 / num8);
				}
			case WorksheetFunctionCode.RADIANS:
				return new NumberValue(array[0] * 3.1415926535897931 / 180.0);
			case WorksheetFunctionCode.DEGREES:
				return new NumberValue(array[0] * 180.0 / 3.1415926535897931);
			case WorksheetFunctionCode.FISHERINV:
				{
					// Computes (e^(2y) - 1) / (e^(2y) + 1), which is the hyperbolic tangent of y
					// and the inverse of the FISHER transform above.
					double num9 = Math.Exp(array[0] * 2.0);
					return new NumberValue((num9 - 1.0) / (num9 + 1.0));
				}
			case WorksheetFunctionCode.NORMSDIST:
				return new NumberValue(StatisticalFunctions.NormalCdf(array[0]));
			case WorksheetFunctionCode.NORMSINV:
			case WorksheetFunctionCode.NORM_S_INV:
				// The inverse standard normal is only defined strictly inside (0, 1). Both ends
				// are rejected.
				if (array[0] <= 0.0 || array[0] >= 1.0)
				{
					return ErrorValue.NumError;
				}
				return new NumberValue(StatisticalFunctions.NormalQuantile(array[0]));
			case WorksheetFunctionCode.CHAR:
				{
					// Truncates the code and accepts 1 to 65535. Without a workbook encoding, only
					// codes up to 255 are allowed, and they map directly to the char with that
					// value.
					int num10 = (int)array[0];
					if (num10 < 1 || num10 > 65535)
					{
						return ErrorValue.ValueError;
					}
					if (c.Book.TextEncoding == null)
					{
						if (num10 > 255)
						{
							return ErrorValue.ValueError;
						}
						return new StringValue2(((char)num10).ToString());
					}
					else
					{
						int codePage = c.Book.TextEncoding.CodePage;
						byte[] chars;
						// For code pages 50220 to 50222, codes below 256 are decoded through a
						// separate encoding looked up from StringTable. Larger codes are wrapped
						// in a fixed five-byte sequence. The order of the two code bytes in that
						// sequence depends on BitConverter.IsLittleEndian.
						if (codePage >= 50220 && codePage <= 50222)
						{
							if (num10 < 256)
							{
								chars = new byte[]
								{
								(byte)num10
								};
								return new StringValue2(Encoding.GetEncoding(StringTable.GetString(-301414749)).GetString(chars).Substring(0, 1));
							}
							if (BitConverter.IsLittleEndian)
							{
								chars = new byte[]
								{
								27,
								36,
								66,
								(byte)(num10 >> 8),
								(byte)num10
								};
							}
							else
							{
								chars = new byte[]
								{
								27,
								36,
								66,
								(byte)num10,
								(byte)(num10 >> 8)
								};
							}
						}
						else
						{
							// For other code pages, a code below 256 is a single byte. Codes from
							// 256 up to 33024 are rejected. Larger codes are written high byte
							// first. Only the first decoded character is kept by the Substring
							// below.
							if (num10 < 256)
							{
								chars = new byte[]
								{
								(byte)num10
								};
							}
							else
							{
								if (num10 < 33025)
								{
									return ErrorValue.ValueError;
								}
								chars = new byte[]
								{
								(byte)(num10 >> 8),
								(byte)num10
							};
							}
						}
						return new StringValue2(c.Book.TextEncoding.GetString(chars).Substring(0, 1));
					}
				}
			case WorksheetFunctionCode.UNICHAR:
				{
					int num11 = (int)array[0];
					// Code points above 1114111 (0x10FFFF) are #VALUE!. The surrogate range 55296
					// to 57343 (0xD800 to 0xDFFF) and the two highest code points give #N/A. This
					// is because char.ConvertFromUtf32 cannot represent surrogates.
					if (num11 < 1 || num11 > 1114111)
					{
						return ErrorValue.ValueError;
					}
					if (num11 > 1114109 || (num11 >= 55296 && num11 <= 57343))
					{
						return ErrorValue.NotAvailable;
					}
					return new StringValue2(char.ConvertFromUtf32(num11));
				}
			case WorksheetFunctionCode.CHOOSE:
				{
					// The index selects directly into opers, because opers[0] is the index
					// argument itself and opers[k] is the k-th choice. For CHOOSE(2, a, b),
					// opers[2] is b. Indices past the supplied choices or above 255 give #VALUE!.
					int num12 = (int)array[0];
					if (num12 < 1 || num12 > 255 || num12 >= opers.Length)
					{
						return ErrorValue.ValueError;
					}
					return opers[num12];
				}
			case WorksheetFunctionCode.SQRT:
				if (array[0] < 0.0)
				{
					return ErrorValue.NumError;
				}
				return new NumberValue(Math.Sqrt(array[0]));
			case WorksheetFunctionCode.ERFC:
				if (array[0] < 0.0)
				{
					return ErrorValue.NumError;
				}
				// Computes ERFC as 1 - Erf(x). Negative inputs are rejected here.
				return new NumberValue(1.0 - SpecialFunctions2.Erf(array[0]));
			case WorksheetFunctionCode.FACTDOUBLE:
				if (array[0] < 0.0)
				{
					return ErrorValue.NumError;
				}
				// Like FACT, the argument is truncated to int before the double factorial is
				// computed.
				return new NumberValue(Statistics.DoubleFactorial((int)array[0]));
			case WorksheetFunctionCode.SQRTPI:
				if (array[0] < 0.0)
				{
					return ErrorValue.NumError;
				}
				return new NumberValue(Math.Sqrt(array[0] * 3.1415926535897931));
			case WorksheetFunctionCode.ATAN2:
				// Both coordinates being 0 has no angle and gives #DIV/0!. Note that Math.Atan2
				// takes (y, x), so array[1] is passed first. ATAN2(1, 1) returns pi/4.
				if (array[0] == 0.0 && array[1] == 0.0)
				{
					return ErrorValue.DivideByZero;
				}
				return new NumberValue(Math.Atan2(array[1], array[0]));
			case WorksheetFunctionCode.MOD:
				// A divisor with magnitude below double.Epsilon is treated as zero and gives
				// #DIV/0!. A dividend that small returns 0 directly.
				if (Math.Abs(array[1]) < double.Epsilon)
				{
					return ErrorValue.DivideByZero;
				}
				if (Math.Abs(array[0]) < double.Epsilon)
				{
					return new NumberValue(0.0);
				}
				{
					double num13 = array[0] % array[1];
					// The C# remainder takes the dividend's sign. When the signs differ, adding
					// the divisor gives the divisor's sign instead. Example: MOD(-7, 3) gives -1 +
					// 3 = 2. Example: MOD(7, -3) gives 1 - 3 = -2.
					if (num13 != 0.0 && Math.Sign(array[0]) != Math.Sign(array[1]))
					{
						num13 += array[1];
					}
					return new NumberValue(num13);
				}
			case WorksheetFunctionCode.POWER:
				return ValueFactory.CalculatePower(array[0], array[1]);
			case WorksheetFunctionCode.RANDBETWEEN:
				{
					// The book is marked volatile before any early return, so the cell is
					// recalculated even when the arguments are invalid.
					c.Book.MarkVolatile();
					double num14 = array[0];
					double num15 = array[1];
					if (num14 > num15)
					{
						return ErrorValue.NumError;
					}
					// Bounds outside the int range fall back to long arithmetic. Bounds beyond
					// about 9.22E18 (the long range) return a continuous random value in [low,
					// high) with no rounding.
					if (num15 >= 2147483647.0 || num14 < -2147483648.0)
					{
						if (num15 > 9.2233720368547758E+18 || num14 < -9.2233720368547758E+18)
						{
							return new NumberValue(num14 + (num15 - num14) * CellsHelper.RandomGenerator.NextDouble());
						}
						// Both bounds are rounded up. When they meet, that value is returned.
						// Otherwise a scaled random fraction is rounded up, so the result lies
						// between the two ceilings inclusive.
						long num16 = (long)Math.Ceiling(num14);
						long num17 = (long)Math.Ceiling(num15);
						if (num16 == num17)
						{
							return new NumberValue(num16);
						}
						return new NumberValue(Math.Ceiling(num16 + (num17 - num16) * CellsHelper.RandomGenerator.NextDouble()));
					}
					else
					{
						// Random.Next excludes its upper bound. The upper ceiling is raised by one
						// when the top argument was already an integer. Example: bounds 1.5 and 4
						// give Next(2, 5), which returns 2 to 4. Example: bounds 1.5 and 4.5 give
						// ceilings 2 and 5, and 5 is not raised, so the result is also 2 to 4.
						int num22 = (int)Math.Ceiling(num14);
						int maxValue = (int)Math.Ceiling(num15);
						if (num22 == maxValue)
						{
							return new NumberValue((double)num22);
						}
						if ((int)num15 == maxValue)
						{
							maxValue++;
						}
						return new NumberValue((double)CellsHelper.RandomGenerator.Next(num22, maxValue));
					}
				}
			case WorksheetFunctionCode.COMBIN:
				if (array[0] < 0.0 || array[1] < 0.0 || array[0] < array[1])
				{
					return ErrorValue.NumError;
				}
				{
					// Both arguments are truncated. The result is n! / (k! * (n-k)!), so COMBIN(5,
					// 2) is 120 / (2 * 6) = 10.
					int num24 = (int)array[0];
					int num25 = (int)array[1];
					return new NumberValue(Statistics.Factorial(num24) / (Statistics.Factorial(num25) * Statistics.Factorial(num24 - num25)));
				}
			case WorksheetFunctionCode.PERMUT:
				if (array[0] < 0.0 || array[1] < 0.0 || array[0] < array[1])
				{
					return ErrorValue.NumError;
				}
				return new NumberValue(DistributionFunctions.AverageDelta(array[0], array[1]));
			case WorksheetFunctionCode.CHIDIST:
			case WorksheetFunctionCode.CHISQ_DIST_RT:
				// The degrees of freedom are truncated through a long cast, so 3.9 is treated as
				// 3. The callee returns its own FormulaValue2, which may be an error.
				return DistributionFunctions.ChiSquareSurvival(array[0], (double)((long)array[1]));
			case WorksheetFunctionCode.CHIINV:
			case WorksheetFunctionCode.CHISQ_INV_RT:
				return DistributionFunctions.InverseChiSquare(array[0], (double)((long)array[1]));
			case WorksheetFunctionCode.TINV:
			case WorksheetFunctionCode.T_INV_2T:
				return DistributionFunctions.InverseBetaCdf(array[0], (double)((long)array[1]));
			case WorksheetFunctionCode.ROUND:
				// ROUND trims precision before rounding. ROUNDDOWN and ROUNDUP pass the raw value.
				return new NumberValue(DecimalRounder.Round(DecimalRounder.TrimPrecision(array[0]), (int)array[1], true));
			case WorksheetFunctionCode.ROUNDDOWN:
				return new NumberValue(DecimalRounder.RoundDown(array[0], (int)array[1], true));
			case WorksheetFunctionCode.ROUNDUP:
				// Digit counts of -309 or lower give #NUM. That many places exceeds the double
				// exponent range.
				if (array[1] <= -309.0)
				{
					return ErrorValue.NumError;
				}
				return new NumberValue(DecimalRounder.RoundUp(array[0], (int)array[1], true));
			case WorksheetFunctionCode.MROUND:
				{
					double num26 = array[0];
					double num27 = array[1];
					// A value or multiple smaller in magnitude than the smallest normal double
					// (2.2250738585072014E-308) counts as zero and yields 0. This check comes
					// before the sign test, so MROUND(0, -3) is 0 rather than #NUM.
					if ((num26 < 2.2250738585072014E-308 && num26 > -2.2250738585072014E-308) || (num27 < 2.2250738585072014E-308 && num27 > -2.2250738585072014E-308))
					{
						return new NumberValue(0.0);
					}
					if (Math.Sign(num26) != Math.Sign(num27))
					{
						return ErrorValue.NumError;
					}
					// Adds 0.5 to the quotient and truncates it through a long cast. Example:
					// MROUND(10, 3) gives 10/3 = 3.33, plus 0.5 is 3.83, truncated to 3, so the
					// result is 9.
					return new NumberValue(num27 * (long)(DecimalRounder.TrimPrecision(num26) / num27 + 0.5));
				}
			case WorksheetFunctionCode.FLOOR:
				{
					double num28 = array[0];
					double num29 = array[1];
					// Zero is checked before the significance, so FLOOR(0, 0) returns 0 instead of
					// #DIV/0!.
					if (num28 == 0.0)
					{
						return NumberValue.Zero;
					}
					if (num29 == 0.0)
					{
						return ErrorValue.DivideByZero;
					}
					if (num28 < 0.0)
					{
						if (num29 > 0.0)
						{
							// A negative number with a positive significance is #NUM when the book
							// uses strict FLOOR. Otherwise, a number no larger in magnitude than
							// the significance returns -significance. Example: FLOOR(-1, 2) gives
							// -2.
							if (c.Book.IsStrictFloor)
							{
								return ErrorValue.NumError;
							}
							if (-num28 <= num29)
							{
								return new NumberValue(-num29);
							}
						}
					}
					else if (num29 < 0.0)
					{
						return ErrorValue.NumError;
					}
					// Significances between -1 and 1 are applied through multiplication by their
					// reciprocal. Larger ones are applied through division. Either way, the int
					// cast truncates the quotient toward zero. Example: FLOOR(7, 2) gives 2 *
					// (int)3.5 = 6.
					if (num29 >= -1.0 && num29 <= 1.0)
					{
						return new NumberValue((double)((int)(num28 * (1.0 / num29))) * num29);
					}
					return new NumberValue(num29 * (int)(num28 / num29));
				}
			case WorksheetFunctionCode.CEILING:
				{
					double num30 = array[0];
					double num31 = array[1];
					// A zero number or zero significance yields 0 rather than an error. A positive
					// number with a negative significance is #NUM.
					if (num30 == 0.0 || num31 == 0.0)
					{
						return NumberValue.Zero;
					}
					if (num30 > 0.0 && num31 < 0.0)
					{
						return ErrorValue.NumError;
					}
					// Trims the quotient's precision before rounding up. Example: CEILING(7, 2)
					// gives ceil(3.5) * 2 = 8. Example: CEILING(-7, -2) gives ceil(3.5) * -2 = -8.
					return new NumberValue(Math.Ceiling(DecimalRounder.TrimPrecision(num30 / num31)) * num31);
				}
			case WorksheetFunctionCode.DOLLARDE:
				{
					if (array[1] < 0.0)
					{
						return ErrorValue.NumError;
					}
					// The fraction denominator is truncated. Values between 0 and 1 truncate to 0
					// and hit the #DIV/0! branch.
					int num32 = (int)array[1];
					if (num32 == 0)
					{
						return ErrorValue.DivideByZero;
					}
					// Keeps the integer part and rescales the fractional part. The fraction digits
					// are read as a count over the denominator, using 10 raised to (1 + the digit
					// count of the denominator minus one). Example: DOLLARDE(1.02, 16) gives 0.02
					// / 16 * 100 = 0.125, so the result is 1.125.
					return new NumberValue((double)((int)array[0]) + array[0] % 1.0 / (double)num32 * Math.Pow(10.0, 1.0 + (double)((int)Math.Floor(Math.Log10((double)num32)))));
				}
			case WorksheetFunctionCode.DOLLARFR:
				{
					if (array[1] < 0.0)
					{
						return ErrorValue.NumError;
					}
					int num33 = (int)array[1];
					if (num33 == 0)
					{
						return ErrorValue.DivideByZero;
					}
					// Performs the inverse of DOLLARDE. Example: DOLLARFR(1.125, 16) gives 0.125 *
					// 16 / 100 = 0.02, so the result is 1.02.
					return new NumberValue((double)((int)array[0]) + array[0] % 1.0 * (double)num33 / Math.Pow(10.0, 1.0 + (double)((int)Math.Floor(Math.Log10((double)num33)))));
				}
			case WorksheetFunctionCode.EFFECT:
				if (array[0] <= 0.0 || array[1] < 1.0)
				{
					return ErrorValue.NumError;
				}
				{
					// The period count is truncated. The result is (1 + r/n)^n - 1. Example:
					// EFFECT(0.12, 12) is about 0.1268.
					int num34 = (int)array[1];
					return new NumberValue(Math.Pow(1.0 + array[0] / (double)num34, (double)num34) - 1.0);
				}
			case WorksheetFunctionCode.NOMINAL:
				if (array[0] <= 0.0 || array[1] < 1.0)
				{
					return ErrorValue.NumError;
				}
				{
					int periods = (int)array[1];
					// Inverts EFFECT: the per-period rate is (1 + r)^(1/n) - 1, then multiplied
					// back by n.
					double num35 = Math.Pow(1.0 + array[0], 1.0 / (double)periods) - 1.0;
					return new NumberValue(num35 * (double)periods);
				}
			case WorksheetFunctionCode.BESSELI:
				// Each Bessel variant rejects a negative order and truncates the order to int
				// before the call.
				if (array[1] < 0.0)
				{
					return ErrorValue.NumError;
				}
				return new NumberValue(SpecialFunctions2.ModifiedBesselI(array[0], (int)array[1]));
			case WorksheetFunctionCode.BESSELJ:
				if (array[1] < 0.0)
				{
					return ErrorValue.NumError;
				}
				return new NumberValue(SpecialFunctions2.BesselJ(array[0], (int)array[1]));
			case WorksheetFunctionCode.BESSELY:
				if (array[1] < 0.0)
				{
					return ErrorValue.NumError;
				}
				return new NumberValue(SpecialFunctions2.BesselY(array[0], (int)array[1]));
			case WorksheetFunctionCode.BESSELK:
				if (array[1] < 0.0)
				{
					return ErrorValue.NumError;
				}
				return new NumberValue(SpecialFunctions2.ModifiedBesselK(array[0], (int)array[1]));
			case WorksheetFunctionCode.QUOTIENT:
				if (array[1] == 0.0)
				{
					return ErrorValue.DivideByZero;
				}
				// The int cast truncates toward zero, so QUOTIENT(-7, 2) is -3. A quotient beyond
				// the int range does not fit the cast.
				return new NumberValue((int)(array[0] / array[1]));
			case WorksheetFunctionCode.T_DIST_2T:
				// The last argument selects the tail count: 2 for the two-tailed form, 1 for the
				// right tail.
				return DistributionFunctions.StudentTDistribution(array[0], array[1], 2);
			case WorksheetFunctionCode.T_DIST_RT:
				return DistributionFunctions.StudentTDistribution(array[0], array[1], 1);
			case WorksheetFunctionCode.CRITBINOM:
				return DistributionFunctions.CriticalBinomial((int)array[0], array[1], array[2]);
			case WorksheetFunctionCode.SLN:
			case WorksheetFunctionCode.STANDARDIZE:
				if (array[2] == 0.0)
				{
					return ErrorValue.DivideByZero;
				}
				// SLN and STANDARDIZE share (a - b) / c. Example: SLN(10000, 1000, 9) gives 1000.
				return new NumberValue((array[0] - array[1]) / array[2]);
			case WorksheetFunctionCode.FDIST:
			case WorksheetFunctionCode.F_DIST_RT:
				// Both degree-of-freedom arguments are truncated through a long cast. The literal
				// true is passed as the final flag.
				return DistributionFunctions.FDistribution(array[0], (double)((long)array[1]), (double)((long)array[2]), true);
			case WorksheetFunctionCode.FINV:
			case WorksheetFunctionCode.F_INV_RT:
				return DistributionFunctions.ChiSquareCdf(array[0], (double)((long)array[1]), (double)((long)array[2]));
			case WorksheetFunctionCode.NEGBINOMDIST:
				if (array[0] < 0.0 || array[1] < 0.0 || array[2] < 0.0 || array[2] > 1.0)
				{
					return ErrorValue.NumError;
				}
				{
					double num37 = 1.0 - array[2];
					double num38 = Math.Pow(array[2], array[1]);
					// Builds the probability iteratively. It starts from p^r and multiplies by (i
					// + r) / (i + 1) * (1 - p) for each i below the failure count. Example:
					// NEGBINOMDIST(1, 2, 0.5) gives 0.25 * 2 * 0.5 = 0.25. A fractional failure
					// count runs one extra iteration.
					for (double num39 = 0.0; num39 < array[0]; num39 += 1.0)
					{
						num38 *= (num39 + array[1]) / (num39 + 1.0) * num37;
					}
					return new NumberValue(num38);
				}
			case WorksheetFunctionCode.CONFIDENCE:
			case WorksheetFunctionCode.CONFIDENCE_NORM:
				if (array[0] <= 0.0 || array[0] >= 1.0 || array[1] <= 0.0 || array[2] < 1.0)
				{
					return ErrorValue.NumError;
				}
				// Returns z * sigma / sqrt(n), where z is the standard normal quantile at 1 -
				// alpha/2. Example: alpha 0.05 gives z of about 1.96.
				return new NumberValue(StatisticalFunctions.NormalQuantile(1.0 - array[0] * 0.5) * array[1] / Math.Sqrt(array[2]));
			case WorksheetFunctionCode.TIME:
				{
					// Each part is truncated to int before the combination, so TIME(1, 30.9, 0)
					// uses 30 minutes.
					double num40 = (int)array[0] + (int)array[1] / 60.0 + (int)array[2] / 3600.0;
					if (num40 < 0.0)
					{
						return ErrorValue.NumError;
					}
					// Converts hours to a fraction of a day and drops whole days. Example:
					// TIME(25, 0, 0) gives 25/24 = 1.0417, which becomes 0.0417.
					num40 /= 24.0;
					if (num40 >= 1.0)
					{
						num40 -= (double)((int)num40);
					}
					return new NumberValue(num40);
				}
			case WorksheetFunctionCode.DATE:
				{
					if (array[0] < 0.0)
					{
						return ErrorValue.NumError;
					}
					int num41 = (int)array[0];
					// Years below 1900 have 1900 added, so 99 is treated as 1999.
					if (num41 < 1900)
					{
						num41 += 1900;
					}
					try
					{
						// Starts from DateTime.MinValue (year 1, first month, first day) and adds
						// the offsets in order. Months and days past their range roll over: month
						// 14 becomes the second month of the following year. AddMonths and AddDays
						// also accept negative offsets.
						DateTime dateTime = DateTime.MinValue;
						dateTime = dateTime.AddYears(num41 - 1);
						dateTime = dateTime.AddMonths((int)array[1] - 1);
						DateTime dateTime2 = dateTime.AddDays((int)array[2] - 1);
						// The serial conversion depends on the context's date system. A negative
						// serial falls through to #NUM.
						double num42 = c.ToSerialDate(dateTime2);
						if (num42 >= 0.0)
						{
							return ValueConverter2.ToNumberFromDouble(num42);
						}
					}
					catch (Exception exp)
					{
						// Out-of-range DateTime arithmetic throws. The exception is reported and
						// the function returns #NUM instead of propagating it.
						ExceptionFormatter.ReportException(exp);
					}
					return ErrorValue.NumError;
				}
			case WorksheetFunctionCode.GAMMAINV:
			case WorksheetFunctionCode.GAMMA_INV:
				return DistributionFunctions.InverseGamma(array[0], array[1], array[2]);
			case WorksheetFunctionCode.LOGINV:
				if (array[0] <= 0.0 || array[0] >= 1.0 || array[2] <= 0.0)
				{
					return ErrorValue.NumError;
				}
				// LOGINV is exp(mu + sigma * z), where z is the standard normal quantile of the
				// probability.
				return new NumberValue(Math.Exp(array[1] + array[2] * StatisticalFunctions.NormalQuantile(array[0])));
			case WorksheetFunctionCode.NORMINV:
			case WorksheetFunctionCode.NORM_INV:
				if (array[0] <= 0.0 || array[0] >= 1.0 || array[2] <= 0.0)
				{
					return ErrorValue.NumError;
				}
				return new NumberValue(StatisticalFunctions.ScaledNormalQuantile(array[0], array[1], array[2]));
			case WorksheetFunctionCode.LOGNORMDIST:
				if (array[0] <= 0.0 || array[2] <= 0.0)
				{
					return ErrorValue.NumError;
				}
				// The cumulative lognormal is the standard normal CDF of (ln x - mu) / sigma.
				return new NumberValue(StatisticalFunctions.NormalCdf((Math.Log(array[0]) - array[1]) / array[2]));
			case WorksheetFunctionCode.LOGNORM_INV:
				if (array[0] <= 0.0 || array[0] >= 1.0 || array[2] <= 0.0)
				{
					return ErrorValue.NumError;
				}
				return new NumberValue(Math.Exp(StatisticalFunctions.ScaledNormalQuantile(array[0], array[1], array[2])));
			case WorksheetFunctionCode.TDIST:
				// The third argument, truncated, is passed as the tail count.
				return DistributionFunctions.StudentTDistribution(array[0], array[1], (int)array[2]);
			case WorksheetFunctionCode.HYPGEOMDIST:
				return DistributionFunctions.HypergeometricDistribution(array[0], array[1], array[2], array[3]);
			case WorksheetFunctionCode.SYD:
				// Returns (cost - salvage) * (life - period + 1) * 2 / (life * (life + 1)).
				// Example: SYD(30000, 7500, 10, 1) gives 22500 * 10 * 2 / 110, about 4090.91.
				if (array[3] <= 0.0 || array[2] < array[3])
				{
					return ErrorValue.NumError;
				}
				return new NumberValue((array[0] - array[1]) * (array[2] - array[3] + 1.0) * 2.0 / (array[2] * (array[2] + 1.0)));
			case WorksheetFunctionCode.ISPMT:
				if (array[2] == 0.0)
				{
					return ErrorValue.DivideByZero;
				}
				// Returns rate * pv * (period / nper - 1). Example: ISPMT(0.1, 1, 3, 1000) gives
				// 0.1 * 1000 * (1/3 - 1), about -66.67.
				return new NumberValue(array[0] * array[3] * (array[1] / array[2] - 1.0));
		}
		return null;
	}

	/// <summary>
	/// Computes f raised to num2 under worksheet rules. When DoubleFormatter.IsSubnormal accepts
	/// the base, a negative exponent is #DIV/0!, a positive exponent is 0, and a zero exponent is
	/// #NUM. A negative base with an exponent strictly between -1 and 1 is only allowed when the
	/// exponent's reciprocal is an odd integer. Any NaN or infinite result from Math.Pow becomes
	/// #NUM.
	/// </summary>
	internal static FormulaValue2 CalculatePower(double f, double num2)
	{
		if (DoubleFormatter.IsSubnormal(f))
		{
			if (num2 < 0.0)
			{
				return ErrorValue.DivideByZero;
			}
			if (num2 > 0.0)
			{
				return NumberValue.Zero;
			}
			return ErrorValue.NumError;
		}
		if (f < 0.0)
		{
			// A negative base with an exponent that IsSubnormal accepts returns 1.
			if (DoubleFormatter.IsSubnormal(num2))
			{
				return NumberValue.One;
			}
			if (num2 < 1.0 && num2 > -1.0)
			{
				// Requires 1/num2 to be a whole, odd number. Example: (-8)^(1/3) has a reciprocal
				// of 3, so the result is -(8^(1/3)) = -2. Example: (-4)^0.5 has a reciprocal of 2,
				// which is even, so the result is #NUM.
				double num3 = 1.0 / num2;
				int num4 = (int)num3;
				if (num3 - (double)num4 > 1E-15 || num4 % 2 == 0)
				{
					return ErrorValue.NumError;
				}
				double d = -Math.Pow(-f, num2);
				if (double.IsNaN(d) || double.IsInfinity(d))
				{
					return ErrorValue.NumError;
				}
				return new NumberValue(d);
			}
		}
		// Every other combination goes straight to Math.Pow. A negative base with a fractional
		// exponent outside (-1, 1), such as (-8)^1.5, produces NaN and is reported as #NUM.
		double d2 = Math.Pow(f, num2);
		if (double.IsNaN(d2) || double.IsInfinity(d2))
		{
			return ErrorValue.NumError;
		}
		return new NumberValue(d2);
	}

	/// <summary>
	/// Evaluates the Treasury-bill functions. The argument order is settlement date, maturity date,
	/// then one number. Any blank among the first three operands is #N/A. The two dates are
	/// collected before the number, and a conversion error in either step is returned.
	/// </summary>
	public static FormulaValue2 EvaluateDateFinance(WorksheetFunctionCode z, FormulaValue2[] opers, EvalContext3 c)
	{
		for (int i = 0; i < 3; i++)
		{
			if (opers[i].IsBlank())
			{
				return ErrorValue.NotAvailable;
			}
		}
		DateTime[] array = new DateTime[2];
		ErrorValue num;
		if ((num = ValueConverter2.CollectDates(opers, c, 0, array, ConversionMode.All)) != null)
		{
			return num;
		}
		double[] array2 = new double[1];
		if ((num = ValueConverter2.CollectNumbers(opers, c, 2, array2, ConversionMode.All)) != null)
		{
			return num;
		}
		// The number must be positive. Settlement may not follow maturity, the settlement year
		// must be 9998 or earlier, and maturity may be at most one year after settlement.
		if (array2[0] <= 0.0 || array[0] > array[1] || array[0].Year > 9998 || array[0].AddYears(1) < array[1])
		{
			return ErrorValue.NumError;
		}
		switch (z)
		{
			case WorksheetFunctionCode.TBILLEQ:
				return new NumberValue(FinancialFormulas.DiscountToBondYield(array[0], array[1], array2[0]));
			case WorksheetFunctionCode.TBILLPRICE:
				return new NumberValue(FinancialFormulas.BillPriceFromDiscount(array[0], array[1], array2[0]));
			case WorksheetFunctionCode.TBILLYIELD:
				return new NumberValue(FinancialFormulas.BillDiscountFromPrice(array[0], array[1], array2[0]));
		}
		return null;
	}

	/// <summary>
	/// Evaluates CUMPRINC and CUMIPMT from six numeric operands: rate, period count, present value,
	/// start period, end period and a 0/1 type flag. Any blank operand is #N/A.
	/// </summary>
	public static FormulaValue2 EvaluateDepreciation(WorksheetFunctionCode z, FormulaValue2[] opers, EvalContext3 c)
	{
		for (int i = 0; i < 6; i++)
		{
			if (opers[i].IsBlank())
			{
				return ErrorValue.NotAvailable;
			}
		}
		double[] array = new double[6];
		ErrorValue num;
		if ((num = ValueConverter2.CollectNumbers(opers, c, 0, array, ConversionMode.Numeric)) != null)
		{
			return num;
		}
		// Rate, period count and value must be positive. The start period must be at least 1 and
		// no later than the end period. The type must be exactly 0 or 1. Anything else is #NUM.
		if (array[0] <= 0.0 || array[1] <= 0.0 || array[2] <= 0.0 || array[3] < 1.0 || array[3] > array[4] || (array[5] != 0.0 && array[5] != 1.0))
		{
			return ErrorValue.NumError;
		}
		double d = 0.0;
		switch (z)
		{
			case WorksheetFunctionCode.CUMPRINC:
				d = FinancialFormulas.RemainingPeriodsInterest(array[0], array[1], array[2], (int)array[3], (int)array[4], array[5] != 0.0);
				break;
			case WorksheetFunctionCode.CUMIPMT:
				d = FinancialFormulas.AmortizedInterestSum(array[0], array[1], array[2], (int)array[3], (int)array[4], array[5] != 0.0);
				break;
		}
		// Unmatched codes leave d at 0. The result passes through ToNumberOrError rather than
		// being wrapped directly.
		return ValueConverter2.ToNumberOrError(d);
	}

	/// <summary>
	/// Collects count numbers starting at operand 0 and a single boolean at operand index count,
	/// which is the trailing cumulative flag. It then evaluates the distribution named by z. Codes
	/// not in the switch return null.
	/// </summary>
	public static FormulaValue2 EvaluateDistribution(WorksheetFunctionCode z, FormulaValue2[] opers, EvalContext3 c, ConversionMode opType, int count)
	{
		double[] array = new double[count];
		ErrorValue num;
		if ((num = ValueConverter2.CollectNumbers(opers, c, 0, array, opType)) != null)
		{
			return num;
		}
		FlagSet2 array2 = FlagSet2.Create2(1);
		if ((num = ValueConverter2.CollectBooleans(opers, c, count, array2)) != null)
		{
			return num;
		}
		switch (z)
		{
			case WorksheetFunctionCode.NORM_S_DIST:
				return new NumberValue(StatisticalFunctions.NormalDistribution(array[0], 0.0, 1.0, array2[0]));
			case WorksheetFunctionCode.EXPONDIST:
				if (array[0] < 0.0 || array[1] <= 0.0)
				{
					return ErrorValue.NumError;
				}
				if (array2[0])
				{
					// Computes the exponential distribution: the cumulative form is 1 -
					// e^(-lambda*x) and the density is lambda*e^(-lambda*x). Example: x = 1,
					// lambda = 2 gives 0.8647 cumulative.
					return new NumberValue(1.0 - Math.Exp(-array[1] * array[0]));
				}
				return new NumberValue(array[1] * Math.Exp(-array[1] * array[0]));
			case WorksheetFunctionCode.POISSON:
			case WorksheetFunctionCode.POISSON_DIST:
				{
					if (array[0] < 0.0 || array[1] < 0.0)
					{
						return ErrorValue.NumError;
					}
					// With a mean of 0, all mass sits at 0. The result is 1 when cumulative or
					// when x is 0, otherwise 0.
					if (array[1] == 0.0)
					{
						return new NumberValue((array2[0] || array[0] == 0.0) ? 1.0 : 0.0);
					}
					// The event count is truncated. The cumulative branch adds the terms for 0
					// through k, and the other branch returns only term k.
					int k = (int)array[0];
					if (array2[0])
					{
						double num2 = 0.0;
						for (int i = 0; i <= k; i++)
						{
							num2 += Math.Exp(-array[1]) * Math.Pow(array[1], (double)i) / DistributionFunctions.AverageDelta((double)i, (double)i);
						}
						return new NumberValue(num2);
					}
					return new NumberValue(Math.Exp(-array[1]) * Math.Pow(array[1], (double)k) / DistributionFunctions.AverageDelta((double)k, (double)k));
				}
			case WorksheetFunctionCode.CHISQ_DIST:
				return DistributionFunctions.ChiSquareDistribution(array[0], array[1], array2[0]);
			case WorksheetFunctionCode.BINOMDIST:
			case WorksheetFunctionCode.BINOM_DIST:
				return DistributionFunctions.BinomialDistribution((int)array[0], (int)array[1], array[2], array2[0]);
			case WorksheetFunctionCode.WEIBULL:
			case WorksheetFunctionCode.WEIBULL_DIST:
				if (array[0] < 0.0 || array[1] <= 0.0 || array[2] <= 0.0)
				{
					return ErrorValue.NumError;
				}
				return new NumberValue(DistributionFunctions.WeibullDistribution(array[0], array[1], array[2], array2[0]));
			case WorksheetFunctionCode.NORMDIST:
			case WorksheetFunctionCode.NORM_DIST:
				if (array[2] <= 0.0)
				{
					return ErrorValue.NumError;
				}
				return new NumberValue(StatisticalFunctions.NormalDistribution(array[0], array[1], array[2], array2[0]));
			case WorksheetFunctionCode.GAMMADIST:
			case WorksheetFunctionCode.GAMMA_DIST:
				return DistributionFunctions.GammaDistribution(array[0], array[1], array[2], array2[0]);
			case WorksheetFunctionCode.F_DIST:
				return DistributionFunctions.FDistribution(array[0], (double)((long)array[1]), (double)((long)array[2]), array2[0]);
			case WorksheetFunctionCode.LOGNORM_DIST:
				if (array[0] <= 0.0 || array[2] <= 0.0)
				{
					return ErrorValue.NumError;
				}
				if (array2[0])
				{
					return new NumberValue(StatisticalFunctions.NormalCdf((Math.Log(array[0]) - array[1]) / array[2]));
				}
				// Computes the lognormal density as the normal density of ln x divided by x. This
				// is why x itself is the final divisor.
				return new NumberValue(StatisticalFunctions.NormalDistribution(Math.Log(array[0]), array[1], array[2], false) / array[0]);
			case WorksheetFunctionCode.NEGBINOM_DIST:
				{
					if (array[0] < 0.0 || array[1] < 0.0 || array[2] < 0.0 || array[2] > 1.0)
					{
						return ErrorValue.NumError;
					}
					// Uses the same iterative product as NEGBINOMDIST in the math evaluator. The
					// cumulative flag is collected but not read here.
					double num3 = 1.0 - array[2];
					double num4 = Math.Pow(array[2], array[1]);
					for (double num5 = 0.0; num5 < array[0]; num5 += 1.0)
					{
						num4 *= (num5 + array[1]) / (num5 + 1.0) * num3;
					}
					return new NumberValue(num4);
				}
			case WorksheetFunctionCode.HYPGEOM_DIST:
				return DistributionFunctions.HypergeometricDistribution(array[0], array[1], array[2], array[3]);
		}
		return null;
	}

	/// <summary>
	/// Collects the operands as strings starting at operand 0 and evaluates the text function named
	/// by z. Codes not listed return null.
	/// </summary>
	public static FormulaValue2 EvaluateText(WorksheetFunctionCode z, FormulaValue2[] opers, EvalContext3 c, int count)
	{
		string[] array = new string[count];
		ErrorValue num;
		if ((num = ValueConverter2.CollectStrings(opers, c, 0, array)) != null)
		{
			return num;
		}
		switch (z)
		{
			case WorksheetFunctionCode.LEN:
				return new NumberValue(array[0].Length);
			case WorksheetFunctionCode.LENB:
				// Counts encoded bytes only when the book is double-byte and has an encoding.
				// Otherwise the character count is returned.
				if (c.Book.IsDoubleByte && c.Book.TextEncoding != null)
				{
					return new NumberValue(c.Book.TextEncoding.GetByteCount(array[0]));
				}
				return new NumberValue(array[0].Length);
			case WorksheetFunctionCode.ASC:
				if (c.Book.IsDoubleByte)
				{
					return new StringValue2(TextFunctions.ToNarrow(array[0]));
				}
				return new StringValue2(array[0]);
			case WorksheetFunctionCode.WIDECHAR:
				if (c.Book.IsDoubleByte)
				{
					return new StringValue2(TextFunctions.ToWide(array[0]));
				}
				return new StringValue2(array[0]);
			case WorksheetFunctionCode.UPPER:
				return new StringValue2(array[0].ToUpper());
			case WorksheetFunctionCode.LOWER:
				return new StringValue2(array[0].ToLower());
			case WorksheetFunctionCode.TRIM:
				// Trimming follows the trim options of the book's locale.
				return new StringValue2(TextFunctions.TrimSpaces(array[0], c.Book.Locale.GetTrimOptions()));
			case WorksheetFunctionCode.CLEAN:
				return new StringValue2(TextFunctions.Clean(array[0]));
			case WorksheetFunctionCode.CODE:
				// An empty string has no first character and gives #VALUE!. Without an encoding,
				// the UTF-16 code unit of the first char is returned.
				if (array[0].Length < 1)
				{
					return ErrorValue.ValueError;
				}
				if (c.Book.TextEncoding == null)
				{
					return new NumberValue((int)array[0][0]);
				}
				{
					char c2 = array[0][0];
					byte[] chars = c.Book.TextEncoding.GetBytes(new char[]
					{
						c2
					});
					// For code pages 50220 to 50222, the first character's bytes can start with
					// byte 27. When the second byte is 40, the fourth byte is the code. Characters
					// from U+FF61 to U+FF9F are re-encoded with the separate encoding from
					// StringTable and fall through to the generic handling below. Anything else
					// reads bytes 3 and 4 as a big-endian value.
					if (chars.Length > 3 && chars[0] == 27)
					{
						int codePage = c.Book.TextEncoding.CodePage;
						if (codePage >= 50220 && codePage <= 50222)
						{
							if (chars[1] == 40)
							{
								return new NumberValue((int)chars[3]);
							}
							if (c2 >= '\uFF61' && c2 <= '\uFF9F')
							{
								chars = Encoding.GetEncoding(StringTable.GetString(-301414749)).GetBytes(new char[]
								{
									c2
								});
							}
							else
							{
								// BitConverter.ToUInt16 reads in machine order. Swapping on
								// little-endian machines makes it read the bytes as written, high
								// byte first.
								if (BitConverter.IsLittleEndian)
								{
									byte b = chars[3];
									chars[3] = chars[4];
									chars[4] = b;
								}
								return new NumberValue((double)BitConverter.ToUInt16(chars, 3));
							}
						}
					}
					// A single byte is returned as its unsigned value. Otherwise the first two
					// bytes form a big-endian number. Example: bytes 0x82, 0xA0 give 0x82A0 =
					// 33440.
					if (chars.Length < 2)
					{
						return new NumberValue((double)(chars[0] & 255));
					}
					if (BitConverter.IsLittleEndian)
					{
						byte b2 = chars[0];
						chars[0] = chars[1];
						chars[1] = b2;
					}
					return new NumberValue((double)BitConverter.ToUInt16(chars, 0));
				}
			case WorksheetFunctionCode.UNICODE:
				if (array[0].Length < 1)
				{
					return ErrorValue.ValueError;
				}
				// ConvertToUtf32 combines a leading surrogate pair into one code point.
				return new NumberValue((double)char.ConvertToUtf32(array[0], 0));
			case WorksheetFunctionCode.PROPER:
				return new StringValue2(TextFunctions.ToProperCase(array[0]));
			case WorksheetFunctionCode.BIN2DEC:
				{
					string text = array[0];
					// An empty string converts to 0. A null from the strip helper means the text
					// was rejected and gives #NUM. The converted base-10 string is parsed with
					// double.Parse.
					if (text.Length == 0)
					{
						return NumberValue.Zero;
					}
					text = SpecialFunctions2.StripLeadingZerosBinary(text);
					if (text == null)
					{
						return ErrorValue.NumError;
					}
					return new NumberValue(double.Parse(SpecialFunctions2.ConvertBase(text, 2, 10)));
				}
			case WorksheetFunctionCode.OCT2DEC:
				{
					string text2 = array[0];
					if (text2.Length == 0)
					{
						return NumberValue.Zero;
					}
					text2 = SpecialFunctions2.StripLeadingZerosOctal(text2);
					if (text2 == null)
					{
						return ErrorValue.NumError;
					}
					return new NumberValue(double.Parse(SpecialFunctions2.ConvertBase(text2, 8, 10)));
				}
			case WorksheetFunctionCode.HEX2DEC:
				{
					string text3 = array[0];
					if (text3.Length == 0)
					{
						return NumberValue.Zero;
					}
					text3 = SpecialFunctions2.StripLeadingZerosHex(text3);
					if (text3 == null)
					{
						return ErrorValue.NumError;
					}
					return new NumberValue(double.Parse(SpecialFunctions2.ConvertBase(text3, 16, 10)));
				}
			case WorksheetFunctionCode.ENCODEURL:
				{
					// Percent-encodes every character except ASCII letters, digits, '-', '.' and
					// '_'. Each character's UTF-8 bytes become %XY with uppercase hex digits.
					// Example: "a b" becomes "a%20b", and an e with acute accent becomes "%C3%A9".
					string text4 = array[0];
					if (text4.Length == 0)
					{
						return StringValue2.Empty;
					}
					StringBuilder stringBuilder = null;
					// num2 is the index just after the last escaped character. While it is 0,
					// nothing has been escaped, and the StringBuilder is created lazily on the
					// first escape, with 32 spare characters.
					int num2 = 0;
					char[] chars2 = new char[1];
					for (int i = 0; i < text4.Length; i++)
					{
						char c3 = text4[i];
						if (c3 < 'a' || c3 > 'z')
						{
							if (c3 < 'A' || c3 > 'Z')
							{
								if ((c3 < '0' || c3 > '9') && c3 != '-' && c3 != '.' && c3 != '_')
								{
									if (num2 == 0)
									{
										const int num3 = 32;
										int num4 = text4.Length + num3;
										stringBuilder = new StringBuilder(num4);
									}
									// Copies the unescaped run between the previous escape and i
									// before appending the new escape. Adjacent escapes only
									// advance num2.
									if (num2 < i)
									{
										stringBuilder.Append(text4, num2, i - num2);
										num2 = i + 1;
									}
									else
									{
										num2++;
									}
									chars2[0] = c3;
									int num5 = 0;
									byte[] bytes = Encoding.UTF8.GetBytes(chars2);
									while (num5 < bytes.Length)
									{
										byte b3 = bytes[num5];
										stringBuilder.Append('%');
										// High nibble first, then low nibble. Values 10 to 15 map
										// to 'A' to 'F'.
										int num6 = (int)(b3 >> 4);
										if (num6 < 10)
										{
											stringBuilder.Append(NumberFormatter.FormatInt(num6));
										}
										else
										{
											stringBuilder.Append((char)(65 + num6 - 10));
										}
										num6 = (int)(b3 & 15);
										if (num6 < 10)
										{
											stringBuilder.Append(NumberFormatter.FormatInt(num6));
										}
										else
										{
											stringBuilder.Append((char)(65 + num6 - 10));
										}
										num5++;
									}
								}
							}
						}
					}
					// If nothing was escaped, the original string is returned without allocating.
					// Otherwise the unescaped tail is appended.
					if (num2 == 0)
					{
						return new StringValue2(text4);
					}
					if (num2 < text4.Length)
					{
						stringBuilder.Append(text4, num2, text4.Length - num2);
					}
					return new StringValue2(stringBuilder.ToString());
				}
			case WorksheetFunctionCode.EXACT:
				// string.Equals is ordinal and case-sensitive, so "a" and "A" are not equal.
				if (!array[0].Equals(array[1]))
				{
					return BoolValue.FalseInstance;
				}
				return BoolValue.TrueInstance;
		}
		return null;
	}

	/// <summary>
	/// Parses the operands as complex values and applies the IM function named by z. Results that
	/// are complex are formatted with the locale's decimal separator. IMAGINARY, IMREAL, IMARGUMENT
	/// and IMABS return plain numbers. Codes not listed return null.
	/// </summary>
	public static FormulaValue2 EvaluateComplex(WorksheetFunctionCode z, FormulaValue2[] opers, EvalContext3 c, int count)
	{
		ParsedValue[] array = new ParsedValue[count];
		ErrorValue num;
		if ((num = ValueConverter2.CollectParsedValues(opers, c, 0, array)) != null)
		{
			return num;
		}
		switch (z)
		{
			case WorksheetFunctionCode.IMSQRT:
				return new StringValue2(array[0].Sqrt().Format(c.Book.Locale.GetNumberFormat().GetDecimalSeparator()));
			case WorksheetFunctionCode.IMSIN:
				return new StringValue2(array[0].Sin().Format(c.Book.Locale.GetNumberFormat().GetDecimalSeparator()));
			case WorksheetFunctionCode.IMLOG2:
			{
				// Math.Log(e, 2) equals 1/ln 2, so multiplying the natural log by it gives the
				// base-2 log. IMLOG10 uses log10(e) the same way.
				ParsedValue log2Factor = new ParsedValue(Math.Log(Math.E, 2.0), 0.0);
				return new StringValue2(array[0].Log().Multiply(log2Factor).Format(c.Book.Locale.GetNumberFormat().GetDecimalSeparator()));
			}
			case WorksheetFunctionCode.IMLOG10:
			{
				ParsedValue log10Factor = new ParsedValue(Math.Log10(Math.E), 0.0);
				return new StringValue2(array[0].Log().Multiply(log10Factor).Format(c.Book.Locale.GetNumberFormat().GetDecimalSeparator()));
			}
			case WorksheetFunctionCode.IMLN:
				return new StringValue2(array[0].Log().Format(c.Book.Locale.GetNumberFormat().GetDecimalSeparator()));
			case WorksheetFunctionCode.IMEXP:
				return new StringValue2(array[0].Exp().Format(c.Book.Locale.GetNumberFormat().GetDecimalSeparator()));
			case WorksheetFunctionCode.IMCOS:
				return new StringValue2(array[0].Cos().Format(c.Book.Locale.GetNumberFormat().GetDecimalSeparator()));
			case WorksheetFunctionCode.IMCONJUGATE:
				return new StringValue2(array[0].Conjugate().Format(c.Book.Locale.GetNumberFormat().GetDecimalSeparator()));
			case WorksheetFunctionCode.IMAGINARY:
				return new NumberValue(array[0].Imaginary());
			case WorksheetFunctionCode.IMREAL:
				return new NumberValue(array[0].Real());
			case WorksheetFunctionCode.IMARGUMENT:
				return new NumberValue(array[0].Argument());
			case WorksheetFunctionCode.IMABS:
				return new NumberValue(array[0].Magnitude());
			case WorksheetFunctionCode.IMSUB:
				return new StringValue2(array[0].Subtract(array[1]).Format(c.Book.Locale.GetNumberFormat().GetDecimalSeparator()));
			case WorksheetFunctionCode.IMDIV:
				{
					ParsedValue quotient = array[0].Divide(array[1]);
					// Divide signals failure, such as division by zero, with null, which is
					// reported as #NUM.
					if (quotient == null)
					{
						return ErrorValue.NumError;
					}
					return new StringValue2(quotient.Format(c.Book.Locale.GetNumberFormat().GetDecimalSeparator()));
				}
		}
		return null;
	}

	/// <summary>
	/// Evaluates DATEVALUE and TIMEVALUE from text. Errors pass through, and every other non-string
	/// value gives #VALUE!. The text is parsed by the locale's date parser. GetLastResult reads the
	/// state left by the ParseObject call just before it, so the two calls must stay in that order.
	/// </summary>
	public static FormulaValue2 EvaluateDateTimeValue(WorksheetFunctionCode z, FormulaValue2 a, EvalContext3 c)
	{
		a = a.ResolveValue(c);
		ValueKind4 dataType = a.GetValueKind();
		if (dataType != ValueKind4.String)
		{
			if (dataType == ValueKind4.Error)
			{
				return a;
			}
		}
		else if (c.Book.Locale.GetDateParser().ParseObject(((StringValue2)a).GetString()) != null)
		{
			ParsedStyle parsed = c.Book.Locale.GetDateParser().GetLastResult();
			// The parsed value must be valid under the book's 1900 or 1904 date system. DateTime
			// results are converted to a serial, and other values are read as a double.
			if (parsed.IsValidDate(c.Book.Date1904))
			{
				double num2;
				if (parsed.ValueType() == CellValueType.IsDateTime)
				{
					num2 = c.ToSerialDate((DateTime)parsed.GetValue());
				}
				else
				{
					num2 = (double)parsed.GetValue();
				}
				// DATEVALUE keeps the whole days and TIMEVALUE keeps the fraction. Example: a
				// serial of 45000.75 gives 45000 and 0.75. Any other code falls through to
				// #VALUE!.
				if (z == WorksheetFunctionCode.DATEVALUE)
				{
					return new NumberValue((int)num2);
				}
				if (z == WorksheetFunctionCode.TIMEVALUE)
				{
					return new NumberValue(num2 - (double)((int)num2));
				}
			}
		}
		return ErrorValue.ValueError;
	}

	/// <summary>
	/// Collects num strings starting at operand 0, then count numbers starting at operand num.
	/// REPLACE and REPLACEB read their replacement text from operand 3, which matches one string
	/// followed by two numbers. Codes not listed return null.
	/// </summary>
	public static FormulaValue2 EvaluateSubstring(WorksheetFunctionCode z, FormulaValue2[] opers, EvalContext3 c, int num, int count, ConversionMode opType)
	{
		string[] array = new string[num];
		ErrorValue num2;
		if ((num2 = ValueConverter2.CollectStrings(opers, c, 0, array)) != null)
		{
			return num2;
		}
		double[] array2 = new double[count];
		if ((num2 = ValueConverter2.CollectNumbers(opers, c, num, array2, opType)) != null)
		{
			return num2;
		}
		switch (z)
		{
			case WorksheetFunctionCode.REPT:
				if (array2[0] < 0.0)
				{
					return ErrorValue.ValueError;
				}
				else
				{
					int num3 = (int)array2[0];
					// The product is computed in long so a large repeat count cannot overflow
					// before the 32767-character cap is tested.
					if ((long)array[0].Length * num3 > 32767)
					{
						return ErrorValue.ValueError;
					}
					if (array[0].Length < 1)
					{
						return new StringValue2(string.Empty);
					}
					// Copies the source characters num3 times into one buffer. Example: REPT("ab",
					// 3) gives "ababab".
					char[] array3 = new char[array[0].Length * num3];
					char[] array4 = array[0].ToCharArray();
					for (int i = 0; i < num3; i++)
					{
						Array.Copy(array4, 0, array3, i * array4.Length, array4.Length);
					}
					return new StringValue2(new string(array3));
				}
			case WorksheetFunctionCode.MID:
				if (array2[0] < 1.0 || array2[1] < 0.0)
				{
					return ErrorValue.ValueError;
				}
				{
					// The start is 1-based and converted to 0-based. A start past the end, or a
					// length of 0, gives an empty string. The length is clipped to the remaining
					// text. Example: MID("hello", 2, 3) gives "ell".
					int num4 = (int)array2[0];
					int num5 = (int)array2[1];
					num4--;
					if (num5 > 0 && num4 < array[0].Length)
					{
						return new StringValue2(array[0].Substring(num4, Math.Min(num5, array[0].Length - num4)));
					}
					return new StringValue2(string.Empty);
				}
			case WorksheetFunctionCode.MIDB:
				if (array2[0] < 1.0 || array2[1] < 0.0)
				{
					return ErrorValue.ValueError;
				}
				return new StringValue2(TextFunctions.MidBytes(array[0], (int)array2[0], (int)array2[1]));
			case WorksheetFunctionCode.REPLACE:
				if (array2[0] < 1.0 || array2[1] < 0.0)
				{
					return ErrorValue.ValueError;
				}
				{
					string[] array5 = new string[1];
					if ((num2 = ValueConverter2.CollectStrings(opers, c, 3, array5)) != null)
					{
						return num2;
					}
					int num6 = (int)array2[0];
					int num7 = (int)array2[1];
					// A start beyond the text appends the replacement. A removal that reaches the
					// end keeps the prefix and appends the replacement.
					if (num6 > array[0].Length)
					{
						return new StringValue2(array[0] + array5[0]);
					}
					num6 -= 1;
					if (num6 + num7 >= array[0].Length)
					{
						return new StringValue2(array[0].Substring(0, num6) + array5[0]);
					}
					// Builds prefix, replacement and remaining suffix in one array. Example:
					// REPLACE("abcdef", 2, 3, "XY") has start index 1 and removes 3 characters,
					// giving "a" + "XY" + "ef" = "aXYef".
					char[] array6 = array[0].ToCharArray();
					char[] array7 = array5[0].ToCharArray();
					char[] array8 = new char[array6.Length - num7 + array7.Length];
					if (num6 > 0)
					{
						Array.Copy(array6, 0, array8, 0, num6);
					}
					Array.Copy(array7, 0, array8, num6, array7.Length);
					Array.Copy(array6, num6 + num7, array8, num6 + array7.Length, array6.Length - num6 - num7);
					return new StringValue2(new string(array8));
				}
			case WorksheetFunctionCode.REPLACEB:
				{
					if (array2[0] < 1.0 || array2[1] < 0.0)
					{
						return ErrorValue.ValueError;
					}
					string[] array9 = new string[1];
					if ((num2 = ValueConverter2.CollectStrings(opers, c, 3, array9)) != null)
					{
						return num2;
					}
					return new StringValue2(TextFunctions.ReplaceBytes(array[0], (int)array2[0], (int)array2[1], array9[0]));
				}
		}
		return null;
	}

	/// <summary>
	/// Collects count booleans and returns the negation of the first, so TRUE gives FALSE and FALSE
	/// gives TRUE.
	/// </summary>
	public static FormulaValue2 EvaluateLogical(WorksheetFunctionCode z, FormulaValue2[] opers, EvalContext3 c, int count)
	{
		FlagSet2 array = FlagSet2.Create2(count);
		ErrorValue num;
		if ((num = ValueConverter2.CollectBooleans(opers, c, 0, array)) != null)
		{
			return num;
		}
		if (!array[0])
		{
			return BoolValue.TrueInstance;
		}
		return BoolValue.FalseInstance;
	}

	/// <summary>
	/// Raises one parsed complex value to the real power in operand 1. Zero raised to a negative
	/// power is #NUM. The result is formatted with the locale's decimal separator.
	/// </summary>
	public static FormulaValue2 EvaluateComplexPower(FormulaValue2[] c, EvalContext3 a)
	{
		ParsedValue[] array = new ParsedValue[1];
		ErrorValue num;
		if ((num = ValueConverter2.CollectParsedValues(c, a, 0, array)) != null)
		{
			return num;
		}
		double[] array2 = new double[1];
		if ((num = ValueConverter2.CollectNumbers(c, a, 1, array2, ConversionMode.All)) != null)
		{
			return num;
		}
		if (array[0].Real() == 0.0 && array[0].Imaginary() == 0.0 && array2[0] < 0.0)
		{
			return ErrorValue.NumError;
		}
		return new StringValue2(array[0].Power(array2[0]).Format(a.Book.Locale.GetNumberFormat().GetDecimalSeparator()));
	}

	/// <summary>
	/// Returns the formula text of the top-left cell of a referenced range. An error from resolving
	/// the reference is returned. A reference that maps to no range is #VALUE!. A non-reference, or
	/// a cell without a formula, is #N/A.
	/// </summary>
	public static FormulaValue2 GetFormulaText(FormulaValue2 c, EvalContext3 a)
	{
		FormulaValue2 reference = c.ResolveReference(a);
		if (reference.IsError())
		{
			return reference;
		}
		if (reference.IsReference())
		{
			Range range = ((ReferenceExpression)reference).GetArea().ToRange(a);
			if (range != null)
			{
				Cell cell = range.GetCellOrNull(0, 0);
				if (cell != null && cell.IsFormula)
				{
					return new StringValue2(cell.Formula);
				}
			}
			else
			{
				return ErrorValue.ValueError;
			}
		}
		return ErrorValue.NotAvailable;
	}

	/// <summary>
	/// Returns TRUE only when the first cell of the referenced range has an entry in the row tree
	/// whose column kind is Formula. A missing range, row or column gives FALSE. A non-reference
	/// gives #VALUE!.
	/// </summary>
	public static FormulaValue2 EvaluateCellHiddenState(FormulaValue2 c, EvalContext3 a)
	{
		FormulaValue2 reference = ValueConverter2.ResolveReferenceChain(c, a);
		if (reference.IsError())
		{
			return reference;
		}
		if (!reference.IsReference())
		{
			return ErrorValue.ValueError;
		}
		Range range = ((ReferenceExpression)reference).GetArea().ToRange(a);
		if (range == null)
		{
			return BoolValue.FalseInstance;
		}
		// IndexOf returns a negative number when the row is absent. This lets the method answer
		// FALSE without creating the child row.
		int num = range.InnerCells.GetRowTree().IndexOf(range.FirstRow);
		if (num < 0)
		{
			return BoolValue.FalseInstance;
		}
		TreeNode row = range.InnerCells.GetRowTree().GetChild(num, true);
		num = row.IndexOf(range.FirstColumn);
		return BoolValue.Of(num > -1 && row.GetColumn(num) == ValueKind5.Formula);
	}

	/// <summary>
	/// Formats a value with a format text. Booleans, numbers and numeric-looking strings are passed
	/// with the matching TypeCode. Other strings are passed as text, and other kinds use their
	/// runtime type. An error value, or an error or boolean format argument, is returned or
	/// reported before any formatting.
	/// </summary>
	public static FormulaValue2 EvaluateFormattedText(FormulaValue2 c, FormulaValue2 option, EvalContext3 a)
	{
		object obj = null;
		TypeCode typeCode = TypeCode.Double;
		c = c.ResolveValue(a);
		ValueKind4 dataType = c.GetValueKind();
		if (dataType != ValueKind4.Error)
		{
			switch (dataType)
			{
				case ValueKind4.Boolean:
					obj = c.GetValue();
					typeCode = TypeCode.Boolean;
					break;
				case ValueKind4.Double:
					obj = c.GetValue();
					break;
				case ValueKind4.String:
					{
						NumberValue number = ValueConverter2.ParseLiteralNumber(((StringValue2)c).GetString(), a);
						if (number != null)
						{
							obj = number.GetDouble();
						}
						else
						{
							obj = c.GetValue();
							typeCode = TypeCode.String;
						}
						break;
					}
				default:
					obj = c.GetValue();
					if (obj != null)
					{
						typeCode = Type.GetTypeCode(obj.GetType());
					}
					break;
			}
		}
		else
		{
			return c;
		}
		string text = string.Empty;
		if (option != null)
		{
			option = option.ResolveValue(a);
			if (option.IsError())
			{
				return option;
			}
			if (option.GetValueKind() == ValueKind4.Boolean)
			{
				return ErrorValue.ValueError;
			}
			option = option.ToTextValue(a);
			if (option != null)
			{
				// The format text is passed through ApplyDateFormat with the book's locale before
				// use. A null option leaves the format as an empty string.
				text = CellFormatHelper2.ApplyDateFormat(((StringValue2)option).GetString(), a.Book.Locale, true, true);
			}
		}
		if (obj == null)
		{
			// A missing value is formatted as the number 0.
			obj = 0.0;
		}
		try
		{
			// The formatted text is returned only when the converted value reports IsItalic. Both
			// that case and any exception thrown during formatting yield #VALUE!.
			ConvertedValue formatted = a.Book.FormatValue(text, typeCode, obj);
			if (formatted.IsItalic())
			{
				return new StringValue2(formatted.GetText());
			}
			return ErrorValue.ValueError;
		}
		catch
		{
		}
		return ErrorValue.ValueError;
	}

	/// <summary>
	/// Strings and errors are returned unchanged. Every other resolved value becomes an empty
	/// string.
	/// </summary>
	public static FormulaValue2 EvaluateTextOrEmpty(FormulaValue2 c, EvalContext3 a)
	{
		c = c.ResolveValue(a);
		ValueKind4 dataType = c.GetValueKind();
		if (dataType == ValueKind4.String || dataType == ValueKind4.Error)
		{
			return c;
		}
		return StringValue2.Empty;
	}

	/// <summary>
	/// Booleans become 1 or 0, numbers and errors pass through, and every other kind becomes 0.
	/// </summary>
	public static FormulaValue2 EvaluateNumberOrZero(FormulaValue2 c, EvalContext3 a)
	{
		c = c.ResolveValue(a);
		switch (c.GetValueKind())
		{
			case ValueKind4.Boolean:
				if (!((BoolValue)c).IsTrue())
				{
					return NumberValue.Zero;
				}
				return NumberValue.One;
			case ValueKind4.Double:
			case ValueKind4.Error:
				return c;
			default:
				return new NumberValue(0.0);
		}
	}

	/// <summary>
	/// Strings are parsed as numeric literals in the context. A failed parse breaks out to #VALUE!.
	/// Numbers and errors pass through, an empty (Null) value is 0, and other kinds are #VALUE!.
	/// </summary>
	public static FormulaValue2 EvaluateNumericValue(FormulaValue2 c, EvalContext3 a)
	{
		c = c.ResolveValue(a);
		ValueKind4 dataType = c.GetValueKind();
		switch (dataType)
		{
			case ValueKind4.String:
				{
					NumberValue num = ValueConverter2.ParseLiteralNumber(((StringValue2)c).GetString(), a);
					if (num != null)
					{
						return num;
					}
					break;
				}
			case ValueKind4.Double:
			case ValueKind4.Error:
				return c;
			case ValueKind4.Null:
				return NumberValue.Zero;
		}
		return ErrorValue.ValueError;
	}

	public static FormulaValue2 EvaluateTypeCode(FormulaValue2 c, EvalContext3 a)
	{
		// ValueKind4.None is tested before resolving and returns 64. Resolved kinds map to 1
		// (number or empty), 2 (text), 4 (boolean) and 16 (error). Anything else is 0.
		if (c.GetValueKind() == ValueKind4.None)
		{
			return new NumberValue(64.0);
		}
		c = c.ResolveValue(a);
		switch (c.GetValueKind())
		{
			case ValueKind4.Double:
			case ValueKind4.Null:
				return NumberValue.One;
			case ValueKind4.String:
				return new NumberValue(2.0);
			case ValueKind4.Boolean:
				return new NumberValue(4.0);
			case ValueKind4.Error:
				return new NumberValue(16.0);
		}
		return NumberValue.Zero;
	}

	public static FormulaValue2 EvaluateCellErrorFlag(FormulaValue2 c, EvalContext3 a)
	{
		// An error returns the numeric type from ToErrorTypeValue. A non-error returns #N/A.
		c = c.ResolveValue(a);
		if (c.IsError())
		{
			return ((ErrorValue)c).ToErrorTypeValue();
		}
		return ErrorValue.NotAvailable;
	}

	/// <summary>
	/// Reports a dimension of a reference or array operand. r selects the high half of the packed
	/// size key from GetSizeKey, and false selects the low half. One specific key value takes a
	/// separate path. There a strict cursor is created, and the value at (0, 0) is returned when
	/// the cursor holds a single value and the walker has not reached its end. Otherwise the result
	/// is 1.
	/// </summary>
	public static FormulaValue2 EvaluateReferenceInfo(bool r, FormulaValue2 c, EvalContext3 a)
	{
		int num = ArrayFormulaHelpers.GetFlags(ValueKind6.Reference) | 1;
		long num2 = c.GetSizeKey(a, num);
		if (num2 == 4294967297L)
		{
			Cursor2 cursor = c.CreateCursor(a, num);
			((ArgumentBase)cursor).SetStrict(true);
			if (ArrayFormulaHelpers.IsSingleValue(cursor))
			{
				ReferenceWalker walker = new ReferenceWalker();
				walker.Accept(c);
				if (!walker.AtEnd())
				{
					return cursor.GetValueAt(0, 0);
				}
			}
			return NumberValue.One;
		}
		return ValueConverter2.ToNumberFromInt(r ? ExpressionBase2.GetHigh(num2) : ExpressionBase2.GetLow(num2));
	}

	public static BoolValue EvaluateInformationTest(WorksheetFunctionCode z, FormulaValue2 c, EvalContext3 a)
	{
		// ISREF resolves only to a reference, without dereferencing. Every other test resolves to
		// a value first.
		if (z == WorksheetFunctionCode.ISREF)
		{
			c = c.ResolveReference(a);
			if (c.IsReference())
			{
				return BoolValue.TrueInstance;
			}
			return BoolValue.FalseInstance;
		}
		else
		{
			c = c.ResolveValue(a);
			switch (z)
			{
				case WorksheetFunctionCode.ISBLANK:
					if (!c.IsBlank())
					{
						return BoolValue.FalseInstance;
					}
					return BoolValue.TrueInstance;
				case WorksheetFunctionCode.ISNUMBER:
					if (!c.IsNumber())
					{
						return BoolValue.FalseInstance;
					}
					return BoolValue.TrueInstance;
				case WorksheetFunctionCode.ISTEXT:
					if (!c.IsText())
					{
						return BoolValue.FalseInstance;
					}
					return BoolValue.TrueInstance;
				case WorksheetFunctionCode.ISNONTEXT:
					if (c.GetValueKind() == ValueKind4.String)
					{
						return BoolValue.FalseInstance;
					}
					return BoolValue.TrueInstance;
				case WorksheetFunctionCode.ISLOGICAL:
					if (c.GetValueKind() != ValueKind4.Boolean)
					{
						return BoolValue.FalseInstance;
					}
					return BoolValue.TrueInstance;
				case WorksheetFunctionCode.ISERROR:
					// Text longer than 255 characters counts as an error when the context limits
					// text length and an array area is active.
					if (c.IsText() && a.LimitsTextLength && ((StringValue2)c).GetString().Length > 255 && !a.ArrayArea.IsEmpty())
					{
						return BoolValue.TrueInstance;
					}
					if (!c.IsError())
					{
						return BoolValue.FalseInstance;
					}
					return BoolValue.TrueInstance;
				case WorksheetFunctionCode.ISERR:
					// ISERR and ISNA compare against the shared NotAvailable instance by
					// reference. ISERR excludes #N/A, and ISNA matches only #N/A.
					if (!c.IsError() || c == ErrorValue.NotAvailable)
					{
						return BoolValue.FalseInstance;
					}
					return BoolValue.TrueInstance;
				case WorksheetFunctionCode.ISNA:
					if (c != ErrorValue.NotAvailable)
					{
						return BoolValue.FalseInstance;
					}
					return BoolValue.TrueInstance;
			}
			// Codes not listed return FALSE.
			return BoolValue.FalseInstance;
		}
	}

	/// <summary>
	/// Counts referenced areas. An error is returned as is, a plain reference counts 1, and
	/// non-reference kinds count 0. For operators, volatile nodes are re-evaluated through their
	/// forwarding expression. Otherwise the counts from two recursive calls on the reference
	/// operator are added, and an error from either call is returned at once.
	/// </summary>
	public static FormulaValue2 SumOperands(FormulaValue2 c, EvalContext3 a)
	{
		c = c.ResolveReference(a);
		ValueKind4 dataType = c.GetValueKind();
		switch (dataType)
		{
			case ValueKind4.Error:
				return c;
			case ValueKind4.Reference:
				return NumberValue.One;
			case ValueKind4.Operator:
				{
					FormulaNodeBase node = (FormulaNodeBase)c;
					if (node.IsVolatile())
					{
						return ValueFactory.SumOperands((ForwardingExpression)node, a);
					}
					ReferenceOperator referenceOperator = (ReferenceOperator)c;
					FormulaValue2 num = ValueFactory.SumOperands(referenceOperator.GetLeft(), a);
					if (num.IsError())
					{
						return num;
					}
					double d = ((NumberValue)num).GetDouble();
					num = ValueFactory.SumOperands(referenceOperator.GetLeft(), a);
					if (num.IsError())
					{
						return num;
					}
					return new NumberValue(d + ((NumberValue)num).GetDouble());
				}
			default:
				return NumberValue.Zero;
		}
	}

	/// <summary>
	/// Both operands must be whole numbers from 0 to 2^48 - 1. The round-trip cast rejects
	/// fractions: 2.5 becomes 2, which differs from 2.5, so the result is #NUM. Example: BITAND(12,
	/// 10) gives 8, BITOR gives 14 and BITXOR gives 6. An unknown code gives #NAME?.
	/// </summary>
	public static FormulaValue2 EvaluateBitwiseOp(WorksheetFunctionCode z, FormulaValue2[] opers, EvalContext3 c)
	{
		double[] array2 = new double[2];
		FormulaValue2 num;
		if ((num = ValueConverter2.CollectNumbers(opers, c, 0, array2, ConversionMode.All)) != null)
		{
			return num;
		}
		double num2 = array2[0];
		long num3 = (long)num2;
		if (num3 < 0L || num3 > 281474976710655L || (double)num3 != num2)
		{
			return ErrorValue.NumError;
		}
		num2 = array2[1];
		long num4 = (long)num2;
		if (num4 < 0L || num4 > 281474976710655L || (double)num4 != num2)
		{
			return ErrorValue.NumError;
		}
		switch (z)
		{
			case WorksheetFunctionCode.BITAND:
				return ValueConverter2.ToNumberFromLong(num3 & num4);
			case WorksheetFunctionCode.BITOR:
				return ValueConverter2.ToNumberFromLong(num3 | num4);
			case WorksheetFunctionCode.BITXOR:
				return ValueConverter2.ToNumberFromLong(num3 ^ num4);
			default:
				return ErrorValue.NameError;
		}
	}

	/// <summary>
	/// The value follows the same whole-number rule, 0 to 2^48 - 1. The shift count is truncated
	/// and must be at most 53 in magnitude. Example: BITLSHIFT(4, 2) gives 16. Example:
	/// BITRSHIFT(13, 2) gives 3. Example: BITLSHIFT(4, -1) gives 2.
	/// </summary>
	public static FormulaValue2 EvaluateBitShift(FormulaValue2[] opers, EvalContext3 c, bool isLeft)
	{
		double[] array = new double[2];
		FormulaValue2 num;
		if ((num = ValueConverter2.CollectNumbers(opers, c, 0, array, ConversionMode.All)) != null)
		{
			return num;
		}
		double num2 = array[0];
		long num3 = (long)num2;
		if (num3 < 0L || num3 > 281474976710655L || (double)num3 != num2)
		{
			return ErrorValue.NumError;
		}
		num2 = array[1];
		int num4 = (int)num2;
		if (Math.Abs(num4) > 53)
		{
			return ErrorValue.NumError;
		}
		// A negative count shifts the other way.
		if (isLeft ? num4 >= 0 : num4 < 0)
		{
			return ValueConverter2.ToNumberFromLong(num3 << Math.Abs(num4));
		}
		return ValueConverter2.ToNumberFromLong(num3 >> Math.Abs(num4));
	}

	/// <summary>
	/// Expands a single-cell reference to the full area of the array formula anchored there. A
	/// multi-cell reference, an external book that is not loaded, or a cell without a formula gives
	/// #REF!. A formula that is not an array formula, or an array with an empty area, returns the
	/// original reference.
	/// </summary>
	public static FormulaValue2 ResolveMergedArea(FormulaValue2 c, EvalContext3 a)
	{
		FormulaValue2 reference = ValueConverter2.ResolveErrorChain(c, a);
		if (reference.IsError())
		{
			return reference;
		}
		CellRange area = ((ReferenceExpression)reference).GetArea();
		if (!area.IsSingleCell())
		{
			return ErrorValue.RefError;
		}
		ArrayCellInfo external = area.GetExternalInfo(a);
		Cells cells;
		if (external != null)
		{
			if (!a.Book.IsExternalBookLoaded(external.BookIndex))
			{
				return ErrorValue.RefError;
			}
			cells = a.Book.Worksheets[external.SheetIndex].Cells;
		}
		else
		{
			cells = a.Cells;
		}
		// Finds the cell record at the reference's start row and column. Only a record whose kind
		// is Formula continues.
		CellRecord4 record = cells.Rows.RowStore.Find(area.GetStartRow(), new CellRecord4(area.GetStartColumn()), 4);
		if (record == null || record.Kind != ValueKind5.Formula)
		{
			return ErrorValue.RefError;
		}
		FormulaCell formulaCell = (FormulaCell)record.Data;
		if (!formulaCell.IsArrayFormula())
		{
			return reference;
		}
		// An array formula cell for which IsPrimary is false gives #REF! instead of the area.
		if (!formulaCell.IsPrimary())
		{
			return ErrorValue.RefError;
		}
		// When the book is calculating dependencies and the array type is non-zero, the array
		// cell's key is recorded in ArrayDependencies before the area is returned.
		if (a.Book.Target == CalcTarget.Dependencies && ((ArrayFormula)formulaCell).GetArrayType() != 0)
		{
			a.Book.ArrayDependencies.Add(FormulaCell.MakeKey(cells.OwnerWorksheet.Index, formulaCell.CellKey), a);
		}
		CellArea arrayArea = ((ArrayFormula)formulaCell).GetArrayArea();
		if (arrayArea.IsEmpty())
		{
			return reference;
		}
		// The new area keeps the external book information when the input reference had it.
		return new ReferenceExpression(ValueKind6.Area, external == null
			? CellRange.Create(arrayArea.StartRow, arrayArea.StartColumn, arrayArea.EndRow, arrayArea.EndColumn)
			: CellRange.Create(external, arrayArea.StartRow, arrayArea.StartColumn, arrayArea.EndRow, arrayArea.EndColumn));
	}

	/// <summary>
	/// Token handler used by EvaluateReferenceInfo. Its Accept and AtEnd calls are inherited from
	/// AbstractTokenHandler.
	/// </summary>
	private sealed class ReferenceWalker : AbstractTokenHandler
	{
		private bool found;
	}
}
