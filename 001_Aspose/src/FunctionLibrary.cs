/*
 * Evaluates a large set of worksheet functions, grouped by how their arguments are read. Each
 * evaluator first pulls arguments through ValueConverter2 into typed arrays of numbers, strings,
 * dates or booleans, returns the first conversion error, and then computes from those arrays, in
 * most cases by switching on a WorksheetFunctionCode. Results are NumberValue, StringValue2,
 * BoolValue, error values, ReferenceExpression built from CellRange corners of a resolved
 * reference, or arrays that wrap a Cursor2 in ArrayWrapper or a range view. The nested classes
 * keep state for later use: DeferredArrayFormula holds split settings for EvaluateTextSplit,
 * CellTextCollector appends cell text to a caller's StringBuilder, and the random cursors draw
 * from the CellsHelper.cbos generator handed over by the instance factory methods. The
 * switch-based evaluators return null for a code they do not list.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using Aspose.Cells;

internal sealed class FunctionLibrary
{
	/// <summary>
	/// ReferenceLayout is compared with Cursor2.Layout() in EvaluateIndex to choose the reference
	/// path. ScalarLayout is passed through ArrayFormulaHelpers.bqoc whenever a cursor is
	/// requested, and most built arrays carry it. ArrayLayout is forced onto INDEX array results
	/// and used by EvaluateTakeArray, EvaluateArrayExtract and the regex arrays.
	/// </summary>
	private const ValueKind6 ReferenceLayout = (ValueKind6)32;
	private const ValueKind6 ScalarLayout = (ValueKind6)64;
	private const ValueKind6 ArrayLayout = (ValueKind6)96;
	/// <summary>
	/// SizeConversion is used only for the target sizes in EvaluateExpandArray and
	/// EvaluateArrayExtract. DefaultConversion is used for the other numeric reads this class makes
	/// itself, such as the OFFSET, INDEX, SEQUENCE and regex mode numbers.
	/// </summary>
	private const ConversionMode SizeConversion = (ConversionMode)11;
	private const ConversionMode DefaultConversion = (ConversionMode)15;
	/// <summary>
	/// context.adrn is compared with DefinedNameAction in ResolveIndirectReference. It is compared
	/// with ConditionalFormatAction in EvaluateRowOrColumn, where the match guards the cast of
	/// context.adro to FormatCondition.
	/// </summary>
	private const ActionKind DefinedNameAction = (ActionKind)2;
	private const ActionKind ConditionalFormatAction = (ActionKind)8;
	/// <summary>
	/// ParseNumberOrDate rejects a text that only the date parser accepts when the style from
	/// format.xpb().axkp() has both of these flags set.
	/// </summary>
	private const RecordFlag FirstDateOrderFlag = (RecordFlag)543;
	private const RecordFlag SecondDateOrderFlag = (RecordFlag)224;

	/// <summary>
	/// Instances are made only inside EvaluateRandomArray, which needs one to call the instance
	/// factory methods for random cursors.
	/// </summary>
	private FunctionLibrary()
	{
	}

	/// <summary>
	/// Reads up to maxNumbers leading arguments as numbers, so numbers.Length tells how many were
	/// supplied; each case tests it to apply defaults for omitted optional numbers. Arguments that
	/// are not numbers, such as the FIXED and ADDRESS flags, the COMPLEX suffix, the ADDRESS sheet
	/// text and the VDB switch, are read again from args by position with their own collectors.
	/// </summary>
	public static FormulaValue2 EvaluateMathFunction(FormulaFunction function, FormulaValue2[] args, EvalContext3 context, int maxNumbers, ConversionMode mode)
	{
		// The array is sized by the supplied argument count, capped at maxNumbers. For example,
		// three arguments with maxNumbers 2 give a two-element array, and the third argument must
		// then be read from args directly.
		double[] numbers = new double[Math.Min(args.Length, maxNumbers)];
		ErrorValue error = ValueConverter2.CollectNumbers(args, context, 0, numbers, mode);
		if (error != null)
		{
			return error;
		}
		// The function code comes from the call's token. The PV and depreciation groups below ask
		// the token again instead of reusing this local, and get the same value.
		WorksheetFunctionCode code = function.GetToken().uvr();
		switch (code)
		{
			case WorksheetFunctionCode.DOLLAR:
			case WorksheetFunctionCode.USDOLLAR:
			{
				// decimals is truncated toward zero by the int cast, so 2.9 gives 2. Values above
				// 127 give ErrorValue.agsc. Negative counts are allowed and make FormatDollar
				// round to tens, hundreds and so on.
				int decimals = 2;
				if (numbers.Length > 1)
				{
					decimals = (int)numbers[1];
					if (decimals > 127)
					{
						return ErrorValue.agsc;
					}
				}
				return new StringValue2(FormatDollar(numbers[0], decimals, context));
			}
			case WorksheetFunctionCode.FIXED:
			{
				int decimals = 2;
				if (numbers.Length > 1)
				{
					decimals = (int)numbers[1];
				}
				// The boolean third argument is collected before the decimals range check, so a
				// conversion error in it is returned even when decimals is also out of range.
				bool noCommas = false;
				if (args.Length > 2)
				{
					FlagSet2 flags = FlagSet2.ajss(1);
					error = ValueConverter2.CollectBooleans(args, context, 2, flags);
					if (error != null)
					{
						return error;
					}
					noCommas = flags[0];
				}
				if (decimals > 127)
				{
					return ErrorValue.agsc;
				}
				// Decimals below -323 skip formatting entirely and return a fixed table string.
				if (decimals < -323)
				{
					return new StringValue2(StringTable.xjd(-301355666));
				}
				return new StringValue2(FormatFixed(numbers[0], decimals, noCommas, context));
			}
			// A non-positive number or base gives ErrorValue.agsa, and a base of exactly 1 is
			// rejected separately with ErrorValue.agrw. Without a base, 10 is used, so LOG(1000)
			// is 3 and LOG(8, 2) is 3.
			case WorksheetFunctionCode.LOG:
			{
				if (numbers[0] <= 0d)
				{
					return ErrorValue.agsa;
				}
				double logBase;
				if (numbers.Length > 1)
				{
					logBase = numbers[1];
					if (logBase <= 0d)
					{
						return ErrorValue.agsa;
					}
					if (logBase == 1d)
					{
						return ErrorValue.agrw;
					}
				}
				else
				{
					logBase = 10d;
				}
				return new NumberValue(Math.Log(numbers[0], logBase));
			}
			case WorksheetFunctionCode.TRUNC:
				// The digit count defaults to 0 and is truncated to an int before jpd.buec
				// receives it along with true.
				return new NumberValue(jpd.buec(numbers[0], (numbers.Length > 1) ? ((int)numbers[1]) : (0), true));
			// Integer inputs from -512 to 511 pass this range test. Convert.ToString on a negative
			// int gives its 32-bit two's complement, so only the last ten digits are kept: -1
			// becomes 1111111111.
			case WorksheetFunctionCode.DEC2BIN:
			{
				if (numbers[0] >= 512d || numbers[0] <= -513d)
				{
					return ErrorValue.agsa;
				}
				if (numbers.Length < 2)
				{
					string binary = Convert.ToString((int)numbers[0], 2);
					if (binary.Length > 10)
					{
						binary = binary.Substring(binary.Length - 10, 10);
					}
					return new StringValue2(binary.ToUpper());
				}
				// places must lie in [1, 11) and is truncated before PadBaseResult, which fails if
				// the digits do not fit. For example, 5 with places 2 gives binary 101, which is
				// three digits, so the result is ErrorValue.agsa.
				if (numbers[1] < 1d || numbers[1] >= 11d)
				{
					return ErrorValue.agsa;
				}
				return PadBaseResult(Convert.ToString((int)numbers[0], 2), (int)numbers[1]);
			}
			// The bounds accept integers from -536870912 to 536870911, the range that ten octal
			// digits of two's complement can hold. A negative int converts to eleven octal digits,
			// for example -1 gives 37777777777, and trimming to the last ten leaves 7777777777.
			case WorksheetFunctionCode.DEC2OCT:
			{
				if (numbers[0] >= 5.36870912E+08 || numbers[0] <= -5.36870913E+08)
				{
					return ErrorValue.agsa;
				}
				if (numbers.Length < 2)
				{
					string octal = Convert.ToString((int)numbers[0], 8);
					if (octal.Length > 10)
					{
						octal = octal.Substring(octal.Length - 10, 10);
					}
					return new StringValue2(octal.ToUpper());
				}
				if (numbers[1] < 1d || numbers[1] >= 11d)
				{
					return ErrorValue.agsa;
				}
				return PadBaseResult(Convert.ToString((int)numbers[0], 8), (int)numbers[1]);
			}
			// The value is converted through long because the accepted range, -549755813888 to
			// 549755813887, exceeds int. Convert.ToString of a negative long gives sixteen
			// lowercase hex digits; the last ten are kept and upper-cased, so -1 becomes
			// FFFFFFFFFF.
			case WorksheetFunctionCode.DEC2HEX:
			{
				if (numbers[0] >= 5.49755813888E+11 || numbers[0] <= -5.49755813889E+11)
				{
					return ErrorValue.agsa;
				}
				if (numbers.Length < 2)
				{
					string hex = Convert.ToString((long)numbers[0], 16);
					if (hex.Length > 10)
					{
						hex = hex.Substring(hex.Length - 10, 10);
					}
					return new StringValue2(hex.ToUpper());
				}
				if (numbers[1] < 1d || numbers[1] >= 11d)
				{
					return ErrorValue.agsa;
				}
				return PadBaseResult(Convert.ToString((long)numbers[0], 16), (int)numbers[1]);
			}
			// DELTA and GESTEP compare with a second number that defaults to 0, using exact double
			// equality or >=, and return 1 or 0. An input of 0.30000000000000004 against 0.3
			// therefore gives 0 for DELTA.
			case WorksheetFunctionCode.DELTA:
				return new NumberValue((numbers[0] == ((numbers.Length > 1) ? numbers[1] : 0d)) ? 1d : 0d);
			case WorksheetFunctionCode.GESTEP:
				return new NumberValue((numbers[0] >= ((numbers.Length > 1) ? numbers[1] : 0d)) ? 1d : 0d);
			// A negative first argument gives ErrorValue.agsa. With one argument, the result is
			// SpecialFunctions2.Erf of it.
			case WorksheetFunctionCode.ERF:
			{
				if (numbers[0] < 0d)
				{
					return ErrorValue.agsa;
				}
				if (numbers.Length < 2)
				{
					return new NumberValue(SpecialFunctions2.Erf(numbers[0]));
				}
				if (numbers[1] < 0d)
				{
					return ErrorValue.agsa;
				}
				// With two bounds the result is erf(upper) - erf(lower), the second argument's
				// value minus the first's. Both bounds must be non-negative.
				return new NumberValue(SpecialFunctions2.Erf(numbers[1]) - SpecialFunctions2.Erf(numbers[0]));
			}
			// A suffix argument must match one of two table strings, or the result is
			// ErrorValue.agsc; only its first character is passed to ParsedValue. Without a
			// suffix, 'i' is used. Both paths format through ParsedValue.ljn, handing it the
			// character from context.alwv.aayj.xoy().wgm().
			case WorksheetFunctionCode.COMPLEX:
			{
				if (args.Length > 2)
				{
					string[] suffix = new string[1];
					error = ValueConverter2.CollectStrings(args, context, 2, suffix);
					if (error != null)
					{
						return error;
					}
					if (suffix[0] != StringTable.xjd(-301453147) && suffix[0] != StringTable.xjd(-301453155))
					{
						return ErrorValue.agsc;
					}
					ParsedValue complexWithSuffix = new ParsedValue(numbers[0], numbers[1], suffix[0][0]);
					return new StringValue2(complexWithSuffix.ljn(context.alwv.aayj.xoy().wgm()));
				}
				ParsedValue complex = new ParsedValue(numbers[0], numbers[1], 'i');
				return new StringValue2(complex.ljn(context.alwv.aayj.xoy().wgm()));
			}
			// The result is NumberValue.aiug when DoubleFormatter.stu reports true for the input,
			// or when the significance is zero. The quotient of jpd.bueb(value) and the
			// significance is rounded up for a positive significance and down for a negative one,
			// then multiplied back. A quotient of 2.15 with significance 2 ceils to 3, giving 6; a
			// quotient of -2.15 with significance -2 floors to -3, also giving 6.
			case WorksheetFunctionCode.CEILING_PRECISE:
			{
				double value = numbers[0];
				if (DoubleFormatter.stu(value))
				{
					return NumberValue.aiug;
				}
				if (numbers.Length < 2)
				{
					return new NumberValue(Math.Ceiling(jpd.bueb(value)));
				}
				double significance = numbers[1];
				if (significance == 0d)
				{
					return NumberValue.aiug;
				}
				value = jpd.bueb(value) / significance;
				return new NumberValue(((significance < 0d) ? Math.Floor(value) : Math.Ceiling(value)) * significance);
			}
			// Works like CEILING.PRECISE until the third argument. When that argument is given and
			// non-zero, the direction follows the quotient's sign instead of the significance's.
			// So a quotient of -2.5 floors to -3, away from zero, whereas the default mode with a
			// positive significance ceils it to -2.
			case WorksheetFunctionCode.CEILING_MATH:
			{
				double value = numbers[0];
				if (DoubleFormatter.stu(value))
				{
					return NumberValue.aiug;
				}
				if (numbers.Length < 2)
				{
					return new NumberValue(Math.Ceiling(jpd.bueb(value)));
				}
				double significance = numbers[1];
				if (significance == 0d)
				{
					return NumberValue.aiug;
				}
				value = jpd.bueb(value) / significance;
				if (numbers.Length < 3 || numbers[2] == 0d)
				{
					return new NumberValue(((significance < 0d) ? Math.Floor(value) : Math.Ceiling(value)) * significance);
				}
				return new NumberValue(((value < 0d) ? Math.Floor(value) : Math.Ceiling(value)) * significance);
			}
			// Mirror image of CEILING.MATH: it floors by default, or ceils for a negative
			// significance. With a non-zero third argument, a negative quotient ceils toward zero,
			// so -2.5 becomes -2 instead of -3.
			case WorksheetFunctionCode.FLOOR_MATH:
			{
				double value = numbers[0];
				if (DoubleFormatter.stu(value))
				{
					return NumberValue.aiug;
				}
				if (numbers.Length < 2)
				{
					return new NumberValue(Math.Floor(jpd.bueb(value)));
				}
				double significance = numbers[1];
				if (significance == 0d)
				{
					return NumberValue.aiug;
				}
				value = jpd.bueb(value) / significance;
				if (numbers.Length < 3 || numbers[2] == 0d)
				{
					return new NumberValue(((significance < 0d) ? Math.Ceiling(value) : Math.Floor(value)) * significance);
				}
				return new NumberValue(((value < 0d) ? Math.Ceiling(value) : Math.Floor(value)) * significance);
			}
			// absoluteType defaults to 1 and a1Style to true. Each of args[2] to args[4] is read
			// only when its uzr() check is false, so those arguments can be skipped one at a time.
			case WorksheetFunctionCode.ADDRESS:
			{
				int absoluteType = 1;
				bool a1Style = true;
				string sheetText = null;
				if (args.Length > 2)
				{
					if (!args[2].uzr())
					{
						absoluteType = (int)numbers[2];
						// Types 5 through 8 are accepted only when context.adrx() is true;
						// otherwise the upper limit is 4.
						if (absoluteType < 1 || absoluteType > 8 || (!context.adrx() && absoluteType > 4))
						{
							return ErrorValue.agsc;
						}
					}
					if (args.Length > 3)
					{
						if (!args[3].uzr())
						{
							FlagSet2 styleFlags = FlagSet2.ajss(1);
							error = ValueConverter2.CollectBooleans(args, context, 3, styleFlags);
							if (error != null)
							{
								return error;
							}
							a1Style = styleFlags[0];
						}
						if (args.Length > 4 && !args[4].uzr())
						{
							string[] sheetNames = new string[1];
							error = ValueConverter2.CollectStrings(args, context, 4, sheetNames);
							if (error != null)
							{
								return error;
							}
							sheetText = sheetNames[0];
						}
					}
				}
				bool relativeRow = false;
				bool relativeColumn = false;
				// Maps the type to relative flags: 2 and 6 make the column relative, 3 and 7 the
				// row, and 4 and 8 both. Types 1 and 5 (5 has no case) leave both parts absolute,
				// so each part gets a '$' in A1 style or a plain number in R1C1 style.
				switch (absoluteType)
				{
					case 2:
					case 6:
					{
						relativeColumn = true;
						break;
					}
					case 3:
					case 7:
					{
						relativeRow = true;
						break;
					}
					case 4:
					case 8:
					{
						relativeRow = true;
						relativeColumn = true;
						break;
					}
					case 1:
					{
						break;
					}
				}
				// row and column are truncated toward zero. In A1 style, each must be at least 1
				// and at most one more than context.alwv.abay() or abaz(), respectively.
				int row = (int)numbers[0];
				int column = (int)numbers[1];
				if (a1Style)
				{
					if (row < 1 || column < 1 || row > context.alwv.abay() + 1 || column > context.alwv.abaz() + 1)
					{
						return ErrorValue.agsc;
					}
					StringBuilder a1Builder = new StringBuilder();
					// The sheet text goes through FormulaTextHelper.AppendQuotedText when
					// IsLiteralText accepts it, and is otherwise appended as given; either way a
					// '!' follows.
					if (sheetText != null)
					{
						if (FormulaTextHelper.IsLiteralText(sheetText, false, context.adrx(), context.adrx()))
						{
							FormulaTextHelper.AppendQuotedText(sheetText, a1Builder);
						}
						else
						{
							a1Builder.Append(sheetText);
						}
						a1Builder.Append('!');
					}
					if (!relativeColumn)
					{
						a1Builder.Append('$');
					}
					// CellsHelper.cbpb receives the zero-based column. The row text comes from
					// NumberFormatter.aped, with '$' before each absolute part, so absoluteType 1
					// with row 2 ends in $2.
					Aspose.Cells.CellsHelper.cbpb(a1Builder, column - 1);
					if (!relativeRow)
					{
						a1Builder.Append('$');
					}
					a1Builder.Append(NumberFormatter.aped(row));
					return new StringValue2(a1Builder.ToString());
				}
				// In R1C1 style, only an absolute part must be positive. A relative part is
				// written as an offset and may be zero or negative.
				if ((!relativeRow && row < 1) || (!relativeColumn && column < 1))
				{
					return ErrorValue.agsc;
				}
				StringBuilder r1c1Builder = new StringBuilder();
				// The sheet prefix is written with the same quoting rule as in A1 style.
				if (sheetText != null)
				{
					if (FormulaTextHelper.IsLiteralText(sheetText, false, context.adrx(), context.adrx()))
					{
						FormulaTextHelper.AppendQuotedText(sheetText, r1c1Builder);
					}
					else
					{
						r1c1Builder.Append(sheetText);
					}
					r1c1Builder.Append('!');
				}
				// An absolute part is written as its number, a non-zero relative part in brackets,
				// and a zero relative part as the bare letter. Row 2 absolute with column 3
				// relative gives R2C[3]; both relative with 0 and -1 gives RC[-1].
				r1c1Builder.Append('R');
				if (!relativeRow)
				{
					r1c1Builder.Append(NumberFormatter.aped(row));
				}
				else if (row != 0)
				{
					r1c1Builder.Append('[');
					r1c1Builder.Append(NumberFormatter.aped(row));
					r1c1Builder.Append(']');
				}
				r1c1Builder.Append('C');
				if (!relativeColumn)
				{
					r1c1Builder.Append(NumberFormatter.aped(column));
				}
				else if (column != 0)
				{
					r1c1Builder.Append('[');
					r1c1Builder.Append(NumberFormatter.aped(column));
					r1c1Builder.Append(']');
				}
				return new StringValue2(r1c1Builder.ToString());
			}
			// The fifth number only decides atStart, which is true when its magnitude is at least
			// 2.2250738585072014E-308, the smallest positive normal double. amount is then
			// overwritten by the fourth number. With four numbers atStart stays false, and with
			// three numbers amount stays 0.
			case WorksheetFunctionCode.PV:
			case WorksheetFunctionCode.FV:
			case WorksheetFunctionCode.NPER:
			case WorksheetFunctionCode.PMT:
			case WorksheetFunctionCode.RATE:
			{
				double amount = 0d;
				bool atStart = false;
				if (numbers.Length > 3)
				{
					if (numbers.Length > 4)
					{
						amount = numbers[4];
						if (amount >= 2.2250738585072014E-308 || amount <= -2.2250738585072014E-308)
						{
							atStart = true;
						}
					}
					amount = numbers[3];
				}
				switch (function.GetToken().uvr())
				{
					case WorksheetFunctionCode.PV:
						return new NumberValue(FinancialFormulas.PaymentForTargetBalance(numbers[0], numbers[1], numbers[2], amount, atStart));
					case WorksheetFunctionCode.FV:
						return new NumberValue(FinancialFormulas.ResidualBalance(numbers[0], numbers[1], numbers[2], amount, atStart));
					case WorksheetFunctionCode.PMT:
						// PMT rejects a second number whose magnitude is below the smallest
						// positive normal double with ErrorValue.agsa, so subnormal values count
						// as zero here.
						if (numbers[1] < 2.2250738585072014E-308 && numbers[1] > -2.2250738585072014E-308)
						{
							return ErrorValue.agsa;
						}
						return new NumberValue(FinancialFormulas.AnnuityPaymentAmount(numbers[0], numbers[1], numbers[2], amount, atStart));
					case WorksheetFunctionCode.NPER:
						// NPER and RATE return the FinancialFormulas result unwrapped as a
						// FormulaValue2. PV, FV and PMT wrap a double in NumberValue.
						return FinancialFormulas.SolveRateByLogarithm(numbers[0], numbers[1], numbers[2], amount, atStart);
					case WorksheetFunctionCode.RATE:
					{
						// The guess defaults to 0.1, and an explicit 0 is also replaced by 0.1, so
						// SolveRateWithBounds never receives a zero guess.
						double guess = 0.1;
						if (numbers.Length > 5)
						{
							guess = numbers[5];
							if (guess == 0d)
							{
								guess = 0.1;
							}
						}
						return FinancialFormulas.SolveRateWithBounds(numbers[0], numbers[1], numbers[2], amount, atStart, guess);
					}
					default:
						return null;
				}
			}
			// A zero third number gives ErrorValue.agrw for all three functions before any other
			// check.
			case WorksheetFunctionCode.DDB:
			case WorksheetFunctionCode.VDB:
			case WorksheetFunctionCode.DB:
			{
				if (numbers[2] == 0d)
				{
					return ErrorValue.agrw;
				}
				// The fourth number may exceed the third by at most 1, and may exceed it at all
				// only when a fifth number is supplied and is not 12. With third 5 and fourth 6, a
				// fifth of 7 passes, while an omitted fifth or a fifth of 12 gives
				// ErrorValue.agsa. A zero first number gives NumberValue.aiug, and the fifth
				// number defaults to 12.
				if (function.GetToken().uvr() == WorksheetFunctionCode.DB)
				{
					if (numbers[3] > numbers[2] + 1d || (numbers[3] > numbers[2] && (numbers.Length < 5 || numbers[4] == 12d)))
					{
						return ErrorValue.agsa;
					}
					if (numbers[0] == 0d)
					{
						return NumberValue.aiug;
					}
					return new NumberValue(FinancialFormulas.DecliningBalanceDepreciation(numbers[0], numbers[1], numbers[2], numbers[3], (numbers.Length > 4) ? numbers[4] : 12d));
				}
				// DDB needs the fourth number to be below the third plus 1. Its fifth number
				// defaults to 2.
				if (function.GetToken().uvr() == WorksheetFunctionCode.DDB)
				{
					if (numbers[3] >= numbers[2] + 1d)
					{
						return ErrorValue.agsa;
					}
					return new NumberValue(FinancialFormulas.CappedDepreciationSchedule(numbers[0], numbers[1], numbers[2], numbers[3], (numbers.Length > 4) ? numbers[4] : 2d));
				}
				// VDB checks its fifth number against the third plus 1 and takes a factor from the
				// sixth number, defaulting to 2. A boolean read from args[6] with CollectBooleans
				// fills noSwitch, and a conversion error there is returned.
				if (numbers[4] > numbers[2] + 1d)
				{
					return ErrorValue.agsa;
				}
				double factor = 2d;
				bool noSwitch = false;
				if (numbers.Length > 5)
				{
					factor = numbers[5];
					if (numbers.Length > 6)
					{
						FlagSet2 switchFlags = FlagSet2.ajss(1);
						error = ValueConverter2.CollectBooleans(args, context, 6, switchFlags);
						if (error != null)
						{
							return error;
						}
						noSwitch = switchFlags[0];
					}
				}
				return new NumberValue(FinancialFormulas.CumulativeInterestUnderCap(numbers[0], numbers[1], numbers[2], numbers[3], numbers[4], factor, noSwitch));
			}
			// Optional bounds default to 0 and 1. BETADIST calls the DistributionFunctions.blzi
			// overload that ends in true, while BETAINV and BETA.INV call the overload without
			// that flag.
			case WorksheetFunctionCode.BETADIST:
			case WorksheetFunctionCode.BETAINV:
			case WorksheetFunctionCode.BETA_INV:
			{
				double lower = 0d;
				double upper = 1d;
				if (numbers.Length > 3)
				{
					lower = numbers[3];
					if (numbers.Length > 4)
					{
						upper = numbers[4];
					}
				}
				if (function.GetToken().uvr() == WorksheetFunctionCode.BETADIST)
				{
					return DistributionFunctions.blzi(numbers[0], numbers[1], numbers[2], lower, upper, true);
				}
				return DistributionFunctions.blzi(numbers[0], numbers[1], numbers[2], lower, upper);
			}
			// Rejects a negative first number, a second number below 1, and a third number whose
			// truncation is below the second's: 2.9 against 3 fails because 2 < 3. As in the PV
			// group, the sixth number only sets atStart, and futureValue ends up as the fifth
			// number.
			case WorksheetFunctionCode.IPMT:
			case WorksheetFunctionCode.PPMT:
			{
				if (numbers[0] < 0d || numbers[1] < 1d || (int)numbers[2] < (int)numbers[1])
				{
					return ErrorValue.agsa;
				}
				double futureValue = 0d;
				bool atStart = false;
				if (numbers.Length > 4)
				{
					if (numbers.Length > 5)
					{
						futureValue = numbers[5];
						if (futureValue >= 2.2250738585072014E-308 || futureValue <= -2.2250738585072014E-308)
						{
							atStart = true;
						}
					}
					futureValue = numbers[4];
				}
				// Both results pass through ValueConverter2.ToNumberOrError, which receives the
				// raw FinancialFormulas double.
				if (function.GetToken().uvr() == WorksheetFunctionCode.PPMT)
				{
					return ValueConverter2.ToNumberOrError(FinancialFormulas.BalanceAfterPeriods(numbers[0], numbers[1], numbers[2], numbers[3], futureValue, atStart));
				}
				return ValueConverter2.ToNumberOrError(FinancialFormulas.InterestPortionInPeriod(numbers[0], numbers[1], numbers[2], numbers[3], futureValue, atStart));
			}
			default:
				return null;
		}
	}

	/// <summary>
	/// Turns a text argument into a reference. It reads the text and an optional A1/R1C1 flag,
	/// parses the text with the context's parser, reduces the token to a value and resolves it
	/// through ValueConverter2.ResolveErrorChain. It returns ErrorValue.agsb whenever a step yields
	/// null or a value whose nqn() is true.
	/// </summary>
	public static FormulaValue2 ResolveIndirectReference(FormulaValue2[] args, EvalContext3 context, ValueKind6 kind)
	{
		FormulaValue2 result;
		string[] texts = new string[1];
		ErrorValue error = ValueConverter2.CollectStrings(args, context, 0, texts);
		if (error != null)
		{
			return error;
		}
		bool a1Style = true;
		if (args.Length > 1)
		{
			FlagSet2 styleFlags = FlagSet2.ajss(1);
			error = ValueConverter2.CollectBooleans(args, context, 1, styleFlags);
			if (error != null)
			{
				return error;
			}
			a1Style = styleFlags[0];
		}
		char[] chars = texts[0].ToCharArray();
		// Texts shorter than two characters are rejected before parsing.
		if (chars.Length < 2)
		{
			return ErrorValue.agsb;
		}
		// The parser from context.alxb() has its byec and parseFlags fields set here, and they are
		// not restored afterwards. byec is the negation of the A1 flag, and parseFlags receives
		// the requested kind.
		FormulaParser3 parser = context.alxb();
		parser.byec = !a1Style;
		parser.parseFlags = kind;
		Token2 token = parser.ParseCharsToToken(chars, 0, chars.Length);
		if (token == null)
		{
			return ErrorValue.agsb;
		}
		result = token.ReduceTo(chars, parser);
		if (result == null)
		{
			return ErrorValue.agsb;
		}
		// A text ending in '#' that reduces to an ANCHORARRAY call is evaluated through
		// ValueFactory.ayub. If that result's nqn() is true, the call's first argument is used
		// instead. That argument must be a Name that resolves to a reference whose area's wto() is
		// false.
		if (result.nqj() == ValueKind4.Function && chars[chars.Length - 1] == '#')
		{
			FormulaFunction anchor = (FormulaFunction)result;
			if (anchor.GetToken().uvr() == WorksheetFunctionCode.ANCHORARRAY)
			{
				result = ValueFactory.ayub(anchor.GetArguments()[0], context);
				if (result.nqn())
				{
					result = anchor.GetArguments()[0];
					if (result.nqj() != ValueKind4.Name)
					{
						return ErrorValue.agsb;
					}
					result = ValueConverter2.ResolveErrorChain(result, context);
					if (result.nqn() || ((ReferenceExpression)result).GetArea().wto())
					{
						return ErrorValue.agsb;
					}
				}
			}
		}
		result = ValueConverter2.ResolveErrorChain(result, context);
		if (result.nqn())
		{
			return ErrorValue.agsb;
		}
		ReferenceExpression reference = (ReferenceExpression)result;
		// The rebuild below is skipped only when all three conditions hold: the area has wsz()
		// info, context.adrn equals DefinedNameAction, and that info's bfti is 65534. Otherwise,
		// in A1 mode, an area whose wtn() is true is rebuilt through wsu from its wtb, wtc, wtg
		// and wth corners.
		if (reference.GetArea().wsz() == null || context.adrn != DefinedNameAction || reference.GetArea().wsz().bfti != 65534)
		{
			CellRange area = reference.GetArea();
			if (a1Style && area.wtn())
			{
				result = new ReferenceExpression(reference.GetKind(), area.wsu(area.wtb(), area.wtc(), area.wtg(), area.wth()).wsu());
			}
		}
		// wsu() may hand back the same CellRange instance. A new ReferenceExpression is built only
		// when it returns a different one.
		CellRange normalized = reference.GetArea().wsu();
		if (!ReferenceEquals(normalized, reference.GetArea()))
		{
			result = new ReferenceExpression(reference.GetKind(), normalized);
		}
		return result;
	}

	/// <summary>
	/// Evaluates the first argument with nql and returns it at once when its nqn() is true.
	/// Otherwise, a single argument is converted with nqk, and null becomes ErrorValue.agsc. With
	/// two arguments, the second argument's nql result is returned in place of the first.
	/// </summary>
	public static FormulaValue2 EvaluateWithFallback(FormulaValue2[] args, EvalContext3 context)
	{
		FormulaValue2 value = args[0].nql(context);
		if (value.nqn())
		{
			return value;
		}
		if (args.Length < 2)
		{
			value = value.nqk(context);
			if (value != null)
			{
				return value;
			}
			return ErrorValue.agsc;
		}
		return args[1].nql(context);
	}

	/// <summary>
	/// Removes a leading [name] prefix when the bracketed name matches this workbook's file name.
	/// The name runs from after the bracket to the first ']'. It must equal
	/// context.alwv.aayg.FileName by StringHelper.bfha when the lengths match, or be an upper-cased
	/// suffix of it after '\' becomes '/'. For example, [Book1.xlsx]Sheet1!A1 with file name
	/// docs\Book1.xlsx returns Sheet1!A1. A missing file name, no ']' or a non-matching name gives
	/// null.
	/// </summary>
	private static string StripOwnWorkbookPrefix(string text, EvalContext3 context)
	{
		// Text shorter than two characters, or text not starting with '[' or a quote followed by
		// '[', is returned unchanged rather than null.
		if (text.Length < 2)
		{
			return text;
		}
		int start;
		if (text[0] == '[')
		{
			start = 1;
		}
		else if (text[0] == '\'' && text[1] == '[')
		{
			start = 2;
		}
		else
		{
			return text;
		}
		int end = text.IndexOf(']');
		if (end > 0)
		{
			string bookName = text.Substring(start, end - start);
			string fileName = context.alwv.aayg.FileName;
			if (fileName == null)
			{
				return null;
			}
			if (fileName.Length == bookName.Length)
			{
				if (StringHelper.bfha(fileName, bookName))
				{
					// A text that began with a quote before the bracket gets a table string
					// prepended to the remainder after ']'.
					if (start > 1)
					{
						return StringTable.xjd(-301356183) + text.Substring(end + 1);
					}
					return text.Substring(end + 1);
				}
			}
			else if (fileName.Length > bookName.Length && fileName.Replace('\\', '/').ToUpper().EndsWith(bookName.ToUpper()))
			{
				if (start > 1)
				{
					return StringTable.xjd(-301356183) + text.Substring(end + 1);
				}
				return text.Substring(end + 1);
			}
		}
		return null;
	}

	/// <summary>
	/// Reads the first textCount arguments as strings and up to maxNumbers following ones as
	/// numbers. numbers stays null when no extra argument was given, and every case treats null as
	/// a request for its defaults.
	/// </summary>
	public static FormulaValue2 EvaluateTextAndBaseFunction(WorksheetFunctionCode code, FormulaValue2[] args, EvalContext3 context, int textCount, int maxNumbers, ConversionMode mode)
	{
		string[] texts = new string[textCount];
		ErrorValue error = ValueConverter2.CollectStrings(args, context, 0, texts);
		if (error != null)
		{
			return error;
		}
		double[] numbers = null;
		if (args.Length > textCount)
		{
			numbers = new double[Math.Min(args.Length - textCount, maxNumbers)];
			error = ValueConverter2.CollectNumbers(args, context, textCount, numbers, mode);
			if (error != null)
			{
				return error;
			}
		}
		switch (code)
		{
			// count defaults to 1. A negative count gives ErrorValue.agsc, and a count that
			// truncates to 0, such as 0.5, returns an empty string. When context.alwv.aayu is
			// false, the byte variants fall back to the character versions before dispatch.
			case WorksheetFunctionCode.LEFT:
			case WorksheetFunctionCode.RIGHT:
			case WorksheetFunctionCode.LEFTB:
			case WorksheetFunctionCode.RIGHTB:
			{
				int count = 1;
				if (numbers != null)
				{
					if (numbers[0] < 0d)
					{
						return ErrorValue.agsc;
					}
					count = (int)numbers[0];
					if (count == 0)
					{
						return new StringValue2(string.Empty);
					}
				}
				if (!context.alwv.aayu)
				{
					if (code == WorksheetFunctionCode.LEFTB)
					{
						code = WorksheetFunctionCode.LEFT;
					}
					else if (code == WorksheetFunctionCode.RIGHTB)
					{
						code = WorksheetFunctionCode.RIGHT;
					}
				}
				switch (code)
				{
					case WorksheetFunctionCode.LEFTB:
						return new StringValue2(jug.bvcd(texts[0], 1, count));
					case WorksheetFunctionCode.RIGHTB:
						return new StringValue2(jug.bvcd(texts[0], count));
					default:
						// A count at or beyond the length returns the whole text. Otherwise, RIGHT
						// of report with count 3 takes Substring(3), giving ort.
						if (count >= texts[0].Length)
						{
							return new StringValue2(texts[0]);
						}
						if (code == WorksheetFunctionCode.LEFT)
						{
							return new StringValue2(texts[0].Substring(0, count));
						}
						return new StringValue2(texts[0].Substring(texts[0].Length - count));
				}
			}
			// Input that SpecialFunctions2.StripLeadingZerosBinary rejects gives ErrorValue.agsa.
			// The stripped digits are converted, with an optional places number.
			case WorksheetFunctionCode.BIN2OCT:
			{
				string binary = SpecialFunctions2.StripLeadingZerosBinary(texts[0]);
				if (binary == null)
				{
					return ErrorValue.agsa;
				}
				return ConvertBaseWithPlaces(binary, 2, 8, numbers);
			}
			case WorksheetFunctionCode.BIN2HEX:
			{
				string binary = SpecialFunctions2.StripLeadingZerosBinary(texts[0]);
				if (binary == null)
				{
					return ErrorValue.agsa;
				}
				return ConvertBaseWithPlaces(binary, 2, 16, numbers);
			}
			// More than three significant octal digits are accepted only when there are exactly
			// ten and they start with a table prefix; any other longer input gives
			// ErrorValue.agsa. The conversion then uses the unstripped texts[0].
			case WorksheetFunctionCode.OCT2BIN:
			{
				string octal = SpecialFunctions2.StripLeadingZerosOctal(texts[0]);
				if (octal == null)
				{
					return ErrorValue.agsa;
				}
				if (octal.Length > 3)
				{
					if (octal.Length == 10)
					{
						if (!octal.StartsWith(StringTable.xjd(-301453163)))
						{
							return ErrorValue.agsa;
						}
					}
					else
					{
						return ErrorValue.agsa;
					}
				}
				return ConvertBaseWithPlaces(texts[0], 8, 2, numbers);
			}
			case WorksheetFunctionCode.OCT2HEX:
			{
				string octal = SpecialFunctions2.StripLeadingZerosOctal(texts[0]);
				if (octal == null)
				{
					return ErrorValue.agsa;
				}
				return ConvertBaseWithPlaces(octal, 8, 16, numbers);
			}
			// One or two significant hex digits pass. Three pass only when the first is '0' or
			// '1', because every other digit and letter compares greater than '1' as a char. Ten
			// pass when they start with a table prefix and the eighth digit is 'F' or 'E'. Every
			// other length gives ErrorValue.agsa, and the unstripped text is what gets converted.
			case WorksheetFunctionCode.SPECIAL_BASE_ADDINFIRST:
			{
				string hex = SpecialFunctions2.StripLeadingZerosHex(texts[0]);
				if (hex == null)
				{
					return ErrorValue.agsa;
				}
				int length = hex.Length;
				if (length != 1 && length != 2)
				{
					switch (length)
					{
						case 3:
							if (hex[0] > '1')
							{
								return ErrorValue.agsa;
							}
							break;
						case 10:
							if (!hex.StartsWith(StringTable.xjd(-301453177)) || (hex[7] != 'F' && hex[7] != 'E'))
							{
								return ErrorValue.agsa;
							}
							break;
						default:
							return ErrorValue.agsa;
					}
				}
				return ConvertBaseWithPlaces(texts[0], 16, 2, numbers);
			}
			// Eight significant digits need a first digit of '0' or '1', nine are always rejected,
			// and ten need a table prefix with the third digit 'F' or 'E'. Other lengths are not
			// checked here and go straight to conversion of the unstripped text.
			case WorksheetFunctionCode.HEX2OCT:
			{
				string hex = SpecialFunctions2.StripLeadingZerosHex(texts[0]);
				if (hex == null)
				{
					return ErrorValue.agsa;
				}
				switch (hex.Length)
				{
					case 8:
						if (hex[0] > '1')
						{
							return ErrorValue.agsa;
						}
						break;
					case 9:
						return ErrorValue.agsa;
					case 10:
						if (!hex.StartsWith(StringTable.xjd(-301367592)) || (hex[2] != 'F' && hex[2] != 'E'))
						{
							return ErrorValue.agsa;
						}
						break;
				}
				return ConvertBaseWithPlaces(texts[0], 16, 8, numbers);
			}
			// An empty text to search in gives ErrorValue.agsc, as does a start below 1. The byte
			// variant with context.alwv.aayu set calls jug.bvce on upper-cased copies with the
			// 1-based start; every other path calls jug.bvcd with the start made 0-based.
			case WorksheetFunctionCode.SEARCH:
			case WorksheetFunctionCode.SEARCHB:
			{
				if (string.Empty.Equals(texts[1]))
				{
					return ErrorValue.agsc;
				}
				int start = 1;
				if (numbers != null)
				{
					if (numbers[0] < 1d)
					{
						return ErrorValue.agsc;
					}
					start = (int)numbers[0];
				}
				if (context.alwv.aayu && code == WorksheetFunctionCode.SEARCHB)
				{
					return jug.bvce(texts[0].ToUpper(), texts[1].ToUpper(), start);
				}
				return jug.bvcd(texts[0], texts[1], start - 1);
			}
			// Unlike SEARCH, FIND passes the texts unchanged to jug.bvce in its byte variant and
			// accepts an empty search text.
			case WorksheetFunctionCode.FIND:
			case WorksheetFunctionCode.FINDB:
			{
				int start = 1;
				if (numbers != null)
				{
					if (numbers[0] < 1d)
					{
						return ErrorValue.agsc;
					}
					start = (int)numbers[0];
				}
				if (context.alwv.aayu && code == WorksheetFunctionCode.FINDB)
				{
					return jug.bvce(texts[0], texts[1], start);
				}
				// An empty search text matches at the start position itself, as long as the start
				// is at most one past the end. FIND of an empty text in abc from 4 gives 4, and a
				// start of 5 gives ErrorValue.agsc.
				if (texts[0] == string.Empty)
				{
					if (start <= texts[1].Length + 1)
					{
						return new NumberValue(start);
					}
					return ErrorValue.agsc;
				}
				// A start past the last character is rejected before IndexOf, which receives the
				// start 0-based. FIND of b in abcb from 3 searches from index 2, finds index 3 and
				// returns 4.
				if (texts[1].Length < start)
				{
					return ErrorValue.agsc;
				}
				int position = texts[1].IndexOf(texts[0], start - 1);
				if (position < 0)
				{
					return ErrorValue.agsc;
				}
				return new NumberValue(position + 1d);
			}
			// Without an instance number, every occurrence is replaced. An empty old text returns
			// the text unchanged first, because string.Replace throws ArgumentException for an
			// empty old value.
			case WorksheetFunctionCode.SUBSTITUTE:
			{
				if (numbers == null)
				{
					if (texts[1] == string.Empty)
					{
						return new StringValue2(texts[0]);
					}
					return new StringValue2(texts[0].Replace(texts[1], texts[2]));
				}
				// An instance below 1 gives ErrorValue.agsc. So does an instance of 1 when the
				// fourth argument evaluates to a Boolean, so TRUE cannot stand in for 1.
				int instance = (int)numbers[0];
				if (instance < 1 || (instance == 1 && args[3].nql(context).nqj() == ValueKind4.Boolean))
				{
					return ErrorValue.agsc;
				}
				if (texts[1] == string.Empty)
				{
					return new StringValue2(texts[0]);
				}
				int position = -1;
				string source = texts[0];
				string oldText = texts[1];
				// Each search restarts one character after the previous hit, so overlapping
				// occurrences count. For text aaa, old text aa and instance 2, the hits are at 0
				// and 1, giving a followed by the new text. Fewer hits than the instance number
				// return the text unchanged.
				for (int found = 0; found < instance; found++)
				{
					position = source.IndexOf(oldText, position + 1);
					if (position < 0)
					{
						return new StringValue2(source);
					}
				}
				return new StringValue2(source.Substring(0, position) + texts[2] + source.Substring(position + oldText.Length));
			}
			// instance defaults to 1, and a 0 counts as 1 only when args[2].uzr() is true.
			// Otherwise 0 gives ErrorValue.agsc. An instance whose size plus the delimiter length
			// minus 1 exceeds the text length also gives ErrorValue.agsc, for example instance 3
			// with a two-character delimiter on a three-character text.
			case WorksheetFunctionCode.TEXTBEFORE:
			case WorksheetFunctionCode.TEXTAFTER:
			{
				string source = texts[0];
				string delimiter = texts[1];
				int instance = 1;
				bool matchEnd = false;
				if (numbers != null)
				{
					instance = (int)numbers[0];
					if (instance == 0 && args[2].uzr())
					{
						instance = 1;
					}
					else if (instance == 0 || (delimiter.Length > 0 && Math.Abs(instance) + delimiter.Length - 1 > source.Length))
					{
						return ErrorValue.agsc;
					}
					if (numbers.Length > 1)
					{
						// Match mode 1 upper-cases both the text and the delimiter for the search,
						// but the returned piece is still cut from the original texts[0]. Both
						// options accept only 0 or 1; any other value gives ErrorValue.agsc.
						int option = (int)numbers[1];
						if (option == 1)
						{
							source = source.ToUpper();
							delimiter = delimiter.ToUpper();
						}
						else if (option != 0)
						{
							return ErrorValue.agsc;
						}
						if (numbers.Length > 2)
						{
							option = (int)numbers[2];
							if (option == 1)
							{
								matchEnd = true;
							}
							else if (option != 0)
							{
								return ErrorValue.agsc;
							}
						}
					}
				}
				// With an empty delimiter, StringValue2.bzhp is returned for TEXTAFTER with a
				// negative instance and for TEXTBEFORE with a positive one. The other two cases
				// return the whole text.
				if (delimiter.Length == 0)
				{
					if ((instance < 0) == (code == WorksheetFunctionCode.TEXTAFTER))
					{
						return StringValue2.bzhp;
					}
					return new StringValue2(texts[0]);
				}
				// A negative instance counts occurrences from the end through jug.bvcg, and a
				// positive one counts from the start through jug.bvcf. A negative position means
				// there is no such occurrence.
				int position = (instance < 0) ? jug.bvcg(source, delimiter, -instance) : jug.bvcf(source, delimiter, instance);
				if (position < 0)
				{
					// With match-end set, the end of the text acts as the missing delimiter. A
					// positive instance gives StringValue2.bzhp for TEXTAFTER and the whole text
					// for TEXTBEFORE; a negative instance gives the reverse. Without match-end,
					// the sixth argument converted by nqk is returned, or ErrorValue.agrx when
					// there is none.
					if (matchEnd)
					{
						if ((instance > 0) == (code == WorksheetFunctionCode.TEXTAFTER))
						{
							return StringValue2.bzhp;
						}
						return new StringValue2(texts[0]);
					}
					if (args.Length < 6)
					{
						return ErrorValue.agrx;
					}
					return args[5].nqk(context);
				}
				// position indexes the possibly upper-cased copy and is used to cut texts[0].
				// TEXTAFTER of a-b-c with delimiter - and instance 2 finds index 3 and returns c.
				if (code == WorksheetFunctionCode.TEXTAFTER)
				{
					return new StringValue2(texts[0].Substring(position + delimiter.Length));
				}
				return new StringValue2(texts[0].Substring(0, position));
			}
			default:
				return null;
		}
	}

	/// <summary>
	/// Reads dateCount leading dates, then up to maxNumbers numbers. The cases share one pattern:
	/// check date order and the sign of rates, prices or redemption values, check a frequency of 1,
	/// 2 or 4 where the function has one, and accept an optional basis in [0, 5). Any failed check
	/// returns ErrorValue.agsa.
	/// </summary>
	public static FormulaValue2 EvaluateSecuritiesFunction(WorksheetFunctionCode code, FormulaValue2[] args, EvalContext3 context, int dateCount, int maxNumbers, ConversionMode mode)
	{
		DateTime[] dates = new DateTime[dateCount];
		ErrorValue error = ValueConverter2.CollectDates(args, context, 0, dates, mode);
		if (error != null)
		{
			return error;
		}
		double[] numbers = null;
		if (args.Length > dateCount)
		{
			numbers = new double[Math.Min(args.Length - dateCount, maxNumbers)];
			error = ValueConverter2.CollectNumbers(args, context, dateCount, numbers, mode);
			if (error != null)
			{
				return error;
			}
		}
		int frequency;
		switch (code)
		{
			case WorksheetFunctionCode.COUPDAYBS:
			case WorksheetFunctionCode.COUPDAYS:
			case WorksheetFunctionCode.COUPDAYSNC:
			case WorksheetFunctionCode.COUPNCD:
			case WorksheetFunctionCode.COUPNUM:
			case WorksheetFunctionCode.COUPPCD:
				// All coupon functions need the first date strictly before the second. frequency
				// is truncated, so 2.7 counts as 2, and the basis is truncated after its range
				// test, so 4.9 becomes basis 4.
				if (dates[0] < dates[1])
				{
					frequency = (int)numbers[0];
					if (frequency == 1 || frequency == 2 || frequency == 4)
					{
						int basis = 0;
						if (numbers.Length > 1)
						{
							if (numbers[1] < 0d || numbers[1] >= 5d)
							{
								return ErrorValue.agsa;
							}
							basis = (int)numbers[1];
						}
						switch (code)
						{
							case WorksheetFunctionCode.COUPDAYBS:
								return new NumberValue(FinancialFormulas.AccruedFraction(dates[0], dates[1], (int)numbers[0], basis));
							case WorksheetFunctionCode.COUPDAYS:
								return new NumberValue(FinancialFormulas.PeriodLengthInDays(dates[0], dates[1], (int)numbers[0], basis));
							case WorksheetFunctionCode.COUPDAYSNC:
								return new NumberValue(FinancialFormulas.DaysFromPeriodStart(dates[0], dates[1], (int)numbers[0], basis));
							case WorksheetFunctionCode.COUPNUM:
								return new NumberValue(FinancialFormulas.MonthsBetweenCoupons(dates[0], dates[1], (int)numbers[0], basis));
							// COUPNCD and COUPPCD pass the months per period, 12 / frequency (12,
							// 6 or 3), and turn the returned DateTime into a formula value with
							// context.alww.
							case WorksheetFunctionCode.COUPNCD:
								return context.alww(FinancialFormulas.NextCouponDate(dates[0], dates[1], 12 / (int)numbers[0]));
							case WorksheetFunctionCode.COUPPCD:
								return context.alww(FinancialFormulas.PreviousCouponDate(dates[0], dates[1], 12 / (int)numbers[0]));
						}
					}
				}
				return ErrorValue.agsa;
			// Needs the first date before the second and a positive rate. par defaults to 1000,
			// and a non-positive par gives ErrorValue.agsa. The basis is read only when par is
			// supplied, since it comes after par by position.
			case WorksheetFunctionCode.ACCRINTM:
				if (dates[0] < dates[1] && numbers[0] > 0d)
				{
					double par = 1000d;
					int basis = 0;
					if (numbers.Length > 1)
					{
						if (numbers[1] <= 0d)
						{
							return ErrorValue.agsa;
						}
						par = numbers[1];
						if (numbers.Length > 2)
						{
							if (numbers[2] < 0d || numbers[2] >= 5d)
							{
								return ErrorValue.agsa;
							}
							basis = (int)numbers[2];
						}
					}
					return new NumberValue(FinancialFormulas.ConvexityFactor(dates[0], dates[1], numbers[0], par, basis));
				}
				return ErrorValue.agsa;
			// These five share the same checks: first date before second, both numbers positive,
			// and an optional third number as the basis.
			case WorksheetFunctionCode.INTRATE:
			case WorksheetFunctionCode.RECEIVED:
			case WorksheetFunctionCode.DISC:
			case WorksheetFunctionCode.PRICEDISC:
			case WorksheetFunctionCode.YIELDDISC:
				if (dates[0] < dates[1] && numbers[0] > 0d && numbers[1] > 0d)
				{
					int basis = 0;
					if (numbers.Length > 2)
					{
						if (numbers[2] < 0d || numbers[2] >= 5d)
						{
							return ErrorValue.agsa;
						}
						basis = (int)numbers[2];
					}
					switch (code)
					{
						case WorksheetFunctionCode.DISC:
							return new NumberValue(FinancialFormulas.PriceFromYieldFactor(dates[0], dates[1], numbers[0], numbers[1], basis));
						case WorksheetFunctionCode.INTRATE:
							return new NumberValue(FinancialFormulas.RelativeYieldSpread(dates[0], dates[1], numbers[0], numbers[1], basis));
						case WorksheetFunctionCode.PRICEDISC:
							return new NumberValue(FinancialFormulas.PremiumDiscountAmount(dates[0], dates[1], numbers[0], numbers[1], basis));
						case WorksheetFunctionCode.RECEIVED:
							return new NumberValue(FinancialFormulas.ReciprocalYieldFactor(dates[0], dates[1], numbers[0], numbers[1], basis));
						case WorksheetFunctionCode.YIELDDISC:
							return new NumberValue(FinancialFormulas.CouponSpreadRatio(dates[0], dates[1], numbers[0], numbers[1], basis));
					}
				}
				return ErrorValue.agsa;
			// DURATION and MDURATION share one call, and the final bool passed to
			// FinancialFormulas.DirtyPriceFromYield is true only for MDURATION.
			case WorksheetFunctionCode.DURATION:
			case WorksheetFunctionCode.MDURATION:
				if (dates[0] < dates[1] && numbers[0] >= 0d && numbers[1] >= 0d)
				{
					frequency = (int)numbers[2];
					if (frequency == 1 || frequency == 2 || frequency == 4)
					{
						int basis = 0;
						if (numbers.Length > 3)
						{
							if (numbers[3] < 0d || numbers[3] >= 5d)
							{
								return ErrorValue.agsa;
							}
							basis = (int)numbers[3];
						}
						return new NumberValue(FinancialFormulas.DirtyPriceFromYield(dates[0], dates[1], numbers[0], numbers[1], (int)numbers[2], basis, code == WorksheetFunctionCode.MDURATION));
					}
				}
				return ErrorValue.agsa;
			// PRICE allows a zero rate or yield but needs a positive third number; the frequency
			// is the fourth number.
			case WorksheetFunctionCode.PRICE:
				if (dates[0] < dates[1] && numbers[0] >= 0d && numbers[1] >= 0d && numbers[2] > 0d)
				{
					frequency = (int)numbers[3];
					if (frequency == 1 || frequency == 2 || frequency == 4)
					{
						int basis = 0;
						if (numbers.Length > 4)
						{
							if (numbers[4] < 0d || numbers[4] >= 5d)
							{
								return ErrorValue.agsa;
							}
							basis = (int)numbers[4];
						}
						return new NumberValue(FinancialFormulas.YieldToMaturityApprox(dates[0], dates[1], numbers[0], numbers[1], numbers[2], (int)numbers[3], basis));
					}
				}
				return ErrorValue.agsa;
			// YIELD needs positive second and third numbers and returns the FinancialFormulas
			// result unwrapped.
			case WorksheetFunctionCode.YIELD:
				if (dates[0] < dates[1] && numbers[0] >= 0d && numbers[1] > 0d && numbers[2] > 0d)
				{
					frequency = (int)numbers[3];
					if (frequency == 1 || frequency == 2 || frequency == 4)
					{
						int basis = 0;
						if (numbers.Length > 4)
						{
							if (numbers[4] < 0d || numbers[4] >= 5d)
							{
								return ErrorValue.agsa;
							}
							basis = (int)numbers[4];
						}
						return FinancialFormulas.ImpliedYieldFromPrice(dates[0], dates[1], numbers[0], numbers[1], numbers[2], (int)numbers[3], basis);
					}
				}
				return ErrorValue.agsa;
			// The third date must precede the first, which must precede the second, and both
			// numbers must be non-negative.
			case WorksheetFunctionCode.PRICEMAT:
				if (dates[2] < dates[0] && dates[0] < dates[1] && numbers[0] >= 0d && numbers[1] >= 0d)
				{
					int basis = 0;
					if (numbers.Length > 2)
					{
						if (numbers[2] < 0d || numbers[2] >= 5d)
						{
							return ErrorValue.agsa;
						}
						basis = (int)numbers[2];
					}
					return new NumberValue(FinancialFormulas.ForwardDiscountChange(dates[0], dates[1], dates[2], numbers[0], numbers[1], basis));
				}
				return ErrorValue.agsa;
			// Same date order as PRICEMAT, but the second number must be strictly positive.
			case WorksheetFunctionCode.YIELDMAT:
				if (dates[2] < dates[0] && dates[0] < dates[1] && numbers[0] >= 0d && numbers[1] > 0d)
				{
					int basis = 0;
					if (numbers.Length > 2)
					{
						if (numbers[2] < 0d || numbers[2] >= 5d)
						{
							return ErrorValue.agsa;
						}
						basis = (int)numbers[2];
					}
					return new NumberValue(FinancialFormulas.ReverseDiscountChange(dates[0], dates[1], dates[2], numbers[0], numbers[1], basis));
				}
				return ErrorValue.agsa;
			// Same three-date order with three non-negative numbers. The trailing bool is true
			// only for ODDLPRICE.
			case WorksheetFunctionCode.ODDLPRICE:
			case WorksheetFunctionCode.ODDLYIELD:
				if (dates[2] < dates[0] && dates[0] < dates[1] && numbers[0] >= 0d && numbers[1] >= 0d && numbers[2] >= 0d)
				{
					frequency = (int)numbers[3];
					if (frequency == 1 || frequency == 2 || frequency == 4)
					{
						int basis = 0;
						if (numbers.Length > 4)
						{
							if (numbers[4] < 0d || numbers[4] >= 5d)
							{
								return ErrorValue.agsa;
							}
							basis = (int)numbers[4];
						}
						return new NumberValue(FinancialFormulas.MacaulayDuration(dates[0], dates[1], dates[2], numbers[0], numbers[1], numbers[2], (int)numbers[3], basis, code == WorksheetFunctionCode.ODDLPRICE));
					}
				}
				return ErrorValue.agsa;
			// Compares the first date with the third, not the second. The boolean at args[7] is
			// collected only when a basis is supplied, and a conversion error from it is returned.
			case WorksheetFunctionCode.ACCRINT:
				if (dates[0] < dates[2] && numbers[0] > 0d && numbers[1] > 0d)
				{
					frequency = (int)numbers[2];
					if (frequency == 1 || frequency == 2 || frequency == 4)
					{
						int basis = 0;
						if (numbers.Length > 3)
						{
							if (numbers[3] < 0d || numbers[3] >= 5d)
							{
								return ErrorValue.agsa;
							}
							basis = (int)numbers[3];
							if (args.Length > 7)
							{
								FlagSet2 calcMethod = FlagSet2.ajss(1);
								error = ValueConverter2.CollectBooleans(args, context, 7, calcMethod);
								if (error != null)
								{
									return error;
								}
							}
						}
						return FinancialFormulas.AccruedInterestYield(dates[0], dates[1], dates[2], numbers[0], numbers[1], (int)numbers[2], basis);
					}
				}
				return ErrorValue.agsa;
			// The four dates must strictly increase in the order dates[2], dates[0], dates[3],
			// dates[1], and the three numbers must be non-negative.
			case WorksheetFunctionCode.ODDFPRICE:
				if (dates[2] < dates[0] && dates[0] < dates[3] && dates[3] < dates[1] && numbers[0] >= 0d && numbers[1] >= 0d && numbers[2] >= 0d)
				{
					frequency = (int)numbers[3];
					if (frequency == 1 || frequency == 2 || frequency == 4)
					{
						int basis = 0;
						if (numbers.Length > 4)
						{
							if (numbers[4] < 0d || numbers[4] >= 5d)
							{
								return ErrorValue.agsa;
							}
							basis = (int)numbers[4];
						}
						return new NumberValue(FinancialFormulas.HoldingPeriodReturn(dates[0], dates[1], dates[2], dates[3], numbers[0], numbers[1], numbers[2], (int)numbers[3], basis));
					}
				}
				return ErrorValue.agsa;
			// Same date order as ODDFPRICE, but the second and third numbers must be positive. The
			// result is whatever bqeu(0.05) returns on an ive built with the dates, numbers,
			// frequency, basis and 0.05.
			case WorksheetFunctionCode.ODDFYIELD:
				if (dates[2] < dates[0] && dates[0] < dates[3] && dates[3] < dates[1] && numbers[0] >= 0d && numbers[1] > 0d && numbers[2] > 0d)
				{
					frequency = (int)numbers[3];
					if (frequency == 1 || frequency == 2 || frequency == 4)
					{
						int basis = 0;
						if (numbers.Length > 4)
						{
							if (numbers[4] < 0d || numbers[4] >= 5d)
							{
								return ErrorValue.agsa;
							}
							basis = (int)numbers[4];
						}
						ive solver = new ive(dates[0], dates[1], dates[2], dates[3], numbers[0], numbers[1], (int)numbers[2], (int)numbers[3], basis, 0.05);
						return solver.bqeu(0.05);
					}
				}
				return ErrorValue.agsa;
			default:
				return null;
		}
	}

	/// <summary>
	/// Reads numberCount numbers and then flagCount booleans right after them. Only BETA_DIST is
	/// handled; other codes get null.
	/// </summary>
	public static FormulaValue2 EvaluateBetaDistribution(WorksheetFunctionCode code, FormulaValue2[] args, EvalContext3 context, int numberCount, int flagCount, ConversionMode mode)
	{
		ErrorValue error;
		double[] numbers = new double[numberCount];
		error = ValueConverter2.CollectNumbers(args, context, 0, numbers, mode);
		if (error != null)
		{
			return error;
		}
		FlagSet2 flags = FlagSet2.ajss(flagCount);
		error = ValueConverter2.CollectBooleans(args, context, numberCount, flags);
		if (error != null)
		{
			return error;
		}
		if (code == WorksheetFunctionCode.BETA_DIST)
		{
			double lower = 0d;
			double upper = 1d;
			if (args.Length > 4)
			{
				// The optional bounds are read again from args[4] onward as numbers, independent
				// of numberCount. lower takes the first bound and upper the second when present.
				double[] bounds = new double[args.Length - 4];
				error = ValueConverter2.CollectNumbers(args, context, 4, bounds, mode);
				if (error != null)
				{
					return error;
				}
				lower = bounds[0];
				if (bounds.Length > 1)
				{
					upper = bounds[1];
				}
			}
			return DistributionFunctions.blzi(numbers[0], numbers[1], numbers[2], lower, upper, flags[0]);
		}
		return null;
	}

	/// <summary>
	/// Reads numberCount numbers, then dateCount dates, then up to maxTrailing numbers; trailing
	/// stays null when none follow. AMORDEGRC and AMORLINC use the first number, both dates, three
	/// trailing numbers and an optional truncated fourth trailing number that defaults to 0.
	/// </summary>
	public static FormulaValue2 EvaluateAmortization(WorksheetFunctionCode code, FormulaValue2[] args, EvalContext3 context, int numberCount, int dateCount, int maxTrailing, ConversionMode mode)
	{
		double[] numbers = new double[numberCount];
		ErrorValue error = ValueConverter2.CollectNumbers(args, context, 0, numbers, mode);
		if (error != null)
		{
			return error;
		}
		DateTime[] dates = new DateTime[dateCount];
		error = ValueConverter2.CollectDates(args, context, numberCount, dates, mode);
		if (error != null)
		{
			return error;
		}
		double[] trailing = null;
		if (args.Length > numberCount + dateCount)
		{
			trailing = new double[Math.Min(args.Length - numberCount - dateCount, maxTrailing)];
			error = ValueConverter2.CollectNumbers(args, context, numberCount + dateCount, trailing, mode);
			if (error != null)
			{
				return error;
			}
		}
		switch (code)
		{
			case WorksheetFunctionCode.AMORDEGRC:
				return FinancialFormulas.BreakEvenYield(numbers[0], dates[0], dates[1], trailing[0], trailing[1], trailing[2], (trailing.Length > 3) ? (int)trailing[3] : 0);
			case WorksheetFunctionCode.AMORLINC:
				return FinancialFormulas.BreakEvenRate(numbers[0], dates[0], dates[1], trailing[0], trailing[1], trailing[2], (trailing.Length > 3) ? (int)trailing[3] : 0);
			default:
				return null;
		}
	}

	/// <summary>
	/// Builds a reference shifted from the base area. The first number moves the top row, the
	/// second moves the left column, and optional height and width replace the base size.
	/// Non-reference inputs, including errors, come back unchanged. Each corner is checked against
	/// 0 and context.alwv.abay() or abaz(), failing with ErrorValue.agsb.
	/// </summary>
	internal static FormulaValue2 EvaluateOffset(ValueKind6 kind, FormulaValue2[] args, EvalContext3 context)
	{
		FormulaValue2 value = ValueConverter2.ResolveErrorChain(args[0], context);
		if (value.nqj() != ValueKind4.Reference)
		{
			return value;
		}
		CellRange area = ((ReferenceExpression)value).GetArea();
		// For an area whose wsx() is true, a span over more than one sheet gives ErrorValue.agsc.
		// So does an external link with source kind 0 and no LinkedBook.
		if (area.wsx())
		{
			ArrayCellInfo info = area.wsv((EvalContext2)context);
			if (info.bfti != info.bftj)
			{
				return ErrorValue.agsc;
			}
			ExternalLink link = context.alwv.aayh.cjez()[(int)info.bfth];
			if (link.GetSourceKind() == 0 && link.LinkedBook == null)
			{
				return ErrorValue.agsc;
			}
		}
		// wts() and wtr() give the base height and width that apply when no size argument replaces
		// them.
		int height = area.wts();
		int width = area.wtr();
		double[] numbers = new double[Math.Min(args.Length - 1, 4)];
		ErrorValue error = ValueConverter2.CollectNumbers(args, context, 1, numbers, DefaultConversion);
		if (error != null)
		{
			return error;
		}
		// The offsets are truncated toward zero and added to the area's top-left corner. The
		// shifted corner must stay on the sheet before any size is applied.
		int top = area.wtb() + (int)numbers[0];
		if (top < 0 || top > context.alwv.abay())
		{
			return ErrorValue.agsb;
		}
		int left = area.wtc() + (int)numbers[1];
		if (left < 0 || left > context.alwv.abaz())
		{
			return ErrorValue.agsb;
		}
		// A size argument counts as given when its nqk() is false. A given 0 gives
		// ErrorValue.agsb, and any other value goes through ToOffsetSize.
		if (numbers.Length > 2)
		{
			if (!args[3].nqk())
			{
				if (numbers[2] == 0d)
				{
					return ErrorValue.agsb;
				}
				height = ToOffsetSize(numbers[2]);
			}
			if (numbers.Length > 3 && !args[4].nqk())
			{
				if (numbers[3] == 0d)
				{
					return ErrorValue.agsb;
				}
				width = ToOffsetSize(numbers[3]);
			}
		}
		int bottom;
		// A non-positive height extends upward from the shifted top. With top row 10 and height
		// -3, bottom stays 10 and top becomes 8, covering three rows. Width works the same way
		// toward the left.
		if (height <= 0)
		{
			bottom = top;
			top = top + height + 1;
			if (top < 0 || top > context.alwv.abay())
			{
				return ErrorValue.agsb;
			}
		}
		else
		{
			bottom = top + height - 1;
			if (bottom < 0 || bottom > context.alwv.abay())
			{
				return ErrorValue.agsb;
			}
		}
		int right;
		if (width <= 0)
		{
			right = left;
			left = left + width + 1;
			if (left < 0 || left > context.alwv.abaz())
			{
				return ErrorValue.agsb;
			}
		}
		else
		{
			right = left + width - 1;
			if (right < 0 || right > context.alwv.abaz())
			{
				return ErrorValue.agsb;
			}
		}
		// A one-cell result uses the two-argument wsu overload; larger results use the four-corner
		// form.
		if (top == bottom && left == right)
		{
			return new ReferenceExpression(kind, area.wsu(top, left));
		}
		return new ReferenceExpression(kind, area.wsu(top, left, bottom, right));
	}

	/// <summary>
	/// Returns a cell, row, column or whole area of either a reference or an array. row and column
	/// are 1-based, with 0 meaning the whole dimension and column -1 meaning omitted. References
	/// yield ReferenceExpression results built with wsw, and arrays yield elements or ArrayWrapper
	/// slices. Out-of-range positions give ErrorValue.agsb and negative ones ErrorValue.agsc.
	/// </summary>
	internal static FormulaValue2 EvaluateIndex(ValueKind6 kind, FormulaValue2[] args, EvalContext3 context)
	{
		FormulaValue2 value = args[0];
		if (value.nqk())
		{
			return ErrorValue.agsc;
		}
		bool isUnion = false;
		// Walks down wrapper nodes while ajou() holds. Node type 16 sets isUnion and stops the
		// walk, but gives ErrorValue.agsc if an 18 node came first. Type 18 sets sawIntersection
		// and steps inside. Type 21 steps inside and continues only while the inner value is still
		// ajou(). Any other node type ends the walk.
		if (value.ajou())
		{
			bool sawIntersection = false;
			while (true)
			{
				byte nodeType = ((FormulaNodeBase)value).ngo();
				if (nodeType == 16)
				{
					if (sawIntersection)
					{
						return ErrorValue.agsc;
					}
					isUnion = true;
					break;
				}
				if (nodeType == 18)
				{
					// With context.adrx() true, a value whose zja() holds and whose nqm() does not
					// is rejected with ErrorValue.agsc. The same test runs again on the final
					// value after the walk.
					if (context.adrx() && value.zja() && !value.nqm())
					{
						return ErrorValue.agsc;
					}
					sawIntersection = true;
					value = ((ForwardingExpression)value).GetInner();
					continue;
				}
				if (nodeType != 21)
				{
					break;
				}
				value = ((ForwardingExpression)value).GetInner();
				if (!value.ajou())
				{
					break;
				}
			}
		}
		if (context.adrx() && value.zja() && !value.nqm())
		{
			return ErrorValue.agsc;
		}
		// For non-union inputs, the argument is fetched as a cursor. A cursor that
		// ArrayFormulaHelpers.bqoc flags is answered with its first element. A reference-layout
		// cursor makes value the resolved reference used by the reference branch below.
		Cursor2 cursor = null;
		if (!isUnion)
		{
			cursor = value.nql(context, ArrayFormulaHelpers.bqoc(ScalarLayout));
			if (ArrayFormulaHelpers.bqoc(cursor))
			{
				return cursor.GetElement(0, 0);
			}
			if (cursor.Layout() == ReferenceLayout)
			{
				value = ValueConverter2.ResolveReferenceChain(value.ziu(context), context);
			}
			else if (cursor.IsScalar() && context.adrx() && cursor.Layout() == ScalarLayout && value.nqh(context) == ScalarLayout && !cursor.GetElement(0, 0).nql(context).nqm())
			{
				return ErrorValue.agsc;
			}
		}
		// Up to three numbers are read: row, optional column and optional area number. The area
		// number must be at least 1, and when a cursor was fetched it must have the reference
		// layout. Area numbers above 1 need a union and pick that member, 1-based, from
		// ValueConverter2.FlattenUnion.
		double[] numbers = new double[Math.Min(args.Length - 1, 3)];
		FormulaValue2 error = ValueConverter2.CollectNumbers(args, context, 1, numbers, DefaultConversion);
		if (error != null)
		{
			return error;
		}
		int row = (int)numbers[0];
		if (row < 0)
		{
			return ErrorValue.agsc;
		}
		int column = -1;
		if (numbers.Length > 1)
		{
			column = (int)numbers[1];
			if (column < 0)
			{
				return ErrorValue.agsc;
			}
			if (numbers.Length > 2)
			{
				int areaNumber = (int)numbers[2];
				if (areaNumber < 1 || (cursor != null && cursor.Layout() != ReferenceLayout))
				{
					return ErrorValue.agsc;
				}
				if (areaNumber > 1)
				{
					if (!isUnion)
					{
						return ErrorValue.agsb;
					}
					FormulaValue2[] areas = ValueConverter2.FlattenUnion((ReferenceOperator)value);
					if (areaNumber > areas.Length)
					{
						return ErrorValue.agsb;
					}
					value = ValueConverter2.ResolveErrorChain(areas[areaNumber - 1], context);
					if (value.nqn())
					{
						return value;
					}
				}
			}
		}
		// A union not narrowed to one member falls back to its first member, which must satisfy
		// ajot().
		if (isUnion && !value.ajot())
		{
			value = ValueConverter2.FlattenUnion((ReferenceOperator)value)[0];
			if (!value.ajot())
			{
				return ErrorValue.agsb;
			}
		}
		if (isUnion || value.ajot())
		{
			ReferenceExpression reference = (ReferenceExpression)value;
			CellRange area = reference.GetArea();
			// Row 0 selects whole columns. With column 0 the whole area comes back, and with
			// column c the c-th column is returned, spanning rows wtb to wtg. With the column
			// omitted, the area is returned only if wtp() or wtq() is true.
			if (row == 0)
			{
				if (column < 0)
				{
					if (area.wtp() || area.wtq())
					{
						return value;
					}
					return ErrorValue.agsb;
				}
				if (column == 0)
				{
					return value;
				}
				if (column > area.wtr())
				{
					return ErrorValue.agsb;
				}
				column = column + area.wtc() - 1;
				return new ReferenceExpression(reference.GetKind(), area.wsw(area.wtb(), column, area.wtg(), column));
			}
			// With the column omitted and a row given, an area whose wtp() is true is indexed
			// along its columns. For an area starting at column index 1, row 3 gives column index
			// 3 of its top row. When wtq() is true instead, the area is indexed along its rows.
			if (column < 0)
			{
				if (area.wtp())
				{
					if (row <= area.wtr())
					{
						return new ReferenceExpression(reference.GetKind(), area.wsw(area.wtb(), area.wtc() + row - 1));
					}
				}
				else if (area.wtq() && row <= area.wts())
				{
					return new ReferenceExpression(reference.GetKind(), area.wsw(area.wtb() + row - 1, area.wtc()));
				}
				return ErrorValue.agsb;
			}
			// Column 0 selects the whole row, from column wtc to wth. Otherwise both indices must
			// fit within wts() rows and wtr() columns, and the single cell at the 1-based offset
			// from the corner is returned.
			if (column == 0)
			{
				if (row > area.wts())
				{
					return ErrorValue.agsb;
				}
				row = row + area.wtb() - 1;
				return new ReferenceExpression(reference.GetKind(), area.wsw(row, area.wtc(), row, area.wth()));
			}
			if (row > area.wts() || column > area.wtr())
			{
				return ErrorValue.agsb;
			}
			return new ReferenceExpression(reference.GetKind(), area.wsw(area.wtb() + row - 1, area.wtc() + column - 1));
		}
		// A cursor still in ScalarLayout is switched to ArrayLayout before any slice is taken.
		if (cursor.Layout() == ScalarLayout)
		{
			cursor.SetLayoutKind(ArrayLayout);
		}
		// Array indexing follows the reference rules. Row 0 with column 0 or omitted returns the
		// whole array, and row 0 with column c returns column c - 1. Column 0 returns row r - 1,
		// and both indices given return the single element at (r - 1, c - 1).
		if (row == 0)
		{
			if (column <= 0)
			{
				return new ArrayWrapper(cursor);
			}
			if (column > cursor.Columns())
			{
				return ErrorValue.agsb;
			}
			return new ArrayWrapper(cursor.Column(column - 1));
		}
		if (column < 0)
		{
			if (row > cursor.Rows())
			{
				if (cursor.IsColumnVector() && row <= cursor.Columns())
				{
					return new ArrayWrapper(cursor.Column(row - 1));
				}
				return ErrorValue.agsb;
			}
			if (cursor.IsColumnVector())
			{
				return cursor.ElementAt(0);
			}
			return new ArrayWrapper(cursor.Row(row - 1));
		}
		if (column == 0)
		{
			if (row > cursor.Rows())
			{
				return ErrorValue.agsb;
			}
			return new ArrayWrapper(cursor.Row(row - 1));
		}
		if (row > cursor.Rows() || column > cursor.Columns())
		{
			return ErrorValue.agsb;
		}
		return cursor.GetElement(row - 1, column - 1);
	}

	/// <summary>
	/// Without arguments, returns the current cell's 1-based row or column from context.adrq or
	/// adrr. For colour-scale, icon-set and data-bar conditional formats, formatCondition.cfgp.cfie
	/// moves those fields. They are saved before that call, read after it and restored before
	/// returning, leaving the caller's position unchanged.
	/// </summary>
	public static FormulaValue2 EvaluateRowOrColumn(FormulaValue2[] args, EvalContext3 context, bool isRow)
	{
		if (args == null || args.Length < 1)
		{
			if (context.adrn == ConditionalFormatAction)
			{
				FormatCondition formatCondition = (FormatCondition)context.adro;
				if (formatCondition.Type == FormatConditionType.ColorScale || formatCondition.Type == FormatConditionType.IconSet || formatCondition.Type == FormatConditionType.DataBar)
				{
					int savedRow = context.adrq;
					short savedColumn = context.adrr;
					formatCondition.cfgp.cfie((EvalContext2)context);
					int index = isRow ? context.adrq : context.adrr;
					context.adrq = savedRow;
					context.adrr = savedColumn;
					return new NumberValue(index + 1);
				}
			}
			return new NumberValue((isRow ? context.adrq : context.adrr) + 1);
		}
		// With an argument, an error after ResolveErrorChain is returned. Otherwise, the top row
		// wtb() or left column wtc() of the area plus 1 is returned, whatever the area's size.
		FormulaValue2 value = ValueConverter2.ResolveErrorChain(args[0], context);
		if (value.nqn())
		{
			return value;
		}
		CellRange area = ((ReferenceExpression)value).GetArea();
		return new NumberValue(1d + (isRow ? area.wtb() : area.wtc()));
	}

	/// <summary>
	/// Answers a cell-information request identified by an upper-cased type text compared with
	/// table strings. The target is the reference in the second argument or, without one, the
	/// active cell of the active sheet. An out-of-range active sheet index, a sheet that is not a
	/// worksheet, or no active cell (cjbk() returns -1) gives ErrorValue.agrx. So does a reference
	/// into a workbook for which context.alwv.abau is false.
	/// </summary>
	public static FormulaValue2 EvaluateCellInfo(FormulaValue2[] args, EvalContext3 context)
	{
		FormulaValue2 result;
		string[] infoTypes = new string[1];
		result = ValueConverter2.CollectStrings(args, context, 0, infoTypes);
		if (result != null)
		{
			return result;
		}
		// The upper-cased type is written back into infoTypes[0], so the later re-read before the
		// per-cell dispatch sees the same value.
		infoTypes[0] = infoTypes[0].ToUpper();
		string infoType = infoTypes[0];
		if (infoType != null)
		{
			if (infoType == StringTable.xjd(-301453071))
			{
				if (args.Length < 2)
				{
					int activeSheetIndex = context.alwv.aayh.ActiveSheetIndex;
					if (activeSheetIndex < 0 || activeSheetIndex >= context.alwv.aayh.Count)
					{
						return ErrorValue.agrx;
					}
					Worksheet worksheet = context.alwv.aayh[activeSheetIndex];
					if (worksheet.Type != SheetType.Worksheet)
					{
						return ErrorValue.agrx;
					}
					long activeCell = worksheet.cjbk();
					if (activeCell == -1L)
					{
						return ErrorValue.agrx;
					}
					int column = Cell.cblb(activeCell);
					if (column < 0)
					{
						return ErrorValue.agrx;
					}
					// A zero-based column of 0 returns the shared NumberValue.aiuh; any other
					// column is returned plus 1.
					if (column == 0)
					{
						return NumberValue.aiuh;
					}
					return new NumberValue(column + 1d);
				}
				result = ValueConverter2.ResolveErrorChain(args[1], context);
				if (result.nqj() != ValueKind4.Reference)
				{
					return result;
				}
				CellRange area = ((ReferenceExpression)result).GetArea();
				if (area.wsz() != null && !context.alwv.abau((int)area.wsz().bfth))
				{
					return ErrorValue.agrx;
				}
				return new NumberValue(area.wtc() + 1d);
			}
			if (infoType == StringTable.xjd(-301453073))
			{
				if (args.Length < 2)
				{
					int activeSheetIndex = context.alwv.aayh.ActiveSheetIndex;
					if (activeSheetIndex < 0 || activeSheetIndex >= context.alwv.aayh.Count)
					{
						return ErrorValue.agrx;
					}
					Worksheet worksheet = context.alwv.aayh[activeSheetIndex];
					if (worksheet.Type != SheetType.Worksheet)
					{
						return ErrorValue.agrx;
					}
					long activeCell = worksheet.cjbk();
					if (activeCell == -1L)
					{
						return ErrorValue.agrx;
					}
					int row = Cell.cbla(activeCell);
					if (row < 0)
					{
						return ErrorValue.agrx;
					}
					if (row == 0)
					{
						return NumberValue.aiuh;
					}
					return new NumberValue(row + 1d);
				}
				result = ValueConverter2.ResolveErrorChain(args[1], context);
				if (result.nqj() != ValueKind4.Reference)
				{
					return result;
				}
				CellRange area = ((ReferenceExpression)result).GetArea();
				if (area.wsz() != null && !context.alwv.abau((int)area.wsz().bfth))
				{
					return ErrorValue.agrx;
				}
				return new NumberValue(area.wtb() + 1d);
			}
			// row first holds the active sheet index and is overwritten with the cell row once the
			// sheet passes its checks. A sheet name is added only when the target sheet differs
			// from context.alwt. A reference spanning several sheets gives ErrorValue.agsc.
			if (infoType == StringTable.xjd(-301453083))
			{
				string sheetName = null;
				int row = -1;
				int column = -1;
				if (args.Length < 2)
				{
					row = context.alwv.aayh.ActiveSheetIndex;
					if (row < 0 || row >= context.alwv.aayh.Count)
					{
						return ErrorValue.agrx;
					}
					Worksheet worksheet = context.alwv.aayh[row];
					if (worksheet.Type != SheetType.Worksheet)
					{
						return ErrorValue.agrx;
					}
					long activeCell = worksheet.cjbk();
					if (activeCell == -1L)
					{
						return ErrorValue.agrx;
					}
					row = Cell.cbla(activeCell);
					column = Cell.cblb(activeCell);
					if (worksheet.Index != context.alwt)
					{
						sheetName = worksheet.Name;
					}
				}
				else
				{
					result = ValueConverter2.ResolveErrorChain(args[1], context);
					if (result.nqj() != ValueKind4.Reference)
					{
						return result;
					}
					CellRange area = ((ReferenceExpression)result).GetArea();
					ArrayCellInfo info = area.wsz();
					if (info != null)
					{
						if (!context.alwv.abau((int)info.bfth))
						{
							return ErrorValue.agrx;
						}
						if (info.bfti != info.bftj)
						{
							return ErrorValue.agsc;
						}
						if (info.bfti != context.alwt && info.bfti < context.alwv.aayh.Count)
						{
							sheetName = context.alwv.aayh[(int)info.bfti].Name;
						}
					}
					row = area.wtb();
					column = area.wtc();
				}
				// Without a sheet name, the text comes from CellsHelper.cbpb with both of its
				// flags set to true.
				if (sheetName == null)
				{
					return new StringValue2(Aspose.Cells.CellsHelper.cbpb(row, column, true, true));
				}
				StringBuilder stringBuilder = new StringBuilder();
				// With a sheet name, the result is built as: optional quote, bracketed file name,
				// sheet name, optional quote, a table string, the column through cbpb, then $ and
				// row. Only the part of the file name after its last backslash is used, after '/'
				// becomes '\', so reports/Q1.xlsx yields [Q1.xlsx].
				bool needsQuotes = FormulaTextHelper.IsNumberLiteralWithOptions(sheetName, (WorkbookSaveOptions)context.alxa());
				if (needsQuotes)
				{
					stringBuilder.Append('\'');
				}
				string fileName = context.alwv.aayg.FileName;
				if (!string.IsNullOrEmpty(fileName))
				{
					fileName = fileName.Replace('/', '\\');
					stringBuilder.Append('[');
					StringBuilderExtensions.AppendTail(stringBuilder, fileName, fileName.LastIndexOf('\\') + 1);
					stringBuilder.Append(']');
				}
				stringBuilder.Append(sheetName);
				if (needsQuotes)
				{
					stringBuilder.Append('\'');
				}
				stringBuilder.Append(StringTable.xjd(-301453193));
				Aspose.Cells.CellsHelper.cbpb(stringBuilder, column);
				stringBuilder.Append('$');
				stringBuilder.Append(NumberFormatter.aped(row + 1));
				return new StringValue2(stringBuilder.ToString());
			}
			// Builds the directory part, the bracketed file name and then the sheet name, with
			// brackets inside the file name turned into parentheses. docs/a[1].xlsx with sheet
			// Data gives docs\[a(1).xlsx]Data. A null or empty file name gives StringValue2.bzhp.
			// The sheet name is context.adrp's unless the reference names another sheet within
			// range.
			if (infoType == StringTable.xjd(-301453119))
			{
				string name = context.adrp.Name;
				StringBuilder pathBuilder = new StringBuilder();
				if (args.Length > 1)
				{
					result = ValueConverter2.ResolveErrorChain(args[1], context);
					if (result.nqj() != ValueKind4.Reference)
					{
						return result;
					}
					ArrayCellInfo info = ((ReferenceExpression)result).GetArea().wsz();
					if (info != null)
					{
						if (!context.alwv.abau((int)info.bfth))
						{
							return ErrorValue.agrx;
						}
						if (info.bfti < context.alwv.aayh.Count)
						{
							name = context.alwv.aayh[(int)info.bfti].Name;
						}
					}
				}
				string filePath = context.alwv.aayg.FileName;
				if (filePath == null || filePath == string.Empty)
				{
					return StringValue2.bzhp;
				}
				filePath = filePath.Replace('/', '\\');
				int separator = filePath.LastIndexOf('\\');
				pathBuilder.Append(filePath, 0, separator + 1);
				pathBuilder.Append('[');
				pathBuilder.Append(filePath.Substring(separator + 1).Replace('[', '(').Replace(']', ')'));
				pathBuilder.Append(']');
				pathBuilder.Append(name);
				return new StringValue2(pathBuilder.ToString());
			}
			// Eight further info types share one way of locating the cell: from the reference, or
			// from the active cell when there is none. The reference's workbook index bfth must
			// equal worksheets.cjey(), or the result is ErrorValue.agrx. Its sheet index must
			// exist, or the result is ErrorValue.agsb. cells falls back to context.adrp.Cells when
			// the reference carries no sheet info.
			if (infoType == StringTable.xjd(-301453097) || infoType == StringTable.xjd(-301418659) || infoType == StringTable.xjd(-301351591) || infoType == StringTable.xjd(-301453262) || infoType == StringTable.xjd(-301453266) || infoType == StringTable.xjd(-301453287) || infoType == StringTable.xjd(-301453292) || infoType == StringTable.xjd(-301453311))
			{
				Cells cells = null;
				int row;
				int column;
				if (args.Length > 1)
				{
					result = ValueConverter2.ResolveErrorChain(args[1], context);
					if (result.nqn())
					{
						return result;
					}
					CellRange area = ((ReferenceExpression)result).GetArea();
					row = area.wtb();
					column = area.wtc();
					if (area.wsz() != null)
					{
						ArrayCellInfo info = area.wsz();
						WorksheetCollection worksheets = context.alwv.aayh;
						if (info.bfth != worksheets.cjey())
						{
							return ErrorValue.agrx;
						}
						if (info.bfti < worksheets.Count)
						{
							cells = worksheets[(int)info.bfti].Cells;
						}
						else
						{
							return ErrorValue.agsb;
						}
					}
				}
				else
				{
					row = context.alwv.aayh.ActiveSheetIndex;
					if (row < 0 || row >= context.alwv.aayh.Count)
					{
						return ErrorValue.agrx;
					}
					Worksheet worksheet = context.alwv.aayh[row];
					if (worksheet.Type != SheetType.Worksheet)
					{
						return ErrorValue.agrx;
					}
					long activeCell = worksheet.cjbk();
					if (activeCell == -1L)
					{
						return ErrorValue.agrx;
					}
					row = Cell.cbla(activeCell);
					column = Cell.cblb(activeCell);
				}
				if (cells == null)
				{
					cells = context.adrp.Cells;
				}
				infoType = infoTypes[0];
				if (infoType == StringTable.xjd(-301453262))
				{
					// Column width is rounded with Math.Round, which rounds halves to even, so 8.5
					// gives 8 and 9.5 gives 10.
					return new NumberValue(Math.Round(cells.GetColumnWidth(column)));
				}
				if (infoType == StringTable.xjd(-301453266))
				{
					return new StringValue2(CellFormatHelper.GetNumberFormatName(cells, row, column, context));
				}
				if (infoType == StringTable.xjd(-301351591))
				{
					return new NumberValue(CellFormatHelper.GetCurrencyFlag(cells, row, column, context));
				}
				if (infoType == StringTable.xjd(-301453311))
				{
					return new NumberValue(CellFormatHelper.IsAccountingFormat(cells, row, column, context));
				}
				if (infoType == StringTable.xjd(-301453097))
				{
					return new NumberValue(CellFormatHelper.IsCellLocked(cells, row, column, context));
				}
				if (infoType == StringTable.xjd(-301453287))
				{
					return new StringValue2(CellFormatHelper.GetAlignmentText(cells, row, column, context));
				}
				if (infoType == StringTable.xjd(-301418659))
				{
					// A null contents result becomes NumberValue.aiug.
					FormulaValue2 contents = ValueConverter2.EvaluateCellResult(cells, row, column, true, context);
					if (contents == null)
					{
						return NumberValue.aiug;
					}
					return contents;
				}
				if (infoType == StringTable.xjd(-301453292))
				{
					return new StringValue2(CellFormatHelper.GetCellValueTypeName(cells, row, column, context));
				}
			}
		}
		// An unknown info type still evaluates the reference argument first, so its error, or
		// ErrorValue.agrx for a workbook where abau is false, takes priority over the final
		// ErrorValue.agsc.
		if (args.Length > 1)
		{
			result = ValueConverter2.ResolveErrorChain(args[1], context);
			if (result.nqj() != ValueKind4.Reference)
			{
				return result;
			}
			CellRange area = ((ReferenceExpression)result).GetArea();
			if (area.wsz() != null && !context.alwv.abau((int)area.wsz().bfth))
			{
				return ErrorValue.agrx;
			}
		}
		return ErrorValue.agsc;
	}

	/// <summary>
	/// Unless condition.zja() is true, the condition is linked to each branch through
	/// ValueConverter2.LinkSharedFormula before evaluation. The condition must convert to BoolValue
	/// through uzr(context), or the result is ErrorValue.agsc. The chosen branch is returned as the
	/// argument expression itself, not evaluated here. With one argument, the boolean is returned;
	/// a false condition without a third argument gives BoolValue.FalseInstance.
	/// </summary>
	internal static FormulaValue2 EvaluateIf(FormulaValue2[] args, EvalContext3 context)
	{
		FormulaValue2 condition = args[0];
		if (!condition.zja())
		{
			ValueConverter2.LinkSharedFormula(condition, args[1]);
			if (args.Length > 2)
			{
				ValueConverter2.LinkSharedFormula(condition, args[2]);
			}
		}
		condition = condition.nql(context);
		if (condition.nqn())
		{
			return condition;
		}
		BoolValue flag = condition.uzr(context);
		if (flag == null)
		{
			return ErrorValue.agsc;
		}
		if (args.Length < 2)
		{
			return flag;
		}
		if (flag.IsTrue())
		{
			return args[1];
		}
		if (args.Length > 2)
		{
			return args[2];
		}
		return BoolValue.FalseInstance;
	}

	/// <summary>
	/// Splits text by column and row delimiters, and firstOnly returns just the first piece as a
	/// string. A scalar source is split here into a StringValue2 or an array view. An array source
	/// becomes a CachedCellView over a DeferredArrayFormula that carries the delimiters and flags.
	/// Rows shorter than the longest are filled with padding, which is ErrorValue.agrx unless a
	/// sixth argument is given.
	/// </summary>
	internal static FormulaValue2 EvaluateTextSplit(FormulaValue2[] args, EvalContext3 context, bool firstOnly)
	{
		FormulaValue2 argument;
		string[] parts;
		int columnDelimiterCount;
		Cursor2 source = args[0].nql(context, ArrayFormulaHelpers.bqoc(ScalarLayout));
		// An error-ordered source is marked with IsReversed(true), and its first element is
		// returned.
		if (source.Order() == ValueKind4.Error)
		{
			((ArgumentBase)source).IsReversed(true);
			return source.GetElement(0, 0);
		}
		string[] columnDelimiters;
		int rowDelimiterCount;
		bool ignoreEmpty;
		bool ignoreCase;
		string[] rowDelimiters;
		FormulaValue2 padding;
		string text = null;
		bool perElement = false;
		// The two tests are complementary, so exactly one of text and perElement is set.
		// firstOnly, or a scalar source with a non-zero Order(), reads the text; anything else is
		// deferred.
		if (firstOnly || (source.IsScalar() && source.Order() != 0))
		{
			((ArgumentBase)source).IsReversed(true);
			FormulaValue2 first = source.GetElement(0, 0).nql(context);
			if (first.nqn())
			{
				return first;
			}
			StringValue2 firstText = first.nqk(context);
			if (firstText == null)
			{
				return ErrorValue.agsc;
			}
			text = firstText.bzic();
		}
		else if (!source.IsScalar() || source.Order() == 0)
		{
			perElement = true;
		}
		argument = args[1];
		// A skipped column-delimiter argument is allowed only when a row-delimiter argument
		// follows. Otherwise, the distinct delimiters are gathered, and at least one is needed.
		if (argument.uzr())
		{
			if (args.Length < 3)
			{
				return ErrorValue.agsc;
			}
			columnDelimiterCount = 0;
			columnDelimiters = null;
		}
		else
		{
			Cursor2 delimiterCursor = argument.nql(context, ArrayFormulaHelpers.bqoc(ScalarLayout));
			if (ArrayFormulaHelpers.bqoc(delimiterCursor))
			{
				return delimiterCursor.GetElement(0, 0);
			}
			columnDelimiters = new string[delimiterCursor.Count()];
			argument = CountDistinctDelimiters(delimiterCursor, columnDelimiters, context);
			if (argument.nqn())
			{
				return argument;
			}
			columnDelimiterCount = ((NumberValue)argument).aiuk();
			if (columnDelimiterCount < 1)
			{
				return ErrorValue.agsc;
			}
		}
		ignoreEmpty = false;
		ignoreCase = false;
		padding = ErrorValue.agrx;
		if (args.Length > 2)
		{
			argument = args[2];
			// A skipped row-delimiter argument with no column delimiter leaves nothing to split by
			// and gives ErrorValue.agsc.
			if (argument.uzr())
			{
				if (columnDelimiterCount < 1)
				{
					return ErrorValue.agsc;
				}
				rowDelimiterCount = 0;
				rowDelimiters = null;
			}
			else
			{
				Cursor2 delimiterCursor = argument.nql(context, ArrayFormulaHelpers.bqoc(ScalarLayout));
				if (ArrayFormulaHelpers.bqoc(delimiterCursor))
				{
					return delimiterCursor.GetElement(0, 0);
				}
				rowDelimiters = new string[delimiterCursor.Count()];
				argument = CountDistinctDelimiters(delimiterCursor, rowDelimiters, context);
				if (argument.nqn())
				{
					return argument;
				}
				rowDelimiterCount = ((NumberValue)argument).aiuk();
				if (rowDelimiterCount < 1)
				{
					return ErrorValue.agsc;
				}
			}
			if (args.Length > 3)
			{
				argument = args[3].nql(context);
				if (argument.nqn())
				{
					return argument;
				}
				BoolValue ignoreFlag = argument.uzr(context);
				if (ignoreFlag == null)
				{
					return ErrorValue.agsc;
				}
				if (ignoreFlag.IsTrue())
				{
					ignoreEmpty = true;
				}
				if (args.Length > 4)
				{
					argument = args[4].nql(context);
					if (argument.nqn())
					{
						return argument;
					}
					// Match mode 1 turns on case-insensitive splitting and lets jug.bvcd recount
					// each delimiter list holding more than one entry. Any mode other than 0 or 1
					// gives ErrorValue.agsc.
					NumberValue matchMode = argument.nqj(context, DefaultConversion);
					if (matchMode == null)
					{
						return ErrorValue.agsc;
					}
					int mode = matchMode.aiuk();
					if (mode == 1)
					{
						ignoreCase = true;
						if (columnDelimiterCount > 1)
						{
							columnDelimiterCount = jug.bvcd(columnDelimiters, columnDelimiterCount);
						}
						if (rowDelimiterCount > 1)
						{
							rowDelimiterCount = jug.bvcd(rowDelimiters, rowDelimiterCount);
						}
					}
					else if (mode != 0)
					{
						return ErrorValue.agsc;
					}
					if (args.Length > 5)
					{
						padding = args[5];
					}
				}
			}
			if (rowDelimiterCount > 0)
			{
				if (perElement)
				{
					return new ArrayWrapper(new CachedCellView(ArrayLayout, ValueKind4.Function, source, new FunctionLibrary.DeferredArrayFormula(context, rowDelimiterCount, rowDelimiters, columnDelimiterCount, columnDelimiters, ignoreCase, ignoreEmpty), context));
				}
				// Rows are split first, and no parts at all gives ErrorValue.agse. In firstOnly
				// mode, the first row is split again by columns and its first piece returned, with
				// StringValue2.bzhp for an empty piece.
				parts = jug.bvcd(text, rowDelimiters, rowDelimiterCount, ignoreCase, ignoreEmpty, firstOnly);
				if (parts.Length < 1)
				{
					return ErrorValue.agse;
				}
				if (firstOnly)
				{
					if (parts[0].Length < 1)
					{
						return StringValue2.bzhp;
					}
					if (columnDelimiterCount > 0)
					{
						parts = jug.bvcd(parts[0], columnDelimiters, columnDelimiterCount, ignoreCase, ignoreEmpty, firstOnly);
						if (parts.Length < 1)
						{
							return ErrorValue.agse;
						}
					}
					if (parts[0].Length < 1)
					{
						return StringValue2.bzhp;
					}
					return new StringValue2(parts[0]);
				}
				// Several rows without column delimiters become a vertical list. With column
				// delimiters, each row is split into a jagged grid whose width is the longest row.
				// For example, a,b;c split by comma and semicolon gives rows [a, b] and [c], two
				// columns wide, with the missing cell filled by padding. A single row part falls
				// through to the column split of the whole text.
				if (parts.Length > 1)
				{
					if (columnDelimiterCount < 1)
					{
						FormulaValue2[] rowValues = new FormulaValue2[parts.Length];
						for (int index = rowValues.Length - 1; index > -1; index--)
						{
							rowValues[index] = new StringValue2(parts[index]);
						}
						return new ArrayRangeView(new TermList(rowValues), true, 0, parts.Length, 0, 1, padding, ScalarLayout, ValueKind4.Function, false);
					}
					int maxColumns = 0;
					FormulaValue2[][] grid = new FormulaValue2[parts.Length][];
					for (int rowIndex = parts.Length - 1; rowIndex > -1; rowIndex--)
					{
						string[] cellParts = jug.bvcd(parts[rowIndex], columnDelimiters, columnDelimiterCount, ignoreCase, ignoreEmpty, firstOnly);
						FormulaValue2[] rowCells = new FormulaValue2[cellParts.Length];
						grid[rowIndex] = rowCells;
						for (int cellIndex = rowCells.Length - 1; cellIndex > -1; cellIndex--)
						{
							rowCells[cellIndex] = new StringValue2(cellParts[cellIndex]);
						}
						if (cellParts.Length > maxColumns)
						{
							maxColumns = cellParts.Length;
						}
					}
					return new SubMatrixView(new ArrayCellGrid(grid), 0, parts.Length, 0, maxColumns, padding, ScalarLayout, ValueKind4.Function, false);
				}
			}
		}
		if (perElement)
		{
			return new ArrayWrapper(new CachedCellView(ArrayLayout, ValueKind4.Function, source, new FunctionLibrary.DeferredArrayFormula(context, 0, null, columnDelimiterCount, columnDelimiters, ignoreCase, ignoreEmpty), context));
		}
		string[] columnParts = jug.bvcd(text, columnDelimiters, columnDelimiterCount, ignoreCase, ignoreEmpty, firstOnly);
		if (firstOnly)
		{
			if (columnParts[0].Length < 1)
			{
				return StringValue2.bzhp;
			}
			return new StringValue2(columnParts[0]);
		}
		FormulaValue2[] columnValues = new FormulaValue2[columnParts.Length];
		for (int index = columnValues.Length - 1; index > -1; index--)
		{
			columnValues[index] = new StringValue2(columnParts[index]);
		}
		return new ArrayRangeView(new TermList(columnValues), false, 0, columnParts.Length, 0, 1, padding, ScalarLayout, ValueKind4.Function, false);
	}

	/// <summary>
	/// Fills delimiters with the distinct values from the cursor and returns their count as a
	/// NumberValue, or the first error. The cursor may skip positions, so expectedIndex checks that
	/// linear indices run 0, 1, 2 without gaps. At the first gap, or when fewer elements than the
	/// array length were visited, the cursor's ZeroElement is registered once for the skipped
	/// positions. A count-3 cursor yielding indices 0 and 2 registers element 0, then element 2 and
	/// the zero element.
	/// </summary>
	private static FormulaValue2 CountDistinctDelimiters(Cursor2 cursor, string[] delimiters, EvalContext3 context)
	{
		int count = 0;
		cursor.Reset();
		int expectedIndex = 0;
		while (cursor.MoveNext())
		{
			FormulaValue2 added = RegisterDelimiter(cursor.CurrentElement(), delimiters, count, context);
			if (added.nqn())
			{
				return added;
			}
			if (((BoolValue)added).IsTrue())
			{
				count++;
			}
			if (expectedIndex > -1)
			{
				if (cursor.LinearIndex() != expectedIndex)
				{
					added = RegisterDelimiter(cursor.ZeroElement(), delimiters, count, context);
					if (added.nqn())
					{
						return added;
					}
					if (((BoolValue)added).IsTrue())
					{
						count++;
					}
					expectedIndex = -1;
				}
				else
				{
					expectedIndex++;
				}
			}
		}
		if (expectedIndex > -1 && expectedIndex < delimiters.Length)
		{
			FormulaValue2 added = RegisterDelimiter(cursor.ZeroElement(), delimiters, count, context);
			if (added.nqn())
			{
				return added;
			}
			if (((BoolValue)added).IsTrue())
			{
				count++;
			}
		}
		return new NumberValue(count);
	}

	/// <summary>
	/// Evaluates the element, passes on errors, and requires text whose bzie() is false, or returns
	/// ErrorValue.agsc. The text is compared with ordinal == against the first count entries. A
	/// duplicate returns BoolValue.FalseInstance and stores nothing; a new value is stored at index
	/// count and returns TrueInstance, which tells the caller to advance count.
	/// </summary>
	private static FormulaValue2 RegisterDelimiter(FormulaValue2 value, string[] delimiters, int count, EvalContext3 context)
	{
		value = value.nql(context);
		if (value.nqn())
		{
			return value;
		}
		StringValue2 text = value.nqk(context);
		if (text == null || text.bzie())
		{
			return ErrorValue.agsc;
		}
		string delimiter = text.bzic();
		if (count > 0)
		{
			for (int index = count - 1; index > -1; index--)
			{
				if (delimiters[index] == delimiter)
				{
					return BoolValue.FalseInstance;
				}
			}
		}
		delimiters[count] = delimiter;
		return BoolValue.TrueInstance;
	}

	/// <summary>
	/// The optional second argument must convert to a number in [0, 2), and only an aiuk() of 1
	/// selects the quoted form. In that form, text is wrapped in a table string, with inner
	/// occurrences of that string replaced by another table string. Non-text values and the default
	/// form return the first argument's nqk conversion.
	/// </summary>
	internal static FormulaValue2 EvaluateQuotedValue(FormulaValue2[] args, EvalContext3 context)
	{
		if (args.Length > 1)
		{
			FormulaValue2 value = args[1].nql(context);
			if (value.nqn())
			{
				return value;
			}
			NumberValue format = value.nqj(context, DefaultConversion);
			if (format == null || format.aiuj() >= 2d || format.aiuj() < 0d)
			{
				return ErrorValue.agsc;
			}
			if (format.aiuk() == 1)
			{
				value = args[0].nql(context);
				if (value.nql())
				{
					return new StringValue2(StringTable.xjd(-301352431) + ((StringValue2)value).bzic().Replace(StringTable.xjd(-301352431), StringTable.xjd(-301352354)) + StringTable.xjd(-301352431));
				}
				return value.nqk(context);
			}
		}
		return args[0].nqk(context);
	}

	/// <summary>
	/// Renders a value as text. Without a format argument, or with format 0, a scalar is converted
	/// with nqk, and an array is joined by a StringJoiner using the workbook's list separator
	/// followed by a table string. With format 1, a scalar is wrapped in table strings, and an
	/// array is written as a braced constant using the workbook's array separators.
	/// </summary>
	internal static FormulaValue2 FormatArrayConstant(FormulaValue2[] args, EvalContext3 context)
	{
		Cursor2 cursor = args[0].nql(context, ArrayFormulaHelpers.bqoc(ScalarLayout) | 1);
		if (ArrayFormulaHelpers.bqoc(cursor))
		{
			((ArgumentBase)cursor).IsReversed(true);
			return cursor.GetElement(0, 0);
		}
		FormulaValue2 single = null;
		// A scalar whose first element's nqk() is true gives ErrorValue.agsc before the format
		// argument is read.
		if (cursor.IsScalar())
		{
			((ArgumentBase)cursor).IsReversed(true);
			single = cursor.GetElement(0, 0).nql(context);
			if (single.nqk())
			{
				return ErrorValue.agsc;
			}
		}
		if (args.Length > 1)
		{
			FormulaValue2 formatArgument = args[1].nql(context);
			if (formatArgument.nqn())
			{
				return formatArgument;
			}
			NumberValue format = formatArgument.nqj(context, DefaultConversion);
			if (format == null || format.aiuj() >= 2d || format.aiuj() < 0d)
			{
				return ErrorValue.agsc;
			}
			if (format.aiuk() == 1)
			{
				if (single != null)
				{
					if (single.nql())
					{
						return new StringValue2(StringTable.xjd(-301453202) + ((StringValue2)single).bzic().Replace(StringTable.xjd(-301352431), StringTable.xjd(-301352354)) + StringTable.xjd(-301453211));
					}
					return new StringValue2(StringTable.xjd(-301353930) + single.nqk(context).bzic() + StringTable.xjd(-301353898));
				}
				StringBuilder stringBuilder = new StringBuilder();
				cursor.Reset();
				stringBuilder.Append('{');
				FormulaValue2 element;
				if (cursor.IsColumnVector() || cursor.IsRowVector())
				{
					char separator = cursor.IsColumnVector() ? context.alwv.aayk.ColumnSeparatorOfFormulaArray : context.alwv.aayk.RowSeparatorOfFormulaArray;
					int written = 0;
					while (cursor.MoveNext())
					{
						int index = cursor.LinearIndex();
						if (written < index)
						{
							stringBuilder.Append(separator, index - written + 1);
							written = index + 1;
						}
						else
						{
							stringBuilder.Append(separator);
							written++;
						}
						element = cursor.CurrentElement().nql(context);
						if (element.nql())
						{
							stringBuilder.Append('"');
							stringBuilder.Append(((StringValue2)element).bzic().Replace(StringTable.xjd(-301352431), StringTable.xjd(-301352354)));
							stringBuilder.Append('"');
						}
						else
						{
							stringBuilder.Append(element.nqk(context).bzic());
						}
					}
					if (written < cursor.Count())
					{
						stringBuilder.Append(separator, cursor.Count() - written);
					}
					stringBuilder[stringBuilder.Length - 1] = '}';
					return new StringValue2(stringBuilder.ToString());
				}
				// Two-dimensional arrays are written row by row, and the cursor may skip cells.
				// Each skipped cell is filled with emptyCell, which is the zero element's text
				// followed by the column separator and is built on first need. Each row ends with
				// the row separator, which overwrites a trailing column separator left by filling.
				// A full 2x2 array of 1, 2, 3, 4 with comma and semicolon separators becomes
				// {1,2;3,4}.
				string emptyCell = null;
				char columnSeparator = context.alwv.aayk.ColumnSeparatorOfFormulaArray;
				char rowSeparator = context.alwv.aayk.RowSeparatorOfFormulaArray;
				int currentRow = 0;
				int currentColumn = 0;
				while (cursor.MoveNext())
				{
					int row = cursor.CurrentRow();
					int column = cursor.CurrentColumn();
					if (currentRow < row)
					{
						if (emptyCell == null)
						{
							emptyCell = string.Concat(cursor.ZeroElement().nqk(context).bzic(), columnSeparator.ToString());
						}
						while (currentColumn < cursor.Columns())
						{
							stringBuilder.Append(emptyCell);
							currentColumn++;
						}
						stringBuilder[stringBuilder.Length - 1] = rowSeparator;
						currentRow++;
						for (; currentRow < row; currentRow++)
						{
							currentColumn = 0;
							while (currentColumn < cursor.Columns())
							{
								stringBuilder.Append(emptyCell);
								currentColumn++;
							}
							stringBuilder[stringBuilder.Length - 1] = rowSeparator;
						}
						currentColumn = 0;
					}
					// Skipped cells inside a row are filled up to the element's column. After
					// that, currentColumn points one past the element about to be written.
					if (currentColumn < column)
					{
						if (emptyCell == null)
						{
							emptyCell = string.Concat(cursor.ZeroElement().nqk(context).bzic(), columnSeparator.ToString());
						}
						while (currentColumn < column)
						{
							stringBuilder.Append(emptyCell);
							currentColumn++;
						}
						currentColumn = column + 1;
					}
					else
					{
						currentColumn++;
					}
					element = cursor.CurrentElement().nql(context);
					if (element.nql())
					{
						stringBuilder.Append('"');
						stringBuilder.Append(((StringValue2)element).bzic().Replace(StringTable.xjd(-301352431), StringTable.xjd(-301352354)));
						stringBuilder.Append('"');
					}
					else
					{
						stringBuilder.Append(element.nqk(context).bzic());
					}
					if (currentColumn == cursor.Columns())
					{
						currentRow++;
						currentColumn = 0;
						stringBuilder.Append(rowSeparator);
					}
					else
					{
						stringBuilder.Append(columnSeparator);
					}
				}
				if (currentRow < cursor.Rows())
				{
					if (emptyCell == null)
					{
						emptyCell = string.Concat(cursor.ZeroElement().nqk(context).bzic(), columnSeparator.ToString());
					}
					while (currentColumn < cursor.Columns())
					{
						stringBuilder.Append(emptyCell);
						currentColumn++;
					}
					stringBuilder[stringBuilder.Length - 1] = rowSeparator;
					currentRow++;
					for (; currentRow < cursor.Rows(); currentRow++)
					{
						currentColumn = 0;
						while (currentColumn < cursor.Columns())
						{
							stringBuilder.Append(emptyCell);
							currentColumn++;
						}
						stringBuilder[stringBuilder.Length - 1] = rowSeparator;
					}
				}
				stringBuilder[stringBuilder.Length - 1] = '}';
				return new StringValue2(stringBuilder.ToString());
			}
		}
		if (single != null)
		{
			return single.nqk(context);
		}
		// For the default form of an array, every element is passed through
		// ArrayFormulaHelpers.bqoc into the joiner, and the joined text is taken from it.
		StringJoiner joiner = new StringJoiner(false, string.Concat(context.alwv.aayk.ListSeparator.ToString(), StringTable.xjd(-301352415)), true, new StringBuilder());
		ArrayFormulaHelpers.bqoc(cursor, joiner, context, true);
		return joiner.Take();
	}

	/// <summary>
	/// Concatenates the text of a reference's cells. An input that fails to resolve returns
	/// NullTypeMarker.NullRef rather than the error. With no sheet info, context.adrp is read. A
	/// workbook where context.alwv.abau is false is read through a cursor that appends only text
	/// elements. A multi-sheet span visits sheets bfti through bftj in order. Sheet reads pass a
	/// CellTextCollector to Cells.cbmz over the area's CellArea.
	/// </summary>
	internal static FormulaValue2 ConcatenateReferenceText(FormulaValue2 argument, EvalContext3 context)
	{
		FormulaValue2 value = ValueConverter2.ResolveErrorChain(argument, context);
		if (value.nqn())
		{
			return NullTypeMarker.NullRef;
		}
		ReferenceExpression reference = (ReferenceExpression)value;
		CellRange area = reference.GetArea();
		ArrayCellInfo info = area.wst(context);
		CellArea cellArea = area.wtu();
		StringBuilder stringBuilder = new StringBuilder();
		if (info == null)
		{
			context.adrp.Cells.cbmz(cellArea, new FunctionLibrary.CellTextCollector(context.adrp, stringBuilder, context), false, false);
		}
		else if (!context.alwv.abau((int)info.bfth))
		{
			Cursor2 cursor = reference.GetReference(context, ArrayFormulaHelpers.bqoc(ScalarLayout));
			cursor.Reset();
			while (cursor.MoveNext())
			{
				FormulaValue2 element = cursor.CurrentElement().nql(context);
				if (element.nql())
				{
					stringBuilder.Append(((StringValue2)element).bzic());
				}
			}
		}
		else if (info.bfti != info.bftj)
		{
			for (int sheetIndex = info.bfti; sheetIndex <= info.bftj; sheetIndex++)
			{
				Worksheet worksheet = context.alwv.aayh[sheetIndex];
				worksheet.Cells.cbmz(cellArea, new FunctionLibrary.CellTextCollector(worksheet, stringBuilder, context), false, false);
			}
		}
		else
		{
			Worksheet worksheet = context.alwv.aayh[(int)info.bfti];
			worksheet.Cells.cbmz(cellArea, new FunctionLibrary.CellTextCollector(worksheet, stringBuilder, context), false, false);
		}
		// When nothing was collected, the result is StringValue2.bzhp.
		if (stringBuilder.Length < 1)
		{
			return StringValue2.bzhp;
		}
		return new StringValue2(stringBuilder.ToString());
	}

	/// <summary>
	/// Uses .NET Regex pattern syntax. REGEXTEST returns whether the pattern matches, with an
	/// optional ignore-case flag. For the other functions, a mode number and then a case flag
	/// follow the texts. REGEXREPLACE uses mode 0 for all matches and n or -n for the nth match
	/// from the start or end. Extraction uses 0 for the first match, 1 for all matches, and any
	/// other value for the first match's groups.
	/// </summary>
	public static FormulaValue2 EvaluateRegexFunction(WorksheetFunctionCode code, FormulaValue2[] args, EvalContext3 context, int textCount)
	{
		string[] texts = new string[textCount];
		ErrorValue error = ValueConverter2.CollectStrings(args, context, 0, texts);
		if (error != null)
		{
			return error;
		}
		bool ignoreCase = false;
		if (code == WorksheetFunctionCode.REGEXTEST)
		{
			if (args.Length > 2)
			{
				FlagSet2 caseFlags = FlagSet2.ajss(1);
				error = ValueConverter2.CollectBooleans(args, context, 2, caseFlags);
				if (error != null)
				{
					return error;
				}
				ignoreCase = caseFlags[0];
			}
			return BoolValue.Of(Regex.IsMatch(texts[0], texts[1], ignoreCase ? RegexOptions.IgnoreCase : RegexOptions.None));
		}
		int mode = 0;
		if (args.Length > textCount)
		{
			double[] modeNumbers = new double[1];
			error = ValueConverter2.CollectNumbers(args, context, textCount, modeNumbers, DefaultConversion);
			if (error != null)
			{
				return error;
			}
			// The mode is truncated to an int, so 1.9 counts as mode 1.
			mode = (int)modeNumbers[0];
			if (args.Length > textCount + 1)
			{
				FlagSet2 caseFlags = FlagSet2.ajss(1);
				error = ValueConverter2.CollectBooleans(args, context, textCount + 1, caseFlags);
				if (error != null)
				{
					return error;
				}
				ignoreCase = caseFlags[0];
			}
		}
		if (code == WorksheetFunctionCode.REGEXREPLACE)
		{
			// Mode 0 goes through Regex.Replace, which expands $ substitutions such as $1 in the
			// replacement. The single-match path below appends the replacement literally.
			if (mode == 0)
			{
				return new StringValue2(Regex.Replace(texts[0], texts[1], texts[2], ignoreCase ? RegexOptions.IgnoreCase : RegexOptions.None));
			}
			Regex regex = new Regex(texts[1], ignoreCase ? RegexOptions.IgnoreCase : RegexOptions.None);
			string text = texts[0];
			MatchCollection matchCollection = regex.Matches(text);
			// A negative mode counts from the end. For a1b2c3 with pattern \d and mode -1, there
			// are three matches, mode becomes 3 - 1 = 2, and the third match, 3, is replaced. A
			// mode beyond the match count in either direction returns the text unchanged.
			if (mode < 0)
			{
				mode = -mode;
				if (mode > matchCollection.Count)
				{
					return new StringValue2(text);
				}
				mode = matchCollection.Count - mode;
			}
			else
			{
				if (mode > matchCollection.Count)
				{
					return new StringValue2(text);
				}
				mode--;
			}
			StringBuilder stringBuilder = new StringBuilder();
			// The chosen match is spliced out by keeping the text before it, appending the
			// replacement and then the text after its end.
			Match match = matchCollection[mode];
			stringBuilder.Append(text, 0, match.Index);
			stringBuilder.Append(texts[2]);
			mode = match.Index + match.Length;
			stringBuilder.Append(text, mode, text.Length - mode);
			text = stringBuilder.ToString();
			return new StringValue2(text);
		}
		Regex extractRegex = new Regex(texts[1], ignoreCase ? RegexOptions.IgnoreCase : RegexOptions.None);
		string source = texts[0];
		// Mode 1 returns a single match as a string. Otherwise it returns a horizontal array of
		// all matches, which is zero-length when nothing matches.
		if (mode == 1)
		{
			MatchCollection matches = extractRegex.Matches(source);
			if (matches.Count == 1)
			{
				Match onlyMatch = matches[0];
				return new StringValue2(source.Substring(onlyMatch.Index, onlyMatch.Length));
			}
			FormulaValue2[] matchValues = new FormulaValue2[matches.Count];
			for (int index = 0; index < matchValues.Length; index++)
			{
				Match current = matches[index];
				matchValues[index] = new StringValue2(source.Substring(current.Index, current.Length));
			}
			return new ArrayRangeView(new TermList(matchValues), false, ArrayLayout, ValueKind4.Function, false);
		}
		// Other modes need a first match, or the result is ErrorValue.agrx. Mode 0 returns that
		// match. Any other mode returns its groups with group 0, the whole match, first, or just
		// the whole match when the pattern has no capture groups.
		Match firstMatch = extractRegex.Match(source);
		if (!firstMatch.Success)
		{
			return ErrorValue.agrx;
		}
		if (mode == 0)
		{
			return new StringValue2(source.Substring(firstMatch.Index, firstMatch.Length));
		}
		GroupCollection groups = firstMatch.Groups;
		if (groups.Count == 1)
		{
			return new StringValue2(groups[0].Value);
		}
		FormulaValue2[] groupValues = new FormulaValue2[groups.Count];
		for (int index = 0; index < groupValues.Length; index++)
		{
			groupValues[index] = new StringValue2(groups[index].Value);
		}
		return new ArrayRangeView(new TermList(groupValues), false, ArrayLayout, ValueKind4.Function, false);
	}

	/// <summary>
	/// Parses text as a number and then as a date. Separators default to format.xoy().wgm() for the
	/// decimal and wgn() for the group, and a space as the decimal argument also means the default.
	/// When only a decimal separator is given and it equals the default group character, the group
	/// separator becomes the default decimal character, so the two differ.
	/// </summary>
	internal static FormulaValue2 ParseNumberOrDate(FormulaValue2[] args, EvalContext3 context)
	{
		string[] texts = new string[Math.Min(args.Length, 3)];
		ErrorValue error = ValueConverter2.CollectStrings(args, context, 0, texts);
		if (error != null)
		{
			return error;
		}
		ChartFormat format = context.alwv.aayj;
		char decimalSeparator;
		char groupSeparator;
		string text;
		if (texts.Length > 1)
		{
			text = texts[1];
			if (string.IsNullOrEmpty(text))
			{
				return ErrorValue.agsc;
			}
			decimalSeparator = text[0];
			if (decimalSeparator == ' ')
			{
				decimalSeparator = format.xoy().wgm();
			}
			if (texts.Length > 2)
			{
				text = texts[2];
				if (string.IsNullOrEmpty(text))
				{
					return ErrorValue.agsc;
				}
				groupSeparator = text[0];
			}
			else if (decimalSeparator == format.xoy().wgn())
			{
				groupSeparator = format.xoy().wgm();
			}
			else
			{
				groupSeparator = format.xoy().wgn();
			}
		}
		else
		{
			decimalSeparator = format.xoy().wgm();
			groupSeparator = format.xoy().wgn();
		}
		// After a table string is removed everywhere, a group separator found after the first
		// decimal separator gives ErrorValue.agsc, unless the group separator is a space; all
		// group separators are then removed. If the text is then 1.234,5 with decimal ',' and
		// group '.', it becomes 1234,5, while 1,5.3 is rejected.
		text = texts[0].Replace(StringTable.xjd(-301352415), string.Empty);
		if (groupSeparator != ' ')
		{
			int decimalIndex = text.IndexOf(decimalSeparator);
			if (decimalIndex > -1 && text.IndexOf(groupSeparator) > decimalIndex)
			{
				return ErrorValue.agsc;
			}
			text = text.Replace(groupSeparator.ToString(), string.Empty);
		}
		// Text that becomes empty gives NumberValue.aiug.
		if (string.IsNullOrEmpty(text))
		{
			return NumberValue.aiug;
		}
		// Parsing uses a locked copy of the workbook's session options with no handler. New
		// FormatSettings with the chosen separators are built only when the decimal separator
		// differs from the default.
		SessionOptions2 options = new SessionOptions2();
		options.CopyFrom(format.xoz());
		options.SetIsLocked(true);
		options.SetHandler((ConnectionHandler)null);
		FormatSettings settings;
		if (decimalSeparator != format.xoy().wgm())
		{
			settings = new FormatSettings(format.xoy(), decimalSeparator, groupSeparator);
		}
		else
		{
			settings = format.xoy();
		}
		// A number parse wins. A date parse is rejected when the style has both date-order flags,
		// and is otherwise converted through context.alxd.
		object parsed = new FirstStyleParser(options, settings).ParseObject(text);
		if (parsed != null)
		{
			return ValueConverter2.ToNumberFromDouble((double)parsed);
		}
		parsed = new SecondStyleParser(options, settings).ParseObject(text);
		if (parsed != null)
		{
			ParsedStyle style = format.xpb().axkp();
			if (style.HasFlag(FirstDateOrderFlag) && style.HasFlag(SecondDateOrderFlag))
			{
				return ErrorValue.agsc;
			}
			return ValueConverter2.ToNumberFromDouble(context.alxd((DateTime)parsed));
		}
		return ErrorValue.agsc;
	}

	/// <summary>
	/// All four parameters default to 1, and only the supplied ones are overwritten. Rows and
	/// columns are truncated and must be at least 1. One cell returns the start number itself. One
	/// row or one column gives an ArithmeticSequence, horizontal or vertical, and anything larger
	/// gives an ArithmeticArray; SEQUENCE(3) takes the vertical path with start 1 and step 1.
	/// </summary>
	internal static FormulaValue2 EvaluateSequence(FormulaValue2[] args, EvalContext3 context)
	{
		double[] numbers = new double[4];
		ArrayUtil.FillDoubles(numbers, 0, numbers.Length, 1.0);
		ErrorValue error = ValueConverter2.CollectNumbersInRange(args, context, 0, numbers, 0, Math.Min(args.Length, numbers.Length), DefaultConversion);
		if (error != null)
		{
			return error;
		}
		int rows = (int)numbers[0];
		if (rows < 1)
		{
			return ErrorValue.agsc;
		}
		int columns = (int)numbers[1];
		if (columns < 1)
		{
			return ErrorValue.agsc;
		}
		double start = numbers[2];
		double step = numbers[3];
		if (rows == 1)
		{
			if (columns == 1)
			{
				return new NumberValue(start);
			}
			return new ArrayWrapper(new ArithmeticSequence(columns, false, start, step));
		}
		if (columns == 1)
		{
			return new ArrayWrapper(new ArithmeticSequence(rows, true, start, step));
		}
		return new ArrayWrapper(new ArithmeticArray(rows, columns, start, step));
	}

	/// <summary>
	/// The count defaults are the array's own size, so an omitted column count keeps every column.
	/// A positive count keeps the first n rows or columns, capped at the size. A negative count
	/// keeps the last |n|, or everything when |n| exceeds the size. Zero gives ErrorValue.agse.
	/// With 5 rows, -2 gives startRow 3 and 2 rows, and -7 keeps all 5 rows from row 0.
	/// </summary>
	internal static FormulaValue2 EvaluateTakeArray(FormulaValue2[] args, EvalContext3 context)
	{
		Cursor2 cursor = args[0].nql(context, ArrayFormulaHelpers.bqoc(ScalarLayout));
		if (ArrayFormulaHelpers.bqoc(cursor))
		{
			((ArgumentBase)cursor).IsReversed(true);
			return cursor.GetElement(0, 0);
		}
		double[] numbers = new double[args.Length - 1];
		int rows = cursor.Rows();
		int columns = cursor.Columns();
		numbers[0] = rows;
		if (numbers.Length > 1)
		{
			numbers[1] = columns;
		}
		FormulaValue2 error = ValueConverter2.CollectNumbersInRange(args, context, 1, numbers, 0, numbers.Length, DefaultConversion);
		if (error != null)
		{
			return error;
		}
		int startRow = (int)numbers[0];
		if (startRow < 0)
		{
			startRow = -startRow;
			if (startRow > rows)
			{
				startRow = 0;
			}
			else
			{
				rows = startRow;
				startRow = cursor.Rows() - startRow;
			}
		}
		else
		{
			if (startRow == 0)
			{
				return ErrorValue.agse;
			}
			if (startRow < rows)
			{
				rows = startRow;
			}
			startRow = 0;
		}
		int startColumn = 0;
		if (numbers.Length > 1)
		{
			startColumn = (int)numbers[1];
			if (startColumn < 0)
			{
				startColumn = -startColumn;
				if (startColumn > columns)
				{
					startColumn = 0;
				}
				else
				{
					columns = startColumn;
					startColumn = cursor.Columns() - startColumn;
				}
			}
			else
			{
				if (startColumn == 0)
				{
					return ErrorValue.agse;
				}
				if (startColumn < columns)
				{
					columns = startColumn;
				}
				startColumn = 0;
			}
		}
		return new ArrayWrapper(cursor.SubWith(startRow, startColumn, rows, columns, ArrayLayout, ValueKind4.Function));
	}

	/// <summary>
	/// Defaults are rows 1, columns 1, minimum 0, maximum 1 and a fifth number of 0. When
	/// DoubleFormatter.stu is false for the fifth number, whole numbers are produced: both bounds
	/// must be integral and maximum must not be below minimum, or the result is ErrorValue.agsc.
	/// Equal bounds give a constant. A one-cell result is drawn here from CellsHelper.cbos; larger
	/// results come from the random cursors.
	/// </summary>
	internal static FormulaValue2 EvaluateRandomArray(FormulaValue2[] args, EvalContext3 context)
	{
		double[] numbers = new double[5];
		numbers[0] = 1.0;
		numbers[1] = 1.0;
		numbers[3] = 1.0;
		ErrorValue error = ValueConverter2.CollectNumbersInRange(args, context, 0, numbers, 0, Math.Min(args.Length, numbers.Length), DefaultConversion);
		if (error != null)
		{
			return error;
		}
		int rows = (int)numbers[0];
		if (rows < 1)
		{
			return ErrorValue.agsc;
		}
		int columns = (int)numbers[1];
		if (columns < 1)
		{
			return ErrorValue.agsc;
		}
		if (!DoubleFormatter.stu(numbers[4]))
		{
			int minimum = (int)numbers[2];
			if (minimum != numbers[2])
			{
				return ErrorValue.agsc;
			}
			int maximum = (int)numbers[3];
			if (maximum < minimum || maximum != numbers[3])
			{
				return ErrorValue.agsc;
			}
			if (minimum == maximum)
			{
				if (rows == 1 && columns == 1)
				{
					return new NumberValue(minimum);
				}
				return new ArrayRange(new NumberValue(minimum), rows, columns, ScalarLayout, ValueKind4.Function, false);
			}
			// Random.Next excludes its upper bound, so maximum is raised by 1 first. Bounds 1 and
			// 6 call Next(1, 7), which can return 6.
			maximum++;
			if (rows == 1)
			{
				if (columns == 1)
				{
					return new NumberValue(Aspose.Cells.CellsHelper.cbos.Next(minimum, maximum));
				}
				FunctionLibrary rowLibrary = new FunctionLibrary();
				return new ArrayWrapper(rowLibrary.CreateIntegerRandomVector(columns, false, minimum, maximum, context));
			}
			FunctionLibrary integerLibrary = new FunctionLibrary();
			if (columns == 1)
			{
				return new ArrayWrapper(integerLibrary.CreateIntegerRandomVector(rows, true, minimum, maximum, context));
			}
			return new ArrayWrapper(integerLibrary.CreateIntegerRandomGrid(rows, columns, minimum, maximum, context));
		}
		// In the non-integer path, a negative range gives ErrorValue.agsc, and a range for which
		// stu is true gives a constant start. A single value is start + NextDouble() * range,
		// which lies in [start, start + range).
		double start = numbers[2];
		double range = numbers[3] - start;
		if (range < 0.0)
		{
			return ErrorValue.agsc;
		}
		if (DoubleFormatter.stu(range))
		{
			if (rows == 1 && columns == 1)
			{
				return new NumberValue(start);
			}
			return new ArrayRange(new NumberValue(start), rows, columns, ScalarLayout, ValueKind4.Function, false);
		}
		if (rows == 1)
		{
			if (columns == 1)
			{
				return new NumberValue(start + Aspose.Cells.CellsHelper.cbos.NextDouble() * range);
			}
			FunctionLibrary rowLibrary = new FunctionLibrary();
			return new ArrayWrapper(rowLibrary.CreateDoubleRandomVector(columns, false, start, numbers[3], context));
		}
		FunctionLibrary doubleLibrary = new FunctionLibrary();
		if (columns == 1)
		{
			return new ArrayWrapper(doubleLibrary.CreateDoubleRandomVector(rows, true, start, numbers[3], context));
		}
		return new ArrayWrapper(doubleLibrary.CreateDoubleRandomGrid(rows, columns, start, numbers[3], context));
	}

	/// <summary>
	/// Returns the target size, not the expanded array. Sizes default to the current rows and
	/// columns and are read from args[1] onward, args.Length - 2 values with SizeConversion.
	/// Shrinking either dimension gives ErrorValue.agsc. The size is handed back as the left and
	/// right operands of a ReferenceOperator made by CreateDivide.
	/// </summary>
	internal static FormulaValue2 EvaluateExpandArray(Cursor2 cursor, FormulaValue2[] args, EvalContext3 context)
	{
		if (cursor.Order() == ValueKind4.Error)
		{
			return cursor.GetElement(0, 0);
		}
		double[] size = new double[]
		{
			cursor.Rows(),
			cursor.Columns()
		};
		ErrorValue error = ValueConverter2.CollectNumbersInRange(args, context, 1, size, 0, args.Length - 2, SizeConversion);
		if (error != null)
		{
			return error;
		}
		if ((int)size[0] < cursor.Rows() || (int)size[1] < cursor.Columns())
		{
			return ErrorValue.agsc;
		}
		ReferenceOperator result = ReferenceOperator.CreateDivide();
		result.SetLeft(new NumberValue(size[0]));
		result.SetRight(new NumberValue(size[1]));
		return result;
	}

	/// <summary>
	/// Produces the expanded cursor. An unchanged size returns the cursor itself, and errors come
	/// back wrapped in an ArrayReference with ArrayLayout. Growing only columns, only rows, or both
	/// picks one of the ArrayFormulaHelpers builders bqoc, bqod or bqoe, each receiving the fourth
	/// argument or ErrorValue.agrx as filler. Going from 2x3 to 4x3 keeps three columns, so bqoe is
	/// called with 4.
	/// </summary>
	internal static Cursor2 EvaluateArrayExtract(FormulaValue2[] args, EvalContext3 context)
	{
		Cursor2 cursor = args[0].nql(context, ArrayFormulaHelpers.bqoc(ScalarLayout));
		if (cursor.Order() == ValueKind4.Error)
		{
			return cursor;
		}
		double[] size = new double[]
		{
			cursor.Rows(),
			cursor.Columns()
		};
		ErrorValue error = ValueConverter2.CollectNumbersInRange(args, context, 1, size, 0, args.Length - 2, SizeConversion);
		if (error != null)
		{
			return new ArrayReference(error, ArrayLayout, ValueKind4.Function, false);
		}
		if ((int)size[0] < cursor.Rows() || (int)size[1] < cursor.Columns())
		{
			return new ArrayReference(ErrorValue.agsc, ArrayLayout, ValueKind4.Function, false);
		}
		int count = (int)size[0];
		if (count == cursor.Rows())
		{
			count = (int)size[1];
			if (count == cursor.Columns())
			{
				return cursor;
			}
			if (cursor.IsColumnVector())
			{
				return ArrayFormulaHelpers.bqoc(ArrayLayout, ValueKind4.Function, cursor, (args.Length > 3) ? args[3] : ErrorValue.agrx, count);
			}
			return ArrayFormulaHelpers.bqod(ArrayLayout, ValueKind4.Function, cursor, (args.Length > 3) ? args[3] : ErrorValue.agrx, count);
		}
		int columns = (int)size[1];
		if (columns == cursor.Columns())
		{
			if (columns == 1)
			{
				return ArrayFormulaHelpers.bqoc(ArrayLayout, ValueKind4.Function, cursor, (args.Length > 3) ? args[3] : ErrorValue.agrx, count);
			}
			return ArrayFormulaHelpers.bqoe(ArrayLayout, ValueKind4.Function, cursor, (args.Length > 3) ? args[3] : ErrorValue.agrx, count);
		}
		return ArrayFormulaHelpers.bqoc(ArrayLayout, ValueKind4.Function, cursor, (args.Length > 3) ? args[3] : ErrorValue.agrx, count, columns);
	}

	/// <summary>
	/// Requires a vector, or the result is ErrorValue.agsc, and a count of at least 1, or
	/// ErrorValue.agsa. A count covering all elements, or a count of 1, returns the vector itself
	/// when its orientation already matches that case for byRow, and the AsRowMajor view otherwise.
	/// A scalar with a large count returns its element. Other counts build a jtk over the vector
	/// with the third argument, or ErrorValue.agrx, as filler.
	/// </summary>
	internal static FormulaValue2 EvaluateArrayIndexSlice(FormulaValue2[] args, EvalContext3 context, bool byRow)
	{
		Cursor2 cursor = args[0].nql(context, ArrayFormulaHelpers.bqoc(ScalarLayout));
		if (!cursor.IsColumnVector() && !cursor.IsRowVector())
		{
			return ErrorValue.agsc;
		}
		NumberValue countValue = args[1].nqj(context, DefaultConversion);
		if (countValue == null)
		{
			return ErrorValue.agsc;
		}
		int count = countValue.aiuk();
		if (count < 1)
		{
			return ErrorValue.agsa;
		}
		if (count >= cursor.Count())
		{
			if (cursor.IsScalar())
			{
				((ArgumentBase)cursor).IsReversed(true);
				return cursor.GetElement(0, 0);
			}
			if (byRow)
			{
				if (cursor.IsRowVector())
				{
					return new ArrayWrapper(cursor);
				}
			}
			else if (cursor.IsColumnVector())
			{
				return new ArrayWrapper(cursor);
			}
			return new ArrayWrapper(cursor.AsRowMajor());
		}
		if (count == 1)
		{
			if (byRow)
			{
				if (cursor.IsColumnVector())
				{
					return new ArrayWrapper(cursor);
				}
			}
			else if (cursor.IsRowVector())
			{
				return new ArrayWrapper(cursor);
			}
			return new ArrayWrapper(cursor.AsRowMajor());
		}
		return new ArrayWrapper(new jtk(cursor, (args.Length > 2) ? args[2] : ErrorValue.agrx, count, byRow));
	}

	/// <summary>
	/// Builds count integers by adding step to start repeatedly; a count of 0 gives an empty list.
	/// </summary>
	private static FormulaValue2 CreateIntSequence(int start, int step, int count, bool vertical)
	{
		int[] values = new int[count];
		for (int index = 0; index < count; index++)
		{
			values[index] = start;
			start += step;
		}
		return new ArrayRangeView(new IntArray(values), vertical, ScalarLayout, ValueKind4.Function, false);
	}

	/// <summary>
	/// Values are accumulated by repeated addition, so rounding error builds up: start 0 with step
	/// 0.1 gives 0.30000000000000004 as the fourth value.
	/// </summary>
	private static FormulaValue2 CreateDoubleSequence(double start, double step, int count, bool vertical)
	{
		double[] values = new double[count];
		for (int index = 0; index < count; index++)
		{
			values[index] = start;
			start += step;
		}
		return new ArrayRangeView(new NumericArray(values), vertical, ScalarLayout, ValueKind4.Function, false);
	}

	/// <summary>
	/// Fewer than ten digits are padded with zeros to places, or rejected with ErrorValue.agsa when
	/// they need more than places, so 101 with places 5 gives 00101. Exactly ten digits pass
	/// unchanged. Longer inputs keep their last ten digits and ignore places, which is how negative
	/// two's-complement results come out.
	/// </summary>
	private static FormulaValue2 PadBaseResult(string digits, int places)
	{
		if (digits.Length < 10)
		{
			if (digits.Length > places)
			{
				return ErrorValue.agsa;
			}
			digits = digits.PadLeft(places, '0');
		}
		else if (digits.Length > 10)
		{
			digits = digits.Substring(digits.Length - 10, 10);
		}
		return new StringValue2(digits);
	}

	/// <summary>
	/// Without places, the converted digits are trimmed to their last ten. With places, the first
	/// number must be in [1, 11) and is truncated before padding.
	/// </summary>
	private static FormulaValue2 ConvertBaseWithPlaces(string digits, int fromBase, int toBase, double[] places)
	{
		if (places == null)
		{
			string text = SpecialFunctions2.ConvertBase(digits, fromBase, toBase);
			if (text.Length > 10)
			{
				text = text.Substring(text.Length - 10, 10);
			}
			return new StringValue2(text);
		}
		if (places[0] < 1.0 || places[0] >= 11.0)
		{
			return ErrorValue.agsa;
		}
		return PadBaseResult(SpecialFunctions2.ConvertBase(digits, fromBase, toBase), (int)places[0]);
	}

	/// <summary>
	/// Formats the absolute value with a table pattern plus one '0' per decimal, then wraps
	/// negatives in two table strings. A negative decimal count first rounds half up to that power
	/// of ten: 1234.567 with -2 gives (int)(12.34567 + 0.5) * 100 = 1200. The wrapping is skipped
	/// when the rounded value is 0; -4 with -1 rounds to 0 and is not wrapped.
	/// </summary>
	private static string FormatDollar(double value, int decimals, EvalContext3 context)
	{
		bool negative = false;
		if (value < 0.0)
		{
			negative = true;
			value = Math.Abs(value);
		}
		string text;
		if (decimals > 0)
		{
			text = StringTable.xjd(-301453220) + new string('0', decimals);
		}
		else
		{
			if (decimals < 0)
			{
				value = (int)(value / Math.Pow(10.0, (double)(-decimals)) + 0.5) * Math.Pow(10.0, (double)(-decimals));
			}
			text = StringTable.xjd(-301453234);
		}
		text = context.alwv.abai(text, TypeCode.Double, value).brtp();
		if (negative && value > 0.0)
		{
			return StringTable.xjd(-301355190) + text + StringTable.xjd(-301355198);
		}
		return text;
	}

	/// <summary>
	/// Picks one of two table patterns by noCommas, then appends a table string and one '0' per
	/// decimal. Negative decimals round half away from zero before formatting. With -2 the scale is
	/// 0.01, so 1234.5 becomes (int)(12.345 + 0.5) / 0.01 = 1200, and -1250 becomes (int)(-13) /
	/// 0.01 = -1300.
	/// </summary>
	private static string FormatFixed(double value, int decimals, bool noCommas, EvalContext3 context)
	{
		string text;
		if (noCommas)
		{
			text = StringTable.xjd(-301355666);
		}
		else
		{
			text = StringTable.xjd(-301414771);
		}
		if (decimals > 0)
		{
			text = text + StringTable.xjd(-301356944) + new string('0', decimals);
		}
		else if (decimals < 0)
		{
			double scale = Math.Pow(10.0, (double)decimals);
			if (value > 0.0)
			{
				value = (int)(value * scale + 0.5) / scale;
			}
			else
			{
				value = (int)(value * scale - 0.5) / scale;
			}
		}
		return context.alwv.abai(text, TypeCode.Double, value).brtp();
	}

	/// <summary>
	/// Maps a non-zero size to an int. Values of 1 or more are truncated (3.9 to 3), values in (0,
	/// 1) become -2, values in (-1, 0) become 2, values in (-2, -1] become 1, and values of -2 or
	/// less are truncated (-3.7 to -3). EvaluateOffset treats a non-positive result as growing up
	/// or left from the shifted corner.
	/// </summary>
	private static int ToOffsetSize(double value)
	{
		if (value >= 1.0)
		{
			return (int)value;
		}
		if (value > 0.0)
		{
			return -2;
		}
		if (value > -1.0)
		{
			return 2;
		}
		if (value > -2.0)
		{
			return 1;
		}
		return (int)value;
	}

	/// <summary>
	/// The four factories each pass CellsHelper.cbos, so every random cursor draws from that one
	/// generator.
	/// </summary>
	private Cursor2 CreateDoubleRandomGrid(int rows, int columns, double minimum, double maximum, EvalContext3 context)
	{
		return new FunctionLibrary.DoubleRandomScalar(rows, columns, Aspose.Cells.CellsHelper.cbos, minimum, maximum);
	}

	private Cursor2 CreateDoubleRandomVector(int count, bool vertical, double minimum, double maximum, EvalContext3 context)
	{
		return new FunctionLibrary.DoubleRandomArray(count, vertical, Aspose.Cells.CellsHelper.cbos, minimum, maximum);
	}

	private Cursor2 CreateIntegerRandomGrid(int rows, int columns, int minimum, int maximum, EvalContext3 context)
	{
		return new FunctionLibrary.IntegerRandomScalar(rows, columns, Aspose.Cells.CellsHelper.cbos, minimum, maximum);
	}

	private Cursor2 CreateIntegerRandomVector(int count, bool vertical, int minimum, int maximum, EvalContext3 context)
	{
		return new FunctionLibrary.IntegerRandomArray(count, vertical, Aspose.Cells.CellsHelper.cbos, minimum, maximum);
	}

	/// <summary>
	/// Captures the split settings EvaluateTextSplit uses for an array source and is handed to
	/// CachedCellView together with the source cursor. The row count is 0 and the row list null
	/// when only column delimiters were given.
	/// </summary>
	private sealed class DeferredArrayFormula : ArgumentEvaluator, FormulaCopy
	{
		private readonly EvalContext3 context;
		private readonly int rowDelimiterCount;
		private readonly string[] rowDelimiters;
		private readonly int columnDelimiterCount;
		private readonly string[] columnDelimiters;
		private readonly bool ignoreCase;
		private readonly bool ignoreEmpty;

		internal DeferredArrayFormula(EvalContext3 context, int rowDelimiterCount, string[] rowDelimiters, int columnDelimiterCount, string[] columnDelimiters, bool ignoreCase, bool ignoreEmpty)
		{
			this.context = context;
			this.rowDelimiterCount = rowDelimiterCount;
			this.rowDelimiters = rowDelimiters;
			this.columnDelimiterCount = columnDelimiterCount;
			this.columnDelimiters = columnDelimiters;
			this.ignoreCase = ignoreCase;
			this.ignoreEmpty = ignoreEmpty;
		}
	}

	/// <summary>
	/// A grid of random integers. maxValue arrives already raised by 1 from EvaluateRandomArray,
	/// which Random.Next(minValue, maxValue) needs because its upper bound is exclusive.
	/// </summary>
	private sealed class IntegerRandomScalar : FunctionLibrary.RandomScalarBase
	{
		private readonly int minValue;
		private readonly int maxValue;

		internal IntegerRandomScalar(int rows, int columns, Random random, int minValue, int maxValue) : base(rows, columns, random)
		{
			this.minValue = minValue;
			this.maxValue = maxValue;
		}

		/// <summary>
		/// Transpose and Diagonal both build a new grid from base.apua and base.apub, with the same
		/// generator and bounds.
		/// </summary>
		public override Cursor2 Transpose()
		{
			return new FunctionLibrary.IntegerRandomScalar(base.apua, base.apub, random, minValue, maxValue);
		}

		public override Cursor2 Diagonal(EvalContext3 context)
		{
			return new FunctionLibrary.IntegerRandomScalar(base.apua, base.apub, random, minValue, maxValue);
		}

		protected override double NextValue()
		{
			return random.Next(minValue, maxValue);
		}

		/// <summary>
		/// Builds a vector sibling that shares the generator and the bounds.
		/// </summary>
		protected override Cursor2 CreateSibling(int count, bool vertical)
		{
			return new FunctionLibrary.IntegerRandomArray(count, vertical, random, minValue, maxValue);
		}
	}

	/// <summary>
	/// A vector of random doubles that stores the minimum and the width, maximum - minimum, rather
	/// than the maximum.
	/// </summary>
	private sealed class DoubleRandomArray : FunctionLibrary.RandomArrayBase
	{
		private readonly double minimum;
		private readonly double range;

		internal DoubleRandomArray(int count, bool vertical, Random random, double minimum, double maximum) : base(count, vertical, random)
		{
			this.minimum = minimum;
			range = maximum - minimum;
		}
	}

	/// <summary>
	/// Base for random vectors: ScalarLayout, function kind, a count, an orientation and the Random
	/// passed in.
	/// </summary>
	private abstract class RandomArrayBase : RepeatCursorBase
	{
		protected readonly Random random;

		protected abstract double GenerateDouble();

		protected RandomArrayBase(int count, bool vertical, Random random) : base(ScalarLayout, ValueKind4.Function, count, vertical)
		{
			this.random = random;
		}
	}

	/// <summary>
	/// Base for random grids. The copy constructor copies the Random reference, so a copy shares
	/// the generator with its source.
	/// </summary>
	private abstract class RandomScalarBase : GridCursorBase
	{
		protected readonly Random random;

		protected abstract double NextValue();

		protected abstract Cursor2 CreateSibling(int count, bool vertical);

		protected RandomScalarBase(int rows, int columns, Random random) : base(ScalarLayout, ValueKind4.Function, rows, columns)
		{
			this.random = random;
		}

		protected RandomScalarBase(FunctionLibrary.RandomScalarBase source) : base(source)
		{
			random = source.random;
		}
	}

	/// <summary>
	/// The IMatcher that ConcatenateReferenceText passes to Cells.cbmz. It appends to the caller's
	/// StringBuilder, which several collectors share when a reference spans sheets, and each
	/// collector keeps its own CellRecord4.
	/// </summary>
	private sealed class CellTextCollector : IMatcher
	{
		private readonly EvalContext3 context;
		private readonly Worksheet worksheet;
		private readonly StringBuilder builder;
		private readonly CellRecord4 cellRecord = new CellRecord4();

		internal CellTextCollector(Worksheet worksheet, StringBuilder builder, EvalContext3 context)
		{
			this.worksheet = worksheet;
			this.builder = builder;
			this.context = context;
		}
	}

	/// <summary>
	/// A grid of random doubles that stores the minimum and the width, maximum - minimum.
	/// </summary>
	private sealed class DoubleRandomScalar : FunctionLibrary.RandomScalarBase
	{
		private readonly double minimum;
		private readonly double range;

		internal DoubleRandomScalar(int rows, int columns, Random random, double minimum, double maximum) : base(rows, columns, random)
		{
			this.minimum = minimum;
			range = maximum - minimum;
		}
	}

	/// <summary>
	/// A vector of random integers whose maxValue was already raised by 1 in EvaluateRandomArray.
	/// </summary>
	private sealed class IntegerRandomArray : FunctionLibrary.RandomArrayBase
	{
		private readonly int minValue;
		private readonly int maxValue;

		internal IntegerRandomArray(int count, bool vertical, Random random, int minValue, int maxValue) : base(count, vertical, random)
		{
			this.minValue = minValue;
			this.maxValue = maxValue;
		}
	}
}
