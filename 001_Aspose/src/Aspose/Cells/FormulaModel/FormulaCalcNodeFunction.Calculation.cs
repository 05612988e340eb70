/*
 * Evaluates one built-in worksheet function call. CalculateFunc switches on the function index in
 * _value and passes the node's argument array _arrParams and the context relInfo to a helper that
 * matches the function's argument shape: fixed counts, default-filled counts, variable counts,
 * matrices, lookups, database ranges or dates. ROMAN, IFERROR, IFNA, CONVERT, SHEET, SHEETS,
 * SINGLE, LET, SCAN, STOCKHISTORY and EVALUATE are worked out inline. RAND, NOW, TODAY, INDIRECT,
 * OFFSET and CELL call relInfo.Cache.UpdateVolatile before computing. An unmatched index falls to
 * the default branch, which tries a native lambda defined name, then a custom engine from the
 * calculation options, and finally returns the Name error instance.
 */
using System;
using System.Diagnostics;
using System.Text;
using Aspose.Cells.CellsSs;
using Aspose.Cells.Math;
using Aspose.Cells.Rendering;

namespace Aspose.Cells.FormulaModel
{
	internal partial class FormulaCalcNodeFunction : FormulaCalcNodeAbstract
	{
		/// <summary>
		/// Returns a node rather than a raw value: a value node, an error node, a reference, or,
		/// for IFERROR and IFNA, an argument node itself. Bad arguments mostly come back as error
		/// nodes such as ValueInstance or NAInstance. Within this switch, the only explicit throw
		/// is the cube-function branch.
		/// </summary>
		internal IFormulaCalcNode CalculateFunc(FormulaCalcRelInfo relInfo)
		{
			// In many groups the trailing integer matches how many arguments the grouped functions
			// take. For example, SIN and SQRT take 1, ROUND and MOD take 2, DATE takes 3 and SYD
			// takes 4. The index is passed along too, so the helper picks the actual formula.
			switch (_value.Index)
			{
			case FunctionIndex.SIN:
			case FunctionIndex.COS:
			case FunctionIndex.TAN:
			case FunctionIndex.ATAN:
			case FunctionIndex.SQRT:
			case FunctionIndex.EXP:
			case FunctionIndex.LN:
			case FunctionIndex.LOG10:
			case FunctionIndex.ABS:
			case FunctionIndex.INT:
			case FunctionIndex.SIGN:
			case FunctionIndex.ASIN:
			case FunctionIndex.ACOS:
			case FunctionIndex.CHOOSE:
			case FunctionIndex.CHAR:
			case FunctionIndex.FACT:
			case FunctionIndex.SINH:
			case FunctionIndex.COSH:
			case FunctionIndex.TANH:
			case FunctionIndex.ASINH:
			case FunctionIndex.ACOSH:
			case FunctionIndex.ATANH:
			case FunctionIndex.GAMMALN:
			case FunctionIndex.EVEN:
			case FunctionIndex.FISHER:
			case FunctionIndex.FISHERINV:
			case FunctionIndex.NORMSDIST:
			case FunctionIndex.NORMSINV:
			case FunctionIndex.ODD:
			case FunctionIndex.RADIANS:
			case FunctionIndex.DEGREES:
			case FunctionIndex.FACTDOUBLE:
			case FunctionIndex.SQRTPI:
			case FunctionIndex.ERFC:
			case FunctionIndex.NORM_S_INV:
			case FunctionIndex.UNICHAR:
				// All one-argument numeric functions in this group share CalcDn with accepted type
				// SBN. The helper converts the single argument and applies the function chosen by
				// _value.Index.
				return CalcFuncWithFixedParams.CalcDn(_value.Index, _arrParams, relInfo, FormulaValueAcceptedType.SBN, 1);
			case FunctionIndex.ISEVEN:
			case FunctionIndex.ISODD:
				// ISEVEN and ISODD use the same one-argument path but with accepted type SN
				// instead of SBN, so their argument is converted under a different accepted-type
				// set.
				return CalcFuncWithFixedParams.CalcDn(_value.Index, _arrParams, relInfo, FormulaValueAcceptedType.SN, 1);
			case FunctionIndex.ROUND:
			case FunctionIndex.MOD:
			case FunctionIndex.ATAN2:
			case FunctionIndex.ROUNDUP:
			case FunctionIndex.ROUNDDOWN:
			case FunctionIndex.CHIDIST:
			case FunctionIndex.CHIINV:
			case FunctionIndex.COMBIN:
			case FunctionIndex.FLOOR:
			case FunctionIndex.CEILING:
			case FunctionIndex.PERMUT:
			case FunctionIndex.TINV:
			case FunctionIndex.POWER:
			case FunctionIndex.QUOTIENT:
			case FunctionIndex.MROUND:
			case FunctionIndex.BESSELJ:
			case FunctionIndex.BESSELK:
			case FunctionIndex.BESSELY:
			case FunctionIndex.BESSELI:
			case FunctionIndex.DOLLARDE:
			case FunctionIndex.DOLLARFR:
			case FunctionIndex.NOMINAL:
			case FunctionIndex.EFFECT:
			case FunctionIndex.RANDBETWEEN:
			case FunctionIndex.CHISQ_DIST_RT:
			case FunctionIndex.CHISQ_INV_RT:
			case FunctionIndex.T_DIST_2T:
			case FunctionIndex.T_DIST_RT:
			case FunctionIndex.T_INV_2T:
				// Two-argument numeric functions, for example ROUND(number, digits) or
				// POWER(number, power), all converted with accepted type SBN.
				return CalcFuncWithFixedParams.CalcDn(_value.Index, _arrParams, relInfo, FormulaValueAcceptedType.SBN, 2);
			case FunctionIndex.DATE:
			case FunctionIndex.TIME:
			case FunctionIndex.SLN:
			case FunctionIndex.CONFIDENCE:
			case FunctionIndex.CRITBINOM:
			case FunctionIndex.FDIST:
			case FunctionIndex.FINV:
			case FunctionIndex.GAMMAINV:
			case FunctionIndex.LOGNORMDIST:
			case FunctionIndex.LOGINV:
			case FunctionIndex.NEGBINOMDIST:
			case FunctionIndex.NORMINV:
			case FunctionIndex.STANDARDIZE:
			case FunctionIndex.TDIST:
			case FunctionIndex.NORM_INV:
			case FunctionIndex.CONFIDENCE_NORM:
			case FunctionIndex.F_DIST_RT:
			case FunctionIndex.F_INV_RT:
			case FunctionIndex.GAMMA_INV:
			case FunctionIndex.LOGNORM_INV:
				// Three-argument numeric functions, for example DATE(year, month, day) or
				// NORMINV(probability, mean, standard_dev).
				return CalcFuncWithFixedParams.CalcDn(_value.Index, _arrParams, relInfo, FormulaValueAcceptedType.SBN, 3);
			case FunctionIndex.SYD:
			case FunctionIndex.HYPGEOMDIST:
			case FunctionIndex.ISPMT:
				// Four-argument numeric functions, for example SYD(cost, salvage, life, per).
				return CalcFuncWithFixedParams.CalcDn(_value.Index, _arrParams, relInfo, FormulaValueAcceptedType.SBN, 4);
			case FunctionIndex.TBILLEQ:
			case FunctionIndex.TBILLPRICE:
			case FunctionIndex.TBILLYIELD:
				// The three treasury-bill functions have their own helper rather than the generic
				// numeric path.
				return CalcFuncWithFixedParams.CalcTBILL(_value.Index, _arrParams, relInfo);
			case FunctionIndex.CUMPRINC:
			case FunctionIndex.CUMIPMT:
				// CUMPRINC and CUMIPMT share one helper, which is told apart by the index.
				return CalcFuncWithFixedParams.CalcCUM(_value.Index, _arrParams, relInfo);
			case FunctionIndex.NORM_S_DIST:
				// CalcDnB is used where numeric arguments are followed by a trailing cumulative
				// flag. The count is the number of numeric arguments before that flag, so
				// NORM_S_DIST(z, cumulative) passes 1.
				return CalcFuncWithFixedParams.CalcDnB(_value.Index, _arrParams, relInfo, FormulaValueAcceptedType.SBN, 1);
			case FunctionIndex.EXPONDIST:
			case FunctionIndex.POISSON:
			case FunctionIndex.CHISQ_DIST:
			case FunctionIndex.POISSON_DIST:
				// Two numbers before the flag, for example POISSON(x, mean, cumulative).
				return CalcFuncWithFixedParams.CalcDnB(_value.Index, _arrParams, relInfo, FormulaValueAcceptedType.SBN, 2);
			case FunctionIndex.BINOMDIST:
			case FunctionIndex.GAMMADIST:
			case FunctionIndex.NORMDIST:
			case FunctionIndex.WEIBULL:
			case FunctionIndex.NORM_DIST:
			case FunctionIndex.BINOM_DIST:
			case FunctionIndex.F_DIST:
			case FunctionIndex.GAMMA_DIST:
			case FunctionIndex.LOGNORM_DIST:
			case FunctionIndex.NEGBINOM_DIST:
			case FunctionIndex.WEIBULL_DIST:
				// Three numbers before the flag, for example NORMDIST(x, mean, standard_dev,
				// cumulative).
				return CalcFuncWithFixedParams.CalcDnB(_value.Index, _arrParams, relInfo, FormulaValueAcceptedType.SBN, 3);
			case FunctionIndex.HYPGEOM_DIST:
				// HYPGEOM_DIST has four numeric arguments before its cumulative flag.
				return CalcFuncWithFixedParams.CalcDnB(_value.Index, _arrParams, relInfo, FormulaValueAcceptedType.SBN, 4);
			case FunctionIndex.DATEVALUE:
			case FunctionIndex.TIMEVALUE:
				// Only the first argument is read; the helper decides by index whether it parses a
				// date or a time.
				return CalcFuncWithFixedParams.CalcDateTimeValue(_value.Index, _arrParams[0], relInfo);
			case FunctionIndex.LEN:
			case FunctionIndex.LOWER:
			case FunctionIndex.UPPER:
			case FunctionIndex.PROPER:
			case FunctionIndex.TRIM:
			case FunctionIndex.CODE:
			case FunctionIndex.CLEAN:
			case FunctionIndex.LENB:
			case FunctionIndex.ASC:
			case FunctionIndex.WIDECHAR:
			case FunctionIndex.HEX2DEC:
			case FunctionIndex.OCT2DEC:
			case FunctionIndex.BIN2DEC:
			case FunctionIndex.UNICODE:
			case FunctionIndex.ENCODEURL:
				// Functions whose single input is text go through CalcSn with a count of 1; EXACT
				// compares two texts and passes 2.
				return CalcFuncWithFixedParams.CalcSn(_value.Index, _arrParams, relInfo, 1);
			case FunctionIndex.EXACT:
				return CalcFuncWithFixedParams.CalcSn(_value.Index, _arrParams, relInfo, 2);
			case FunctionIndex.IMABS:
			case FunctionIndex.IMSQRT:
			case FunctionIndex.IMLN:
			case FunctionIndex.IMLOG2:
			case FunctionIndex.IMLOG10:
			case FunctionIndex.IMSIN:
			case FunctionIndex.IMCOS:
			case FunctionIndex.IMEXP:
			case FunctionIndex.IMARGUMENT:
			case FunctionIndex.IMCONJUGATE:
			case FunctionIndex.IMAGINARY:
			case FunctionIndex.IMREAL:
				// One-argument complex-number functions share CalcComplex; IMSUB and IMDIV below
				// pass 2 because they combine two complex inputs.
				return CalcFuncWithFixedParams.CalcComplex(_value.Index, _arrParams, relInfo, 1);
			case FunctionIndex.IMSUB:
			case FunctionIndex.IMDIV:
				return CalcFuncWithFixedParams.CalcComplex(_value.Index, _arrParams, relInfo, 2);
			case FunctionIndex.IMPOWER:
				// IMPOWER mixes a complex input with a real exponent, so it has its own helper
				// instead of CalcComplex.
				return CalcFuncWithFixedParams.CalcIMPOWER(_arrParams, relInfo);
			case FunctionIndex.NOT:
				// NOT takes one logical argument through CalcBn.
				return CalcFuncWithFixedParams.CalcBn(_value.Index, _arrParams, relInfo, 1);
			case FunctionIndex.REPT:
				// REPT(text, number_times) passes counts 1 and 1 to CalcSnDm, for one text
				// argument followed by one number.
				return CalcFuncWithFixedParams.CalcSnDm(_value.Index, _arrParams, relInfo, 1, 1, FormulaValueAcceptedType.SBN);
			case FunctionIndex.MID:
			case FunctionIndex.REPLACE:
			case FunctionIndex.REPLACEB:
			case FunctionIndex.MIDB:
			{
				// A local copy of the index is used so the byte-based variants can be remapped
				// without touching _value.
				FunctionIndex index = _value.Index;
				// When the cache is not in DBCS mode, MIDB and REPLACEB are treated exactly as MID
				// and REPLACE. In DBCS mode the B index passes through unchanged, so the helper
				// can apply its byte-based handling.
				if (!relInfo.Cache.IsDBCS)
				{
					if (index == FunctionIndex.MIDB)
					{
						index = FunctionIndex.MID;
					}
					else if (index == FunctionIndex.REPLACEB)
					{
						index = FunctionIndex.REPLACE;
					}
				}
				// MID and MIDB pass counts 1 and 2, for one text argument and then a start
				// position and a length.
				return CalcFuncWithFixedParams.CalcSnDm(index, _arrParams, relInfo, 1, 2, FormulaValueAcceptedType.SBN);
			}
			case FunctionIndex.T:
				// T, N, VALUE, TYPE and ERROR_TYPE each read only their first argument and return
				// whatever node their helper produces.
				return CalcFuncWithFixedParams.CalcT(_arrParams[0], relInfo);
			case FunctionIndex.N:
				return CalcFuncWithFixedParams.CalcN(_arrParams[0], relInfo);
			case FunctionIndex.VALUE:
				return CalcFuncWithFixedParams.CalcVALUE(_arrParams[0], relInfo);
			case FunctionIndex.TYPE:
				return CalcFuncWithFixedParams.CalcTYPE(_arrParams[0], relInfo);
			case FunctionIndex.ERROR_TYPE:
				return CalcFuncWithFixedParams.CalcERRORTYPE(_arrParams[0], relInfo);
			case FunctionIndex.ROWS:
				// ROWS and COLUMNS share one helper; the isRow flag picks which dimension of the
				// argument is counted.
				return CalcFuncWithFixedParams.CalcRowColCount(isRow: true, _arrParams[0], relInfo);
			case FunctionIndex.COLUMNS:
				return CalcFuncWithFixedParams.CalcRowColCount(isRow: false, _arrParams[0], relInfo);
			case FunctionIndex.ISFORMULA:
				// ISFORMULA and FORMULATEXT each take the first argument to their own helper.
				return CalcFuncWithFixedParams.CalcISFORMULA(_arrParams[0], relInfo);
			case FunctionIndex.FORMULATEXT:
				return CalcFuncWithFixedParams.CalcFormulaTEXT(_arrParams[0], relInfo);
			case FunctionIndex.TEXT:
				// TEXT(value, format_text) reads both arguments directly, so it relies on
				// _arrParams holding at least two nodes.
				return CalcFuncWithFixedParams.CalcTEXT(_arrParams[0], _arrParams[1], relInfo);
			case FunctionIndex.ISNA:
			case FunctionIndex.ISERROR:
			case FunctionIndex.ISREF:
			case FunctionIndex.ISERR:
			case FunctionIndex.ISTEXT:
			case FunctionIndex.ISNUMBER:
			case FunctionIndex.ISBLANK:
			case FunctionIndex.ISNONTEXT:
			case FunctionIndex.ISLOGICAL:
				// All IS functions share CalcIS with only the first argument; the index selects
				// the test that is applied.
				return CalcFuncWithFixedParams.CalcIS(_value.Index, _arrParams[0], relInfo);
			case FunctionIndex.IFERROR:
			{
				// For formulas owned by a defined name or a chart, the first argument is fully
				// calculated with CalculateRecursively instead of being reduced to a single value.
				// That can keep a non-scalar result as it is.
				if (relInfo.OwnerType == FormulaOwnerType.Name || relInfo.OwnerType == FormulaOwnerType.Chart)
				{
					IFormulaCalcNode node = FormulaNodeValueUtil.CalculateRecursively(_arrParams[0], relInfo);
					// Any error node makes the second argument node itself the result. That node
					// is returned as it stands and is not calculated here.
					return node.IsErrorNode ? ((IFormulaCalcNode)this._arrParams[1]) : node;
				}
				// In every other owner type, the first argument is first reduced to a single
				// value.
				IFormulaCalcNode result = _arrParams[0].GetSingleValue(relInfo);
				// The single value is tested with the ISERROR logic of CalcIS. For example, if the
				// first argument yields a division error, the test is true and _arrParams[1] is
				// returned; otherwise the computed value is returned.
				return CalcFuncWithFixedParams.CalcIS(FunctionIndex.ISERROR, result, relInfo).BooleanValue ? _arrParams[1] : result;
			}
			case FunctionIndex.AREAS:
				return CalcFuncWithFixedParams.CalcAREAS(_arrParams[0], relInfo);
			case FunctionIndex.DOLLAR:
			case FunctionIndex.FIXED:
			case FunctionIndex.LOG:
			case FunctionIndex.TRUNC:
			case FunctionIndex.USDOLLAR:
			case FunctionIndex.DEC2BIN:
			case FunctionIndex.DEC2HEX:
			case FunctionIndex.DEC2OCT:
			case FunctionIndex.COMPLEX:
			case FunctionIndex.DELTA:
			case FunctionIndex.GESTEP:
			case FunctionIndex.ERF:
			case FunctionIndex.CEILING_PRECISE:
				// These functions go through the default-filling helper with a count of 2. The
				// node itself is passed so the helper can see _value and _arrParams together.
				return CalcFuncWithDefaultParams.CalcDn(this, _arrParams, relInfo, 2, FormulaValueAcceptedType.SBN);
			case FunctionIndex.ROMAN:
			{
				double[] arrValues = new double[1];
				// The first argument is converted into arrValues[0]. A conversion failure comes
				// back as an error node and is returned unchanged.
				FormulaNodeError paramValues = FormulaNodeValueUtil.GetParamValues(_arrParams, relInfo, 0, arrValues, FormulaValueAcceptedType.SBN);
				if (paramValues != null)
				{
					return paramValues;
				}
				// Form 0 is used when the second argument is omitted.
				int romanForm = 0;
				if (_arrParams.Length > 1)
				{
					IFormulaCalcNode node = _arrParams[1].GetSingleValue(relInfo);
					// A boolean form maps TRUE to 0 and FALSE to 4.
					if (node.NodeType == FormulaNodeType.Boolean)
					{
						if (!((FormulaNodeBoolean)node).BooleanValue)
						{
							romanForm = 4;
						}
					}
					else
					{
						// An error in the form argument is passed through as it stands.
						if (node.IsErrorNode)
						{
							return node;
						}
						// A form that cannot be converted returns a Value error.
						FormulaCalcNodeDouble formulaCalcNodeDouble = node.ToDoubleValue(relInfo, FormulaValueAcceptedType.SBN);
						if (formulaCalcNodeDouble == null)
						{
							return FormulaNodeError.ValueInstance;
						}
						// A numeric form is truncated by the int cast and must then lie in 0 to 4.
						// For example, 2.7 becomes form 2, while 5 or -1 return a Value error.
						romanForm = (int)formulaCalcNodeDouble.DoubleValue;
						if (romanForm < 0 || romanForm > 4)
						{
							return FormulaNodeError.ValueInstance;
						}
					}
				}
				// The number is also truncated, so 12.9 is treated as 12. Values below 0 or above
				// 3999 are rejected with a Value error.
				int number = (int)arrValues[0];
				if (number < 0 || number > 3999)
				{
					return FormulaNodeError.ValueInstance;
				}
				// Zero gives the shared empty-string node rather than a Roman numeral.
				if (number == 0)
				{
					return FormulaCalcNodeString.VALUENODE_EMPTY;
				}
				// CalcText.Roman builds the numeral text for the number in the chosen form.
				return new FormulaCalcNodeString(CalcText.Roman(number, romanForm));
			}
			case FunctionIndex.ADDRESS:
			case FunctionIndex.CEILING_MATH:
			case FunctionIndex.FLOOR_MATH:
				// ADDRESS, CEILING_MATH and FLOOR_MATH use the default-filling helper with a count
				// of 3.
				return CalcFuncWithDefaultParams.CalcDn(this, _arrParams, relInfo, 3, FormulaValueAcceptedType.SBN);
			case FunctionIndex.PV:
			case FunctionIndex.FV:
			case FunctionIndex.NPER:
			case FunctionIndex.PMT:
			case FunctionIndex.DDB:
			case FunctionIndex.DB:
			case FunctionIndex.BETADIST:
			case FunctionIndex.BETAINV:
			case FunctionIndex.BETA_INV:
				// These finance and beta functions use the default-filling helper with a count of
				// 5.
				return CalcFuncWithDefaultParams.CalcDn(this, _arrParams, relInfo, 5, FormulaValueAcceptedType.SBN);
			case FunctionIndex.RATE:
			case FunctionIndex.IPMT:
			case FunctionIndex.PPMT:
			case FunctionIndex.VDB:
				// RATE, IPMT, PPMT and VDB use the default-filling helper with a count of 6.
				return CalcFuncWithDefaultParams.CalcDn(this, _arrParams, relInfo, 6, FormulaValueAcceptedType.SBN);
			case FunctionIndex.INDIRECT:
				// INDIRECT marks the calculation as volatile because its target is only known from
				// text at run time. It also receives _retMode so it can hand back a reference when
				// the caller wants one.
				relInfo.Cache.UpdateVolatile();
				return CalcFuncWithDefaultParams.CalcINDIRECT(_arrParams, relInfo, _retMode);
			case FunctionIndex.HYPERLINK:
				return CalcFuncWithDefaultParams.CalcHYPERLINK(_arrParams, relInfo);
			case FunctionIndex.LEFT:
			case FunctionIndex.RIGHT:
			case FunctionIndex.LEFTB:
			case FunctionIndex.RIGHTB:
			case FunctionIndex.SPECIAL_BASE_ADDINFIRST:
			case FunctionIndex.HEX2OCT:
			case FunctionIndex.OCT2BIN:
			case FunctionIndex.OCT2HEX:
			case FunctionIndex.BIN2OCT:
			case FunctionIndex.BIN2HEX:
				// Text functions with one text argument followed by one number, for example
				// LEFT(text, num_chars) or HEX2OCT(number, places).
				return CalcFuncWithDefaultParams.CalcSnDm(_value.Index, _arrParams, relInfo, 1, 1, FormulaValueAcceptedType.SBN);
			case FunctionIndex.SEARCH:
			case FunctionIndex.FIND:
			case FunctionIndex.FINDB:
			case FunctionIndex.SEARCHB:
				// The two counts split the arguments into leading text arguments and trailing
				// numbers. For example, FIND(find_text, within_text, start_num) gives 2 and 1.
				return CalcFuncWithDefaultParams.CalcSnDm(_value.Index, _arrParams, relInfo, 2, 1, FormulaValueAcceptedType.SBN);
			case FunctionIndex.SUBSTITUTE:
				// SUBSTITUTE(text, old_text, new_text, instance_num) gives three text arguments
				// and one number.
				return CalcFuncWithDefaultParams.CalcSnDm(_value.Index, _arrParams, relInfo, 3, 1, FormulaValueAcceptedType.SBN);
			case FunctionIndex.TEXTBEFORE:
			case FunctionIndex.TEXTAFTER:
				// TEXTBEFORE and TEXTAFTER pass 2 leading text arguments and 3 trailing ones.
				return CalcFuncWithDefaultParams.CalcSnDm(_value.Index, _arrParams, relInfo, 2, 3, FormulaValueAcceptedType.SBN);
			case FunctionIndex.TEXTSPLIT:
				// TEXTSPLIT, VALUETOTEXT and ARRAYTOTEXT each have a dedicated helper.
				return CalcFuncWithDefaultParams.CalcTEXTSPLIT(_arrParams, relInfo);
			case FunctionIndex.VALUETOTEXT:
				return CalcFuncWithDefaultParams.CalcVALUETOTEXT(_arrParams, relInfo);
			case FunctionIndex.ARRAYTOTEXT:
				return CalcFuncWithDefaultParams.CalcARRAYTOTEXT(_arrParams, relInfo);
			case FunctionIndex.COUPDAYBS:
			case FunctionIndex.COUPDAYS:
			case FunctionIndex.COUPDAYSNC:
			case FunctionIndex.COUPNCD:
			case FunctionIndex.COUPNUM:
			case FunctionIndex.COUPPCD:
				// CalcTnDm takes leading date arguments followed by numbers. For example,
				// COUPDAYS(settlement, maturity, frequency, basis) gives 2 and 2.
				return CalcFuncWithDefaultParams.CalcTnDm(_value.Index, _arrParams, relInfo, 2, 2, FormulaValueAcceptedType.SBN);
			case FunctionIndex.INTRATE:
			case FunctionIndex.RECEIVED:
			case FunctionIndex.DISC:
			case FunctionIndex.PRICEDISC:
			case FunctionIndex.YIELDDISC:
			case FunctionIndex.ACCRINTM:
				// Two dates and then three numbers, for example INTRATE(settlement, maturity,
				// investment, redemption, basis).
				return CalcFuncWithDefaultParams.CalcTnDm(_value.Index, _arrParams, relInfo, 2, 3, FormulaValueAcceptedType.SBN);
			case FunctionIndex.DURATION:
			case FunctionIndex.MDURATION:
				return CalcFuncWithDefaultParams.CalcTnDm(_value.Index, _arrParams, relInfo, 2, 4, FormulaValueAcceptedType.SBN);
			case FunctionIndex.PRICE:
			case FunctionIndex.YIELD:
				// PRICE(settlement, maturity, rate, yld, redemption, frequency, basis) gives two
				// dates and five numbers.
				return CalcFuncWithDefaultParams.CalcTnDm(_value.Index, _arrParams, relInfo, 2, 5, FormulaValueAcceptedType.SBN);
			case FunctionIndex.PRICEMAT:
			case FunctionIndex.YIELDMAT:
				// PRICEMAT and YIELDMAT add an issue date, which gives three dates and then three
				// numbers.
				return CalcFuncWithDefaultParams.CalcTnDm(_value.Index, _arrParams, relInfo, 3, 3, FormulaValueAcceptedType.SBN);
			case FunctionIndex.ACCRINT:
				return CalcFuncWithDefaultParams.CalcTnDm(_value.Index, _arrParams, relInfo, 3, 4, FormulaValueAcceptedType.SBN);
			case FunctionIndex.ODDLPRICE:
			case FunctionIndex.ODDLYIELD:
				return CalcFuncWithDefaultParams.CalcTnDm(_value.Index, _arrParams, relInfo, 3, 5, FormulaValueAcceptedType.SBN);
			case FunctionIndex.ODDFPRICE:
			case FunctionIndex.ODDFYIELD:
				// The odd-first-period functions take four dates (settlement, maturity, issue,
				// first_coupon) and then five numbers.
				return CalcFuncWithDefaultParams.CalcTnDm(_value.Index, _arrParams, relInfo, 4, 5, FormulaValueAcceptedType.SBN);
			case FunctionIndex.BETA_DIST:
				// BETA_DIST has three numbers, then one cumulative flag, then the optional bounds,
				// which gives counts 3 and 1.
				return CalcFuncWithDefaultParams.CalcDnBm(_value.Index, _arrParams, relInfo, 3, 1, FormulaValueAcceptedType.SBN);
			case FunctionIndex.AMORDEGRC:
			case FunctionIndex.AMORLINC:
				// AMORDEGRC(cost, date_purchased, first_period, salvage, period, rate, basis) is
				// one number, two dates and then four numbers.
				return CalcFuncWithDefaultParams.CalcDkTnDm(_value.Index, _arrParams, relInfo, 1, 2, 4, FormulaValueAcceptedType.SBN);
			case FunctionIndex.OFFSET:
				relInfo.Cache.UpdateVolatile();
				// OFFSET is volatile and also receives _retMode, so its result can stay a
				// reference.
				return CalcFuncWithDefaultParams.CalcOFFSET(_retMode, _arrParams, relInfo);
			case FunctionIndex.INDEX:
				// INDEX is not marked volatile but still receives _retMode, so it can return
				// either a reference or a value.
				return CalcFuncWithDefaultParams.CalcINDEX(_retMode, _arrParams, relInfo);
			case FunctionIndex.ROW:
				// ROW and COLUMN share one helper, with isRow choosing which coordinate is
				// returned.
				return CalcFuncWithDefaultParams.CalcROWCOLUMN(_arrParams, relInfo, isRow: true);
			case FunctionIndex.COLUMN:
				return CalcFuncWithDefaultParams.CalcROWCOLUMN(_arrParams, relInfo, isRow: false);
			case FunctionIndex.IF:
				return CalcFuncWithDefaultParams.CalcIF(_arrParams, relInfo);
			case FunctionIndex.CELL:
				relInfo.Cache.UpdateVolatile();
				// CELL is marked volatile before its helper runs.
				return CalcFuncWithDefaultParams.CalcCELL(_arrParams, relInfo);
			case FunctionIndex.NUMBERVALUE:
				return CalcFuncWithDefaultParams.CalcNUMBERVALUE(_arrParams, relInfo);
			case FunctionIndex.IMSUM:
			case FunctionIndex.IMPRODUCT:
				// IMSUM and IMPRODUCT pass the locale's decimal separator to their algorithm,
				// which parses and writes the complex-number text with it.
				return CalcFuncWithVariableParams.Calc(new StatisticsAlgorithmComplex(_value.Index, relInfo.Cache.FormatRelInfo.LocaleNumberFormatConstants.NumberDecimalSeparator), _arrParams, relInfo, 0);
			case FunctionIndex.AND:
				// Each variable-argument function builds a fresh algorithm object, and
				// CalcFuncWithVariableParams.Calc folds every argument through it. Because the
				// object is new on each call, no running state carries over between evaluations.
				return CalcFuncWithVariableParams.Calc(new StatisticsAlgorithmAnd(), _arrParams, relInfo, 0);
			case FunctionIndex.OR:
				return CalcFuncWithVariableParams.Calc(new StatisticsAlgorithmOr(), _arrParams, relInfo, 0);
			case FunctionIndex.XOR:
				return CalcFuncWithVariableParams.Calc(new StatisticsAlgorithmXOR(), _arrParams, relInfo, 0);
			case FunctionIndex.COUNT:
				// COUNT and COUNTA differ only in includeText; both leave errors out of the count.
				return CalcFuncWithVariableParams.Calc(new StatisticsAlgorithmCount(includeText: false, includeError: false), _arrParams, relInfo, 0);
			case FunctionIndex.COUNTA:
				return CalcFuncWithVariableParams.Calc(new StatisticsAlgorithmCount(includeText: true, includeError: false), _arrParams, relInfo, 0);
			case FunctionIndex.AVERAGE:
				// AVERAGE and AVERAGEA differ only in the isA flag of the same algorithm class.
				return CalcFuncWithVariableParams.Calc(new StatisticsAlgorithmAverage(isA: false, isStdDev: false), _arrParams, relInfo, 0);
			case FunctionIndex.AVERAGEA:
				return CalcFuncWithVariableParams.Calc(new StatisticsAlgorithmAverage(isA: true, isStdDev: false), _arrParams, relInfo, 0);
			case FunctionIndex.SUM:
				return CalcFuncWithVariableParams.Calc(new StatisticsAlgorithmSum(isSingle: false), _arrParams, relInfo, 0);
			case FunctionIndex.SUMSQ:
				return CalcFuncWithVariableParams.Calc(new StatisticsAlgorithmSUMSQ(), _arrParams, relInfo, 0);
			case FunctionIndex.PRODUCT:
				return CalcFuncWithVariableParams.Calc(new StatisticsAlgorithmProduct(isSingle: false), _arrParams, relInfo, 0);
			case FunctionIndex.MAX:
				// MAX/MAXA and MIN/MINA likewise differ only in isA.
				return CalcFuncWithVariableParams.Calc(new StatisticsAlgorithmMax(isA: false, isSingle: false), _arrParams, relInfo, 0);
			case FunctionIndex.MIN:
				return CalcFuncWithVariableParams.Calc(new StatisticsAlgorithmMin(isA: false, isSingle: false), _arrParams, relInfo, 0);
			case FunctionIndex.MAXA:
				return CalcFuncWithVariableParams.Calc(new StatisticsAlgorithmMax(isA: true, isSingle: false), _arrParams, relInfo, 0);
			case FunctionIndex.MINA:
				return CalcFuncWithVariableParams.Calc(new StatisticsAlgorithmMin(isA: true, isSingle: false), _arrParams, relInfo, 0);
			case FunctionIndex.GEOMEAN:
				return CalcFuncWithVariableParams.Calc(new StatisticsAlgorithmGEOMEAN(), _arrParams, relInfo, 0);
			case FunctionIndex.HARMEAN:
				return CalcFuncWithVariableParams.Calc(new StatisticsAlgorithmHARMEAN(), _arrParams, relInfo, 0);
			case FunctionIndex.GCD:
				return CalcFuncWithVariableParams.Calc(new StatisticsAlgorithmGCD(), _arrParams, relInfo, 0);
			case FunctionIndex.MULTINOMIAL:
				return CalcFuncWithVariableParams.Calc(new StatisticsAlgorithmMULTINOMIAL(), _arrParams, relInfo, 0);
			case FunctionIndex.LCM:
				return CalcFuncWithVariableParams.Calc(new StatisticsAlgorithmLCM(), _arrParams, relInfo, 0);
			case FunctionIndex.STDEV:
			case FunctionIndex.STDEVP:
			case FunctionIndex.MEDIAN:
			case FunctionIndex.AVEDEV:
			case FunctionIndex.DEVSQ:
			case FunctionIndex.KURT:
			case FunctionIndex.SKEW:
			case FunctionIndex.STDEVPA:
			case FunctionIndex.STDEVA:
			case FunctionIndex.STDEV_P:
			case FunctionIndex.STDEV_S:
				// One deviation algorithm covers all of these variants; the index passed in
				// selects the statistic.
				return CalcFuncWithVariableParams.Calc(new StatisticsAlgorithmDev(_value.Index, isA: false), _arrParams, relInfo, 0);
			case FunctionIndex.MODE:
			case FunctionIndex.MODE_SNGL:
				return CalcFuncWithVariableParams.Calc(new StatisticsAlgorithmMODE(isSINGLE: false, returnRows: 1), _arrParams, relInfo, 0);
			case FunctionIndex.MODE_MULT:
				// MODE_MULT asks for as many result rows as the array-formula area is tall, and 1
				// outside an array formula. For example, a five-row array formula gets returnRows
				// 5.
				return CalcFuncWithVariableParams.Calc(new StatisticsAlgorithmMODE(isSINGLE: false, relInfo.IsArrayFormula ? relInfo.RangeFormulaArea.Height : 1), _arrParams, relInfo, 0);
			case FunctionIndex.VAR:
			case FunctionIndex.VAR_S:
				// VAR and VAR_S share the sample, non-A settings; isP and isA pick the other three
				// variants below.
				return CalcFuncWithVariableParams.Calc(new StatisticsAlgorithmVar(isP: false, isA: false, isGuess: false), _arrParams, relInfo, 0);
			case FunctionIndex.VARA:
				return CalcFuncWithVariableParams.Calc(new StatisticsAlgorithmVar(isP: false, isA: true, isGuess: false), _arrParams, relInfo, 0);
			case FunctionIndex.VARP:
			case FunctionIndex.VAR_P:
				return CalcFuncWithVariableParams.Calc(new StatisticsAlgorithmVar(isP: true, isA: false, isGuess: false), _arrParams, relInfo, 0);
			case FunctionIndex.VARPA:
				return CalcFuncWithVariableParams.Calc(new StatisticsAlgorithmVar(isP: true, isA: true, isGuess: false), _arrParams, relInfo, 0);
			case FunctionIndex.SUBTOTAL:
				// These functions need more than a single fold over their arguments, so each has a
				// dedicated helper.
				return CalcFuncWithVariableParams.CalcSUBTOTAL(_arrParams, relInfo);
			case FunctionIndex.NPV:
				return CalcFuncWithVariableParams.CalcNPV(_arrParams, relInfo);
			case FunctionIndex.SUMPRODUCT:
				return CalcFuncWithVariableParams.CalcSUMPRODUCT(_arrParams, relInfo);
			case FunctionIndex.CONCATENATE:
				return CalcFuncWithVariableParams.CalcCONCATENATE(_arrParams, relInfo);
			case FunctionIndex.CONCAT:
				return CalcFuncWithVariableParams.CalcCONCAT(_arrParams, relInfo);
			case FunctionIndex.TEXTJOIN:
				return CalcFuncWithVariableParams.CalcTEXTJOIN(_arrParams, relInfo);
			case FunctionIndex.IFS:
				return CalcFuncWithVariableParams.CalcIFS(_arrParams, relInfo);
			case FunctionIndex.SWITCH:
				return CalcFuncWithVariableParams.CalcSWITCH(_arrParams, relInfo);
			case FunctionIndex.LOOKUP:
				return CalcLookup.Lookup(_arrParams, relInfo);
			case FunctionIndex.HLOOKUP:
				return CalcLookup.HVLookup(_arrParams, relInfo, isVertical: false);
			case FunctionIndex.VLOOKUP:
				return CalcLookup.HVLookup(_arrParams, relInfo, isVertical: true);
			case FunctionIndex.XLOOKUP:
				// XLOOKUP is told whether this node is in Reference return mode, so it can return
				// a reference instead of values.
				return CalcLookup.XLookup(_arrParams, relInfo, _retMode == RefMode.Reference);
			case FunctionIndex.MATCH:
				return CalcLookup.Match(_arrParams, relInfo);
			case FunctionIndex.XMATCH:
				return CalcLookup.XMatch(_arrParams, relInfo);
			case FunctionIndex.ZTEST:
			case FunctionIndex.LARGE:
			case FunctionIndex.SMALL:
			case FunctionIndex.QUARTILE:
			case FunctionIndex.PERCENTILE:
			case FunctionIndex.TRIMMEAN:
			case FunctionIndex.PERCENTILE_INC:
			case FunctionIndex.PERCENTILE_EXC:
			case FunctionIndex.QUARTILE_INC:
			case FunctionIndex.QUARTILE_EXC:
			case FunctionIndex.Z_TEST:
				// These functions take a data set plus parameters and go through CalcW1D with
				// accepted type SBN.
				return CalcFuncWithMatrix.CalcW1D(this, _arrParams, relInfo, FormulaValueAcceptedType.SBN);
			case FunctionIndex.PERCENTRANK:
			case FunctionIndex.PERCENTRANK_INC:
			case FunctionIndex.PERCENTRANK_EXC:
				// The PERCENTRANK family uses the same helper but with accepted type SB.
				return CalcFuncWithMatrix.CalcW1D(this, _arrParams, relInfo, FormulaValueAcceptedType.SB);
			case FunctionIndex.MIRR:
			case FunctionIndex.IRR:
				// MIRR and IRR use the same helper with accepted type NUMERIC.
				return CalcFuncWithMatrix.CalcW1D(this, _arrParams, relInfo, FormulaValueAcceptedType.NUMERIC);
			case FunctionIndex.LINEST:
			case FunctionIndex.LOGEST:
			case FunctionIndex.SUMXMY2:
			case FunctionIndex.SUMX2MY2:
			case FunctionIndex.SUMX2PY2:
			case FunctionIndex.CHITEST:
			case FunctionIndex.CORREL:
			case FunctionIndex.COVAR:
			case FunctionIndex.INTERCEPT:
			case FunctionIndex.PEARSON:
			case FunctionIndex.RSQ:
			case FunctionIndex.STEYX:
			case FunctionIndex.SLOPE:
			case FunctionIndex.CHISQ_TEST:
			case FunctionIndex.COVARIANCE_P:
			case FunctionIndex.COVARIANCE_S:
				// CalcWn counts leading scalar arguments and then array arguments. CORREL(array1,
				// array2) gives 0 and 2.
				return CalcFuncWithMatrix.CalcWn(_value.Index, _arrParams, relInfo, 0, 2);
			case FunctionIndex.FORECAST:
			case FunctionIndex.FORECAST_LINEAR:
				// FORECAST(x, known_y's, known_x's) has one scalar before its two arrays, which
				// gives 1 and 2.
				return CalcFuncWithMatrix.CalcWn(_value.Index, _arrParams, relInfo, 1, 2);
			case FunctionIndex.TREND:
				// TREND and GROWTH share CalcTrendGrowth, with isGrowth telling them apart.
				return CalcFuncWithMatrix.CalcTrendGrowth(_arrParams, relInfo, isGrowth: false, isTrend: false);
			case FunctionIndex.GROWTH:
				return CalcFuncWithMatrix.CalcTrendGrowth(_arrParams, relInfo, isGrowth: true, isTrend: false);
			case FunctionIndex.RANK:
			case FunctionIndex.RANK_AVG:
			case FunctionIndex.RANK_EQ:
			{
				// RANK accepts only NUMERIC values, treats errors as errors and shrinks array
				// input. These options are passed to CalcDnW together with a count of 1.
				FormulaValueOptions formulaValueOptions = new FormulaValueOptions();
				formulaValueOptions.AcceptedType = FormulaValueAcceptedType.NUMERIC;
				formulaValueOptions.SetErrorOnError(enableError: true);
				formulaValueOptions.ShrinkArray = true;
				return CalcFuncWithMatrix.CalcDnW(_value.Index, _arrParams, relInfo, 1, formulaValueOptions);
			}
			case FunctionIndex.MINVERSE:
				// MINVERSE and MDETERM share the square-matrix helper; forDet chooses the
				// determinant over the inverse.
				return CalcFuncWithMatrix.CalcDoubleMatrix(forDet: false, _arrParams, relInfo);
			case FunctionIndex.MDETERM:
				return CalcFuncWithMatrix.CalcDoubleMatrix(forDet: true, _arrParams, relInfo);
			case FunctionIndex.MMULT:
				return CalcFuncWithMatrix.CalcMMULT(_arrParams, relInfo);
			case FunctionIndex.FREQUENCY:
				return CalcFuncWithMatrix.CalcFREQUENCY(_arrParams, relInfo);
			case FunctionIndex.SERIESSUM:
				return CalcFuncWithMatrix.CalcSERIESSUM(_arrParams, relInfo);
			case FunctionIndex.FVSCHEDULE:
				return CalcFuncWithMatrix.CalcFVSCHEDULE(_arrParams, relInfo);
			case FunctionIndex.PROB:
				return CalcFuncWithMatrix.CalcPROB(_arrParams, relInfo);
			case FunctionIndex.TRANSPOSE:
				return CalcFuncWithMatrix.CalcTRANSPOSE(_arrParams, relInfo);
			case FunctionIndex.SUMIF:
			case FunctionIndex.AVERAGEIF:
				// SUMIF and AVERAGEIF share one criteria helper, selected by index. COUNTIF passes
				// its range and criteria nodes directly.
				return CalcFuncWithMatrix.CalcStatisticsIF(_value.Index, _arrParams, relInfo);
			case FunctionIndex.COUNTIF:
				return CalcFuncWithMatrix.CalcCOUNTIF(this, _arrParams[0], _arrParams[1], relInfo);
			case FunctionIndex.COUNTBLANK:
				return CalcFuncWithMatrix.CalcCOUNTBLANK(_arrParams[0], relInfo);
			case FunctionIndex.SUMIFS:
				// The *IFS functions reuse the same helper with the algorithm object that the
				// plain SUM, AVERAGE, MAX and MIN use. Only the rows that meet the criteria are
				// folded into it.
				return CalcFuncWithMatrix.CalcStatisticsIFS(this, _arrParams, relInfo, new StatisticsAlgorithmSum(isSingle: false));
			case FunctionIndex.AVERAGEIFS:
				return CalcFuncWithMatrix.CalcStatisticsIFS(this, _arrParams, relInfo, new StatisticsAlgorithmAverage(isA: false, isStdDev: false));
			case FunctionIndex.MAXIFS:
				return CalcFuncWithMatrix.CalcStatisticsIFS(this, _arrParams, relInfo, new StatisticsAlgorithmMax(isA: false, isSingle: false));
			case FunctionIndex.MINIFS:
				return CalcFuncWithMatrix.CalcStatisticsIFS(this, _arrParams, relInfo, new StatisticsAlgorithmMin(isA: false, isSingle: false));
			case FunctionIndex.COUNTIFS:
				return CalcFuncWithMatrix.CalcCOUNTIFS(this, _arrParams, relInfo);
			case FunctionIndex.TTEST:
			case FunctionIndex.T_TEST:
				return CalcFuncWithMatrix.CalcTTEST(_arrParams, relInfo);
			case FunctionIndex.XNPV:
				return CalcFuncWithMatrix.CalcXNPV(_arrParams, relInfo);
			case FunctionIndex.XIRR:
				return CalcFuncWithMatrix.CalcXIRR(_arrParams, relInfo);
			case FunctionIndex.UNIQUE:
				return CalcFuncWithMatrix.CalcUNIQUE(_arrParams, relInfo);
			case FunctionIndex.SPECIAL_BASE_XLWS:
				return CalcFuncWithMatrix.CalcFILTER(_arrParams, relInfo);
			case FunctionIndex.SORT:
				return CalcFuncWithMatrix.CalcSORT(_arrParams, relInfo);
			case FunctionIndex.SORTBY:
				return CalcFuncWithMatrix.CalcSORTBY(_arrParams, relInfo);
			case FunctionIndex.CHOOSEROWS:
				// CHOOSEROWS/CHOOSECOLS, TOROW/TOCOL and HSTACK/VSTACK are pairs that each share
				// one helper with a direction flag.
				return CalcFuncWithMatrix.CalcCHOOSEARRAY(_arrParams, relInfo, isRow: true);
			case FunctionIndex.CHOOSECOLS:
				return CalcFuncWithMatrix.CalcCHOOSEARRAY(_arrParams, relInfo, isRow: false);
			case FunctionIndex.TOROW:
				return CalcFuncWithMatrix.CalcTOROWCOL(_arrParams, relInfo, isRow: true);
			case FunctionIndex.TOCOL:
				return CalcFuncWithMatrix.CalcTOROWCOL(_arrParams, relInfo, isRow: false);
			case FunctionIndex.HSTACK:
				return CalcFuncWithMatrix.CalcSTACK(_arrParams, relInfo, isH: true);
			case FunctionIndex.VSTACK:
				return CalcFuncWithMatrix.CalcSTACK(_arrParams, relInfo, isH: false);
			case FunctionIndex.DROP:
				return CalcFuncWithMatrix.CalcDROP(_arrParams, relInfo);
			case FunctionIndex.DCOUNT:
			case FunctionIndex.DSUM:
			case FunctionIndex.DAVERAGE:
			case FunctionIndex.DMIN:
			case FunctionIndex.DMAX:
			case FunctionIndex.DSTDEV:
			case FunctionIndex.DVAR:
			case FunctionIndex.DPRODUCT:
			case FunctionIndex.DSTDEVP:
			case FunctionIndex.DVARP:
			case FunctionIndex.DCOUNTA:
			case FunctionIndex.DGET:
				// All database functions share CalcDB, which picks the aggregate by index.
				return CalcDB.Calc(_value.Index, _arrParams, relInfo);
			case FunctionIndex.TRUE:
				// TRUE, FALSE and NA return shared singleton nodes rather than new objects.
				return FormulaNodeBoolean.TrueInstance;
			case FunctionIndex.FALSE:
				return FormulaNodeBoolean.FalseInstance;
			case FunctionIndex.RAND:
				relInfo.Cache.UpdateVolatile();
				// RAND is volatile and draws from the shared CellsHelper.mRandomInstance
				// generator, giving a value in [0, 1).
				return new FormulaCalcNodeDouble(CellsHelper.mRandomInstance.NextDouble());
			case FunctionIndex.PI:
				return new FormulaCalcNodeDouble(System.Math.PI);
			case FunctionIndex.NA:
				return FormulaNodeError.NAInstance;
			case FunctionIndex.NOW:
				relInfo.Cache.UpdateVolatile();
				return relInfo.ToDoubleNode(DateTime.Now);
			case FunctionIndex.TODAY:
				relInfo.Cache.UpdateVolatile();
				return relInfo.ToDoubleNode(DateTime.Today);
			case FunctionIndex.DAY:
			case FunctionIndex.MONTH:
			case FunctionIndex.YEAR:
			case FunctionIndex.HOUR:
			case FunctionIndex.MINUTE:
			case FunctionIndex.SECOND:
				// DAY, MONTH, YEAR, HOUR, MINUTE and SECOND each pull one field out of a serial
				// date-time in one shared helper.
				return CalcDate.CalcField(_value.Index, _arrParams, relInfo);
			case FunctionIndex.EDATE:
			case FunctionIndex.EOMONTH:
			case FunctionIndex.WEEKNUM:
			case FunctionIndex.ISOWEEKNUM:
				// These take one date followed by one number with accepted type SN. WEEKDAY below
				// uses SBN instead.
				return CalcDate.CalcTmDn(_value.Index, _arrParams, relInfo, 1, FormulaValueAcceptedType.SN);
			case FunctionIndex.WEEKDAY:
				return CalcDate.CalcTmDn(_value.Index, _arrParams, relInfo, 1, FormulaValueAcceptedType.SBN);
			case FunctionIndex.DAYS360:
				return CalcDate.CalcDAYS360(_arrParams, relInfo);
			case FunctionIndex.DATEDIF:
				return CalcDate.CalcDATEDIF(_arrParams, relInfo);
			case FunctionIndex.WORKDAY:
				return CalcDate.CalcWORKDAY(_arrParams, relInfo);
			case FunctionIndex.NETWORKDAYS:
				return CalcDate.CalcNETWORKDAYS(_arrParams, relInfo);
			case FunctionIndex.YEARFRAC:
				return CalcDate.CalcYEARFRAC(_arrParams, relInfo);
			case FunctionIndex.GETPIVOTDATA:
				return CalcFuncWithVariableParams.CalcGETPIVOTDATA(_arrParams, relInfo);
			case FunctionIndex.NETWORKDAYS_INTL:
				return CalcDate.CalcNETWORKDAYSINTL(_arrParams, relInfo);
			case FunctionIndex.WORKDAY_INTL:
				return CalcDate.CalcWORKDAYINTL(_arrParams, relInfo);
			case FunctionIndex.SPECIAL_BASE_XLFN:
				return CalcDate.CalcDAYS(_arrParams, relInfo);
			case FunctionIndex.CONVERT:
			{
				// The first argument becomes the number to convert. Any error node from the
				// conversion is returned before the unit texts are read.
				double[] values = new double[1];
				FormulaNodeError paramValues = FormulaNodeValueUtil.GetParamValues(_arrParams, relInfo, 0, values, FormulaValueAcceptedType.SBN);
				if (paramValues != null)
				{
					return paramValues;
				}
				string[] arrText = new string[2];
				// Arguments 1 and 2 are read as the from-unit and to-unit texts, filling both
				// slots of arrText.
				paramValues = FormulaNodeValueUtil.GetParamValues(_arrParams, relInfo, 1, arrText);
				if (paramValues != null)
				{
					return paramValues;
				}
				return CalcEngineer.CalcConvert(values[0], arrText[0], arrText[1]);
			}
			case FunctionIndex.IFNA:
			{
				// Only the NAInstance singleton is compared here, by reference, so other error
				// nodes pass through unchanged. On NA, the second argument node is returned
				// without being calculated.
				IFormulaCalcNode node = _arrParams[0].GetSingleValue(relInfo);
				if (node == FormulaNodeError.NAInstance)
				{
					return _arrParams[1];
				}
				return node;
			}
			case FunctionIndex.BITAND:
				// BITAND, BITOR and BITXOR share one helper with the operation passed explicitly;
				// BITLSHIFT and BITRSHIFT share another with a direction flag.
				return CalcFuncWithFixedParams.CalcBitLogic(FunctionIndex.BITAND, _arrParams, relInfo);
			case FunctionIndex.BITOR:
				return CalcFuncWithFixedParams.CalcBitLogic(FunctionIndex.BITOR, _arrParams, relInfo);
			case FunctionIndex.BITXOR:
				return CalcFuncWithFixedParams.CalcBitLogic(FunctionIndex.BITXOR, _arrParams, relInfo);
			case FunctionIndex.BITLSHIFT:
				return CalcFuncWithFixedParams.CalcBitShift(_arrParams, relInfo, isLshift: true);
			case FunctionIndex.BITRSHIFT:
				return CalcFuncWithFixedParams.CalcBitShift(_arrParams, relInfo, isLshift: false);
			case FunctionIndex.AGGREGATE:
				return CalcFuncWithVariableParams.CalcAGGREGATE(_arrParams, relInfo);
			case FunctionIndex.SHEET:
			{
				// With no argument, SHEET returns the current sheet's 1-based position: SheetIndex
				// 0 gives 1.
				if (_arrParams == null || _arrParams.Length < 1)
				{
					return FormulaNodeValueUtil.ToFormulaNode(relInfo.SheetIndex + 1);
				}
				// RequireRawReference keeps the argument as a reference, so its sheet can be read
				// instead of its cell values.
				IFormulaCalcNode node = FormulaNodeValueUtil.RequireRawReference(_arrParams[0], relInfo);
				if (node.IsReferenceNode)
				{
					// A reference without an external-sheet entry lies on the current sheet. One
					// pointing to a non-internal supbook gives NA; otherwise its first sheet plus
					// 1 is returned.
					ExternalSheet externalSheet = ((FormulaCalcNodeReference)node).RangeReference.GetExternalSheet(relInfo);
					if (externalSheet == null)
					{
						return FormulaNodeValueUtil.ToFormulaNode(relInfo.SheetIndex + 1);
					}
					if (!relInfo.Cache.IsInternalSupbook(externalSheet.SupbookIndex))
					{
						return FormulaNodeError.NAInstance;
					}
					return FormulaNodeValueUtil.ToFormulaNode(externalSheet.FirstSheet + 1);
				}
				if (node.IsErrorNode)
				{
					return node;
				}
				// A non-reference, non-error argument is treated as a sheet name and looked up in
				// the workbook's worksheets. An unknown name gives NA.
				Worksheet worksheet = relInfo.Cache.Worksheets[_arrParams[0].ToStringValue(relInfo).StringValue];
				if (worksheet == null)
				{
					return FormulaNodeError.NAInstance;
				}
				return FormulaNodeValueUtil.ToFormulaNode(worksheet.Index + 1);
			}
			case FunctionIndex.SHEETS:
			{
				if (_arrParams == null || _arrParams.Length < 1)
				{
					// With no argument, SHEETS returns the workbook's worksheet count.
					return FormulaNodeValueUtil.ToFormulaNode(relInfo.Cache.Worksheets.Count);
				}
				IFormulaCalcNode node = FormulaNodeValueUtil.RequireRawReference(_arrParams[0], relInfo);
				if (node.IsReferenceNode)
				{
					ExternalSheet externalSheet2 = ((FormulaCalcNodeReference)node).RangeReference.GetExternalSheet(relInfo);
					if (externalSheet2 == null)
					{
						// A reference with no external-sheet entry covers only one sheet, so the
						// result is 1.
						return FormulaCalcNodeDouble.VALUENODE_ONE;
					}
					if (!relInfo.Cache.IsInternalSupbook(externalSheet2.SupbookIndex))
					{
						return FormulaNodeError.NAInstance;
					}
					// The count is the inclusive sheet span. For example, FirstSheet 1 and
					// LastSheet 3 give 3 - 1 + 1 = 3.
					return FormulaNodeValueUtil.ToFormulaNode(externalSheet2.LastSheet - externalSheet2.FirstSheet + 1);
				}
				if (node.IsErrorNode)
				{
					return node;
				}
				// A non-reference numeric argument gives NA, and any other non-reference argument
				// gives a Value error.
				if (node.IsNumericNode)
				{
					return FormulaNodeError.NAInstance;
				}
				return FormulaNodeError.ValueInstance;
			}
			case FunctionIndex.SEQUENCE:
				return CalcFuncWithDefaultParams.CalcSEQUENCE(_arrParams, relInfo);
			case FunctionIndex.RANDARRAY:
				return CalcFuncWithDefaultParams.CalcRANDARRAY(_arrParams, relInfo);
			case FunctionIndex.SINGLE:
			{
				// Outside an array formula, SINGLE just reduces its argument to one value.
				if (!relInfo.IsArrayFormula)
				{
					return _arrParams[0].GetSingleValue(relInfo);
				}
				IFormulaCalcNode node = FormulaNodeValueUtil.RequireRawReference(_arrParams[0], relInfo);
				if (!node.IsReferenceNode)
				{
					return node.GetSingleValue(relInfo);
				}
				// Inside an array formula, a reference argument is read with IsArrayFormula
				// switched off, so GetSingleValue picks one value as it would in an ordinary
				// formula. The flag is set back to true before returning.
				relInfo.IsArrayFormula = false;
				// A reference in Array mode is switched to Value mode only for this read and then
				// restored with ToArrayMode. That way the shared node keeps its mode for other
				// users.
				if (node.RetMode == RefMode.Array)
				{
					((FormulaCalcNodeReference)node).ToRetMode(RefMode.Value);
					IFormulaCalcNode singleValue = node.GetSingleValue(relInfo);
					node.ToArrayMode();
					node = singleValue;
				}
				else
				{
					node = node.GetSingleValue(relInfo);
				}
				relInfo.IsArrayFormula = true;
				return node;
			}
			case FunctionIndex.ANCHORARRAY:
				return CalcFuncWithFixedParams.CalcAnchorArray(_arrParams[0], relInfo);
			case FunctionIndex.LET:
			{
				// LET is name/value pairs followed by a final expression, so a valid call has an
				// odd number of arguments. For example, LET(x, 1, x + 1) has three; an even count
				// gives a Value error.
				if (_arrParams.Length % 2 == 0)
				{
					return FormulaNodeError.ValueInstance;
				}
				// Pairs are walked from last to first. With five arguments, i is 3 and then 1, and
				// _arrParams[i - 1] is the name while _arrParams[i] is its value.
				for (int i = _arrParams.Length - 2; i > 0; i -= 2)
				{
					NameCommonInfo lambdaParam = GetLambdaParam(_arrParams[i - 1]);
					if (lambdaParam == null)
					{
						// An argument in a name slot that GetLambdaParam does not resolve makes
						// the whole call a Value error.
						return FormulaNodeError.ValueInstance;
					}
					IFormulaCalcNode node = _arrParams[i];
					// The value node is marked with Cache() and stored as the name's CachedResult.
					// The final expression then reads that node when it refers to the name.
					node.Cache();
					lambdaParam.CachedResult = node;
				}
				// The last argument is the body; its single value is the result of the LET.
				return _arrParams[_arrParams.Length - 1].GetSingleValue(relInfo);
			}
			case FunctionIndex.MAKEARRAY:
				return CalcFuncWithFixedParams.CalcMAKEARRAY(_arrParams[0], _arrParams[1], _arrParams[2], relInfo);
			case FunctionIndex.MAP:
				// MAP, BYROW and BYCOL build a wrapper over the lambda's results, and only element
				// (0, 0) of it is reduced to a single value here.
				return GetWrapperForMAP(relInfo).GetValue(0, 0).GetSingleValue(relInfo);
			case FunctionIndex.BYROW:
				return GetWrapperForBYROWCOL(relInfo, 0, isRow: true).GetValue(0, 0).GetSingleValue(relInfo);
			case FunctionIndex.BYCOL:
				return GetWrapperForBYROWCOL(relInfo, 0, isRow: false).GetValue(0, 0).GetSingleValue(relInfo);
			case FunctionIndex.SCAN:
			{
				// The lambda is the last argument, and GetLambdaFunction is given the total
				// argument count. A failure gives a Value error.
				FormulaCalcNodeFunction lambdaFunction = GetLambdaFunction(_arrParams[_arrParams.Length - 1], _arrParams.Length, relInfo);
				if (lambdaFunction == null)
				{
					return FormulaNodeError.ValueInstance;
				}
				// A missing initial value gives a Value error.
				IFormulaCalcNode node = GetInitValueOfScan(relInfo);
				if (node == null)
				{
					return FormulaNodeError.ValueInstance;
				}
				node = node.GetSingleValue(relInfo);
				// When the initial value is a null node, the first array item at position (0, 0)
				// is returned directly; new int[2] holds zeros.
				if (node.IsNullNode)
				{
					return this._arrParams[1].GetItem(new int[2], relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value));
				}
				((FormulaCalcNodeName)lambdaFunction._arrParams[0]).NameProps.CachedResult = node;
				((FormulaCalcNodeName)lambdaFunction._arrParams[1]).NameProps.CachedResult = this._arrParams[1].GetItem(new int[2], relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value));
				// Otherwise the lambda's first parameter takes the initial value and its second
				// takes the first array item. The body is then evaluated once, so only that first
				// step's result is returned here.
				return lambdaFunction._arrParams[2].GetSingleValue(relInfo);
			}
			case FunctionIndex.STOCKHISTORY:
			{
				// STOCKHISTORY is only computed by a custom engine that does not process built-in
				// functions. Without one, it logs a debug message when debugging is on and returns
				// the Name error.
				if (relInfo.Cache.CalcOptions.InnerCustomEngine == null || relInfo.Cache.CalcOptions.InnerCustomEngine.ProcessBuiltInFunctions)
				{
					if (relInfo.Cache.CalcOptions.DebugOptions.Debug)
					{
						StringBuilder stringBuilder = new StringBuilder();
						stringBuilder.Append("Unsupported function[").Append(_value.Name).Append("]");
						relInfo.BuildDebugInfo(stringBuilder);
						relInfo.Debug(stringBuilder.ToString());
					}
					return FormulaNodeError.NameInstance;
				}
				// The argument array is normalised to at least seven slots. Slots 3 and 4 default
				// to 0 and 1, and with five or fewer arguments slots 5 and 6 also default to 0 and
				// 1. Supplied values overwrite these below.
				IFormulaCalcNode[] array;
				if (_arrParams.Length > 5)
				{
					array = new IFormulaCalcNode[_arrParams.Length];
				}
				else
				{
					array = new IFormulaCalcNode[7];
					array[5] = FormulaCalcNodeDouble.VALUENODE_ZERO;
					array[6] = FormulaCalcNodeDouble.VALUENODE_ONE;
				}
				array[3] = FormulaCalcNodeDouble.VALUENODE_ZERO;
				array[4] = FormulaCalcNodeDouble.VALUENODE_ONE;
				IFormulaCalcNode node = _arrParams[0].GetSingleValue(relInfo);
				if (node.IsErrorNode)
				{
					return node;
				}
				// The stock argument must convert to text; a null conversion gives a Value error.
				node = node.ToStringValue(relInfo);
				if (node == null)
				{
					return FormulaNodeError.ValueInstance;
				}
				array[0] = node;
				DateTime[] array2 = new DateTime[(_arrParams.Length > 2) ? 2 : 1];
				FormulaNodeError paramValues = FormulaNodeValueUtil.GetParamValues(_arrParams, relInfo, 1, array2, FormulaValueAcceptedType.SBN);
				if (paramValues != null)
				{
					return paramValues;
				}
				array[1] = FormulaNodeValueUtil.ToFormulaNode(relInfo.ToDouble(array2[0]));
				if (array2.Length > 1)
				{
					array[2] = FormulaNodeValueUtil.ToFormulaNode(relInfo.ToDouble(array2[1]));
					if (_arrParams.Length > 3)
					{
						// The numeric arguments from index 3 onward are read. The first two are
						// truncated and must lie in 0 to 2; any others are copied to slot i + 3.
						// For example, eight arguments give five values, and values 2 to 4 land in
						// slots 5 to 7.
						double[] arrValues = new double[_arrParams.Length - 3];
						paramValues = FormulaNodeValueUtil.GetParamValues(_arrParams, relInfo, 3, arrValues, FormulaValueAcceptedType.SBN);
						if (paramValues != null)
						{
							return paramValues;
						}
						int num = (int)arrValues[0];
						if (num < 0 || num > 2)
						{
							return FormulaNodeError.ValueInstance;
						}
						array[3] = FormulaNodeValueUtil.ToFormulaNode(num);
						if (arrValues.Length > 1)
						{
							num = (int)arrValues[1];
							if (num < 0 || num > 2)
							{
								return FormulaNodeError.ValueInstance;
							}
							array[4] = FormulaNodeValueUtil.ToFormulaNode(num);
							if (arrValues.Length > 2)
							{
								for (int i = 2; i < arrValues.Length; i++)
								{
									array[i + 3] = FormulaNodeValueUtil.ToFormulaNode(arrValues[i]);
								}
							}
						}
					}
				}
				else
				{
					// Without an end date, the end slot repeats the start date.
					array[2] = array[1];
				}
				// A new function node with the same _value and _retMode but the normalised
				// arguments is handed to the custom engine. This node itself is not passed.
				FormulaCalcNodeFunction formulaCalcNodeFunction = new FormulaCalcNodeFunction(_retMode, _value, array);
				CalculationData calculationData = new CalculationData(relInfo, formulaCalcNodeFunction);
				relInfo.Cache.CalcOptions.InnerCustomEngine.Calculate(calculationData);
				// The engine's ResultNode wins. Otherwise, when CustomResult is set, ResultObj is
				// converted to a node; if neither is set, the result is the Name error.
				if (calculationData.ResultNode != null)
				{
					IFormulaCalcNode result = calculationData.ResultNode;
					return result;
				}
				if (calculationData.CustomResult)
				{
					calculationData.ResultNode = FormulaNodeValueUtil.ToFormulaNode(calculationData.ResultObj, relInfo);
					IFormulaCalcNode result2 = calculationData.ResultNode;
					return result2;
				}
				return FormulaNodeError.NameInstance;
			}
			case FunctionIndex.EVALUATE:
			{
				// EVALUATE parses the text of its first argument as a formula, and empty text
				// gives a Value error.
				string stringValue = _arrParams[0].ToStringValue(relInfo).StringValue;
				if (stringValue.Length < 1)
				{
					return FormulaNodeError.ValueInstance;
				}
				char[] array3 = stringValue.ToCharArray();
				// A separate parse context is built for the workbook and copied from relInfo. It
				// is disposed on both the parse-failure path and the success path.
				FormulaParseRelInfo formulaParseRelInfo = new FormulaParseRelInfo(relInfo.Cache.Workbook, CellsProcessType.Calculating, isISModel: true);
				formulaParseRelInfo.Copy(relInfo);
				IFormulaTreeNode formulaTreeNode = formulaParseRelInfo.ParseNode(array3, 0, array3.Length);
				if (formulaTreeNode == null)
				{
					formulaParseRelInfo.Dispose();
					return FormulaNodeError.ValueInstance;
				}
				// The parsed tree is turned into a calc node and returned as it is; it is not
				// calculated in this branch.
				IFormulaCalcNode node = formulaTreeNode.ToFormulaCalcNode(array3, formulaParseRelInfo);
				formulaParseRelInfo.Dispose();
				if (node == null)
				{
					return FormulaNodeError.ValueInstance;
				}
				return node;
			}
			case FunctionIndex.CUBEVALUE:
			case FunctionIndex.CUBEMEMBER:
			case FunctionIndex.CUBEMEMBERPROPERTY:
			case FunctionIndex.CUBERANKEDMEMBER:
			case FunctionIndex.CUBEKPIMEMBER:
			case FunctionIndex.CUBESET:
			case FunctionIndex.CUBESETCOUNT:
				// Cube functions are the one group that throws CellsException instead of returning
				// an error node.
				throw new CellsException(ExceptionType.Formula, "Unsupported function: " + _value.Name);
			default:
			{
				// An unmatched index is looked up as a defined name with the function's name. A
				// native lambda name uses its CachedResult, or calculates the name when nothing is
				// cached.
				Name name = relInfo.Cache.Worksheets.m_Names[_value.Name];
				if (name != null && name.Props.LambdaFlag == LambdaFlags.Native)
				{
					IFormulaCalcNode node = name.Props.CachedResult;
					if (node == null)
					{
						node = new FormulaCalcNodeName(_retMode, name).Calculate(relInfo);
					}
					// A name that evaluates to a non-function node is returned as a plain value.
					if (node.NodeType != FormulaNodeType.Function)
					{
						return node;
					}
					// When the lambda came from CachedResult, it is deep-cloned before
					// CalculateLambda binds the arguments. The call then works on a copy rather
					// than the cached instance.
					if (node == name.Props.CachedResult)
					{
						node = (FormulaCalcNodeFunction)node.DeepClone(0);
					}
					return FormulaTokenBinToValue.CalculateLambda(relInfo, (FormulaCalcNodeFunction)node, _arrParams);
				}
				// A custom engine that does not process built-in functions gets this node. Any
				// previously calculated value is placed in ResultNode first, so it is returned
				// unless the engine replaces or clears it.
				if (relInfo.Cache.CalcOptions.InnerCustomEngine != null && !relInfo.Cache.CalcOptions.InnerCustomEngine.ProcessBuiltInFunctions)
				{
					CalculationData calculationData2 = new CalculationData(relInfo, this);
					if (_cachedResult != null && _cachedResult.CalculatedValue != null)
					{
						calculationData2.ResultNode = _cachedResult.CalculatedValue;
					}
					relInfo.Cache.CalcOptions.InnerCustomEngine.Calculate(calculationData2);
					if (calculationData2.ResultNode != null)
					{
						IFormulaCalcNode result3 = calculationData2.ResultNode;
						return result3;
					}
					// With no ResultNode but CustomResult set, the engine's ResultObj is converted
					// to a node and returned.
					if (calculationData2.CustomResult)
					{
						calculationData2.ResultNode = FormulaNodeValueUtil.ToFormulaNode(calculationData2.ResultObj, relInfo);
						IFormulaCalcNode result4 = calculationData2.ResultNode;
						return result4;
					}
				}
				// Every unresolved function ends here: a debug message is logged when debugging is
				// enabled, and the Name error is returned.
				if (relInfo.Cache.CalcOptions.DebugOptions.Debug)
				{
					StringBuilder stringBuilder2 = new StringBuilder();
					stringBuilder2.Append("Unsupported function[").Append(_value.Name).Append("]");
					relInfo.BuildDebugInfo(stringBuilder2);
					relInfo.Debug(stringBuilder2.ToString());
				}
				return FormulaNodeError.NameInstance;
			}
			}
		}
	}
}
