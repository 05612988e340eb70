/*
 * Evaluates spreadsheet worksheet functions that take a fixed set of arguments, turning argument
 * nodes into one result node. The switch-based entry points first convert a prefix of arrParam
 * into typed arrays (numbers, text, booleans, dates or complex numbers) with
 * FormulaNodeValueUtil.GetParamValues and return the first conversion error unchanged. They then
 * switch on FunctionIndex to build a value node or a shared error instance, and return null for an
 * index they do not handle. Other methods take single nodes and look at their node type, reference
 * or formula cell directly. MAKEARRAY builds lazy array wrappers around a lambda algorithm object
 * whose row and column parameters are written before each item is built, so each wrapper view
 * works on its own copy of that object.
 */
using System;
using System.Text;

namespace Aspose.Cells.FormulaModel
{
	/// <summary>
	/// All methods here are static; the only instance state lives in the nested handler and wrapper
	/// classes.
	/// </summary>
	internal class CalcFuncWithFixedParams
	{
		/// <summary>
		/// Inclusive upper bound for each operand of the bit functions; CalcBitLogic and
		/// CalcBitShift return NumInstance for anything above it.
		/// </summary>
		private const long MaxBitArgument = 281474976710655L;

		/// <summary>
		/// Converts the first n parameters to doubles under acceptedType, then dispatches on func.
		/// The caller must pick n to cover the highest index a case reads, for example 4 for
		/// HYPGEOMDIST, SYD and ISPMT. Any conversion error is returned before the switch, so no
		/// case ever sees a partly filled array.
		/// </summary>
		public static IFormulaCalcNode CalcDn(FunctionIndex func, IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo, FormulaValueAcceptedType acceptedType, int n)
		{
			double[] doubleValues = new double[n];
			FormulaNodeError eNode = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, 0, doubleValues, acceptedType);
			if (eNode != null)
			{
				return eNode;
			}
			switch (func)
			{
				case FunctionIndex.ABS:
					return new FormulaCalcNodeDouble(System.Math.Abs(doubleValues[0]));
				case FunctionIndex.EVEN:
					{
						double value = doubleValues[0];
						// A value that is already even is returned unchanged. A negative dividend
						// gives a negative or zero C# remainder (-3 % 2 is -1), hence the Abs.
						if (System.Math.Abs(value % 2) < 1e-14)
						{
							return new FormulaCalcNodeDouble(value);
						}
						// Rounds away from zero to the next even number: 2.5 becomes 3.5 after
						// adding 1 and floors to 3, which is odd, so 4 is returned. For -1.5, the
						// magnitude plus 1 is 2.5, floored to 2, which is even, so -2 is returned.
						// 1 becomes 2.
						bool negative = (value < 0);
						value = System.Math.Abs(value);
						value += 1;
						value = System.Math.Floor(value);
						if ((value % 2) < 1e-14)
						{
							return new FormulaCalcNodeDouble((negative ? -value : value));
						}
						else
						{
							return new FormulaCalcNodeDouble((negative ? -value - 1 : value + 1));
						}
					}
				case FunctionIndex.ODD:
					{
						double value = doubleValues[0];
						bool negative = (value < 0);
						// Rounds the magnitude up first, then raises an even result by one: 2
						// becomes 3, 1.2 becomes 2 and then 3, 0 becomes 1, and -1.2 becomes -3.
						// The sign is restored at the end.
						value = System.Math.Ceiling(System.Math.Abs(value));
						if ((value % 2) <= 1e-14)
						{
							return new FormulaCalcNodeDouble((negative ? -value - 1 : value + 1));
						}
						else
						{
							return new FormulaCalcNodeDouble((negative ? -value : value));
						}
					}
				case FunctionIndex.FACT:
					// Only negative arguments are rejected. A fractional argument is truncated
					// toward zero by the int cast, so 4.9 is treated as 4.
					if (doubleValues[0] < 0)
					{
						return FormulaNodeError.NumInstance;
					}
					return new FormulaCalcNodeDouble(SimpleStatisticsCalculator.Fact((int)doubleValues[0]));
				case FunctionIndex.INT:
					// Math.Floor rounds toward minus infinity, so INT(-2.5) is -3, not -2.
					return new FormulaCalcNodeDouble(System.Math.Floor(doubleValues[0]));
				case FunctionIndex.ISEVEN:
					// The int cast truncates before the parity test, so 3.9 counts as odd and -2.5
					// counts as even (-2 % 2 is 0).
					return ((int)doubleValues[0] % 2 == 0) ? FormulaNodeBoolean.TrueInstance : FormulaNodeBoolean.FalseInstance;
				case FunctionIndex.ISODD:
					return ((int)doubleValues[0] % 2 != 0) ? FormulaNodeBoolean.TrueInstance : FormulaNodeBoolean.FalseInstance;
				case FunctionIndex.ACOS:
					if (doubleValues[0] > 1 || doubleValues[0] < -1)
					{
						return FormulaNodeError.NumInstance;
					}
					return new FormulaCalcNodeDouble(System.Math.Acos(doubleValues[0]));
				case FunctionIndex.ACOSH:
					if (doubleValues[0] < 1)
					{
						return FormulaNodeError.NumInstance;
					}
					// Inverse hyperbolic cosine as ln(x + sqrt(x² − 1)); below 1 the square root
					// would be NaN, which is why those inputs return NumInstance first.
					return new FormulaCalcNodeDouble(System.Math.Log(doubleValues[0] + System.Math.Sqrt(doubleValues[0] * doubleValues[0] - 1)));
				case FunctionIndex.ASIN:
					if (doubleValues[0] > 1 || doubleValues[0] < -1)
					{
						return FormulaNodeError.NumInstance;
					}
					return new FormulaCalcNodeDouble(System.Math.Asin(doubleValues[0]));
				case FunctionIndex.ASINH:
					// ln(x + sqrt(x² + 1)) is defined for every real x, so ASINH needs no range
					// check.
					return new FormulaCalcNodeDouble(System.Math.Log(doubleValues[0] + System.Math.Sqrt(doubleValues[0] * doubleValues[0] + 1)));
				case FunctionIndex.ATAN:
					return new FormulaCalcNodeDouble(System.Math.Atan(doubleValues[0]));
				case FunctionIndex.ATANH:
				case FunctionIndex.FISHER:
					// ATANH and FISHER share the formula 0.5·ln((1 + x)/(1 − x)). It needs x
					// strictly between −1 and 1, because at ±1 the quotient is infinite or zero.
					if (doubleValues[0] >= 1 || doubleValues[0] <= -1)
					{
						return FormulaNodeError.NumInstance;
					}
					return new FormulaCalcNodeDouble(0.5 * System.Math.Log((1.0 + doubleValues[0]) / (1.0 - doubleValues[0])));
				case FunctionIndex.COS:
					return new FormulaCalcNodeDouble(System.Math.Cos(doubleValues[0]));
				case FunctionIndex.COSH:
					return new FormulaCalcNodeDouble(System.Math.Cosh(doubleValues[0]));
				case FunctionIndex.EXP:
					{
						// Math.Exp overflows to positive infinity for large arguments, and that
						// case is reported as NumInstance instead of an infinite number.
						double exp = System.Math.Exp(doubleValues[0]);
						if (double.IsInfinity(exp))
						{
							return FormulaNodeError.NumInstance;
						}
						return new FormulaCalcNodeDouble(exp);
					}
				case FunctionIndex.GAMMALN:
					if (doubleValues[0] <= 0)
					{
						return FormulaNodeError.NumInstance;
					}
					// GAMMALN, LN and LOG10 accept only strictly positive arguments; zero and
					// negatives give NumInstance.
					return new FormulaCalcNodeDouble(GammaFuncs.GammaLn(doubleValues[0]));
				case FunctionIndex.LN:
					if (doubleValues[0] <= 0)
					{
						return FormulaNodeError.NumInstance;
					}
					return new FormulaCalcNodeDouble(System.Math.Log(doubleValues[0]));
				case FunctionIndex.LOG10:
					if (doubleValues[0] <= 0)
					{
						return FormulaNodeError.NumInstance;
					}
					return new FormulaCalcNodeDouble(System.Math.Log10(doubleValues[0]));
				case FunctionIndex.SIGN:
					if (doubleValues[0] < 0)
					{
						return new FormulaCalcNodeDouble(-1);
					}
					else if (doubleValues[0] > 0)
					{
						return new FormulaCalcNodeDouble(1);
					}
					else
					{
						return new FormulaCalcNodeDouble(0);
					}
				case FunctionIndex.SIN:
					return new FormulaCalcNodeDouble(System.Math.Sin(doubleValues[0]));
				case FunctionIndex.SINH:
					return new FormulaCalcNodeDouble(System.Math.Sinh(doubleValues[0]));
				case FunctionIndex.TAN:
					{
						double tan = System.Math.Tan(doubleValues[0]);
						if (double.IsInfinity(tan))
						{
							return FormulaNodeError.NumInstance;
						}
						return new FormulaCalcNodeDouble(tan);
					}
				case FunctionIndex.TANH:
					return new FormulaCalcNodeDouble(System.Math.Tanh(doubleValues[0]));
				case FunctionIndex.RADIANS:
					// RADIANS and DEGREES are plain scalings by π/180 and 180/π, so RADIANS(180)
					// is π.
					return new FormulaCalcNodeDouble(doubleValues[0] * System.Math.PI / 180.0);
				case FunctionIndex.DEGREES:
					return new FormulaCalcNodeDouble(doubleValues[0] * 180.0 / System.Math.PI);
				case FunctionIndex.FISHERINV:
					{
						// Computes tanh(y) as (e^(2y) − 1)/(e^(2y) + 1), so FISHERINV(0) is 0/2 =
						// 0 and it inverts FISHER above.
						double dEx = System.Math.Exp(doubleValues[0] * 2);
						return new FormulaCalcNodeDouble((dEx - 1) / (dEx + 1));
					}

				case FunctionIndex.NORMSDIST:
					return new FormulaCalcNodeDouble(NormalDistribution.Normsdist(doubleValues[0]));
				case FunctionIndex.NORMSINV:
				case FunctionIndex.NORM_S_INV:
					// The probability must lie strictly inside (0, 1); both end points would map
					// to infinite quantiles.
					if (doubleValues[0] <= 0 || doubleValues[0] >= 1)
					{
						return FormulaNodeError.NumInstance;
					}
					return new FormulaCalcNodeDouble(NormalDistribution.Normsinv(doubleValues[0]));
				case FunctionIndex.CHAR:
					// The code is truncated and then limited to 1..0xFFFF. Without a region
					// encoding, only 1..255 is accepted, and it is turned directly into the UTF-16
					// character with that value.
					int charCode = (int)doubleValues[0];
					if (charCode < 1 || charCode > 0xffff)
					{
						return FormulaNodeError.ValueInstance;
					}
					if (relInfo.Cache.RegionEncoding == null)
					{
						if (charCode > 0xff)
						{
							return FormulaNodeError.ValueInstance;
						}
						return new FormulaCalcNodeString(((char)charCode).ToString());
					}
					byte[] charBytes;
					// For code pages 50220 to 50222, a code below 256 is decoded as one byte with
					// Shift-JIS. A larger code becomes a five-byte sequence: a fixed three-byte
					// prefix followed by the two code bytes, whose order depends on
					// BitConverter.IsLittleEndian.
					int codePage = relInfo.Cache.RegionEncoding.CodePage;
					if (codePage >= 50220 && codePage <= 50222)
					{
						if (charCode < 256)
						{
							charBytes = new byte[] { (byte)charCode };
							return new FormulaCalcNodeString(System.Text.Encoding.GetEncoding("Shift-JIS").GetString(charBytes).Substring(0, 1));
						}
						if (BitConverter.IsLittleEndian)
						{
							charBytes = new byte[] { 0x1b, 0x24, 0x42, (byte)(charCode >> 8), (byte)(charCode & 0xff) };
						}
						else
						{
							charBytes = new byte[] { 0x1b, 0x24, 0x42, (byte)(charCode & 0xff), (byte)(charCode >> 8) };
						}

					}
					else if (charCode < 256)
					{
						// In other encodings, codes below 256 are one byte. Codes up to 0x8100 are
						// rejected, and higher codes are split high byte first, so 0x9234 becomes
						// 0x92 then 0x34.
						charBytes = new byte[] { (byte)charCode };
					}
					else
					{
						if (charCode < 0x8101)
						{
							return FormulaNodeError.ValueInstance;
						}
						charBytes = new byte[] { (byte)(charCode >> 8), (byte)(charCode & 0xff) };
					}
					// Only the first decoded character is kept, so any further characters the
					// decoder produces are dropped.
					return new FormulaCalcNodeString(relInfo.Cache.RegionEncoding.GetString(charBytes).Substring(0, 1));
				case FunctionIndex.UNICHAR:
					int uniCode = (int)doubleValues[0];
					// Code points outside 1..1114111 give ValueInstance. 1114110, 1114111 and the
					// surrogate block 0xD800–0xDFFF give NAInstance, which also keeps
					// char.ConvertFromUtf32 from seeing a surrogate value it would throw on.
					if (uniCode < 1 || uniCode > 1114111)
					{
						return FormulaNodeError.ValueInstance;
					}
					if (uniCode > 1114109 || uniCode > 0xD7FF && uniCode <= 0xDFFF)
					{
						return FormulaNodeError.NAInstance;
					}
					return new FormulaCalcNodeString(char.ConvertFromUtf32(uniCode));
				case FunctionIndex.CHOOSE:
					// arrParam[0] is the index itself, so a choice sits at the same array
					// position: CHOOSE(2, a, b, c) returns arrParam[2], which is b. The chosen
					// node is returned unevaluated. An index beyond the supplied choices or above
					// 255 gives ValueInstance.
					int iChoose = (int)doubleValues[0];
					if (iChoose < 1 || iChoose > 255 || iChoose >= arrParam.Length)
					{
						return FormulaNodeError.ValueInstance;
					}
					return arrParam[iChoose];
				case FunctionIndex.SQRT:
					if (doubleValues[0] < 0)
					{
						return FormulaNodeError.NumInstance;
					}
					return new FormulaCalcNodeDouble(System.Math.Sqrt(doubleValues[0]));
				case FunctionIndex.ERFC:
					if (doubleValues[0] < 0)
					{
						return FormulaNodeError.NumInstance;
					}
					// ERFC is computed as 1 − erf(x), and only for non-negative x.
					return new FormulaCalcNodeDouble(1 - CalcEngineer.CalERF(doubleValues[0]));
				case FunctionIndex.FACTDOUBLE:
					if (doubleValues[0] < 0)
					{
						return FormulaNodeError.NumInstance;
					}
					return new FormulaCalcNodeDouble(SimpleStatisticsCalculator.FactDouble((int)doubleValues[0]));
				case FunctionIndex.SQRTPI:
					// SQRTPI is sqrt(x·π), so SQRTPI(1) is about 1.7725. Negative x is rejected
					// before the root.
					if (doubleValues[0] < 0)
					{
						return FormulaNodeError.NumInstance;
					}
					return new FormulaCalcNodeDouble(System.Math.Sqrt(doubleValues[0] * System.Math.PI));
				case FunctionIndex.ATAN2:
					// doubleValues[0] is the x coordinate and doubleValues[1] the y coordinate,
					// and Math.Atan2 takes (y, x), so ATAN2(1, 1) is π/4. The origin has no angle
					// and gives DivInstance.
					if (doubleValues[0] == 0 && doubleValues[1] == 0)
					{
						return FormulaNodeError.DivInstance;
					}
					return new FormulaCalcNodeDouble(System.Math.Atan2(doubleValues[1], doubleValues[0]));
				case FunctionIndex.MOD:
					// Math.Abs(x) < double.Epsilon holds only for zero. As a result, only an exact
					// zero divisor gives DivInstance, and only an exact zero dividend short-cuts
					// to 0.
					if (System.Math.Abs(doubleValues[1]) < double.Epsilon)
					{
						return FormulaNodeError.DivInstance;
					}
					if (System.Math.Abs(doubleValues[0]) < double.Epsilon)
					{
						return new FormulaCalcNodeDouble(0);
					}
					// C# % keeps the dividend's sign. The result takes the divisor's sign because
					// the divisor is added when the signs differ: MOD(-3, 2) is -1 + 2 = 1, and
					// MOD(3, -2) is 1 + (-2) = -1.
					double tmp = doubleValues[0] % doubleValues[1];
					if (tmp != 0 && System.Math.Sign(doubleValues[0]) != System.Math.Sign(doubleValues[1]))
					{
						tmp += doubleValues[1];
					}
					return new FormulaCalcNodeDouble(tmp);
				case FunctionIndex.POWER:
					// POWER uses the same error rules as CalcPower below.
					return CalcPower(doubleValues[0], doubleValues[1]);
				case FunctionIndex.RANDBETWEEN:
					{
						// This is called before the bounds check, so even the error path reports
						// volatility to the cache.
						relInfo.Cache.UpdateVolatile();
						double dRandL = doubleValues[0];
						double dRandR = doubleValues[1];
						if (dRandL > dRandR)
						{
							return FormulaNodeError.NumInstance;
						}
						// Bounds outside the int range switch to long arithmetic. Bounds outside
						// the long range return a continuous uniform value between them, with no
						// rounding.
						if (dRandR > int.MaxValue || dRandL < int.MinValue)
						{
							if (dRandR > long.MaxValue || dRandL < long.MinValue)
							{
								return new FormulaCalcNodeDouble(dRandL + (dRandR - dRandL) * CellsHelper.mRandomInstance.NextDouble());
							}

							// Both bounds are rounded up. Equal results return that value.
							// Otherwise the ceiling of a scaled NextDouble gives a whole number
							// from lRandL up to lRandR.
							long lRandL = (long)System.Math.Ceiling(dRandL);
							long lRandR = (long)System.Math.Ceiling(dRandR);
							if (lRandL == lRandR)
							{
								return new FormulaCalcNodeDouble(lRandL);
							}
							return new FormulaCalcNodeDouble(System.Math.Ceiling(lRandL + (lRandR - lRandL) * CellsHelper.mRandomInstance.NextDouble()));

						}
						// Both bounds are rounded up, so 1.2 and 3.7 become 2 and 4.
						int nRandL = (int)System.Math.Ceiling(dRandL);
						int nRandR = (int)System.Math.Ceiling(dRandR);
						if (nRandL == nRandR)
						{
							return new FormulaCalcNodeDouble(nRandL);
						}
						// Random.Next excludes its upper bound. When the upper bound was already
						// whole (the cast equals the ceiling), it is raised by one so that it can
						// be drawn. Bounds 1.2 and 3 give Next(2, 4), that is 2 or 3. Bounds 1 and
						// 3.5 give Next(1, 4), which already covers 3.
						if ((int)dRandR == nRandR)
						{
							nRandR++;
						}

						int random = CellsHelper.mRandomInstance.Next(nRandL, nRandR);
						return new FormulaCalcNodeDouble(random);
					}
				case FunctionIndex.COMBIN:
					// The range checks run on the raw doubles, and then both values are truncated.
					// Each factorial is computed in full before dividing: COMBIN(5, 2) is 120 / (2
					// · 6) = 10.
					if (doubleValues[0] < 0 || doubleValues[1] < 0 || doubleValues[0] < doubleValues[1])
					{
						return FormulaNodeError.NumInstance;
					}
					int k = (int)doubleValues[0];
					int i = (int)doubleValues[1];
					return new FormulaCalcNodeDouble(
						SimpleStatisticsCalculator.Fact(k) / (SimpleStatisticsCalculator.Fact(i) * SimpleStatisticsCalculator.Fact(k - i)));
				case FunctionIndex.PERMUT:
					// PERMUT uses the same checks as COMBIN but passes the untruncated doubles to
					// CalcStat.Fact.
					if (doubleValues[0] < 0 || doubleValues[1] < 0 || doubleValues[0] < doubleValues[1])
					{
						return FormulaNodeError.NumInstance;
					}
					return new FormulaCalcNodeDouble(CalcStat.Fact(doubleValues[0], doubleValues[1]));
				case FunctionIndex.CHIDIST:
				case FunctionIndex.CHISQ_DIST_RT:
					// Degrees of freedom are truncated to long, and CalcStat's node is returned
					// directly, so it decides its own error results.
					return CalcStat.CHIDISTRT(doubleValues[0], (long)doubleValues[1]);
				case FunctionIndex.CHIINV:
				case FunctionIndex.CHISQ_INV_RT:
					return CalcStat.CHIINV(doubleValues[0], (long)doubleValues[1]);
				case FunctionIndex.TINV:
				case FunctionIndex.T_INV_2T:
					return CalcStat.TINV(doubleValues[0], (long)doubleValues[1]);
				case FunctionIndex.ROUND:
					// Only ROUND passes the number through the PalDouble value conversion before
					// rounding; ROUNDDOWN and ROUNDUP round the raw double. In all three, the
					// digit count is truncated to int.
					return new FormulaCalcNodeDouble(Internal.Porting.PalDouble.Round(Internal.Porting.PalDouble.ToExcelValue(doubleValues[0]), (int)doubleValues[1], true));
				case FunctionIndex.ROUNDDOWN:
					return new FormulaCalcNodeDouble(Internal.Porting.PalDouble.RoundDown(doubleValues[0], (int)doubleValues[1], true));
				case FunctionIndex.ROUNDUP:
					// Digit counts of -309 or less are rejected here, before RoundUp is called.
					if (doubleValues[1] <= -309)
					{
						return FormulaNodeError.NumInstance;
					}
					return new FormulaCalcNodeDouble(Internal.Porting.PalDouble.RoundUp(doubleValues[0], (int)doubleValues[1], true));
				case FunctionIndex.MROUND:
					double lMRound = doubleValues[0];
					double rMRound = doubleValues[1];
					// Magnitudes below 2.2250738585072014E-308 in either argument count as zero
					// and give 0. This test runs before the sign check, so MROUND(0, -3) is 0
					// rather than an error.
					if ((lMRound < 2.2250738585072014E-308 && lMRound > -2.2250738585072014E-308) ||
						(rMRound < 2.2250738585072014E-308 && rMRound > -2.2250738585072014E-308))
					{
						return new FormulaCalcNodeDouble(0);
					}
					if (System.Math.Sign(lMRound) != System.Math.Sign(rMRound))
					{
						return FormulaNodeError.NumInstance;
					}
					// The signs match here, so the quotient is positive, and adding 0.5 before
					// truncating to long rounds halves up. MROUND(10, 3): 10/3 + 0.5 ≈ 3.83,
					// truncated to 3, times 3 gives 9. MROUND(-10, -3) gives -9.
					return new FormulaCalcNodeDouble(rMRound * (long)(Internal.Porting.PalDouble.ToExcelValue(lMRound) / rMRound + 0.5));
				case FunctionIndex.FLOOR:
					double number = doubleValues[0];
					double significance = doubleValues[1];
					// A zero number takes precedence over a zero significance, so FLOOR(0, 0)
					// returns 0, not DivInstance.
					if (number == 0)
					{
						return FormulaCalcNodeDouble.VALUENODE_ZERO;
					}
					if (significance == 0)
					{
						return FormulaNodeError.DivInstance;
					}
					// For a negative number with a positive significance, the cache's Is2003 flag
					// makes this NumInstance. Otherwise, a magnitude up to the significance
					// returns -significance (FLOOR(-1.5, 2) is -2). Larger magnitudes floor toward
					// minus infinity: FLOOR(-7.5, 2) is floor(-3.75) = -4, times 2 gives -8.
					if (number < 0)
					{
						if (significance > 0)
						{
							if (relInfo.Cache.Is2003)
							{
								return FormulaNodeError.NumInstance;
							}
							if (-number <= significance)
							{
								return new FormulaCalcNodeDouble(-significance);
							}
							return new FormulaCalcNodeDouble(System.Math.Floor(number / significance) * significance);
						}
					}
					else if (significance < 0)
					{
						// A positive number with a negative significance is rejected.
						return FormulaNodeError.NumInstance;
					}

					// The signs now match, and the quotient is truncated toward zero: FLOOR(7.5,
					// 2) is 3 · 2 = 6, and FLOOR(-7.5, -2) is -6. Significances of magnitude up to
					// 1 multiply by the reciprocal instead of dividing.
					if (significance >= -1 && significance <= 1)
					{
						return new FormulaCalcNodeDouble((int)(number * (1.0 / significance)) * significance);
					}
					else
					{
						return new FormulaCalcNodeDouble(significance * (int)(number / significance));
					}
				case FunctionIndex.CEILING:
					{
						double d1 = doubleValues[0];
						double d2 = doubleValues[1];
						// Either argument being zero gives 0. Only a positive number with a
						// negative significance is rejected. A negative number with a positive
						// significance rounds toward zero: CEILING(-7.1, 2) is ceil(-3.55) = -3,
						// times 2 gives -6. CEILING(7.1, 2) is 8 and CEILING(-7.1, -2) is -8.
						if (d1 == 0 || d2 == 0)
						{
							return FormulaCalcNodeDouble.VALUENODE_ZERO;
						}
						if (d1 > 0 && d2 < 0)
						{
							return FormulaNodeError.NumInstance;
						}
						return new FormulaCalcNodeDouble(System.Math.Ceiling(Internal.Porting.PalDouble.ToExcelValue(d1 / d2)) * d2);
					}
				case FunctionIndex.DOLLARDE:
					if (doubleValues[1] < 0)
					{
						return FormulaNodeError.NumInstance;
					}
					// The fraction is checked as a double and then truncated. A fraction between 0
					// and 1 therefore passes the first test but becomes 0, giving DivInstance.
					int fraction = (int)doubleValues[1];
					if (fraction == 0)
					{
						return FormulaNodeError.DivInstance;
					}
					// The result is the integer part plus the fractional part divided by the
					// fraction and scaled by 10 to the power of the fraction's digit count.
					// DOLLARDE(1.02, 16) is 1 + 0.02 / 16 · 100 = 1.125.
					return new FormulaCalcNodeDouble(((int)doubleValues[0]) + doubleValues[0] % 1 / fraction * System.Math.Pow(10, 1 + (int)System.Math.Floor(System.Math.Log10(fraction))));
				case FunctionIndex.DOLLARFR:
					if (doubleValues[1] < 0)
					{
						return FormulaNodeError.NumInstance;
					}
					int fraction2 = (int)doubleValues[1];
					if (fraction2 == 0)
					{
						return FormulaNodeError.DivInstance;
					}
					// This is the inverse of DOLLARDE: DOLLARFR(1.125, 16) is 1 + 0.125 · 16 / 100
					// = 1.02. A negative price keeps its sign because both the int cast and % keep
					// it, so -1.125 gives -1.02.
					return new FormulaCalcNodeDouble(((int)doubleValues[0]) + doubleValues[0] % 1 * fraction2 / System.Math.Pow(10, 1 + (int)System.Math.Floor(System.Math.Log10(fraction2))));
				case FunctionIndex.EFFECT:
					if (doubleValues[0] <= 0 || doubleValues[1] < 1)
					{
						return FormulaNodeError.NumInstance;
					}
					int perYear1 = (int)doubleValues[1];
					// Periods per year are truncated after the ≥ 1 check, so EFFECT(0.12, 12) is
					// 1.01^12 − 1 ≈ 0.1268.
					return new FormulaCalcNodeDouble(System.Math.Pow(1 + doubleValues[0] / perYear1, perYear1) - 1);
				case FunctionIndex.NOMINAL:
					if (doubleValues[0] <= 0 || doubleValues[1] < 1)
					{
						return FormulaNodeError.NumInstance;
					}
					int perYear2 = (int)doubleValues[1];
					// This is the inverse of EFFECT, ((1 + rate)^(1/n) − 1) · n, with n truncated
					// the same way; NOMINAL(0.1268, 12) is about 0.12.
					return new FormulaCalcNodeDouble((System.Math.Pow(1 + doubleValues[0], 1.0 / perYear2) - 1) * perYear2);
				case FunctionIndex.BESSELI:
					// For all four Bessel functions, only the order is validated, and it is
					// truncated to int. x goes to CalcEngineer unchecked.
					if (doubleValues[1] < 0)
					{
						return FormulaNodeError.NumInstance;
					}
					return new FormulaCalcNodeDouble(CalcEngineer.Besseli(doubleValues[0], (int)doubleValues[1]));
				case FunctionIndex.BESSELJ:
					if (doubleValues[1] < 0)
					{
						return FormulaNodeError.NumInstance;
					}
					return new FormulaCalcNodeDouble(CalcEngineer.Besselj(doubleValues[0], (int)doubleValues[1]));
				case FunctionIndex.BESSELY:
					if (doubleValues[1] < 0)
					{
						return FormulaNodeError.NumInstance;
					}
					return new FormulaCalcNodeDouble(CalcEngineer.Bessely(doubleValues[0], (int)doubleValues[1]));
				case FunctionIndex.BESSELK:
					if (doubleValues[1] < 0)
					{
						return FormulaNodeError.NumInstance;
					}
					return new FormulaCalcNodeDouble(CalcEngineer.Besselk(doubleValues[0], (int)doubleValues[1]));
				case FunctionIndex.QUOTIENT:
					if (doubleValues[1] == 0)
					{
						return FormulaNodeError.DivInstance;
					}
					// The int cast truncates toward zero, so QUOTIENT(-7, 2) is -3, not -4.
					return new FormulaCalcNodeDouble((int)(doubleValues[0] / doubleValues[1]));
				case FunctionIndex.T_DIST_2T:
					// T_DIST_2T and T_DIST_RT reuse CalcStat.TDIST with the tails argument fixed
					// at 2 and 1. TDIST further down passes its own truncated tails value.
					return CalcStat.TDIST(doubleValues[0], doubleValues[1], 2);
				case FunctionIndex.T_DIST_RT:
					return CalcStat.TDIST(doubleValues[0], doubleValues[1], 1);
				case FunctionIndex.CRITBINOM:
					// The first argument is truncated to int before CalcStat.Critbinom, whose node
					// is returned as is.
					return CalcStat.Critbinom((int)doubleValues[0], doubleValues[1], doubleValues[2]);
				case FunctionIndex.SLN:
				case FunctionIndex.STANDARDIZE:
					// SLN and STANDARDIZE share (a − b) / c. Only a zero divisor is rejected, and
					// a negative one is accepted: SLN(1000, 100, 3) is 300.
					if (doubleValues[2] == 0)
					{
						return FormulaNodeError.DivInstance;
					}
					return new FormulaCalcNodeDouble((doubleValues[0] - doubleValues[1]) / doubleValues[2]);
				case FunctionIndex.FDIST:
				case FunctionIndex.F_DIST_RT:
					return CalcStat.FDIST(doubleValues[0], (long)doubleValues[1], (long)doubleValues[2], true);
				case FunctionIndex.FINV:
				case FunctionIndex.F_INV_RT:
					return CalcStat.FINVRT(doubleValues[0], (long)doubleValues[1], (long)doubleValues[2]);
				case FunctionIndex.NEGBINOMDIST:
					if (doubleValues[0] < 0 || doubleValues[1] < 0 || doubleValues[2] < 0 || doubleValues[2] > 1)
					{
						return FormulaNodeError.NumInstance;
					}

					// The loop builds p^r · Π (i + r)/(i + 1) · q over i below the first argument.
					// This equals C(f + r − 1, f) · p^r · q^f without computing any factorials.
					// For f = 2, r = 3, p = 0.5: 0.125 · (3 · 0.5) · (2 · 0.5) = 0.1875. A
					// fractional f runs one extra step, because i counts in whole numbers.
					double qp = 1.0 - doubleValues[2];
					double rs = System.Math.Pow(doubleValues[2], doubleValues[1]);

					for (double i1 = 0; i1 < doubleValues[0]; i1++)
						rs *= (i1 + doubleValues[1]) / (i1 + 1) * qp;
					return new FormulaCalcNodeDouble(rs);
				case FunctionIndex.CONFIDENCE:
				case FunctionIndex.CONFIDENCE_NORM:
					if (doubleValues[0] <= 0 || doubleValues[0] >= 1 || doubleValues[1] <= 0 || doubleValues[2] < 1)
					{
						return FormulaNodeError.NumInstance;
					}
					// This is the normal quantile at 1 − alpha/2, times sigma, divided by sqrt(n).
					// n is checked to be at least 1 but is not truncated.
					return new FormulaCalcNodeDouble(NormalDistribution.Normsinv(1 - doubleValues[0] / 2)
						* doubleValues[1] / System.Math.Sqrt(doubleValues[2]));

				case FunctionIndex.TIME:
					// Hours, minutes and seconds are each truncated and then combined into hours,
					// so minutes and seconds may overflow or be negative. TIME(1, -30, 0) is 0.5
					// hours, while TIME(0, -30, 0) is negative and is rejected.
					double timeValue = ((int)doubleValues[0]) + ((int)doubleValues[1]) / 60.0 + ((int)doubleValues[2]) / 3600.0;
					if (timeValue < 0)
					{
						return FormulaNodeError.NumInstance;
					}
					// The day fraction wraps past midnight: TIME(25, 30, 0) is 25.5 / 24 = 1.0625,
					// reduced to 0.0625.
					timeValue /= 24;
					if (timeValue >= 1)
					{
						timeValue -= (int)timeValue;
					}
					return new FormulaCalcNodeDouble(timeValue);
				case FunctionIndex.DATE:
					if (doubleValues[0] < 0)
					{
						return FormulaNodeError.NumInstance;
					}
					int year = (int)doubleValues[0];
					// Years below 1900 are taken as offsets from 1900, so DATE(120, 1, 1) falls in
					// 2020.
					if (year < 1900)
					{
						year += 1900;
					}
					try
					{
						// This starts from 1 January of year 1 and adds years, then months, then
						// days, so out-of-range months and days roll over. DATE(2020, 13, 1) is 1
						// January 2021 and DATE(2020, 1, 0) is 31 December 2019. Leaving
						// DateTime's range throws, and the catch turns that into NumInstance.
						DateTime date = DateTime.MinValue.AddYears(year - 1);
						date = date.AddMonths((int)doubleValues[1] - 1);
						date = date.AddDays((int)doubleValues[2] - 1);
						double d = relInfo.ToDouble(date);
						if (d >= 0)
						{
							return FormulaNodeValueUtil.ToFormulaNode(d);
						}
					}
					catch (Exception e)
					{
						Internal.Porting.PalDebugUtil.Debug(e);
					}
					return FormulaNodeError.NumInstance;
				case FunctionIndex.GAMMAINV:
				case FunctionIndex.GAMMA_INV:
					return CalcStat.GammaINV(doubleValues[0], doubleValues[1], doubleValues[2]);
				case FunctionIndex.LOGINV:
					// LOGINV is exp(mean + sd · Normsinv(p)). It needs p strictly between 0 and 1
					// and a positive sd, which are the same checks NORMINV and LOGNORM_INV use.
					if (doubleValues[0] <= 0 || doubleValues[0] >= 1 || doubleValues[2] <= 0)
					{
						return FormulaNodeError.NumInstance;
					}
					return new FormulaCalcNodeDouble(System.Math.Exp(doubleValues[1] + doubleValues[2] * NormalDistribution.Normsinv(doubleValues[0])));
				case FunctionIndex.NORMINV:
				case FunctionIndex.NORM_INV:
					if (doubleValues[0] <= 0 || doubleValues[0] >= 1 || doubleValues[2] <= 0)
					{
						return FormulaNodeError.NumInstance;
					}
					return new FormulaCalcNodeDouble(NormalDistribution.Norminv(doubleValues[0], doubleValues[1], doubleValues[2]));
				case FunctionIndex.LOGNORMDIST:
					if (doubleValues[0] <= 0 || doubleValues[2] <= 0)
					{
						return FormulaNodeError.NumInstance;
					}
					// LOGNORMDIST is always cumulative here: the standard normal of (ln x − mean)
					// / sd.
					return new FormulaCalcNodeDouble(NormalDistribution.Normsdist((System.Math.Log(doubleValues[0]) - doubleValues[1]) / doubleValues[2]));
				case FunctionIndex.LOGNORM_INV:
					if (doubleValues[0] <= 0 || doubleValues[0] >= 1 || doubleValues[2] <= 0)
					{
						return FormulaNodeError.NumInstance;
					}
					return new FormulaCalcNodeDouble(System.Math.Exp(NormalDistribution.Norminv(doubleValues[0], doubleValues[1], doubleValues[2])));
				case FunctionIndex.TDIST:
					return CalcStat.TDIST(doubleValues[0], doubleValues[1], (int)doubleValues[2]);
				case FunctionIndex.HYPGEOMDIST:
					return CalcStat.HYPGEOMDIST(doubleValues[0], doubleValues[1], doubleValues[2], doubleValues[3]);
				case FunctionIndex.SYD:
					// Life must be positive and at least the period. SYD(30000, 7500, 10, 1) is
					// 22500 · 10 · 2 / 110 ≈ 4090.91.
					if (doubleValues[3] <= 0 || doubleValues[2] < doubleValues[3])
					{
						return FormulaNodeError.NumInstance;
					}
					return new FormulaCalcNodeDouble((doubleValues[0] - doubleValues[1]) * (doubleValues[2] - doubleValues[3] + 1) * 2 / (doubleValues[2] * (doubleValues[2] + 1)));
				case FunctionIndex.ISPMT:
					// The result is [0] · [3] · ([1] / [2] − 1), and only [2] = 0 is rejected.
					// ISPMT(0.1, 1, 3, 1000) is 0.1 · 1000 · (1/3 − 1) ≈ -66.67.
					if (doubleValues[2] == 0)
					{
						return FormulaNodeError.DivInstance;
					}
					return new FormulaCalcNodeDouble(doubleValues[0] * doubleValues[3] * (doubleValues[1] / doubleValues[2] - 1));

				default:
					// A function index not listed above yields null rather than an error node.
					return null;

			}
		}

		/// <summary>
		/// Raises b to p and returns error nodes instead of the NaN or infinite doubles that
		/// Math.Pow can produce.
		/// </summary>
		internal static IFormulaCalcNode CalcPower(double b, double p)
		{
			// For a zero base, a negative power would divide by zero and gives DivInstance, 0^0
			// gives NumInstance, and a positive power gives 0.
			if (NumberHelper.IsZero(b))
			{
				if (p < 0)
				{
					return FormulaNodeError.DivInstance;
				}
				else if (p > 0)
				{
					return FormulaCalcNodeDouble.VALUENODE_ZERO;
				}
				else
				{
					return FormulaNodeError.NumInstance;
				}
			}
			else if (b < 0)
			{
				if (NumberHelper.IsZero(p))
				{
					return FormulaCalcNodeDouble.VALUENODE_ONE;
				}
				// When |p| < 1, the exponent must be the reciprocal of an odd whole number, which
				// gives a real odd root. (-8)^(1/3) becomes -(8^(1/3)) = -2. (-8)^0.5 (1/p = 2,
				// even) and (-8)^0.4 (1/p = 2.5) give NumInstance.
				if (p < 1 && p > -1)
				{
					double dpp = 1 / p;
					int idpp = (int)dpp;
					// The 1e-15 tolerance absorbs rounding in 1/p. For negative p, -3 % 2 is -1,
					// so odd negative roots are kept.
					if (System.Math.Abs(dpp - idpp) > 1e-15 || idpp % 2 == 0)
					{
                        return FormulaNodeError.NumInstance;
                    }
					double neg = -System.Math.Pow(-b, p);
					if (double.IsNaN(neg) || double.IsInfinity(neg))
					{
						return FormulaNodeError.NumInstance;
					}
					return new FormulaCalcNodeDouble(neg);
				}
			}
			// This handles the remaining cases, including negative bases with |p| ≥ 1. Math.Pow
			// gives NaN for a negative base with a non-integer exponent, so (-2)^1.5 becomes
			// NumInstance, while (-2)^3 is -8.
			double value = System.Math.Pow(b, p);
			if (double.IsNaN(value) || double.IsInfinity(value))
			{
				return FormulaNodeError.NumInstance;
			}
			return new FormulaCalcNodeDouble(value);
		}

		/// <summary>
		/// Shared by TBILLEQ, TBILLPRICE and TBILLYIELD: two dates and one number, validated once
		/// before dispatch.
		/// </summary>
		public static IFormulaCalcNode CalcTBILL(FunctionIndex func, IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo)
		{
			// A blank in any of the three arguments gives NAInstance before any conversion is
			// tried.
			for (int i = 0; i < 3; i++)
			{
				if (arrParam[i].IsNullNode)
				{
					return FormulaNodeError.NAInstance;
				}
			}
			DateTime[] dtValues = new DateTime[2];

			// Parameters 0 and 1 become DateTime values; parameter 2 is read separately as a
			// double.
			FormulaNodeError eNode = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, 0, dtValues, FormulaValueAcceptedType.SBN);

			if (eNode != null)
			{
				return eNode;
			}

			double[] doubleValues = new double[1];
			eNode = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, 2, doubleValues, FormulaValueAcceptedType.SBN);
			if (eNode != null)
			{
				return eNode;
			}
			// The number must be positive, and the first date must be no later than the second and
			// at most one year before it. The year limit keeps AddYears(1) inside DateTime's
			// range, since adding a year in year 9999 would throw.
			if (doubleValues[0] <= 0 || dtValues[0] > dtValues[1] || dtValues[0].Year > 9998 || dtValues[0].AddYears(1) < dtValues[1])
			{
				return FormulaNodeError.NumInstance;
			}
			switch (func)
			{
				case FunctionIndex.TBILLEQ:
					return new FormulaCalcNodeDouble(CalcFinance.TBILLEQ(dtValues[0], dtValues[1], doubleValues[0]));
				case FunctionIndex.TBILLPRICE:
					return new FormulaCalcNodeDouble(CalcFinance.TBILLPRICE(dtValues[0], dtValues[1], doubleValues[0]));
				case FunctionIndex.TBILLYIELD:
					return new FormulaCalcNodeDouble(CalcFinance.TBILLYIELD(dtValues[0], dtValues[1], doubleValues[0]));
				default:
					return null;
			}
		}

		/// <summary>
		/// Handles CUMIPMT and CUMPRINC, which take six numeric arguments and share their
		/// validation.
		/// </summary>
		public static IFormulaCalcNode CalcCUM(FunctionIndex func, IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo)
		{
			// A blank in any of the six arguments gives NAInstance before conversion.
			for (int i = 0; i < 6; i++)
			{
				if (arrParam[i].IsNullNode)
				{
					return FormulaNodeError.NAInstance;
				}
			}
			double[] doubleValues = new double[6];
			FormulaNodeError eNode = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, 0, doubleValues,
				FormulaValueAcceptedType.STRING);
			if (eNode != null)
			{
				return eNode;
			}
			// Rate, nper and pv must be positive, start must be at least 1 and not exceed end, and
			// type must be exactly 0 or 1. Start and end are truncated only after this check.
			if (doubleValues[0] <= 0 || doubleValues[1] <= 0 || doubleValues[2] <= 0
				|| doubleValues[3] < 1 || doubleValues[3] > doubleValues[4]
				|| (doubleValues[5] != 0 && doubleValues[5] != 1))
			{
				return FormulaNodeError.NumInstance;
			}
			// res stays 0 for any other func, and that 0 is what GetMathCalculatedResult then
			// receives.
			double res = 0;
			switch (func)
			{
				case FunctionIndex.CUMIPMT:
					// The start and end periods are truncated here. The sixth argument, already
					// limited to 0 or 1, is passed as the flag value != 0.
					res = CalcFinance.CUMIPMT(doubleValues[0], doubleValues[1], doubleValues[2],
						 (int)doubleValues[3], (int)doubleValues[4], doubleValues[5] != 0);
					break;
				case FunctionIndex.CUMPRINC:
					res = CalcFinance.CUMPRINC(doubleValues[0], doubleValues[1], doubleValues[2],
						 (int)doubleValues[3], (int)doubleValues[4], doubleValues[5] != 0);
					break;
			}
			return FormulaNodeValueUtil.GetMathCalculatedResult(res);
		}

		/// <summary>
		/// Reads nDouble numbers, then one boolean at position nDouble, then dispatches. Conversion
		/// errors from either step are returned before the switch.
		/// </summary>
		public static IFormulaCalcNode CalcDnB(FunctionIndex func, IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo, FormulaValueAcceptedType acceptedType, int nDouble)
		{
			double[] doubleValues = new double[nDouble];
			FormulaNodeError eNode = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, 0, doubleValues,
				acceptedType);
			if (eNode != null)
			{
				return eNode;
			}
			bool[] boolValues = new bool[1];
			eNode = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, nDouble, boolValues);
			if (eNode != null)
			{
				return eNode;
			}
			switch (func)
			{
				case FunctionIndex.NORM_S_DIST:
					// NORM_S_DIST is Normdist with mean 0 and standard deviation 1, using the
					// boolean as its last argument.
					return new FormulaCalcNodeDouble(NormalDistribution.Normdist(doubleValues[0], 0, 1, boolValues[0]));
				case FunctionIndex.EXPONDIST:
					// x must be non-negative and lambda positive. The cumulative form is 1 −
					// e^(−λx), and otherwise the density λe^(−λx) is returned. With λ = 2 and x =
					// 0.5, these give 1 − e^(−1) ≈ 0.632 or 2e^(−1) ≈ 0.736.
					if (doubleValues[0] < 0 || doubleValues[1] <= 0)
					{
						return FormulaNodeError.NumInstance;
					}
					return new FormulaCalcNodeDouble(boolValues[0] ? 1 - System.Math.Exp(-doubleValues[1] * doubleValues[0]) :
						doubleValues[1] * System.Math.Exp(-doubleValues[1] * doubleValues[0]));
				case FunctionIndex.POISSON:
				case FunctionIndex.POISSON_DIST:
					if (doubleValues[0] < 0 || doubleValues[1] < 0)
					{
						return FormulaNodeError.NumInstance;
					}
					// A zero mean puts all probability on 0. The result is 1 when cumulative or
					// when x is 0, and 0 otherwise.
					if (doubleValues[1] == 0)
					{
						return new FormulaCalcNodeDouble(boolValues[0] || doubleValues[0] == 0 ? 1 : 0);
					}
					// x is truncated. The cumulative branch sums the point terms for 0 through x,
					// each being e^(−λ)·λ^i divided by CalcStat.Fact(i, i).
					int x = (int)doubleValues[0];
					if (boolValues[0])
					{
						double b = 0;
						for (int i = 0; (i <= x); i++)
						{
							b += System.Math.Exp(-doubleValues[1]) * System.Math.Pow(doubleValues[1], i) / CalcStat.Fact(i, i);
						}
						return new FormulaCalcNodeDouble(b);
					}
					return new FormulaCalcNodeDouble(System.Math.Exp(-doubleValues[1]) * System.Math.Pow(doubleValues[1], x) / CalcStat.Fact(x, x));
				case FunctionIndex.CHISQ_DIST:
					return CalcStat.CHIDIST(doubleValues[0], doubleValues[1], boolValues[0]);
				case FunctionIndex.BINOMDIST:
				case FunctionIndex.BINOM_DIST:
					// The first two arguments are truncated to int before CalcStat.BINOMDIST,
					// whose node is returned directly.
					return CalcStat.BINOMDIST((int)doubleValues[0], (int)doubleValues[1],
						doubleValues[2], boolValues[0]);
				case FunctionIndex.WEIBULL:
				case FunctionIndex.WEIBULL_DIST:
					if (doubleValues[0] < 0 || doubleValues[1] <= 0 || doubleValues[2] <= 0)
					{
						return FormulaNodeError.NumInstance;
					}
					return new FormulaCalcNodeDouble(CalcStat.WEIBULL(doubleValues[0], doubleValues[1], doubleValues[2], boolValues[0]));
				case FunctionIndex.NORMDIST:
				case FunctionIndex.NORM_DIST:
					if (doubleValues[2] <= 0)
					{
						return FormulaNodeError.NumInstance;
					}
					return new FormulaCalcNodeDouble(NormalDistribution.Normdist(doubleValues[0], doubleValues[1], doubleValues[2], boolValues[0]));
				case FunctionIndex.GAMMADIST:
				case FunctionIndex.GAMMA_DIST:
					return CalcStat.GammaDist(doubleValues[0], doubleValues[1], doubleValues[2], boolValues[0]);
				case FunctionIndex.F_DIST:
					return CalcStat.FDIST(doubleValues[0], (long)doubleValues[1], (long)doubleValues[2], boolValues[0]);
				case FunctionIndex.LOGNORM_DIST:
					if (doubleValues[0] <= 0 || doubleValues[2] <= 0)
					{
						return FormulaNodeError.NumInstance;
					}
					// The cumulative form is the standard normal of (ln x − mean) / sd. The
					// density divides the normal density at ln x by x.
					if (boolValues[0])
					{
						return new FormulaCalcNodeDouble(NormalDistribution.Normsdist((System.Math.Log(doubleValues[0]) - doubleValues[1]) / doubleValues[2]));
					}
					else
					{
						return new FormulaCalcNodeDouble(NormalDistribution.Normdist(System.Math.Log(doubleValues[0]), doubleValues[1],
							doubleValues[2], false) / doubleValues[0]);
					}
				case FunctionIndex.NEGBINOM_DIST:
					if (doubleValues[0] < 0 || doubleValues[1] < 0 || doubleValues[2] < 0 || doubleValues[2] > 1)
					{
						return FormulaNodeError.NumInstance;
					}

					double qbinom = 1.0 - doubleValues[2];
					// This is the same product loop as NEGBINOMDIST in CalcDn, with the same
					// argument checks.
					double rsbinom = System.Math.Pow(doubleValues[2], doubleValues[1]);

					for (double i = 0; i < doubleValues[0]; i++)
						rsbinom *= (i + doubleValues[1]) / (i + 1) * qbinom;
					return new FormulaCalcNodeDouble(rsbinom);
				case FunctionIndex.HYPGEOM_DIST:
					return CalcStat.HYPGEOMDIST(doubleValues[0], doubleValues[1], doubleValues[2], doubleValues[3]);
				default:
					return null;
			}
		}

		/// <summary>
		/// Converts the first n parameters to strings and dispatches on the text functions. Lengths
		/// and codes use UTF-16 code units unless a byte count is requested.
		/// </summary>
		public static IFormulaCalcNode CalcSn(FunctionIndex func, IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo, int n)
		{
			var stringParam = new string[n];
			FormulaNodeError eNode = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, 0, stringParam);
			if (eNode != null)
			{
				return eNode;
			}
			switch (func)
			{
				case FunctionIndex.LEN:
					return new FormulaCalcNodeDouble(stringParam[0].Length);
				case FunctionIndex.LENB:
					// LENB counts bytes in the region encoding only when the cache is DBCS and has
					// an encoding; otherwise it equals LEN.
					if (relInfo.Cache.IsDBCS && relInfo.Cache.RegionEncoding != null)
					{
						return new FormulaCalcNodeDouble(relInfo.Cache.RegionEncoding.GetByteCount(stringParam[0]));
					}
					return new FormulaCalcNodeDouble(stringParam[0].Length);
				case FunctionIndex.ASC:
					// ASC and WIDECHAR transform text only in DBCS mode and otherwise return it
					// unchanged.
					if (relInfo.Cache.IsDBCS)
					{
						return new FormulaCalcNodeString(CalcText.ASC(stringParam[0]));
					}
					return new FormulaCalcNodeString(stringParam[0]);
				case FunctionIndex.WIDECHAR:
					if (relInfo.Cache.IsDBCS)
					{
						return new FormulaCalcNodeString(CalcText.DBCS(stringParam[0]));
					}
					return new FormulaCalcNodeString(stringParam[0]);
				case FunctionIndex.UPPER:
					// string.ToUpper and ToLower without arguments use the current culture's
					// casing rules.
					return new FormulaCalcNodeString(stringParam[0].ToUpper());
				case FunctionIndex.LOWER:
					return new FormulaCalcNodeString(stringParam[0].ToLower());
				case FunctionIndex.TRIM:
					// TRIM passes the format settings' LID to CalcText.Trim along with the text.
					return new FormulaCalcNodeString(CalcText.Trim(stringParam[0], relInfo.Cache.FormatRelInfo.LID));
				case FunctionIndex.CLEAN:
					return new FormulaCalcNodeString(CalcText.Clean(stringParam[0]));
				case FunctionIndex.CODE:
					// Empty text has no first character, so it gives ValueInstance.
					if (stringParam[0].Length < 1)
					{
						return FormulaNodeError.ValueInstance;
					}
					// Without a region encoding, the result is the UTF-16 value of the first
					// character, so CODE("A") is 65.
					if (relInfo.Cache.RegionEncoding == null)
					{
						return new FormulaCalcNodeDouble(stringParam[0][0]);
					}
					char ch = stringParam[0][0];
					// Only the first character is encoded. For code pages 50220 to 50222, the
					// encoder may emit more than three bytes starting with byte 27. In that case
					// the code is read from fixed positions after that prefix. For characters
					// 65377 to 65439, a Shift-JIS re-encoding is used instead, handled by the
					// two-byte path below.
					byte[] bytes = relInfo.Cache.RegionEncoding.GetBytes(new char[] { ch });
					if (bytes.Length > 3 && bytes[0] == 27)
					{
						int codePage = relInfo.Cache.RegionEncoding.CodePage;
						if (codePage >= 50220 && codePage <= 50222)
						{
							if (bytes[1] == 0x28)
							{
								return new FormulaCalcNodeDouble(bytes[3]);
							}
							else if (ch >= 65377 && ch <= 65439)
							{
								bytes = System.Text.Encoding.GetEncoding("Shift-JIS").GetBytes(new char[] { ch });
							}
							else
							{
								// Bytes 3 and 4 are read as one big-endian value. On little-endian
								// machines they are swapped first, because BitConverter.ToUInt16
								// reads in machine order.
								if (BitConverter.IsLittleEndian)
								{
									byte temp = bytes[3];
									bytes[3] = bytes[4];
									bytes[4] = temp;
								}
								return new FormulaCalcNodeDouble(BitConverter.ToUInt16(bytes, 3));
							}
						}
					}
					// A single byte gives its own value. Otherwise the first two bytes form a
					// big-endian 16-bit code, so bytes 0x12 and 0x34 give 0x1234 = 4660; any
					// further bytes are ignored.
					if (bytes.Length < 2)
					{
						return new FormulaCalcNodeDouble(bytes[0] & 0xff);
					}
					if (BitConverter.IsLittleEndian)
					{
						byte temp = bytes[0];
						bytes[0] = bytes[1];
						bytes[1] = temp;
					}
					return new FormulaCalcNodeDouble(BitConverter.ToUInt16(bytes, 0));
				case FunctionIndex.UNICODE:
					if (stringParam[0].Length < 1)
					{
						return FormulaNodeError.ValueInstance;
					}
					// char.ConvertToUtf32 joins a leading surrogate pair into one code point. A
					// character outside the basic plane therefore gives its full value, not its
					// high surrogate.
					return new FormulaCalcNodeDouble(char.ConvertToUtf32(stringParam[0], 0));
				case FunctionIndex.PROPER:
					return new FormulaCalcNodeString(CalcText.Proper(stringParam[0]));
				case FunctionIndex.BIN2DEC:
					string bin = stringParam[0];
					// Empty input gives 0 instead of an error. The Check helper returns null for
					// text it rejects, which becomes NumInstance, and the converted base-10 text
					// is parsed as a double. OCT2DEC and HEX2DEC below follow the same steps.
					if (bin.Length == 0)
					{
						return FormulaCalcNodeDouble.VALUENODE_ZERO;
					}
					bin = CalcEngineer.CheckBIN(bin);
					if (bin == null)
					{
						return FormulaNodeError.NumInstance;
					}
					return new FormulaCalcNodeDouble(double.Parse(CalcEngineer.ConvertString(bin, 2, 10)));
				case FunctionIndex.OCT2DEC:
					string oct = stringParam[0];
					if (oct.Length == 0)
					{
						return FormulaCalcNodeDouble.VALUENODE_ZERO;
					}
					oct = CalcEngineer.CheckOCT(oct);
					if (oct == null)
					{
						return FormulaNodeError.NumInstance;
					}
					return new FormulaCalcNodeDouble(double.Parse(CalcEngineer.ConvertString(oct, 8, 10)));
				case FunctionIndex.HEX2DEC:
					string hex = stringParam[0];
					if (hex.Length == 0)
					{
						return FormulaCalcNodeDouble.VALUENODE_ZERO;
					}
					hex = CalcEngineer.CheckHEX(hex);
					if (hex == null)
					{
						return FormulaNodeError.NumInstance;
					}
					return new FormulaCalcNodeDouble(double.Parse(CalcEngineer.ConvertString(hex, 16, 10)));
				case FunctionIndex.ENCODEURL:
					string url = stringParam[0];
					// Empty text returns the shared empty string node.
					if (url.Length == 0)
					{
						return FormulaCalcNodeString.VALUENODE_EMPTY;
					}
					// sb is created only when the first character that needs escaping appears, so
					// text made only of unreserved characters is returned without copying.
					// leftIndex marks the start of the run of unreserved characters not yet
					// copied.
					StringBuilder sb = null;
					int leftIndex = 0;
					char[] charBuffer = new char[1];
					for (int i = 0; i < url.Length; ++i)
					{
						char ch1 = url[i];

						// a..z | A..Z | 0..9 | '-' | '.' | '_' do not need to be encoded
						if (
							(ch1 >= 'a' && ch1 <= 'z') || (ch1 >= 'A' && ch1 <= 'Z') || (ch1 >= '0' && ch1 <= '9') ||
							ch1 == '-' || ch1 == '.' || ch1 == '_')
						{
							continue;
						}
						if (sb == null)
						{
							sb = new StringBuilder(url.Length + 32);
						}
						// This copies the pending unreserved run before the escape. When no run is
						// pending, leftIndex already equals i and just steps past the escaped
						// character.
						if (leftIndex < i)
						{
							sb.Append(url, leftIndex, i - leftIndex);
							leftIndex = i + 1;
						}
						else
						{
							leftIndex++;
						}

						byte[] utf8bytes;
						// A valid surrogate pair is encoded as one UTF-8 sequence, and both i and
						// leftIndex skip the low surrogate. A lone surrogate is encoded on its
						// own.
						if (char.IsHighSurrogate(ch1) && i + 1 < url.Length && char.IsLowSurrogate(url[i + 1]))
						{
							utf8bytes = System.Text.Encoding.UTF8.GetBytes(url.Substring(i, 2));
							i++;
							leftIndex++;
						}
						else
						{
							charBuffer[0] = ch1;
							utf8bytes = System.Text.Encoding.UTF8.GetBytes(charBuffer);
						}
						// Each UTF-8 byte becomes % followed by two uppercase hex digits, high
						// nibble first, so a space gives %20 and é gives %C3%A9.
						foreach (byte x in utf8bytes)
						{
							sb.Append('%');

							int x1 = x >> 4;
							if (x1 < 10)
							{
								sb.Append(Internal.Porting.PalFormatter.IntToStr(x1));
							}
							else
							{
								sb.Append((char)('A' + (x1 - 10)));
							}
							x1 = x & 0x0f;
							if (x1 < 10)
							{
								sb.Append(Internal.Porting.PalFormatter.IntToStr(x1));
							}
							else
							{
								sb.Append((char)('A' + (x1 - 10)));
							}
						}
					}
					// leftIndex is still 0 only when nothing was escaped, because every escape
					// moves it. Otherwise the run after the last escape is appended, so "a b"
					// yields "a", "%20", "b".
					if (leftIndex == 0)
					{
						return new FormulaCalcNodeString(url);
					}
					else if (leftIndex < url.Length)
					{
						sb.Append(url, leftIndex, url.Length - leftIndex);
					}
					return new FormulaCalcNodeString(sb.ToString());

				case FunctionIndex.EXACT:
					// string.Equals compares ordinally, so EXACT is case-sensitive: "a" and "A"
					// differ.
					return stringParam[0].Equals(stringParam[1]) ?
						FormulaNodeBoolean.TrueInstance : FormulaNodeBoolean.FalseInstance;
				default:
					return null;
			}
		}

		/// <summary>
		/// Converts the first n parameters to ComplexNumber values. Complex results are returned as
		/// text written with the locale's decimal separator, while the imaginary part, real part,
		/// argument and modulus are returned as numbers.
		/// </summary>
		public static IFormulaCalcNode CalcComplex(FunctionIndex func, IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo,
			int n)
		{
			var cNumbers = new ComplexNumber[n];
			FormulaNodeError eNode = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, 0, cNumbers);
			if (eNode != null)
			{
				return eNode;
			}
			switch (func)
			{
				case FunctionIndex.IMSQRT:
					return new FormulaCalcNodeString(cNumbers[0].Sqrt().ToString(relInfo.Cache.FormatRelInfo.LocaleNumberFormatConstants.NumberDecimalSeparator));
				case FunctionIndex.IMSIN:
					return new FormulaCalcNodeString(cNumbers[0].Sin().ToString(
						relInfo.Cache.FormatRelInfo.LocaleNumberFormatConstants.NumberDecimalSeparator));
				case FunctionIndex.IMLOG2:
					// Math.Log(e, 2) is log2(e), so multiplying the natural log by it gives base
					// 2. IMLOG10 does the same with log10(e).
					ComplexNumber base2 = new ComplexNumber(System.Math.Log(System.Math.E, 2), 0);
					return new FormulaCalcNodeString(cNumbers[0].Ln().Multiply(base2).ToString(relInfo.Cache.FormatRelInfo.LocaleNumberFormatConstants.NumberDecimalSeparator));
				case FunctionIndex.IMLOG10:
					ComplexNumber base10 = new ComplexNumber(System.Math.Log10(System.Math.E), 0);
					return new FormulaCalcNodeString(cNumbers[0].Ln().Multiply(base10).ToString(relInfo.Cache.FormatRelInfo.LocaleNumberFormatConstants.NumberDecimalSeparator));
				case FunctionIndex.IMLN:
					return new FormulaCalcNodeString(cNumbers[0].Ln().ToString(relInfo.Cache.FormatRelInfo.LocaleNumberFormatConstants.NumberDecimalSeparator));
				case FunctionIndex.IMEXP:
					return new FormulaCalcNodeString(cNumbers[0].Exp().ToString(relInfo.Cache.FormatRelInfo.LocaleNumberFormatConstants.NumberDecimalSeparator));
				case FunctionIndex.IMCOS:
					return new FormulaCalcNodeString(cNumbers[0].Cos().ToString(relInfo.Cache.FormatRelInfo.LocaleNumberFormatConstants.NumberDecimalSeparator));
				case FunctionIndex.IMCONJUGATE:
					return new FormulaCalcNodeString(cNumbers[0].Conjugate().ToString(relInfo.Cache.FormatRelInfo.LocaleNumberFormatConstants.NumberDecimalSeparator));
				case FunctionIndex.IMAGINARY:
					return new FormulaCalcNodeDouble(cNumbers[0].Imaginary);
				case FunctionIndex.IMREAL:
					return new FormulaCalcNodeDouble(cNumbers[0].Real);
				case FunctionIndex.IMARGUMENT:
					return new FormulaCalcNodeDouble(cNumbers[0].Argument());
				case FunctionIndex.IMABS:
					return new FormulaCalcNodeDouble(cNumbers[0].Abs());
				case FunctionIndex.IMSUB:
					return new FormulaCalcNodeString(cNumbers[0].Subtract(cNumbers[1]).ToString(relInfo.Cache.FormatRelInfo.LocaleNumberFormatConstants.NumberDecimalSeparator));
				case FunctionIndex.IMDIV:
					// Div returns null when it produces no quotient, and that is reported as
					// NumInstance.
					ComplexNumber cNumber = cNumbers[0].Div(cNumbers[1]);
					if (cNumber == null)
					{
						return FormulaNodeError.NumInstance;
					}
					return new FormulaCalcNodeString(cNumber.ToString(relInfo.Cache.FormatRelInfo.LocaleNumberFormatConstants.NumberDecimalSeparator));
				default:
					return null;
			}
		}

		/// <summary>
		/// Parses text as a date or time with the cache's DateParser. Errors pass through; numbers,
		/// booleans, blanks and text that does not parse or is not a valid date all give
		/// ValueInstance.
		/// </summary>
		public static IFormulaCalcNode CalcDateTimeValue(FunctionIndex func, IFormulaCalcNode param, FormulaCalcRelInfo relInfo)
		{
			param = param.GetSingleValue(relInfo);
			switch (param.NodeType)
			{
				case FormulaNodeType.Error:
					return param;
				case FormulaNodeType.String:
					if (relInfo.Cache.FormatRelInfo.DateParser.ParseObject(((FormulaCalcNodeString)param).StringValue) != null)
					{
						// GetParsedInfo reads the result of the ParseObject call just made on the
						// same parser. The two calls must therefore stay in this order, with no
						// other parse in between.
						Format.ParsedDateTimeInfo pdi = relInfo.Cache.FormatRelInfo.DateParser.GetParsedInfo();
						if (pdi.IsValidExcelDate(relInfo.Cache.IsDate1904))
						{
							double f;
							if (pdi.ValueType == CellValueType.IsDateTime)
							{
								f = relInfo.ToDouble((DateTime)pdi.Value);
							}
							else
							{
								f = (double)pdi.Value;
							}

							switch (func)
							{
								case FunctionIndex.DATEVALUE:
									// DATEVALUE keeps the whole days and TIMEVALUE the fraction,
									// so a parsed serial of 45000.75 gives 45000 and 0.75
									// respectively.
									return new FormulaCalcNodeDouble((int)f);
								case FunctionIndex.TIMEVALUE:
									return new FormulaCalcNodeDouble(f - (int)f);
								default:
									break;
							}
						}
					}
					break;
			}
			return FormulaNodeError.ValueInstance;
		}

		/// <summary>
		/// Reads nString strings from the start of arrParam, then mDouble numbers beginning at
		/// index nString. The replace functions read one more string at index 3 after their numeric
		/// checks.
		/// </summary>
		public static IFormulaCalcNode CalcSnDm(FunctionIndex func, IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo,
			int nString, int mDouble, FormulaValueAcceptedType acceptedType)
		{
			var stringParams = new string[nString];
			FormulaNodeError eNode = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, 0, stringParams);
			if (eNode != null)
			{
				return eNode;
			}
			var doubleParams = new double[mDouble];
			eNode = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, nString, doubleParams, acceptedType);
			if (eNode != null)
			{
				return eNode;
			}
			switch (func)
			{
				case FunctionIndex.REPT:
					// A negative count gives ValueInstance, and a fractional count is truncated.
					if (doubleParams[0] < 0)
					{
						return FormulaNodeError.ValueInstance;
					}
					int n1 = (int)doubleParams[0];
					// The product is widened to long so that a huge count cannot overflow int
					// before the 32767-character limit is checked. REPT("ab", 20000) would be
					// 40000 characters and is rejected.
					if ((long)stringParams[0].Length * n1 > 32767)
					{
						return FormulaNodeError.ValueInstance;
					}
					// Empty text returns "" for any allowed count.
					if (stringParams[0].Length < 1)
					{
						return new FormulaCalcNodeString("");
					}
					char[] chars = new char[stringParams[0].Length * n1];
					char[] strParam = stringParams[0].ToCharArray();
					for (int i = 0; i < n1; i++)
					{
						Array.Copy(strParam, 0, chars, i * strParam.Length, strParam.Length);
					}
					return new FormulaCalcNodeString(new string(chars));
				case FunctionIndex.MID:
					// A start below 1 or a negative count gives ValueInstance, and the start is
					// made 0-based. MID("hello", 2, 3) is "ell", and MID("hello", 4, 10) is
					// clipped to "lo". A start past the end or a zero count gives "".
					if (doubleParams[0] < 1 || doubleParams[1] < 0)
					{
						return FormulaNodeError.ValueInstance;
					}
					int ind = (int)doubleParams[0];
					int c = (int)doubleParams[1];
					ind--;
					if (c > 0 && ind < stringParams[0].Length)
					{
						return new FormulaCalcNodeString(
							 stringParams[0].Substring(ind, System.Math.Min(c, stringParams[0].Length - ind)));
					}
					return new FormulaCalcNodeString("");
				case FunctionIndex.MIDB:
					if (doubleParams[0] < 1 || doubleParams[1] < 0)
					{
						return FormulaNodeError.ValueInstance;
					}
					return new FormulaCalcNodeString(CalcText.MIDB(stringParams[0], (int)doubleParams[0], (int)doubleParams[1]));
				case FunctionIndex.REPLACE:
					if (doubleParams[0] < 1 || doubleParams[1] < 0)
					{
						return FormulaNodeError.ValueInstance;
					}
					string[] strParams = new string[1];
					// The replacement text is read from index 3 only after the numeric checks
					// pass.
					eNode = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, 3, strParams);
					if (eNode != null)
					{
						return eNode;
					}
					int index1 = (int)doubleParams[0];
					int number = (int)doubleParams[1];
					// A start beyond the end appends the new text, so REPLACE("abc", 4, 1, "Z") is
					// "abcZ".
					if (index1 > stringParams[0].Length)
					{
						return new FormulaCalcNodeString(stringParams[0] + strParams[0]);
					}
					index1--;
					// When the removed span ends inside the text, the result is head + new + tail,
					// so REPLACE("abcdef", 3, 2, "XY") builds "ab" + "XY" + "ef". Otherwise
					// everything from the start onward is replaced, so REPLACE("abc", 2, 5, "Z")
					// is "aZ".
					if (index1 + number < stringParams[0].Length)
					{
						char[] str2Chars = stringParams[0].ToCharArray();
						char[] strChars = strParams[0].ToCharArray();
						char[] newChars = new char[str2Chars.Length - number + strChars.Length];
						if (index1 > 0)
						{
							Array.Copy(str2Chars, 0, newChars, 0, index1);
						}
						Array.Copy(strChars, 0, newChars, index1, strChars.Length);
						Array.Copy(str2Chars, index1 + number, newChars, index1 + strChars.Length, str2Chars.Length - index1 - number);
						return new FormulaCalcNodeString(new string(newChars));
					}
					return new FormulaCalcNodeString(stringParams[0].Substring(0, index1) + strParams[0]);
				case FunctionIndex.REPLACEB:
					if (doubleParams[0] < 1 || doubleParams[1] < 0)
					{
						return FormulaNodeError.ValueInstance;
					}
					string[] strParams2 = new string[1];
					eNode = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, 3, strParams2);
					if (eNode != null)
					{
						return eNode;
					}
					// REPLACEB hands the truncated start and count, together with both strings, to
					// CalcText.REPLACEB.
					return new FormulaCalcNodeString(CalcText.REPLACEB(stringParams[0], (int)doubleParams[0],
						(int)doubleParams[1], strParams2[0]));
				default:
					return null;
			}
		}

		/// <summary>
		/// Returns the opposite of the first converted boolean, so TRUE gives FALSE. Only
		/// boolParam[0] is read, even when n is larger.
		/// </summary>
		public static IFormulaCalcNode CalcBn(FunctionIndex func, IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo, int n)
		{
			var boolParam = new bool[n];
			FormulaNodeError eNode = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, 0, boolParam);
			if (eNode != null)
			{
				return eNode;
			}
			return (boolParam[0]) ? FormulaNodeBoolean.FalseInstance : FormulaNodeBoolean.TrueInstance;
		}

		/// <summary>
		/// Raises the complex first argument to the real second argument and returns the result as
		/// text with the locale's decimal separator.
		/// </summary>
		public static IFormulaCalcNode CalcIMPOWER(IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo)
		{
			var cNumbers = new ComplexNumber[1];
			FormulaNodeError eNode = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, 0, cNumbers);
			if (eNode != null)
			{
				return eNode;
			}
			var doubleValues = new double[1];
			eNode = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, 1, doubleValues, FormulaValueAcceptedType.SBN);
			if (eNode != null)
			{
				return eNode;
			}
			// Zero raised to a negative power is rejected before Pow is called.
			if (cNumbers[0].Real == 0 && cNumbers[0].Imaginary == 0 && doubleValues[0] < 0)
			{
				return FormulaNodeError.NumInstance;
			}
			else
				return new FormulaCalcNodeString(cNumbers[0].Pow(doubleValues[0]).ToString(
					relInfo.Cache.FormatRelInfo.LocaleNumberFormatConstants.NumberDecimalSeparator));
		}

		/// <summary>
		/// Uses Calculate rather than GetSingleValue so that a reference stays a reference. The
		/// top-left cell of the referenced range supplies the formula text. A non-reference
		/// argument or a cell without a formula gives NAInstance, and a reference that cannot
		/// become a range gives ValueInstance.
		/// </summary>
		public static IFormulaCalcNode CalcFormulaTEXT(IFormulaCalcNode value, FormulaCalcRelInfo relInfo)
		{
			IFormulaCalcNode refNode = value.Calculate(relInfo);
			if (refNode.IsErrorNode)
			{
				return refNode;
			}
			else if (refNode.IsReferenceNode)
			{
				RangeReference reference = ((FormulaCalcNodeReference)refNode).RangeReference;
				Range r = reference.ToRange(relInfo);
				if (r == null)
				{
					return FormulaNodeError.ValueInstance;
				}
				Cell c = r.GetCellOrNull(0, 0);
				if (c != null && c.IsFormula)
				{
					return new FormulaCalcNodeString(c.Formula);
				}
			}
			return FormulaNodeError.NAInstance;
		}

		/// <summary>
		/// Answers only TRUE or FALSE. An argument that is not a usable reference, or that yields
		/// no range, gives FALSE instead of an error. Only the top-left cell is tested, via
		/// InternalCheckIsFormula.
		/// </summary>
		public static IFormulaCalcNode CalcISFORMULA(IFormulaCalcNode r, FormulaCalcRelInfo relInfo)
		{
			IFormulaCalcNode refNode = FormulaNodeValueUtil.RequireReference(r, relInfo);
			if (refNode.IsErrorNode)
			{
				return FormulaNodeBoolean.FalseInstance;
			}
			RangeReference reference = ((FormulaCalcNodeReference)refNode).RangeReference;
			Range range = reference.ToRange(relInfo);
			if (range == null)
			{
				return FormulaNodeBoolean.FalseInstance;
			}
			Cell c = range.GetCellOrNull(0, 0);
			return (c != null && c.InternalCheckIsFormula) ?
				FormulaNodeBoolean.TrueInstance : FormulaNodeBoolean.FalseInstance;
		}

		/// <summary>
		/// Formats a value with a number-format string through the cache's formatter. The TypeCode
		/// passed along decides how the value is treated: booleans stay booleans, numbers are
		/// doubles, and text that parses as a number is formatted as that number.
		/// </summary>
		public static IFormulaCalcNode CalcTEXT(IFormulaCalcNode value, IFormulaCalcNode format, FormulaCalcRelInfo relInfo)
		{
			object nodeValue = null;
			TypeCode valueType = TypeCode.Double;
			value = value.GetSingleValue(relInfo);
			switch (value.NodeType)
			{
				case FormulaNodeType.Error:
					return value;
				case FormulaNodeType.Boolean:
					nodeValue = value.NodeValue;
					valueType = TypeCode.Boolean;
					break;
				case FormulaNodeType.Double:
					nodeValue = value.NodeValue;
					break;
				case FormulaNodeType.String:
					// Numeric text is converted first, so TEXT("12.5", "0.0") formats the number
					// 12.5. Only text that does not parse keeps the String type code.
					FormulaCalcNodeDouble dn = FormulaNodeValueUtil.ParseDouble(((FormulaCalcNodeString)value).StringValue, relInfo);
					if (dn != null)
					{
						nodeValue = dn.DoubleValue;
					}
					else
					{
						nodeValue = value.NodeValue;
						valueType = TypeCode.String;
					}
					break;
				default:
					// Any other node type uses the runtime type of its value. A null value keeps
					// the Double type code and becomes 0 below.
					nodeValue = value.NodeValue;
					if (nodeValue != null)
					{
						valueType = Type.GetTypeCode(nodeValue.GetType());
					}
					break;
			}
			string str = "";
			// A missing format leaves str empty. An error format is passed on and a boolean format
			// is rejected. Anything else is turned to text and converted by ConvertCultureCustom
			// with the cache's format settings.
			if (format != null)
			{
				format = format.GetSingleValue(relInfo);
				if (format.IsErrorNode)
				{
					return format;
				}
				else if (format.NodeType == FormulaNodeType.Boolean)
				{
					return FormulaNodeError.ValueInstance;
				}
				format = format.ToStringValue(relInfo);
				if (format != null)
				{
					str = FormattingHelper.ConvertCultureCustom(((FormulaCalcNodeString)format).StringValue, relInfo.Cache.FormatRelInfo, true);
				}
			}
			// A value that is still null, such as a blank, is formatted as the number 0.
			if (nodeValue == null)
			{
				nodeValue = 0d;
			}
			try
			{
				// Both a result the formatter marks as not displayable and any exception it throws
				// end as ValueInstance.
				Format.FormattedInfo fi = relInfo.Cache.Format(str, valueType, nodeValue);
				if (fi.Displayable)
				{
					return new FormulaCalcNodeString(fi.StringValue);
				}
				return FormulaNodeError.ValueInstance;
			}
			catch
			{
				return FormulaNodeError.ValueInstance;
			}
		}

		/// <summary>
		/// Text and errors pass through; every other value, numbers included, becomes the empty
		/// string.
		/// </summary>
		public static IFormulaCalcNode CalcT(IFormulaCalcNode param, FormulaCalcRelInfo relInfo)
		{
			param = param.GetSingleValue(relInfo);
			switch (param.NodeType)
			{
				case FormulaNodeType.String:
				case FormulaNodeType.Error:
					return param;
				default:
					return FormulaCalcNodeString.VALUENODE_EMPTY;
			}
		}

		/// <summary>
		/// Numbers and errors pass through, TRUE and FALSE become 1 and 0, and anything else, text
		/// included, becomes 0.
		/// </summary>
		public static IFormulaCalcNode CalcN(IFormulaCalcNode param, FormulaCalcRelInfo relInfo)
		{
			param = param.GetSingleValue(relInfo);
			switch (param.NodeType)
			{
				case FormulaNodeType.Double:
				case FormulaNodeType.Error:
					return param;
				case FormulaNodeType.Boolean:
					return ((FormulaNodeBoolean)param).BooleanValue ? FormulaCalcNodeDouble.VALUENODE_ONE : FormulaCalcNodeDouble.VALUENODE_ZERO;
				default:
					return new FormulaCalcNodeDouble(0);
			}
		}

		/// <summary>
		/// Numbers and errors pass through, blanks give 0, and text is parsed with ParseDouble.
		/// Booleans and text that does not parse fall out of the switch to ValueInstance, so
		/// VALUE(TRUE) is an error.
		/// </summary>
		public static IFormulaCalcNode CalcVALUE(IFormulaCalcNode param, FormulaCalcRelInfo relInfo)
		{
			param = param.GetSingleValue(relInfo);
			switch (param.NodeType)
			{
				case FormulaNodeType.Double:
				case FormulaNodeType.Error:
					return param;
				case FormulaNodeType.String:
					FormulaCalcNodeDouble fn = FormulaNodeValueUtil.ParseDouble(((FormulaCalcNodeString)param).StringValue, relInfo);
					if (fn != null)
					{
						return fn;
					}
					break;
				case FormulaNodeType.Null:
					return FormulaCalcNodeDouble.VALUENODE_ZERO;
			}
			return FormulaNodeError.ValueInstance;
		}

		/// <summary>
		/// Maps the argument to a type code: array 64, number or blank 1, text 2, boolean 4, error
		/// 16, anything else 0. The array test runs on the raw node before GetSingleValue, so an
		/// array argument is reported as 64 rather than by whatever GetSingleValue returns for it.
		/// </summary>
		public static IFormulaCalcNode CalcTYPE(IFormulaCalcNode param, FormulaCalcRelInfo relInfo)
		{
			if (param.NodeType == FormulaNodeType.Array)
			{
				return new FormulaCalcNodeDouble(64);
			}
			param = param.GetSingleValue(relInfo);
			switch (param.NodeType)
			{
				case FormulaNodeType.Double:
				case FormulaNodeType.Null:
					return FormulaCalcNodeDouble.VALUENODE_ONE;
				case FormulaNodeType.String:
					return new FormulaCalcNodeDouble(2);
				case FormulaNodeType.Boolean:
					return new FormulaCalcNodeDouble(4);
				case FormulaNodeType.Error:
					return new FormulaCalcNodeDouble(16);
				default:
					return FormulaCalcNodeDouble.VALUENODE_ZERO;
			}
		}

		/// <summary>
		/// Returns the ErrorType node of an error argument; a non-error argument yields NAInstance
		/// itself.
		/// </summary>
		public static IFormulaCalcNode CalcERRORTYPE(IFormulaCalcNode param, FormulaCalcRelInfo relInfo)
		{
			param = param.GetSingleValue(relInfo);
			if (param.IsErrorNode)
			{
				return ((FormulaNodeError)param).ErrorType;
			}
			return FormulaNodeError.NAInstance;
		}

		/// <summary>
		/// Returns the row or column count of the argument, taken from its dimension value. One
		/// specific dimension value is handled separately. There, an error-typed data wrapper with
		/// no static array anywhere in the argument tree returns the error at position (0, 0);
		/// otherwise the count is 1.
		/// </summary>
		public static IFormulaCalcNode CalcRowColCount(bool isRow, IFormulaCalcNode param, FormulaCalcRelInfo relInfo)
		{
			// The same options are passed to GetDimension and GetRangeDataWrapper.
			int options = RangeDataWrapperUtil.InitWrapOptions(RefMode.Value) | 1;
			long dimension = param.GetDimension(relInfo, options);
			if (dimension == 4294967297L)
			{
				IRangeDataWrapperFormulaNode wrapper = param.GetRangeDataWrapper(relInfo, options);
				if (wrapper.BaseType == FormulaNodeType.Error)
				{
					// The detector walks the node tree, and Terminate becomes true once a static
					// array node has been seen. Only when none was found is the wrapper's error
					// returned.
					var detector = new ArrayNodeDetector();
					detector.Process(param);
					if (!detector.Terminate)
					{
						return wrapper.GetValue(0, 0);
					}
				}
				return FormulaCalcNodeDouble.VALUENODE_ONE;
			}
			// isRow selects the height part of the dimension, and otherwise the width part,
			// through the helpers on FormulaCalcNodeAbstract.
			return FormulaNodeValueUtil.ToFormulaNode(isRow ? FormulaCalcNodeAbstract.GetDimensionHeight(dimension)
				: FormulaCalcNodeAbstract.GetDimensionWidth(dimension));
		}

		/// <summary>
		/// ISREF uses Calculate so that a reference is still visible. Every other IS function
		/// reduces the argument with GetSingleValue and tests its node type.
		/// </summary>
		public static FormulaNodeBoolean CalcIS(FunctionIndex func, IFormulaCalcNode param, FormulaCalcRelInfo relInfo)
		{
			if (func == FunctionIndex.ISREF)
			{
				param = param.Calculate(relInfo);
				if (param.IsReferenceNode)
				{
					return FormulaNodeBoolean.TrueInstance;
				}
				return FormulaNodeBoolean.FalseInstance;
			}
			else
			{
				param = param.GetSingleValue(relInfo);
				switch (func)
				{
					case FunctionIndex.ISBLANK:
						return param.IsNullNode ? FormulaNodeBoolean.TrueInstance : FormulaNodeBoolean.FalseInstance;
					case FunctionIndex.ISNUMBER:
						return param.IsNumericNode ? FormulaNodeBoolean.TrueInstance : FormulaNodeBoolean.FalseInstance;
					case FunctionIndex.ISTEXT:
						return param.IsStringNode ? FormulaNodeBoolean.TrueInstance : FormulaNodeBoolean.FalseInstance;
					case FunctionIndex.ISNONTEXT:
						return param.NodeType != FormulaNodeType.String ? FormulaNodeBoolean.TrueInstance : FormulaNodeBoolean.FalseInstance;
					case FunctionIndex.ISLOGICAL:
						return param.NodeType == FormulaNodeType.Boolean ? FormulaNodeBoolean.TrueInstance : FormulaNodeBoolean.FalseInstance;
					case FunctionIndex.ISERROR:
						return param.IsErrorNode ? FormulaNodeBoolean.TrueInstance : FormulaNodeBoolean.FalseInstance;
					case FunctionIndex.ISERR:
						// ISERR and ISNA compare by reference with the shared NAInstance, so only
						// that instance counts as the not-available error.
						return (param.IsErrorNode && param != FormulaNodeError.NAInstance) ? FormulaNodeBoolean.TrueInstance : FormulaNodeBoolean.FalseInstance;
					case FunctionIndex.ISNA:
						return (param == FormulaNodeError.NAInstance) ? FormulaNodeBoolean.TrueInstance : FormulaNodeBoolean.FalseInstance;
					// A function index not listed here answers FALSE.
					default:
						return FormulaNodeBoolean.FalseInstance;
				}
			}
		}

		/// <summary>
		/// Counts the areas in a reference expression. Each reference counts 1, a unary operator
		/// passes through to its child, and a binary operator adds both sides, so (A1:B2, C3) gives
		/// 2. An error stops the count and is returned, and any other node, such as a number,
		/// counts 0.
		/// </summary>
		public static IFormulaCalcNode CalcAREAS(IFormulaCalcNode param, FormulaCalcRelInfo relInfo)
		{
			param = param.Calculate(relInfo);
			switch (param.NodeType)
			{
				case FormulaNodeType.Error:
					return param;
				case FormulaNodeType.Reference:
					return FormulaCalcNodeDouble.VALUENODE_ONE;
				case FormulaNodeType.Operator:
					FormulaCalcNodeOperator oper = (FormulaCalcNodeOperator)param;
					if (oper.Unary)
					{
						return CalcAREAS(((FormulaCalcNodeOperatorUnary)oper).Child, relInfo);
					}
					FormulaCalcNodeOperatorTwo oper2 = (FormulaCalcNodeOperatorTwo)oper;
					IFormulaCalcNode result = CalcAREAS(oper2.Left, relInfo);
					if (result.IsErrorNode)
					{
						return result;
					}
					double d = ((FormulaCalcNodeDouble)result).DoubleValue;
					result = CalcAREAS(oper2.Right, relInfo);
					if (result.IsErrorNode)
					{
						return result;
					}
					return new FormulaCalcNodeDouble(d + ((FormulaCalcNodeDouble)result).DoubleValue);
			}
			return FormulaCalcNodeDouble.VALUENODE_ZERO;
		}

		/// <summary>
		/// Applies BITAND, BITOR or BITXOR to two whole numbers between 0 and MaxBitArgument.
		/// BITAND(12, 10) is 8, BITOR is 14 and BITXOR is 6. Any other funcIndex yields
		/// NameInstance.
		/// </summary>
		public static IFormulaCalcNode CalcBitLogic(FunctionIndex funcIndex, IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo)
		{
			double[] args = new double[2];
			IFormulaCalcNode eNode = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, 0, args, FormulaValueAcceptedType.SBN);
			if (eNode != null)
			{
				return eNode;
			}

			double rounded = args[0];
			// The cast truncates, and comparing the result back with the double rejects fractions:
			// 2.5 becomes 2, which differs from 2.5, so NumInstance is returned. Negative values
			// and values above MaxBitArgument fail the same test.
			long bit = (long)rounded;
			if (bit < 0 || bit > MaxBitArgument || bit != rounded)
			{
				return FormulaNodeError.NumInstance;
			}

			rounded = args[1];
			long other = (long)rounded;
			if (other < 0 || other > MaxBitArgument || other != rounded)
			{
				return FormulaNodeError.NumInstance;
			}

			args = null;
			switch (funcIndex)
			{
				case FunctionIndex.BITAND:
					return FormulaNodeValueUtil.ToFormulaNode(bit & other);
				case FunctionIndex.BITOR:
					return FormulaNodeValueUtil.ToFormulaNode(bit | other);
				case FunctionIndex.BITXOR:
					return FormulaNodeValueUtil.ToFormulaNode(bit ^ other);
			}
			return FormulaNodeError.NameInstance;
		}

		/// <summary>
		/// Shifts the first argument left or right by the second. A left shift by 2 turns 4 into
		/// 16. The first argument must be a whole number between 0 and MaxBitArgument.
		/// </summary>
		public static IFormulaCalcNode CalcBitShift(IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo, bool left)
		{
			double[] args = new double[2];
			IFormulaCalcNode eNode = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, 0, args,
				FormulaValueAcceptedType.SBN);
			if (eNode != null)
			{
				return eNode;
			}
			double rounded = args[0];
			long bit = (long)rounded;
			if (bit < 0 || bit > MaxBitArgument || bit != rounded)
			{
				return FormulaNodeError.NumInstance;
			}
			rounded = args[1];
			// The shift amount is truncated rather than checked for fractions, and its magnitude
			// is limited to 53.
			int shift = (int)rounded;
			if (System.Math.Abs(shift) > 53)
			{
				return FormulaNodeError.NumInstance;
			}
			args = null;
			// A negative shift reverses the direction, so a left shift by -1 acts as a right shift
			// by 1 and turns 4 into 2.
			if (shift < 0)
			{
				shift = -shift;
				left = !left;
			}
			if (left)
			{
				return FormulaNodeValueUtil.ToFormulaNode(bit << shift);
			}
			else
			{
				return FormulaNodeValueUtil.ToFormulaNode(bit >> shift);
			}
		}

		/// <summary>
		/// Resolves a single-cell reference to the full extent of the array formula anchored there.
		/// A plain formula cell or a one-cell array returns the original reference. RefInstance is
		/// returned for a multi-cell reference, a non-formula cell, a non-anchor cell of an array,
		/// or an external sheet whose supbook is not internal to the cache.
		/// </summary>
		public static IFormulaCalcNode CalcAnchorArray(IFormulaCalcNode p, FormulaCalcRelInfo relInfo)
		{
			IFormulaCalcNode refNode = FormulaNodeValueUtil.RequireReference(p, relInfo);
			if (refNode.IsErrorNode)
			{
				return refNode;
			}
			RangeReference reference = ((FormulaCalcNodeReference)refNode).RangeReference;
			if (!reference.IsSingle)
			{
				return FormulaNodeError.RefInstance;
			}
			var es = reference.GetExternalSheetForCalc(relInfo);
			Cells cells;
			// For an external sheet reference, cells come from the worksheet at FirstSheet;
			// otherwise the current cells are used.
			if (es != null)
			{
				if (!relInfo.Cache.IsInternalSupbook(es.SupbookIndex))
				{
					return FormulaNodeError.RefInstance;
				}
				cells = relInfo.Cache.Worksheets[(int)es.FirstSheet].Cells;
			}
			else
			{
				cells = relInfo.Cells;
			}
			// Looks up the cell data at the reference's start row and column.
			Aspose.Cells.CellsSs.CellData acell = cells.Rows.CellsAccessor.ToCellData(reference.StartRow, new
				 Aspose.Cells.CellsSs.CellData(reference.StartColumn), 4);
			if (acell == null || acell.RawType != CellsSs.RawCellValueType.Formula)
			{
				return FormulaNodeError.RefInstance;
			}
			FormulaCell fc = ((FormulaCell)(acell.Value));
			if (!fc.IsInArrayFormula)
			{
				return refNode;
			}
			if (!fc.IsArrayFormulaHeader)
			{
				return FormulaNodeError.RefInstance;
			}
			// In RefreshDynamic processing, the anchor's dynamic data is refreshed, keyed by sheet
			// index and formula index, before FormulaRange is read.
			if (relInfo.Cache.ProcessType == FormulaProcessType.RefreshDynamic)
			{
				relInfo.Cache.DynamicFormulaRefreshData.RefreshIfNeeded(
						FormulaCell.ToKey(cells.sheet.Index, fc.Index), relInfo);
			}
			CellArea area = ((FormulaCellExp)fc).FormulaRange;
			if (area.IsSingle)
			{
				return refNode;
			}
			// The returned reference spans FormulaRange and keeps the external sheet when the
			// input had one.
			return new FormulaCalcNodeReference(RefMode.Reference, es == null ?
				RangeReference.CreateInstance(area.StartRow, area.StartColumn, area.EndRow, area.EndColumn) :
				RangeReference.CreateInstance(es, area.StartRow, area.StartColumn, area.EndRow, area.EndColumn));
		}

		/// <summary>
		/// Builds a rows × columns array whose items come from a three-parameter lambda called with
		/// 1-based row and column numbers. Both counts go through IntValue and must be at least 1.
		/// The lambda's first two parameters must be names, and the third is the body. Depending on
		/// the shape and on CheckStatic, the result is a single value, an array node carrying one
		/// result for the whole shape, or a wrapper that builds items on demand.
		/// </summary>
		public static IFormulaCalcNode CalcMAKEARRAY(IFormulaCalcNode rn, IFormulaCalcNode cn, IFormulaCalcNode lambda, FormulaCalcRelInfo relInfo)
		{
			FormulaCalcNodeDouble d = rn.ToDoubleValue(relInfo, FormulaValueAcceptedType.SB);
			if (d == null)
			{
				return FormulaNodeError.ValueInstance;
			}
			int rowN = d.IntValue;
			if (rowN < 1)
			{
				return FormulaNodeError.ValueInstance;
			}
			d = cn.ToDoubleValue(relInfo, FormulaValueAcceptedType.SB);
			if (d == null)
			{
				return FormulaNodeError.ValueInstance;
			}
			int colN = d.IntValue;
			if (colN < 1)
			{
				return FormulaNodeError.ValueInstance;
			}
			FormulaCalcNodeFunction lambdaFunc = FormulaCalcNodeFunction.GetLambdaFunction(lambda, 3, relInfo);
			if (lambdaFunc == null || lambdaFunc.ParamCount != 3)
			{
				return FormulaNodeError.ValueInstance;
			}
			NameCommonInfo nameR = FormulaCalcNodeFunction.GetLambdaParam(lambdaFunc.Params[0]);
			if (nameR == null)
			{
				return FormulaNodeError.ValueInstance;
			}
			NameCommonInfo nameC = FormulaCalcNodeFunction.GetLambdaParam(lambdaFunc.Params[1]);
			if (nameC == null)
			{
				return FormulaNodeError.ValueInstance;
			}
			// alg holds the body and both parameter names. SetParam1 sets the row value and
			// SetParam2 the column value before BuildItem evaluates the body.
			var alg = new CombinedAlgorithmLambdaUpdateTwo(relInfo, lambdaFunc.Params[2], nameR, nameC);
			if (rowN == 1)
			{
				if (colN == 1)
				{
					// A 1 × 1 result is the lambda evaluated once at row 1, column 1.
					return alg.UpdateLambda(FormulaCalcNodeDouble.VALUENODE_ONE, FormulaCalcNodeDouble.VALUENODE_ONE);
				}
				else if (alg.CheckStatic())
				{
					// When CheckStatic is true, one evaluation at (1, 1) stands for the whole
					// result shape; the same applies for a single column and for the 2D case
					// below.
					return new FormulaCalcNodeArrayEmpty(alg.UpdateLambda(FormulaCalcNodeDouble.VALUENODE_ONE,
						FormulaCalcNodeDouble.VALUENODE_ONE), 1, colN, RefMode.Value, FormulaNodeType.Function, false);
				}
				else
				{
					// A single row pins the row parameter to 1, and the horizontal wrapper varies
					// the column.
					alg.SetParam1(FormulaCalcNodeDouble.VALUENODE_ONE);
					return new FormulaCalcNodeArrayWrapper(new RangeDataWrapperMakeArray1D(colN, false, alg));
				}
			}
			else if (colN == 1)
			{
				if (alg.CheckStatic())
				{
					return new FormulaCalcNodeArrayEmpty(alg.UpdateLambda(FormulaCalcNodeDouble.VALUENODE_ONE,
						FormulaCalcNodeDouble.VALUENODE_ONE), rowN, 1, RefMode.Value, FormulaNodeType.Function, false);
				}
				else
				{
					// A single column pins the column parameter to 1, and the vertical wrapper
					// varies the row.
					alg.SetParam2(FormulaCalcNodeDouble.VALUENODE_ONE);
					return new FormulaCalcNodeArrayWrapper(new RangeDataWrapperMakeArray1D(rowN, true, alg));
				}
			}
			else if (alg.CheckStatic())
			{
				return new FormulaCalcNodeArrayEmpty(alg.UpdateLambda(FormulaCalcNodeDouble.VALUENODE_ONE,
					FormulaCalcNodeDouble.VALUENODE_ONE), rowN, colN, RefMode.Value, FormulaNodeType.Function, false);
			}
			else
			{
				// The general case sets both parameters per cell inside
				// RangeDataWrapperMakeArray2D.
				return new FormulaCalcNodeArrayWrapper(new RangeDataWrapperMakeArray2D(rowN, colN, alg));
			}
		}

		/// <summary>
		/// Node handler that walks a formula tree looking for a static array node. HasStaticArray
		/// and Terminate both report whether one was found.
		/// </summary>
		private class ArrayNodeDetector : AbstractFormulaCalcNodeHandler
		{
			private bool _hasArrayNode = false;

			public override int HandlerType
			{
				get { return 6; }
			}

			public bool HasStaticArray
			{
				get { return _hasArrayNode; }
			}

			public override bool Terminate
			{
				get { return _hasArrayNode; }
			}

			/// <summary>
			/// Array nodes are not descended into; any other node passes the handler to its
			/// children. The return value is always false, so the finding is read from Terminate.
			/// </summary>
			public override bool Process(IFormulaCalcNode node)
			{
				if (node.NodeType == FormulaNodeType.Array)
				{
					var arrayNode = (FormulaCalcNodeArray)node;
					if (arrayNode.IsStaticArray)
					{
						_hasArrayNode = true;
					}
				}
				else
				{
					node.ProcessChildren(this);
				}
				return false;
			}
		}

		/// <summary>
		/// Lazy one-dimensional MAKEARRAY view. Item i evaluates the lambda at position (i + 1) ·
		/// _step + _offset along the varying axis, while the other parameter keeps the value
		/// already fixed in _alg. With offset 0 and step 1, the positions are 1, 2, 3 and so on.
		/// </summary>
		private class RangeDataWrapperMakeArray1D : RangeDataWrapperFull1D
		{
			private readonly CombinedAlgorithmLambdaUpdateTwo _alg;
			private readonly int _offset;
			private readonly int _step;

			internal RangeDataWrapperMakeArray1D(int dataCount, bool vertical, CombinedAlgorithmLambdaUpdateTwo alg
				): base(RefMode.Value, FormulaNodeType.Function, dataCount, vertical)
			{
				_alg = alg;
				_offset = 0;
				_step = 1;
			}

			internal RangeDataWrapperMakeArray1D(RefMode refMode, FormulaNodeType baseType, int dataCount, bool vertical,
				CombinedAlgorithmLambdaUpdateTwo alg, int offset, int step
				) :
				base(refMode, baseType, dataCount, vertical)
			{
				_alg = alg;
				_offset = offset;
				_step = step;
			}

			/// <summary>
			/// Each derived view gets its own copy of the algorithm. GetValueBySequence writes
			/// parameters into _alg before every build, so a shared object would let one view
			/// overwrite the fixed parameter another relies on.
			/// </summary>
			protected RangeDataWrapperMakeArray1D(RangeDataWrapperMakeArray1D source, int options, int offset, int dataCount, int step
				) :
				base(source, options, dataCount)
			{
				_alg = (CombinedAlgorithmLambdaUpdateTwo)source._alg.GetCopy(source._alg._relInfo);
				_offset = offset;
				_step = step;
			}

			/// <summary>
			/// Takes count items starting offset positions in; with step 1, DeriveInstance(2, 2) on
			/// positions 1..5 yields 3 and 4.
			/// </summary>
			protected override IRangeDataWrapperFormulaNode DeriveInstance(int offset, int count)
			{
				return new RangeDataWrapperMakeArray1D(this, _options, _offset + offset, count, _step);
			}

			public override IRangeDataWrapperFormulaNode GetCopy()
			{
				return new RangeDataWrapperMakeArray1D(this, _options, _offset, _dataCount, _step);
			}

			public override IRangeDataWrapperFormulaNode GetCopy(FormulaCalcRelInfo relInfo)
			{
				return new RangeDataWrapperMakeArray1D(this, _options, _offset, _dataCount, _step);
			}

			/// <summary>
			/// Flips bit 256 of the options, which selects the parameter that receives the index,
			/// and pins the other parameter of the copied algorithm to 1.
			/// </summary>
			public override IRangeDataWrapperFormulaNode Transpose()
			{
				RangeDataWrapperMakeArray1D ret = new RangeDataWrapperMakeArray1D(this, _options ^ 256, _offset, _dataCount, _step);
				if ((ret._options & 256) != 0)
				{
					ret._alg.SetParam2(FormulaCalcNodeDouble.VALUENODE_ONE);
				}
				else
				{
					ret._alg.SetParam1(FormulaCalcNodeDouble.VALUENODE_ONE);
				}
				return ret;
			}

			/// <summary>
			/// Runs the positions backwards. The new offset is _offset + _step · (n + 1) and the
			/// step is negated, so item i maps to _offset + _step · (n − i). Positions 1, 2, 3 (n =
			/// 3) become 3, 2, 1.
			/// </summary>
			public override IRangeDataWrapperFormulaNode Reverse()
			{
				return new RangeDataWrapperMakeArray1D(this, _options, _offset + _step * (_dataCount + 1), _dataCount, -_step);
			}

			/// <summary>
			/// With bit 256 set, the index feeds the row parameter; otherwise it feeds the column
			/// parameter.
			/// </summary>
			public override IFormulaCalcNode GetValueBySequence(int dataIndex)
			{
				if ((_options & 256) != 0)
				{
					_alg.SetParam1(new FormulaCalcNodeDouble((dataIndex + 1) * _step + _offset));
				}
				else
				{
					_alg.SetParam2(new FormulaCalcNodeDouble((dataIndex + 1) * _step + _offset));
				}
				return _alg.BuildItem();
			}

			public override IFormulaCalcNode Current
			{
				// The current item is rebuilt from _dataIndex on each read rather than cached.
				get { return GetValueBySequence(_dataIndex); }
			}
		}

		/// <summary>
		/// Lazy rowCount × colCount view that sets both lambda parameters from the requested cell
		/// before each build.
		/// </summary>
		private class RangeDataWrapperMakeArray2D : RangeDataWrapperFull2D
		{
			private readonly CombinedAlgorithmLambdaUpdateTwo _alg;

			internal RangeDataWrapperMakeArray2D(int rowCount, int colCount,
				CombinedAlgorithmLambdaUpdateTwo alg
				) :
				base(RefMode.Value, FormulaNodeType.Function, rowCount, colCount)
			{
				_alg = alg;
			}

			/// <summary>
			/// The copy takes its own algorithm copy, so parameter writes in one wrapper never
			/// reach another.
			/// </summary>
			private RangeDataWrapperMakeArray2D(RangeDataWrapperMakeArray2D source) : base(source)
			{
				_alg = source.GetAlgCopy();
			}

			private CombinedAlgorithmLambdaUpdateTwo GetAlgCopy()
			{
				return (CombinedAlgorithmLambdaUpdateTwo)_alg.GetCopy(_alg._relInfo);
			}

			public override IRangeDataWrapperFormulaNode GetCopy()
			{
				return new RangeDataWrapperMakeArray2D(this);
			}

			public override IRangeDataWrapperFormulaNode GetCopy(FormulaCalcRelInfo relInfo)
			{
				return new RangeDataWrapperMakeArray2D(this);
			}

			/// <summary>
			/// Row and column are 0-based here and passed to the lambda as 1-based, so cell (0, 0)
			/// evaluates the lambda at (1, 1).
			/// </summary>
			public override IFormulaCalcNode GetValue(int row, int column)
			{
				_alg.SetParam1(new FormulaCalcNodeDouble(row + 1));
				_alg.SetParam2(new FormulaCalcNodeDouble(column + 1));
				return _alg.BuildItem();
			}

			public override IFormulaCalcNode GetValueBySequence(int dataIndex)
			{
				// Sequence indexes run row by row: with 3 columns, index 7 is row 7 / 3 + 1 = 3
				// and column 7 % 3 + 1 = 2.
				_alg.SetParam1(new FormulaCalcNodeDouble(dataIndex / _colCount + 1));
				_alg.SetParam2(new FormulaCalcNodeDouble(dataIndex % _colCount + 1));
				return _alg.BuildItem();
			}

			public override IFormulaCalcNode Current
			{
				get { return GetValue(_rowIndex, _colIndex); }
			}

			/// <summary>
			/// Single-row views copy the algorithm, fix the row number, and return a horizontal 1D
			/// wrapper over the columns. The overload with an offset starts at column colOffset +
			/// 1.
			/// </summary>
			public override IRangeDataWrapperFormulaNode GetSingleRow(int row)
			{
				CombinedAlgorithmLambdaUpdateTwo cc = (CombinedAlgorithmLambdaUpdateTwo)_alg.GetCopy(_alg._relInfo);
				cc.SetParam1(new FormulaCalcNodeDouble(row + 1));
				return new RangeDataWrapperMakeArray1D(RefMode, BaseType, _colCount, false, cc, 0, 1);
			}

			public override IRangeDataWrapperFormulaNode GetSingleRow(int row, int colOffset, int colCount, RefMode refMode, FormulaNodeType baseType)
			{
				CombinedAlgorithmLambdaUpdateTwo cc = (CombinedAlgorithmLambdaUpdateTwo)_alg.GetCopy(_alg._relInfo);
				cc.SetParam1(new FormulaCalcNodeDouble(row + 1));
				return new RangeDataWrapperMakeArray1D(RefMode, BaseType, colCount, false, cc, colOffset, 1);
			}

			/// <summary>
			/// Single-column views mirror the row case: they fix the column number and return a
			/// vertical 1D wrapper over the rows, starting at rowOffset + 1 in the overload.
			/// </summary>
			public override IRangeDataWrapperFormulaNode GetSingleColumn(int column)
			{
				CombinedAlgorithmLambdaUpdateTwo cc = (CombinedAlgorithmLambdaUpdateTwo)_alg.GetCopy(_alg._relInfo);
				cc.SetParam2(new FormulaCalcNodeDouble(column + 1));
				return new RangeDataWrapperMakeArray1D(RefMode, BaseType, _rowCount, true, cc, 0, 1);
			}

			public override IRangeDataWrapperFormulaNode GetSingleColumn(int column, int rowOffset, int rowCount, RefMode refMode, FormulaNodeType baseType)
			{
				CombinedAlgorithmLambdaUpdateTwo cc = (CombinedAlgorithmLambdaUpdateTwo)_alg.GetCopy(_alg._relInfo);
				cc.SetParam2(new FormulaCalcNodeDouble(column + 1));
				return new RangeDataWrapperMakeArray1D(RefMode, BaseType, rowCount, true, cc, rowOffset, 1);
			}
		}
	}

}
