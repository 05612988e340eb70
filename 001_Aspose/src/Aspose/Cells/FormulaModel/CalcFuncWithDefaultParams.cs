/*
 * Evaluates worksheet functions whose trailing arguments are optional, turning argument nodes into
 * a result node or an error node. Most entry points first read a run of typed arguments (numbers,
 * strings, dates or booleans, from a given index) through FormulaNodeValueUtil.GetParamValues and
 * return any error it reports. They then switch on the function index and fill in defaults for
 * arguments that were not given, usually by testing the length of the value array. The reference
 * functions (INDIRECT, OFFSET, INDEX, ROW/COLUMN, CELL, ADDRESS) build or reshape RangeReference
 * objects and check them against the cache's row and column limits. The array functions
 * (TEXTSPLIT, SEQUENCE, RANDARRAY) return array nodes or the private nested wrapper classes, which
 * compute each element on demand from a start and step or from a shared Random. Several routines
 * overwrite settings on objects reached through relInfo, such as FormulaBuildRelInfo,
 * FormulaParseRelInfo or the base row and column, before using them.
 */
using Aspose.Cells.Internal;
using Aspose.Cells.Internal.Porting;
using System;
using System.Collections;
using System.Text;

namespace Aspose.Cells.FormulaModel
{
    using ParseOptions = Aspose.Cells.Format.ParseOptions;

    //生成所有带默认参数的内置函数实现类;
    //带默认参数的內置函数区分方法有Calc (走编译模式)，CalcXXX (工作表计算模式，处理多参数或参数类型优化等情况);
    internal class CalcFuncWithDefaultParams
    {
        /// <summary>
        /// The constructor is private, so only this class can create instances. CalcSEQUENCE and
        /// CalcRANDARRAY do so only to reach the instance wrapper factories near the end of the
        /// class; every other entry point is static and needs no instance.
        /// </summary>
        private CalcFuncWithDefaultParams() { }

        /// <summary>
        /// 带默认参数或多个众多参数的D系列函数
        /// </summary>
        /// <param name="funcNode"></param>
        /// <param name="arrParam"></param>
        /// <param name="relInfo"></param>
        /// <param name="nDouble">至少有一个double参数</param>
        /// <param name="types"></param>
        /// <returns></returns>
        public static IFormulaCalcNode CalcDn(FormulaCalcNodeFunction funcNode,
            IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo, int nDouble,
            FormulaValueAcceptedType types)
        {
            // The array is sized to the smaller of the argument count and nDouble, so its Length
            // tells each case how many numeric arguments were actually supplied. For example, LOG
            // with one argument and nDouble 2 gets a one-element array and falls back to base 10.
            // Arguments beyond nDouble, such as FIXED's third one (a boolean), are not converted
            // here and are read separately inside their case.
            double[] arrValue = new double[Math.Min(arrParam.Length, nDouble)];
            // A non-null error from converting any of the leading arguments becomes the function
            // result straight away, before any case below runs. This means an argument error
            // always wins over the range checks that each case applies.
            FormulaNodeError error = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, 0, arrValue, types);
            if (error != null)
            {
                return error;
            }

            // Each case validates its own inputs and returns either a value node or a shared error
            // instance. A function index that matches no case falls through to the null return at
            // the end of the method.
            switch (funcNode.Function.Index)
            {
                case FunctionIndex.DOLLAR:
                case FunctionIndex.USDOLLAR:
                    // The number of decimals defaults to 2 when the second argument is absent. A
                    // supplied value is truncated toward zero by the int cast, so 2.9 becomes 2
                    // and -1.5 becomes -1. Values above 127 give #VALUE!. Negative values are
                    // allowed and make Dollar round to the left of the decimal point.
                    int de = 2;
                    if (arrValue.Length > 1)
                    {
                        de = (int)arrValue[1];
                        if (de > 127)//FIXED #44667号缺陷;
                        {
                            return FormulaNodeError.ValueInstance;
                        }
                    }
                    return new FormulaCalcNodeString(Dollar(arrValue[0], de, relInfo));
                case FunctionIndex.FIXED:
                    // FIXED uses the same default of two decimals as DOLLAR, with the same
                    // truncation of a fractional count.
                    int ed = 2;
                    if (arrValue.Length > 1)
                    {
                        ed = (int)arrValue[1];
                    }
                    // The third argument is optional. When it is present it is converted to a
                    // boolean and passed to Fixed as noCommas, which picks a pattern without group
                    // separators.
                    bool ee = false;
                    if (arrParam.Length > 2)
                    {
                        bool[] arrBool = new bool[1];
                        error = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, 2, arrBool);
                        if (error != null)
                        {
                            return error;
                        }
                        ee = arrBool[0];
                    }
                    // The 127 limit is checked only after the boolean argument has been read, so
                    // an error in the third argument wins over an out-of-range decimal count.
                    if (ed > 127)//FIXED #44667号缺陷;
                    {
                        return FormulaNodeError.ValueInstance;
                    }
                    // For decimals below -323 the result is the text "0" without formatting.
                    // Math.Pow(10, -324) is 0 in double arithmetic, so the rounding inside Fixed
                    // would otherwise compute 0 divided by 0.
                    if (ed < -323)
                    {
                        return new FormulaCalcNodeString("0");
                    }
                    return new FormulaCalcNodeString(Fixed(arrValue[0], ed, ee, relInfo));
                case FunctionIndex.LOG:
                    // A non-positive number gives #NUM!. The base defaults to 10; a non-positive
                    // base gives #NUM!, and base 1 gives #DIV/0! because ln 1 is the zero
                    // denominator of the change of base. Example: LOG(8, 2) evaluates Math.Log(8,
                    // 2) and returns 3.
                    if (arrValue[0] <= 0)
                    {
                        return FormulaNodeError.NumInstance;
                    }
                    else
                    {
                        double gs;
                        if (arrValue.Length > 1)
                        {
                            gs = arrValue[1];
                            if (gs <= 0)
                            {
                                return FormulaNodeError.NumInstance;
                            }
                            if (gs == 1)
                            {
                                return FormulaNodeError.DivInstance;
                            }
                        }
                        else
                        {
                            gs = 10;
                        }
                        return new FormulaCalcNodeDouble(Math.Log(arrValue[0], gs));
                    }
                case FunctionIndex.TRUNC:
                    // The digit count defaults to 0 and is truncated to an int, so TRUNC(3.79,
                    // 1.9) uses one digit. The work is done by PalDouble.RoundDown with true as
                    // its third argument.
                    return new FormulaCalcNodeDouble(
                        PalDouble.RoundDown(arrValue[0], arrValue.Length > 1 ? (int)arrValue[1] : 0, true));
                case FunctionIndex.DEC2BIN:
                    // The number is accepted only when strictly between -513 and 512. After the
                    // int cast that is -512 through 511, which is the range ten binary digits hold
                    // in two's complement.
                    if (arrValue[0] >= 512 || arrValue[0] <= -513)
                    {
                        return FormulaNodeError.NumInstance;
                    }
                    if (arrValue.Length < 2)
                    {
                        // Without places, Convert.ToString returns the 32-bit two's complement
                        // form for a negative value, and the Substring keeps its last ten digits.
                        // So -1 gives 32 ones, cut to "1111111111". Positive values in range need
                        // at most nine digits and are returned as they are.
                        string dw = Convert.ToString((int)arrValue[0], 2);
                        if (dw.Length > 10)
                        {
                            dw = dw.Substring(dw.Length - 10, 10);
                        }
                        return new FormulaCalcNodeString(dw.ToUpper());
                    }
                    else
                    {
                        // Places must lie from 1 up to, but not including, 11; a fraction is
                        // truncated afterwards, so 10.5 counts as 10. PadForBaseConversion then
                        // adds leading zeros, or returns #NUM! when the digits do not fit.
                        if (arrValue[1] < 1 || arrValue[1] >= 11)
                        {
                            return FormulaNodeError.NumInstance;
                        }
                        return PadForBaseConversion(Convert.ToString((int)arrValue[0], 2), (int)arrValue[1]);
                    }
                case FunctionIndex.DEC2OCT:
                    // The bounds are ±536870912, the range that ten octal digits hold in two's
                    // complement. A negative int formats as 11 octal digits of its 32-bit pattern,
                    // so -1 gives "37777777777", and the Substring below keeps "7777777777".
                    if (arrValue[0] >= 536870912 || arrValue[0] <= -536870913)
                    {
                        return FormulaNodeError.NumInstance;
                    }
                    if (arrValue.Length < 2)
                    {
                        string fr = Convert.ToString((int)arrValue[0], 8);
                        if (fr.Length > 10)
                        {
                            fr = fr.Substring(fr.Length - 10, 10);
                        }
                        return new FormulaCalcNodeString(fr.ToUpper());
                    }
                    else
                    {
                        if (arrValue[1] < 1 || arrValue[1] >= 11)
                        {
                            return FormulaNodeError.NumInstance;
                        }
                        return PadForBaseConversion(Convert.ToString((int)arrValue[0], 8), (int)arrValue[1]);
                    }
                case FunctionIndex.DEC2HEX:
                    // The range (±549755813888) does not fit an int, so the value is cast to long.
                    // A negative long formats as 16 hex digits, which are cut to the last ten, so
                    // -1 gives "FFFFFFFFFF". Convert.ToString writes lowercase hex, hence the
                    // ToUpper.
                    if (arrValue[0] >= 549755813888 || arrValue[0] <= -549755813889)
                    {
                        return FormulaNodeError.NumInstance;
                    }
                    if (arrValue.Length < 2)
                    {
                        string gi = Convert.ToString((long)arrValue[0], 16);
                        if (gi.Length > 10)
                        {
                            gi = gi.Substring(gi.Length - 10, 10);
                        }
                        return new FormulaCalcNodeString(gi.ToUpper());
                    }
                    else
                    {
                        if (arrValue[1] < 1 || arrValue[1] >= 11)
                        {
                            return FormulaNodeError.NumInstance;
                        }
                        // ToUpper is applied before padding here, because the padding only adds
                        // zeros and the case of the letters must already be final.
                        return PadForBaseConversion(Convert.ToString((long)arrValue[0], 16).ToUpper(), (int)arrValue[1]);
                    }
                case FunctionIndex.DELTA:
                    // The second number defaults to 0. The comparison is exact double equality
                    // with no tolerance, and the result is the number 1 or 0 rather than a
                    // boolean.
                    return new FormulaCalcNodeDouble(arrValue[0] == (arrValue.Length > 1 ? arrValue[1] : 0) ? 1 : 0);
                case FunctionIndex.GESTEP:
                    // The threshold defaults to 0, so GESTEP(-0.5) is 0 and GESTEP(0) is 1.
                    return new FormulaCalcNodeDouble(arrValue[0] >= (arrValue.Length > 1 ? arrValue[1] : 0) ? 1 : 0);
                case FunctionIndex.ERF:
                    // A negative lower bound gives #NUM!. With one argument the result is CalERF
                    // of that bound. With two, the upper bound must also be non-negative, and the
                    // result is CalERF(upper) minus CalERF(lower), which can be negative when
                    // upper < lower.
                    if (arrValue[0] < 0)
                    {
                        return FormulaNodeError.NumInstance;
                    }
                    if (arrValue.Length < 2)
                    {
                        return new FormulaCalcNodeDouble(CalcEngineer.CalERF(arrValue[0]));
                    }
                    if (arrValue[1] < 0)
                    {
                        return FormulaNodeError.NumInstance;
                    }
                    return new FormulaCalcNodeDouble(
                        CalcEngineer.CalERF(arrValue[1]) - CalcEngineer.CalERF(arrValue[0]));
                case FunctionIndex.COMPLEX:
                    // The suffix must be exactly the lowercase text "i" or "j"; anything else,
                    // including uppercase, gives #VALUE!. Without a third argument 'i' is used.
                    // The text form uses the locale decimal separator from the format settings.
                    // arrValue[1] is read in both branches, so the caller must provide two
                    // numbers.
                    if (arrParam.Length > 2)
                    {
                        string[] arrStr = new string[1];
                        error = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, 2, arrStr);
                        if (error != null)
                        {
                            return error;
                        }
                        if (arrStr[0] != "i" && arrStr[0] != "j")
                        {
                            return FormulaNodeError.ValueInstance;
                        }
                        ComplexNumber cn = new ComplexNumber(arrValue[0], arrValue[1], arrStr[0][0]);
                        return new FormulaCalcNodeString(
                            cn.ToString(relInfo.Cache.FormatRelInfo.LocaleNumberFormatConstants
                                .NumberDecimalSeparator));
                    }
                    else
                    {
                        ComplexNumber cn = new ComplexNumber(arrValue[0], arrValue[1], 'i');
                        return new FormulaCalcNodeString(
                            cn.ToString(relInfo.Cache.FormatRelInfo.LocaleNumberFormatConstants
                                .NumberDecimalSeparator));
                    }
                case FunctionIndex.CEILING_PRECISE:
                    // A zero number, or a zero significance, returns 0. Without a significance the
                    // value is rounded up to an integer. With one, the number is divided by the
                    // significance and rounded up (or down when the significance is negative),
                    // then multiplied back. Example: 4.3 with 2 gives ceil(2.15) = 3, so 6. With
                    // -2 it gives floor(-2.15) = -3, so 6.
                    double ho = arrValue[0];
                    if (NumberHelper.IsZero(ho))
                    {
                        return FormulaCalcNodeDouble.VALUENODE_ZERO;
                    }
                    if (arrValue.Length < 2)
                    {
                        return new FormulaCalcNodeDouble(Math.Ceiling(PalDouble.ToExcelValue(ho)));
                    }
                    else
                    {
                        double significance = arrValue[1];
                        if (significance == 0)
                        {
                            return FormulaCalcNodeDouble.VALUENODE_ZERO;
                        }
                        ho = PalDouble.ToExcelValue(ho) / significance;
                        return new FormulaCalcNodeDouble((significance < 0 ? Math.Floor(ho) : Math.Ceiling(ho)) *
                                                         significance);
                    }
                case FunctionIndex.CEILING_MATH:
                    // Same first steps as CEILING.PRECISE. The third argument (mode) only matters
                    // when it is nonzero: the rounding then follows the sign of the quotient, so
                    // negative numbers move away from zero. Example: -4.3 with 2 has quotient
                    // -2.15. Mode 0 or absent gives ceiling -2, so -4. Mode 1 gives floor -3, so
                    // -6.
                    double hk = arrValue[0];
                    if (NumberHelper.IsZero(hk))
                    {
                        return FormulaCalcNodeDouble.VALUENODE_ZERO;
                    }
                    if (arrValue.Length < 2)
                    {
                        return new FormulaCalcNodeDouble(Math.Ceiling(PalDouble.ToExcelValue(hk)));
                    }
                    else
                    {
                        double significance = arrValue[1];
                        if (significance == 0)
                        {
                            return FormulaCalcNodeDouble.VALUENODE_ZERO;
                        }
                        hk = PalDouble.ToExcelValue(hk) / significance;
                        if (arrValue.Length < 3 || arrValue[2] == 0)
                        {
                            return new FormulaCalcNodeDouble((significance < 0 ? Math.Floor(hk) : Math.Ceiling(hk)) *
                                                             significance);
                        }
                        return new FormulaCalcNodeDouble((hk < 0 ? Math.Floor(hk) : Math.Ceiling(hk)) * significance);
                    }
                case FunctionIndex.FLOOR_MATH:
                    // Mirror of CEILING.MATH with floor and ceiling swapped. Example: -4.3 with 2
                    // has quotient -2.15. Mode 0 or absent gives floor -3, so -6. A nonzero mode
                    // gives ceiling -2, so -4, moving toward zero. Positive numbers are floored in
                    // both modes: 7 with 2 gives 6.
                    double hm = arrValue[0];
                    if (NumberHelper.IsZero(hm))
                    {
                        return FormulaCalcNodeDouble.VALUENODE_ZERO;
                    }
                    if (arrValue.Length < 2)
                    {
                        return new FormulaCalcNodeDouble(Math.Floor(PalDouble.ToExcelValue(hm)));
                    }
                    else
                    {
                        double significance = arrValue[1];
                        if (significance == 0)
                        {
                            return FormulaCalcNodeDouble.VALUENODE_ZERO;
                        }
                        hm = PalDouble.ToExcelValue(hm) / significance;
                        if (arrValue.Length < 3 || arrValue[2] == 0)
                        {
                            return new FormulaCalcNodeDouble((significance < 0 ? Math.Ceiling(hm) : Math.Floor(hm)) *
                                                             significance);
                        }
                        return new FormulaCalcNodeDouble((hm < 0 ? Math.Ceiling(hm) : Math.Floor(hm)) * significance);
                    }
                case FunctionIndex.ADDRESS:
                    // A row below 1 or a column below 0 is rejected. A column of 0 passes because
                    // it becomes -1 below, which the R1C1 branch treats as the row's own column.
                    // Both numbers are made 0-based, so ADDRESS(2, 3) works with row index 1 and
                    // column index 2, and both must lie within the cache's maximum indexes.
                    if (arrValue[0] < 1 || arrValue[1] < 0)
                    {
                        return FormulaNodeError.ValueInstance;
                    }
                    int row = (int)arrValue[0] - 1;
                    int column = (int)arrValue[1] - 1;
                    if (row > relInfo.Cache.MaxRowIndex || column > relInfo.Cache.MaxColumnIndex)
                    {
                        return FormulaNodeError.ValueInstance;
                    }

                    // The defaults are absolute type 1, A1 style and no sheet name. A type outside
                    // 1 to 8 (checked before truncation) gives #VALUE! unless that argument was
                    // left empty, in which case type 1 stays.
                    int type = 1;
                    bool a1 = true;
                    string sheetName = null;
                    if (arrParam.Length > 2)
                    {
                        if (arrValue[2] < 1 || arrValue[2] >= 9)
                        {
                            if (!arrParam[2].IsNullNode)
                            {
                                return FormulaNodeError.ValueInstance;
                            }
                        }
                        else
                        {
                            type = (int)arrValue[2];
                        }
                        // The A1 flag (fourth argument) and the sheet text (fifth) are read only
                        // when present and not empty. So ADDRESS(1, 1, , , "S") keeps type 1 and
                        // A1 style but still prefixes the sheet.
                        if (arrParam.Length > 3)
                        {
                            if (!arrParam[3].IsNullNode)
                            {
                                bool[] arrBool = new bool[1];
                                error = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, 3, arrBool);
                                if (error != null)
                                {
                                    return error;
                                }
                                a1 = arrBool[0];
                            }
                            if (arrParam.Length > 4)
                            {
                                if (!arrParam[4].IsNullNode)
                                {
                                    string[] arrStr = new string[1];
                                    error = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, 4, arrStr);
                                    if (error != null)
                                    {
                                        return error;
                                    }
                                    sheetName = arrStr[0];
                                }
                            }
                        }
                    }

                    // Types 5 to 8 set the same flags as 1 to 4, so type 5 behaves like type 1.
                    // rowCare marks a relative row and colCare a relative column; for example type
                    // 3 or 7 makes only the row relative. These flags drive both the bracketed
                    // R1C1 output below and the column built for the reference.
                    bool rowCare = false;
                    bool colCare = false;
                    switch (type)
                    {
                        case 1:
                            break;
                        case 2:
                        case 6:
                            colCare = true;
                            break;
                        case 3:
                        case 7:
                            rowCare = true;
                            break;
                        case 4:
                        case 8:
                            rowCare = true;
                            colCare = true;
                            break;
                    }

                    // Column 0 (now -1) is valid only in R1C1 style with a relative column, where
                    // the column number is omitted. ADDRESS(5, 0, 2, FALSE) gives "R5C", and with
                    // type 4 the relative row is bracketed as "R[5]C". In A1 style, or with an
                    // absolute column, the result is #VALUE!.
                    if (column < 0)
                    {
                        if (a1 || !colCare)
                        {
                            return FormulaNodeError.ValueInstance;
                        }
                        if (row < 0)
                        {
                            if (!rowCare)
                            {
                                return FormulaNodeError.ValueInstance;
                            }
                            return new FormulaCalcNodeString("RC");
                        }
                        else
                        {
                            StringBuilder rc = new StringBuilder();
                            rc.Append('R');
                            if (rowCare)
                            {
                                rc.Append('[');
                                rc.Append(PalFormatter.IntToStr(row + 1));
                                rc.Append("]C");
                            }
                            else
                            {
                                rc.Append(PalFormatter.IntToStr(row + 1));
                                rc.Append('C');
                            }
                            return new FormulaCalcNodeString(rc.ToString());
                        }
                    }
                    if (row < 0)
                    {
                        if (a1 || !rowCare)
                        {
                            return FormulaNodeError.ValueInstance;
                        }
                        if (colCare)
                        {
                            StringBuilder rc = new StringBuilder();
                            rc.Append("RC[");
                            rc.Append(PalFormatter.IntToStr(column + 1));
                            rc.Append(']');
                            return new FormulaCalcNodeString(rc.ToString());
                        }
                        else
                        {
                            return new FormulaCalcNodeString(
                                "RC" +
                                PalFormatter.IntToStr(column + 1));
                        }
                    }

                    //FIXED BUG#41245 编缉栏中显示公式结果为RC时，应该是R1C1引用中新建没有标A1=-0的情形;
                    column = RangeReference.BuildColumn(column, rowCare, colCare);
                    RangeReference rr = RangeReference.CreateInstance(row, column);

                    // The shared FormulaBuildRelInfo is reconfigured for this output: R1C1 when
                    // the A1 flag is false, and a base row and column of -1 before rr.ToString
                    // formats the reference. These fields are not restored afterwards, so later
                    // users of relInfo see the values set here.
                    FormulaBuildRelInfo rbi = relInfo.FormulaBuildRelInfo;
                    rbi.IsRC = !a1;
                    rbi.BaseRow = -1;
                    rbi.BaseColumn = -1;

                    StringBuilder sb = new StringBuilder();
                    // When the sheet name needs quoting, AppendQuotedSheet writes it; otherwise it
                    // is appended as it is. A "!" then separates the sheet from the cell part
                    // written by rr.ToString.
                    if (sheetName != null)
                    {
                        if (FormulaNodeStringUtil.NeedQuoteForExcelSheet(sheetName, rbi))
                        {
                            FormulaNodeStringUtil.AppendQuotedSheet(sheetName, sb);
                        }
                        else
                        {
                            sb.Append(sheetName);
                        }
                        sb.Append('!');
                    }
                    rr.ToString(sb, rbi);

                    return new FormulaCalcNodeString(sb.ToString());
                case FunctionIndex.PV:
                case FunctionIndex.FV:
                case FunctionIndex.NPER:
                case FunctionIndex.PMT:
                case FunctionIndex.RATE:
                    // Both optional values default to 0 and false. hu is reused: it first holds
                    // the fifth argument (index 4), and hw becomes true when that argument's
                    // magnitude is at least 2.2250738585072014E-308, so any value of that size or
                    // more counts as true. hu is then overwritten with the fourth argument (index
                    // 3), which is passed on as a number.
                    double hu = 0;
                    bool hw = false;
                    if (arrValue.Length > 3)
                    {
                        if (arrValue.Length > 4)
                        {
                            hu = arrValue[4];
                            if (hu >= 2.2250738585072014E-308 || hu <= -2.2250738585072014E-308)
                            {
                                hw = true;
                            }
                        }
                        hu = arrValue[3];
                    }
                    switch (funcNode.Function.Index)
                    {
                        case FunctionIndex.PV:
                            return new FormulaCalcNodeDouble(CalcFinance.PV(arrValue[0], arrValue[1],
                                arrValue[2],
                                hu, hw));
                        case FunctionIndex.FV:
                            return new FormulaCalcNodeDouble(CalcFinance.FV(arrValue[0], arrValue[1],
                                arrValue[2],
                                hu, hw));
                        case FunctionIndex.PMT:
                            // A second argument whose magnitude is below 2.2250738585072014E-308,
                            // including 0, gives #NUM! before CalcFinance.PMT is reached.
                            if (arrValue[1] < 2.2250738585072014E-308 &&
                                arrValue[1] > -2.2250738585072014E-308)
                            {
                                return FormulaNodeError.NumInstance;
                            }
                            return new FormulaCalcNodeDouble(CalcFinance.PMT(arrValue[0], arrValue[1],
                                arrValue[2],
                                hu, hw));
                        case FunctionIndex.NPER:
                            return CalcFinance.NPER(arrValue[0], arrValue[1], arrValue[2], hu, hw);
                        case FunctionIndex.RATE:
                            // NPER and RATE return nodes built by CalcFinance, so they can produce
                            // their own error nodes. For RATE the guess defaults to 0.1, and an
                            // explicit 0 is replaced by 0.1 as well.
                            double guess = 0.1;
                            if (arrValue.Length > 5)
                            {
                                guess = arrValue[5];
                                if (guess == 0)
                                {
                                    guess = 0.1;
                                }
                            }
                            return CalcFinance.Rate(arrValue[0], arrValue[1], arrValue[2], hu, hw, guess);
                        default:
                            return null;
                    }
                case FunctionIndex.DDB:
                case FunctionIndex.VDB:
                case FunctionIndex.DB:
                    // A zero third argument gives #DIV/0! for all three depreciation functions.
                    // arrValue[3] is read without a length check, and VDB also reads arrValue[4],
                    // so the caller must supply at least four or five numbers.
                    if (arrValue[2] == 0)
                    {
                        return FormulaNodeError.DivInstance;
                    }
                    if (funcNode.Function.Index == FunctionIndex.DB)
                    {
                        // The period (arrValue[3]) may exceed the third argument by at most one,
                        // and only when a month count other than 12 is given. With 5 as the third
                        // argument, period 6 is rejected when the month is absent or 12 but
                        // allowed with month 7, and period 7 is always rejected. A zero first
                        // argument returns 0. The month defaults to 12.
                        if (arrValue[3] > arrValue[2] + 1 || (arrValue[3] > arrValue[2] && (arrValue.Length < 5 || arrValue[4] == 12)))
                        {
                            return FormulaNodeError.NumInstance;
                        }
                        if (arrValue[0] == 0)
                        {
                            return FormulaCalcNodeDouble.VALUENODE_ZERO;
                        }
                        return new FormulaCalcNodeDouble(CalcFinance.DB(arrValue[0], arrValue[1], arrValue[2],
                            arrValue[3], arrValue.Length > 4 ? arrValue[4] : 12));
                    }
                    else if (funcNode.Function.Index == FunctionIndex.DDB)
                    {
                        // The period must be below the third argument plus one. With 5, period 6
                        // is rejected and 5.5 is allowed. The factor defaults to 2 when the fifth
                        // argument is absent.
                        if (arrValue[3] >= arrValue[2] + 1)
                        {
                            return FormulaNodeError.NumInstance;
                        }
                        return new FormulaCalcNodeDouble(CalcFinance.DDB(arrValue[0], arrValue[1], arrValue[2],
                            arrValue[3], arrValue.Length > 4 ? arrValue[4] : 2));
                    }
                    else
                    {
                        // The end period (arrValue[4]) may not exceed the third argument plus one.
                        // The factor defaults to 2 and the flag to false. The seventh argument
                        // (index 6) is read separately as a boolean, and only when the value array
                        // already holds a sixth number.
                        if (arrValue[4] > arrValue[2] + 1)
                        {
                            return FormulaNodeError.NumInstance;
                        }
                        double factor = 2;
                        bool flag1 = false;
                        if (arrValue.Length > 5)
                        {
                            factor = arrValue[5];
                            if (arrValue.Length > 6)
                            {
                                bool[] arrBool = new bool[1];
                                error = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, 6, arrBool);
                                if (error != null)
                                {
                                    return error;
                                }
                                flag1 = arrBool[0];
                            }
                        }
                        return new FormulaCalcNodeDouble(CalcFinance.VDB(arrValue[0], arrValue[1], arrValue[2],
                            arrValue[3], arrValue[4], factor, flag1));
                    }
                case FunctionIndex.BETADIST:
                case FunctionIndex.BETAINV:
                case FunctionIndex.BETA_INV:
                    // The lower bound hy defaults to 0 and the upper bound hz to 1. BETADIST
                    // always asks for the cumulative form (true), while BETAINV and BETA_INV share
                    // one implementation.
                    double hy = 0;
                    double hz = 1;
                    if (arrValue.Length > 3)
                    {
                        hy = arrValue[3];
                        if (arrValue.Length > 4)
                        {
                            hz = arrValue[4];
                        }
                    }
                    if (funcNode.Function.Index == FunctionIndex.BETADIST)
                    {
                        return CalcStat.BETADIST(arrValue[0], arrValue[1], arrValue[2], hy, hz, true);
                    }
                    return CalcStat.BETAINV(arrValue[0], arrValue[1], arrValue[2], hy, hz);
                case FunctionIndex.IPMT:
                case FunctionIndex.PPMT:
                    // The first number must be non-negative, the period at least 1, and the period
                    // may not exceed the count after both are truncated. Period 3.7 with a count
                    // of 3 passes, because 3 < 3 is false.
                    if (arrValue[0] < 0 || arrValue[1] < 1 || (int)arrValue[2] < (int)arrValue[1])
                    {
                        return FormulaNodeError.NumInstance;
                    }
                    // As in PV, ia first takes the sixth argument (index 5) so the flag ic can be
                    // set when its magnitude is at least 2.2250738585072014E-308. ia is then
                    // overwritten with the fifth argument. Both results pass through
                    // GetMathCalculatedResult instead of being wrapped directly.
                    double ia = 0;
                    bool ic = false;
                    if (arrValue.Length > 4)
                    {
                        if (arrValue.Length > 5)
                        {
                            ia = arrValue[5];
                            if (ia >= 2.2250738585072014E-308 || ia <= -2.2250738585072014E-308)
                            {
                                ic = true;
                            }
                        }
                        ia = arrValue[4];
                    }
                    if (funcNode.Function.Index == FunctionIndex.PPMT)
                    {
                        return FormulaNodeValueUtil.GetMathCalculatedResult(CalcFinance.PPMT(arrValue[0],
                            arrValue[1], arrValue[2], arrValue[3], ia, ic));
                    }
                    return FormulaNodeValueUtil.GetMathCalculatedResult(CalcFinance.IPMT(arrValue[0],
                        arrValue[1], arrValue[2], arrValue[3], ia, ic));
            }

            // Null means the function index is not one handled by this method.
            return null;
        }

        #region INDIRECT

        /// <summary>
        /// 计算INDIRECT函数
        /// </summary>
        /// <param name="arrParam"></param>
        /// <param name="relInfo"></param>
        /// <param name="rm"></param>
        /// <returns></returns>
        public static IFormulaCalcNode CalcINDIRECT(IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo, RefMode rm)
        {
            // The first argument is the reference text. The second, a boolean that defaults to
            // true, selects A1 parsing when true and R1C1 parsing when false; it is stored
            // inverted into pri.IsRC.
            string[] strs = new string[1];
            FormulaNodeError error = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, 0, strs);
            if (error != null)
            {
                return error;
            }

            bool rc = true;
            if (arrParam.Length > 1)
            {
                bool[] arrBool = new bool[1];
                error = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, 1, arrBool);
                if (error != null)
                {
                    return error;
                }
                rc = arrBool[0];
            }

            char[] text = strs[0].ToCharArray();
            // Text shorter than two characters, including the empty string, returns #REF! without
            // being parsed.
            if (text.Length < 2) //不会有只有一个字符的内部地址，比如"A"或"["
            {
                return FormulaNodeError.RefInstance;
            }

            // The parser settings live on the FormulaParseRelInfo shared through relInfo. IsRC and
            // RefMode are overwritten here and not restored, so later parses through the same
            // object inherit them.
            FormulaParseRelInfo pri = relInfo.FormulaParseRelInfo;
            pri.IsRC = !rc;
            pri.RefMode = rm;
            // ParseNode works on the whole character array. A null result means no usable formula
            // node could be parsed, and the function answers #REF!.
            IFormulaTreeNode node = pri.ParseNode(text, 0, text.Length);
            //FIX缺陷#29730确保INDIRECT没有参数的情况不解析成名称;
            if (node == null)
            {
                return FormulaNodeError.RefInstance;
            }

            // Converting the parsed tree node into a calculation node can also fail, and that case
            // is reported as #REF! too.
            IFormulaCalcNode n = node.ToFormulaCalcNode(text, pri);
            if (n == null)
            {
                return FormulaNodeError.RefInstance;
            }

            //FIXED #29106 INDIRECT函数#N解析数据优化问题;
            if (n.NodeType == FormulaNodeType.Function && text[text.Length - 1] == '#')
            {
                // Text ending in '#' that parsed into an ANCHORARRAY call is evaluated through
                // CalcAnchorArray on its operand. When that yields any error node, the operand is
                // tried again as a defined name below.
                FormulaCalcNodeFunction fcn = (FormulaCalcNodeFunction)n;
                if (fcn.Function.Index == FunctionIndex.ANCHORARRAY)
                {
                    //FIX #29754 INDIRECT有时需要解析#关键字,需要允许计算后的结果不是区域;
                    n = CalcFuncWithFixedParams.CalcAnchorArray(fcn.Params[0], relInfo);

                    //INDIRET("anchor_area#")如果按动态区域的方式计算出错时,需要按名称方式地址去试；对于CustNo_custAddr1#的用法;
                    if (n.IsErrorNode)//错误包括#NULL!
                    {
                        // The retry only works for a name node. The name must resolve to a
                        // reference covering more than one cell; a non-name operand, an error, or
                        // a single cell gives #REF!.
                        n = fcn.Params[0];
                        if (n.NodeType != FormulaNodeType.Name)
                        {
                            return FormulaNodeError.RefInstance;
                        }
                        n = FormulaNodeValueUtil.RequireReference(n, relInfo);
                        if (n.IsErrorNode || ((FormulaCalcNodeReference)n).RangeReference.IsSingle)
                        {
                            return FormulaNodeError.RefInstance;
                        }
                    }
                }
            }

            // Whatever remains must become a reference. Any error node from RequireReference is
            // reported as #REF!, not as the original error.
            n = FormulaNodeValueUtil.RequireReference(n, relInfo);
            if (n.IsErrorNode)
            {
                return FormulaNodeError.RefInstance;
            }

            FormulaCalcNodeReference cnr = (FormulaCalcNodeReference)n;

            //解析动态公式后着色的错误修复，如果这里传入的是名称中的区域引用，则不能强迫区域，因为名称的区域可以是动态的;
            if ((!(cnr.RangeReference.ExternalSheet != null && relInfo.OwnerType == FormulaOwnerType.Name)
                 || cnr.RangeReference.ExternalSheet.FirstSheet != 0xFFFE)) //外部名称不强迫转换解析区域为绝对区域;
            {
                // This block is skipped only for a reference with an external sheet whose
                // FirstSheet is 0xFFFE while the formula belongs to a defined name. Otherwise, in
                // A1 mode, a reference with relative parts is rebuilt from its start and end with
                // BuildInstance and made valid with ToValid.
                RangeReference rr = cnr.RangeReference;
                if (rc && rr.HasRelativeDimension)
                {
                    n = new FormulaCalcNodeReference(cnr.RetMode,
                        rr.BuildInstance(rr.StartRow, rr.StartColumn, rr.EndRow, rr.EndColumn).ToValid());
                }
            }
            // ToValid may return the same object. A new node is created only when it returns a
            // different reference, and it keeps the original return mode.
            RangeReference v = cnr.RangeReference.ToValid();
            if (v != cnr.RangeReference)
            {
                n = new FormulaCalcNodeReference(cnr.RetMode, v);
            }

            return n;
        }

        #endregion
        #region CalcHYPERLINK

        /// <summary>
        /// 计算HYPERLINK函数
        /// </summary>
        /// <param name="arrParam"></param>
        /// <param name="relInfo"></param>
        /// <returns></returns>
        public static IFormulaCalcNode CalcHYPERLINK(IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo)
        {
            // An error in the first argument is returned before anything else. With one argument
            // the result is that value converted to text, and a failed conversion (null) gives
            // #VALUE!. With two, the second argument's single value is returned without
            // conversion, so it keeps its own type.
            IFormulaCalcNode node = arrParam[0].GetSingleValue(relInfo);
            if (node.IsErrorNode)
            {
                return node;
            }
            if (arrParam.Length < 2)
            {
                //英文版的HYPERLINK函数传的链接标签会强转为文本，如传了数字3.14将返回3.14;
                node = node.ToStringValue(relInfo);
                if (node != null)
                {
                    return node;
                }
                return FormulaNodeError.ValueInstance;
            }
            return arrParam[1].GetSingleValue(relInfo);
        }

        #endregion

        private static string ToInternalBookAddress(string s, FormulaCalcRelInfo relInfo)
        {
            //FIX #23370 String.Empty.StartsWith('[')的情形的错误;
            if (s.Length < 2)
            {
                return s;
            }
            int start;
            if (s[0] == '[')
            {
                start = 1;
            }
            else if (s[0] == '\'' && s[1] == '[')
            {
                start = 2;
            }
            else
            {
                return s;
            }

            int index = s.IndexOf(']');
            if (index > 0)
            {
                string fileName = s.Substring(start, index - start);
                string workbookNameWithPath = relInfo.Cache.Workbook.FileName;
                if (workbookNameWithPath.Length == fileName.Length)
                {
                    if (PalString.EqualsIgnoreCase(workbookNameWithPath, fileName))
                    {
                        if (start > 1)
                        {
                            return "'" + s.Substring(index + 1);
                        }
                        return s.Substring(index + 1);
                    }
                }
                else if (workbookNameWithPath.Length > fileName.Length)
                {
                    if (workbookNameWithPath.Replace('\\', '/').ToUpper()
                        .EndsWith(fileName.ToUpper()))
                    {
                        if (start > 1)
                        {
                            return "'" + s.Substring(index + 1);
                        }
                        return s.Substring(index + 1);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 带游标的D系列
        /// </summary>
        /// <param name="func"></param>
        /// <param name="arrParam"></param>
        /// <param name="relInfo"></param>
        /// <param name="nString"></param>
        /// <param name="mDouble"></param>
        /// <param name="acceptedType"></param>
        /// <returns></returns>
        public static IFormulaCalcNode CalcSnDm(FunctionIndex func, IFormulaCalcNode[] arrParam,
            FormulaCalcRelInfo relInfo, int nString, int mDouble, FormulaValueAcceptedType acceptedType)
        {
            // The first nString arguments are read as text, and any further ones, up to mDouble,
            // as numbers. values stays null when no numeric argument was given, and each case
            // below uses that to pick its default, such as LEFT's count of 1.
            string[] strs = new string[nString];
            FormulaNodeError error = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, 0, strs);
            if (error != null)
            {
                return error;
            }

            double[] values = null;
            if (arrParam.Length > nString)
            {
                values = new double[Math.Min(arrParam.Length - nString, mDouble)];
                error = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, nString, values, acceptedType);
                if (error != null)
                {
                    return error;
                }
            }

            switch (func)
            {
                case FunctionIndex.LEFT:
                case FunctionIndex.RIGHT:
                case FunctionIndex.LEFTB:
                case FunctionIndex.RIGHTB:
                    // The count defaults to 1. A negative count gives #VALUE!, 0 gives empty text,
                    // and a fractional count is truncated, so LEFT("abc", 1.9) is "a".
                    int num = 1;
                    if (values != null)
                    {
                        if (values[0] < 0)
                        {
                            return FormulaNodeError.ValueInstance;
                        }
                        num = (int)values[0];
                        if (num == 0)
                        {
                            return new FormulaCalcNodeString("");
                        }
                    }
                    // Without double-byte mode on the cache, the byte-based variants are rewritten
                    // to the plain character functions, so LEFTB behaves exactly like LEFT.
                    if (!relInfo.Cache.IsDBCS)
                    {
                        if (func == FunctionIndex.LEFTB)
                        {
                            func = FunctionIndex.LEFT;
                        }
                        else if (func == FunctionIndex.RIGHTB)
                        {
                            func = FunctionIndex.RIGHT;
                        }
                    }

                    switch (func)
                    {
                        case FunctionIndex.LEFTB:
                            // LEFTB is computed as MIDB from position 1, while RIGHTB has its own
                            // routine in CalcText.
                            return new FormulaCalcNodeString(CalcText.MIDB(strs[0], 1, num));
                        case FunctionIndex.RIGHTB:
                            return new FormulaCalcNodeString(CalcText.RIGHTB(strs[0], num));
                        default:
                            // A count at or beyond the length returns the whole text, so
                            // LEFT("abc", 10) is "abc". Otherwise Substring cuts by characters:
                            // RIGHT("abcde", 2) takes Substring(3) and gives "de".
                            if (num >= strs[0].Length)
                            {
                                return new FormulaCalcNodeString(strs[0]);
                            }
                            if (func == FunctionIndex.LEFT)
                            {
                                return new FormulaCalcNodeString(strs[0].Substring(0, num));
                            }
                            //right
                            return new FormulaCalcNodeString(strs[0].Substring(strs[0].Length - num));
                    }

                case FunctionIndex.BIN2OCT:
                    // CheckBIN returns null for text that is not an accepted binary number, giving
                    // #NUM!. Its checked string is what ConvertBase receives, together with the
                    // optional places in values.
                    string bin = CalcEngineer.CheckBIN(strs[0]);
                    if (bin == null)
                    {
                        return FormulaNodeError.NumInstance;
                    }
                    return ConvertBase(bin, 2, 8, values);
                case FunctionIndex.BIN2HEX:
                    string bin1 = CalcEngineer.CheckBIN(strs[0]);
                    if (bin1 == null)
                    {
                        return FormulaNodeError.NumInstance;
                    }
                    return ConvertBase(bin1, 2, 16, values);
                case FunctionIndex.OCT2BIN:
                    string oct = CalcEngineer.CheckOCT(strs[0]);
                    if (oct == null)
                    {
                        return FormulaNodeError.NumInstance;
                    }
                    // Octal input must fit ten binary digits: at most three octal digits, or
                    // exactly ten digits starting with "7777777". Lengths 4 to 9 give #NUM!, as
                    // does a ten-digit value that does not start that way.
                    if (oct.Length > 3)
                    {
                        if (oct.Length == 10)
                        {
                            if (!oct.StartsWith("7777777"))
                            {
                                return FormulaNodeError.NumInstance;
                            }
                        }
                        else
                        {
                            return FormulaNodeError.NumInstance;
                        }
                    }
                    return ConvertBase(strs[0], 8, 2, values);
                case FunctionIndex.OCT2HEX:
                    string oct1 = CalcEngineer.CheckOCT(strs[0]);
                    if (oct1 == null)
                    {
                        return FormulaNodeError.NumInstance;
                    }
                    return ConvertBase(oct1, 8, 16, values);
                case FunctionIndex.SPECIAL_BASE_ADDINFIRST:
                    // Hex text is validated before conversion to binary. One or two digits always
                    // pass. Three digits pass only when the first is 0 or 1. Ten digits pass only
                    // when they start with seven Fs followed by F or E. Any other length gives
                    // #NUM!.
                    string hex = CalcEngineer.CheckHEX(strs[0]);
                    if (hex == null)
                    {
                        return FormulaNodeError.NumInstance;
                    }
                    switch (hex.Length)
                    {
                        case 1:
                        case 2:
                            break;
                        case 3:
                            if (hex[0] > '1')
                            {
                                return FormulaNodeError.NumInstance;
                            }
                            break;
                        case 10:
                            if (!hex.StartsWith("FFFFFFF") || hex[7] != 'F' && hex[7] != 'E')
                            {
                                return FormulaNodeError.NumInstance;
                            }
                            break;
                        default:
                            return FormulaNodeError.NumInstance;
                    }
                    return ConvertBase(strs[0], 16, 2, values);
                case FunctionIndex.HEX2OCT:
                    string hex1 = CalcEngineer.CheckHEX(strs[0]);
                    if (hex1 == null)
                    {
                        return FormulaNodeError.NumInstance;
                    }
                    // Eight hex digits need a first digit of 0 or 1, nine are rejected, and ten
                    // must start with "FF" followed by F or E. Lengths not listed in this switch
                    // pass unchecked to ConvertBase.
                    switch (hex1.Length)
                    {
                        case 8:
                            if (hex1[0] > '1')
                            {
                                return FormulaNodeError.NumInstance;
                            }
                            break;
                        case 9:
                            return FormulaNodeError.NumInstance;
                        case 10:
                            if (!hex1.StartsWith("FF") || hex1[2] != 'F' && hex1[2] != 'E')
                            {
                                return FormulaNodeError.NumInstance;
                            }
                            break;
                    }
                    return ConvertBase(strs[0], 16, 8, values);
                case FunctionIndex.SEARCH:
                case FunctionIndex.SEARCHB:
                    // An empty text to search in gives #VALUE!. The start defaults to 1, and a
                    // start below 1 gives #VALUE!; a fractional start is truncated.
                    if ("".Equals(strs[1]))
                    {
                        return FormulaNodeError.ValueInstance;
                    }
                    int m = 1;
                    if (values != null)
                    {
                        if (values[0] < 1)
                        {
                            return FormulaNodeError.ValueInstance;
                        }
                        m = (int)values[0];
                    }

                    // In double-byte mode SEARCHB uppercases both texts and passes the 1-based
                    // start. Every other path uses CalcText.SEARCH with a 0-based start (m - 1),
                    // so the two routines expect different origins.
                    if (relInfo.Cache.IsDBCS && func == FunctionIndex.SEARCHB)
                    {
                        return CalcText.SEARCHB(strs[0].ToUpper(), strs[1].ToUpper(), m);
                    }
                    return CalcText.SEARCH(strs[0], strs[1], m - 1);
                case FunctionIndex.FIND:
                case FunctionIndex.FINDB:
                    // The start defaults to 1; a start below 1 gives #VALUE!. In double-byte mode
                    // FINDB uses the same SEARCHB routine as SEARCHB but without uppercasing, so
                    // case still matters.
                    int n = 1;
                    if (values != null)
                    {
                        if (values[0] < 1)
                        {
                            return FormulaNodeError.ValueInstance;
                        }
                        n = (int)values[0];
                    }

                    if (relInfo.Cache.IsDBCS && func == FunctionIndex.FINDB)
                    {
                        return CalcText.SEARCHB(strs[0], strs[1], n);
                    }

                    // Empty find text matches at the start position itself, as long as that is at
                    // most one past the end: FIND("", "abc", 4) gives 4, and start 5 gives
                    // #VALUE!.
                    if (strs[0] == "")
                    {
                        if (n <= strs[1].Length + 1)
                        {
                            return new FormulaCalcNodeDouble(n);
                        }
                        return FormulaNodeError.ValueInstance;
                    }
                    else
                    {
                        if (strs[1].Length < n)
                        {
                            return FormulaNodeError.ValueInstance;
                        }

                        // The search runs from the 0-based index n - 1 and the result is 1-based.
                        // FIND("b", "abcb", 3) searches from index 2, finds index 3 and returns 4.
                        // A start past the length, or no match, gives #VALUE!.
                        int idx = strs[1].IndexOf(strs[0], n - 1);
                        if (idx < 0)
                        {
                            return FormulaNodeError.ValueInstance;
                        }
                        return new FormulaCalcNodeDouble(idx + 1);
                    }
                case FunctionIndex.SUBSTITUTE:
                    // Without an instance number every occurrence is replaced. Empty old text
                    // returns the text unchanged; String.Replace would throw on an empty old
                    // value.
                    if (values == null)
                    {
                        if (strs[1] == "")
                        {
                            return new FormulaCalcNodeString(strs[0]);
                        }
                        return new FormulaCalcNodeString(strs[0].Replace(strs[1], strs[2]));
                    }
                    int idx1 = (int)values[0];
                    // An instance below 1 gives #VALUE!, and so does 1 when the fourth argument
                    // itself is a boolean, such as TRUE converted to 1.
                    if (idx1 < 1 || (idx1 == 1 && arrParam[3].GetSingleValue(relInfo).NodeType == FormulaNodeType.Boolean))
                    {
                        return FormulaNodeError.ValueInstance;
                    }
                    if (strs[1] == "")
                    {
                        return new FormulaCalcNodeString(strs[0]);
                    }
                    // Each search starts one character past the previous match, so overlapping
                    // matches count. If fewer than idx1 matches exist, the text is returned
                    // unchanged. Example: text "aaa", old "aa", instance 2 finds index 0 and then
                    // index 1, giving "a" followed by the new text.
                    int pos = -1;
                    string text = strs[0];
                    string oldText = strs[1];
                    for (int i = 0; i < idx1; i++)
                    {
                        pos = text.IndexOf(oldText, pos + 1);
                        if (pos < 0)
                        {
                            return new FormulaCalcNodeString(text);
                        }
                    }
                    return new FormulaCalcNodeString(
                        text.Substring(0, pos) + strs[2] + text.Substring(pos + oldText.Length));
                case FunctionIndex.TEXTBEFORE:
                case FunctionIndex.TEXTAFTER:
                    string text1 = strs[0];
                    string delimiter = strs[1];
                    // The instance defaults to 1 and is truncated. Zero gives #VALUE!, and so does
                    // a non-empty delimiter whose absolute instance plus delimiter length minus
                    // one exceeds the text length: text "a-b" (3 characters), delimiter "-",
                    // instance 4 gives 4 + 1 - 1 > 3, an error. Negative instances count from the
                    // end.
                    int instanceNum = 1;
                    bool matchEnd = false;
                    if (values != null)
                    {
                        instanceNum = (int)values[0];
                        if (instanceNum == 0 || (delimiter.Length > 0 && (Math.Abs(instanceNum) + delimiter.Length - 1 > text1.Length)))
                        {
                            return FormulaNodeError.ValueInstance;
                        }
                        if (values.Length > 1)
                        {
                            // Match mode 1 uppercases both text1 and the delimiter for the search
                            // only. The result is still cut from the original strs[0], so case is
                            // kept. The third number (match end) 1 lets the end of the text act as
                            // a delimiter. Any value other than 0 or 1 in either position gives
                            // #VALUE!.
                            int matchMode = (int)values[1];
                            if (matchMode == 1)
                            {
                                text1 = text1.ToUpper();
                                delimiter = delimiter.ToUpper();
                            }
                            else if (matchMode != 0)
                            {
                                return FormulaNodeError.ValueInstance;
                            }

                            if (values.Length > 2)
                            {
                                matchMode = (int)values[2];
                                if (matchMode == 1)
                                {
                                    matchEnd = true;
                                }
                                else if (matchMode != 0)
                                {
                                    return FormulaNodeError.ValueInstance;
                                }
                            }
                        }
                    }
                    // An empty delimiter matches at the start for positive instances and at the
                    // end for negative ones. So TEXTAFTER with a positive instance returns the
                    // whole text and TEXTBEFORE returns empty text; for negative instances it is
                    // the other way round.
                    if (delimiter.Length == 0)
                    {
                        if ((instanceNum < 0) == (func == FunctionIndex.TEXTAFTER))
                        {
                            return FormulaCalcNodeString.VALUENODE_EMPTY;
                        }
                        return new FormulaCalcNodeString(strs[0]);
                    }
                    // A negative instance searches from the end using its absolute value, so -1
                    // finds the last match. The returned index is the start of the nth match in
                    // the compared text, or negative when there are too few matches.
                    int iidx = instanceNum < 0
                        ? CalcText.LastIndexOf(text1, delimiter, -instanceNum)
                        : CalcText.IndexOf(text1, delimiter, instanceNum);
                    if (iidx < 0)
                    {
                        // With match end on, a missing delimiter is taken to sit at the end of the
                        // text. A positive TEXTAFTER or a negative TEXTBEFORE then returns empty
                        // text; the other two combinations return the whole text.
                        if (matchEnd)
                        {
                            if ((instanceNum > 0) == (func == FunctionIndex.TEXTAFTER))
                            {
                                return FormulaCalcNodeString.VALUENODE_EMPTY;
                            }
                            return new FormulaCalcNodeString(strs[0]);
                        }
                        //MS xlsx中的默认错误缺失值对该参数无效，输入的公式返回#N/A;
                        if (arrParam.Length < 6)
                        {
                            // Without a sixth argument a missing delimiter gives #N/A. Otherwise
                            // the sixth argument converted to text is returned.
                            return FormulaNodeError.NAInstance;
                        }
                        else
                        {
                            return arrParam[5].ToStringValue(relInfo);
                        }
                    }
                    // TEXTAFTER returns what follows the match and TEXTBEFORE what precedes it.
                    // For "a-b-c" with "-" and instance 2 the match is at index 3, so the results
                    // are "c" and "a-b".
                    if (func == FunctionIndex.TEXTAFTER)
                    {
                        return new FormulaCalcNodeString(strs[0].Substring(iidx + delimiter.Length));
                    }
                    return new FormulaCalcNodeString(strs[0].Substring(0, iidx));
            }

            return null;
        }

        /// <summary>
        /// 带游标的T系列
        /// </summary>
        /// <param name="func"></param>
        /// <param name="arrParam"></param>
        /// <param name="relInfo"></param>
        /// <param name="nDate"></param>
        /// <param name="mDouble"></param>
        /// <param name="acceptedType"></param>
        /// <returns></returns>
        public static IFormulaCalcNode CalcTnDm(FunctionIndex func, IFormulaCalcNode[] arrParam,
            FormulaCalcRelInfo relInfo, int nDate, int mDouble, FormulaValueAcceptedType acceptedType)
        {
            // The first nDate arguments are read as DateTime values, then up to mDouble numbers.
            // values stays null when only dates were given, yet every case below reads values[0]
            // without a null check, so the caller's argument count must include at least one
            // number.
            DateTime[] dts = new DateTime[nDate];
            FormulaNodeError error = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, 0, dts, acceptedType);
            if (error != null)
            {
                return error;
            }

            double[] values = null;
            if (arrParam.Length > nDate)
            {
                values = new double[Math.Min(arrParam.Length - nDate, mDouble)];
                error = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, nDate, values, acceptedType);
                if (error != null)
                {
                    return error;
                }
            }

            switch (func)
            {
                case FunctionIndex.COUPDAYBS:
                case FunctionIndex.COUPDAYS:
                case FunctionIndex.COUPDAYSNC:
                case FunctionIndex.COUPNCD:
                case FunctionIndex.COUPNUM:
                case FunctionIndex.COUPPCD:
                    if (dts[0] >= dts[1])
                    {
                        return FormulaNodeError.NumInstance;
                    }
                    switch ((int)values[0])
                    {
                        case 1:
                        case 2:
                        case 4:
                            int years = 0;
                            if (values.Length > 1)
                            {
                                if (values[1] < 0 || values[1] >= 5)
                                {
                                    return FormulaNodeError.NumInstance;
                                }
                                years = (int)values[1];
                            }
                            switch (func)
                            {
                                case FunctionIndex.COUPDAYBS:
                                    return new FormulaCalcNodeDouble(CalcFinance.COUPDAYBS(dts[0], dts[1],
                                        (int)values[0],
                                        years));
                                case FunctionIndex.COUPDAYS:
                                    return new FormulaCalcNodeDouble(CalcFinance.COUPDAYS(dts[0], dts[1],
                                        (int)values[0],
                                        years));
                                case FunctionIndex.COUPDAYSNC:
                                    return new FormulaCalcNodeDouble(CalcFinance.COUPDAYSNC(dts[0], dts[1],
                                        (int)values[0],
                                        years));
                                case FunctionIndex.COUPNUM:
                                    return new FormulaCalcNodeDouble(CalcFinance.COUPNUM(dts[0], dts[1],
                                        (int)values[0],
                                        years));
                                case FunctionIndex.COUPNCD:
                                    return relInfo.ToDoubleNode(CalcFinance.GetNextCouponDate(dts[0], dts[1],
                                        12 / (int)values[0]));
                                case FunctionIndex.COUPPCD:
                                    return relInfo.ToDoubleNode(CalcFinance.GetPreviousCouponDate(dts[0], dts[1],
                                        12 / (int)values[0]));
                            }
                            break;
                    }
                    return FormulaNodeError.NumInstance;
                case FunctionIndex.ACCRINTM:
                    // The first date must precede the second and the first number must be
                    // positive. The second number defaults to 1000 and must be positive when
                    // given. The basis, third number, defaults to 0 and must lie in [0, 5). Any
                    // failed check gives #NUM!.
                    if (dts[0] < dts[1] && values[0] > 0)
                    {
                        double basis = 1000;
                        int yb = 0;
                        if (values.Length > 1)
                        {
                            if (values[1] <= 0)
                            {
                                return FormulaNodeError.NumInstance;
                            }
                            basis = values[1];
                            if (values.Length > 2)
                            {
                                if (values[2] < 0 || values[2] >= 5)
                                {
                                    return FormulaNodeError.NumInstance;
                                }
                                yb = (int)values[2];
                            }
                        }
                        return new FormulaCalcNodeDouble(CalcFinance.ACCRINTM(dts[0], dts[1], values[0], basis, yb));
                    }
                    return FormulaNodeError.NumInstance;
                case FunctionIndex.INTRATE:
                case FunctionIndex.RECEIVED:
                case FunctionIndex.DISC:
                case FunctionIndex.PRICEDISC:
                case FunctionIndex.YIELDDISC:
                    // All five functions require ordered dates and two positive numbers. The third
                    // number is the basis, defaulting to 0 and limited to [0, 5). Each function
                    // then maps to its own CalcFinance routine with the same argument order.
                    if (dts[0] < dts[1] && values[0] > 0 && values[1] > 0)
                    {
                        int yb = 0;
                        if (values.Length > 2)
                        {
                            if (values[2] < 0 || values[2] >= 5)
                            {
                                return FormulaNodeError.NumInstance;
                            }
                            yb = (int)values[2];
                        }
                        switch (func)
                        {
                            case FunctionIndex.DISC:
                                return new FormulaCalcNodeDouble(CalcFinance.DISC(dts[0], dts[1], values[0], values[1],
                                    yb));
                            case FunctionIndex.INTRATE:
                                return new FormulaCalcNodeDouble(CalcFinance.INTRATE(dts[0], dts[1], values[0],
                                    values[1], yb));
                            case FunctionIndex.PRICEDISC:
                                return new FormulaCalcNodeDouble(CalcFinance.PRICEDISC(dts[0], dts[1], values[0],
                                    values[1], yb));
                            case FunctionIndex.RECEIVED:
                                return new FormulaCalcNodeDouble(CalcFinance.RECEIVED(dts[0], dts[1], values[0],
                                    values[1], yb));
                            case FunctionIndex.YIELDDISC:
                                return new FormulaCalcNodeDouble(CalcFinance.YIELDDISC(dts[0], dts[1], values[0],
                                    values[1], yb));
                        }
                    }
                    return FormulaNodeError.NumInstance;
                case FunctionIndex.DURATION:
                case FunctionIndex.MDURATION:
                    // The dates must be ordered and the first two numbers non-negative. The
                    // frequency (third number) must truncate to 1, 2 or 4 and the basis (fourth)
                    // must lie in [0, 5). DURATION and MDURATION share CalDuration; the last
                    // argument selects the modified form.
                    if (dts[0] < dts[1] && values[0] >= 0 && values[1] >= 0)
                    {
                        switch ((int)values[2])
                        {
                            case 1:
                            case 2:
                            case 4:
                                int ol = 0;
                                if (values.Length > 3)
                                {
                                    if (values[3] < 0 || values[3] >= 5)
                                    {
                                        return FormulaNodeError.NumInstance;
                                    }
                                    ol = (int)values[3];
                                }
                                return new FormulaCalcNodeDouble(CalcFinance.CalDuration(dts[0], dts[1], values[0],
                                    values[1], (int)values[2], ol, func == FunctionIndex.MDURATION));
                        }
                    }
                    return FormulaNodeError.NumInstance;
                case FunctionIndex.PRICE:
                    // The dates must be ordered, the first two numbers non-negative and the third
                    // positive. The frequency (fourth number) must truncate to 1, 2 or 4 and the
                    // basis defaults to 0 within [0, 5).
                    if (dts[0] < dts[1] && values[0] >= 0 && values[1] >= 0 && values[2] > 0)
                    {
                        switch ((int)values[3])
                        {
                            case 1:
                            case 2:
                            case 4:
                                int hj = 0;
                                if (values.Length > 4)
                                {
                                    if (values[4] < 0 || values[4] >= 5)
                                    {
                                        return FormulaNodeError.NumInstance;
                                    }
                                    hj = (int)values[4];
                                }
                                return new FormulaCalcNodeDouble(CalcFinance.PRICE(dts[0], dts[1], values[0], values[1],
                                    values[2], (int)values[3], hj));
                        }
                    }
                    return FormulaNodeError.NumInstance;
                case FunctionIndex.YIELD:
                    // Same checks as PRICE except that the second number must be strictly
                    // positive. YIELD returns a node from CalcFinance directly, so it can produce
                    // its own error instead of a number.
                    if (dts[0] < dts[1] && values[0] >= 0 && values[1] > 0 && values[2] > 0)
                    {
                        switch ((int)values[3])
                        {
                            case 1:
                            case 2:
                            case 4:
                                int hl = 0;
                                if (values.Length > 4)
                                {
                                    if (values[4] < 0 || values[4] >= 5)
                                    {
                                        return FormulaNodeError.NumInstance;
                                    }
                                    hl = (int)values[4];
                                }
                                return CalcFinance.YIELD(dts[0], dts[1], values[0], values[1], values[2],
                                    (int)values[3], hl);
                        }
                    }
                    return FormulaNodeError.NumInstance;
                case FunctionIndex.PRICEMAT:
                    // The dates must be ordered as dts[2] < dts[0] < dts[1], the third date being
                    // the earliest. Both numbers must be non-negative, and the optional basis must
                    // lie in [0, 5).
                    if (dts[2] < dts[0] && dts[0] < dts[1] && values[0] >= 0 && values[1] >= 0)
                    {
                        int yb = 0;
                        if (values.Length > 2)
                        {
                            if (values[2] < 0 || values[2] >= 5)
                            {
                                return FormulaNodeError.NumInstance;
                            }
                            yb = (int)values[2];
                        }
                        return new FormulaCalcNodeDouble(CalcFinance.PRICEMAT(dts[0], dts[1], dts[2], values[0],
                            values[1],
                            yb));
                    }
                    return FormulaNodeError.NumInstance;
                case FunctionIndex.YIELDMAT:
                    // Same date order as PRICEMAT, but the second number must be strictly
                    // positive, and the result is computed by CalcFinance.YIELDMAT.
                    if (dts[2] < dts[0] && dts[0] < dts[1] && values[0] >= 0 && values[1] > 0)
                    {
                        int yb = 0;
                        if (values.Length > 2)
                        {
                            if (values[2] < 0 || values[2] >= 5)
                            {
                                return FormulaNodeError.NumInstance;
                            }
                            yb = (int)values[2];
                        }
                        return new FormulaCalcNodeDouble(CalcFinance.YIELDMAT(dts[0], dts[1], dts[2], values[0],
                            values[1],
                            yb));
                    }
                    return FormulaNodeError.NumInstance;
                case FunctionIndex.ODDLPRICE:
                case FunctionIndex.ODDLYIELD:
                    // The date order is dts[2] < dts[0] < dts[1] and three non-negative numbers
                    // are needed. The frequency (fourth number) must be 1, 2 or 4. ODDLPRICE and
                    // ODDLYIELD share OddLFun; the last flag selects the price form.
                    if (dts[2] < dts[0] && dts[0] < dts[1] && values[0] >= 0 && values[1] >= 0 && values[2] >= 0)
                    {
                        switch ((int)values[3])
                        {
                            case 1:
                            case 2:
                            case 4:
                                int io = 0;
                                if (values.Length > 4)
                                {
                                    if (values[4] < 0 || values[4] >= 5)
                                    {
                                        return FormulaNodeError.NumInstance;
                                    }
                                    io = (int)values[4];
                                }
                                return new FormulaCalcNodeDouble(CalcFinance.OddLFun(dts[0], dts[1], dts[2], values[0],
                                    values[1], values[2], (int)values[3], io, func == FunctionIndex.ODDLPRICE));
                        }
                    }
                    return FormulaNodeError.NumInstance;
                case FunctionIndex.ACCRINT:
                    // Only dts[0] < dts[2] is checked between the dates. The first two numbers
                    // must be positive, the frequency 1, 2 or 4, and the basis within [0, 5). The
                    // result node comes from CalcFinance.ACCRINT.
                    if (dts[0] < dts[2] && values[0] > 0 && values[1] > 0) //是等于的，#77508号缺陷;
                    {
                        switch ((int)values[2])
                        {
                            case 1:
                            case 2:
                            case 4:
                                int iq = 0;
                                bool flag1 = true;
                                if (values.Length > 3)
                                {
                                    if (values[3] < 0 || values[3] >= 5)
                                    {
                                        return FormulaNodeError.NumInstance;
                                    }
                                    iq = (int)values[3];
                                    if (arrParam.Length > 7)
                                    {
                                        bool[] arrBool = new bool[1];
                                        error = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, 2, arrBool);
                                        if (error != null)
                                        {
                                            return error;
                                        }
                                        flag1 = arrBool[0];
                                    }
                                }
                                return CalcFinance.ACCRINT(dts[0], dts[1], dts[2], values[0], values[1], (int)values[2],
                                    iq);
                        }
                    }
                    return FormulaNodeError.NumInstance;
                case FunctionIndex.ODDFPRICE:
                    // Four dates must be ordered as dts[2] < dts[0] < dts[3] < dts[1], with three
                    // non-negative numbers, a frequency of 1, 2 or 4 and a basis within [0, 5).
                    if (dts[2] < dts[0] && dts[0] < dts[3] && dts[3] < dts[1] && values[0] >= 0 && values[1] >= 0 &&
                        values[2] >= 0)
                    {
                        switch ((int)values[3])
                        {
                            case 1:
                            case 2:
                            case 4:
                                int ir = 0;
                                if (values.Length > 4)
                                {
                                    if (values[4] < 0 || values[4] >= 5)
                                    {
                                        return FormulaNodeError.NumInstance;
                                    }
                                    ir = (int)values[4];
                                }
                                return new FormulaCalcNodeDouble(CalcFinance.ODDFPRICE(dts[0], dts[1], dts[2], dts[3],
                                    values[0], values[1], values[2], (int)values[3], ir));
                        }
                    }
                    return FormulaNodeError.NumInstance;
                case FunctionIndex.ODDFYIELD:
                    if (dts[2] < dts[0] && dts[0] < dts[3] && dts[3] < dts[1] && values[0] >= 0 && values[1] > 0 &&
                        values[2] > 0)
                    {
                        switch ((int)values[3])
                        {
                            case 1:
                            case 2:
                            case 4:
                                int io = 0;
                                if (values.Length > 4)
                                {
                                    if (values[4] < 0 || values[4] >= 5)
                                    {
                                        return FormulaNodeError.NumInstance;
                                    }
                                    io = (int)values[4];
                                }
                                // Same date order as ODDFPRICE, with the second and third numbers
                                // strictly positive. The yield is found by an NrOFY object built
                                // with 0.05 and calculated from 0.05; the node it returns is the
                                // result.
                                NrOFY nrOFY = new NrOFY(dts[0], dts[1], dts[2], dts[3], values[0], values[1],
                                    values[2], (int)values[3], io, 0.05);
                                return nrOFY.Calculate(0.05);
                        }
                    }
                    return FormulaNodeError.NumInstance;
            }
            return null;
        }

        /// <summary>
        /// 带游标并且有最后一个bool型参数的Dn函数；
        /// </summary>
        /// <param name="func"></param>
        /// <param name="arrParam"></param>
        /// <param name="relInfo"></param>
        /// <param name="nD"></param>
        /// <param name="nB"></param>
        /// <param name="acceptedType"></param>
        /// <returns></returns>
        public static IFormulaCalcNode CalcDnBm(FunctionIndex func, IFormulaCalcNode[] arrParam,
            FormulaCalcRelInfo relInfo, int nD, int nB, FormulaValueAcceptedType acceptedType)
        {
            // nD numbers and then nB booleans are read in sequence from the front. For BETA.DIST
            // that is three numbers followed by the boolean at index 3 that is passed to BETADIST
            // as its last argument.
            double[] values = new double[nD];
            FormulaNodeError error = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, 0, values, acceptedType);
            if (error != null)
            {
                return error;
            }

            bool[] flags = new bool[nB];
            error = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, nD, flags);
            if (error != null)
            {
                return error;
            }

            switch (func)
            {
                // Arguments from index 4 are optional bounds read as numbers: the first defaults
                // to 0 and the second to 1.
                case FunctionIndex.BETA_DIST:
                    double a = 0;
                    double b = 1;
                    if (arrParam.Length > 4)
                    {
                        double[] values1 = new double[arrParam.Length - 4];
                        error = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, 4, values1, acceptedType);
                        if (error != null)
                        {
                            return error;
                        }
                        a = values1[0];
                        if (values1.Length > 1)
                        {
                            b = values1[1];
                        }
                    }
                    return CalcStat.BETADIST(values[0], values[1], values[2], a, b, flags[0]);
            }

            return null;
        }

        /// <summary>
        /// 计算D,T,M
        /// </summary>
        /// <param name="func"></param>
        /// <param name="arrParam"></param>
        /// <param name="relInfo"></param>
        /// <param name="nDk"></param>
        /// <param name="nDate"></param>
        /// <param name="mDouble"></param>
        /// <param name="acceptedType"></param>
        /// <returns></returns>
        public static IFormulaCalcNode CalcDkTnDm(FunctionIndex func, IFormulaCalcNode[] arrParam,
            FormulaCalcRelInfo relInfo, int nDk, int nDate, int mDouble, FormulaValueAcceptedType acceptedType)
        {
            // The layout is nDk numbers, then nDate dates, then up to mDouble trailing numbers.
            // values1 stays null when no trailing number was given.
            double[] values = new double[nDk];
            FormulaNodeError error = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, 0, values, acceptedType);
            if (error != null)
            {
                return error;
            }

            DateTime[] dates = new DateTime[nDate];
            error = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, nDk, dates, acceptedType);
            if (error != null)
            {
                return error;
            }

            double[] values1 = null;
            if (arrParam.Length > nDk + nDate)
            {
                values1 = new double[Math.Min(arrParam.Length - nDk - nDate, mDouble)];
                error = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, nDk + nDate, values1, acceptedType);
                if (error != null)
                {
                    return error;
                }
            }

            switch (func)
            {
                case FunctionIndex.AMORDEGRC:
                    // Both functions read values1[0] to values1[2] without a length check, so at
                    // least three trailing numbers must be supplied. The fourth (basis) defaults
                    // to 0.
                    return CalcFinance.AMORDEGRC(values[0], dates[0], dates[1], values1[0], values1[1], values1[2],
                        values1.Length > 3 ? (int)values1[3] : 0);
                case FunctionIndex.AMORLINC:
                    return CalcFinance.AMORLINC(values[0], dates[0], dates[1], values1[0], values1[1], values1[2],
                        values1.Length > 3 ? (int)values1[3] : 0);
            }
            return null;
        }

        internal static IFormulaCalcNode CalcOFFSET(RefMode refMode, IFormulaCalcNode[] arrParam,
            FormulaCalcRelInfo relInfo)
        {
            // A base argument that is not a reference, such as an error or a plain value, is
            // returned unchanged as the result.
            IFormulaCalcNode node = FormulaNodeValueUtil.RequireReference(arrParam[0], relInfo);
            if (node.NodeType != FormulaNodeType.Reference)
            {
                return node;
            }

            RangeReference rr = ((FormulaCalcNodeReference)node).RangeReference;

            // A reference into another sheet set is accepted only when it covers one sheet. A
            // reference through the own-workbook supbook that has no linked workbook also gives
            // #VALUE!.
            if (rr.HasExternRef)
            {
                ExternalSheet external = rr.GetExternalSheet(relInfo);
                if (external.FirstSheet != external.LastSheet)
                {
                    return FormulaNodeError.ValueInstance;
                }
                SupbookData supbook = relInfo.Cache.Worksheets.SupbookList[external.SupbookIndex];
                if (supbook.Type == AddressExternalType.SupbookIsSelf && supbook.LinkedWorkbook == null)
                {
                    //FIX 关于使用OFFSET给定链接表的外部单元格而非区域时公式计算的错误，现在改回这个错误类型，因为XLS也由#N/A！错误，只是第二次进入这个节
                    //点时，错误就变为了#REF!;
                    return FormulaNodeError.ValueInstance;
                }
            }

            // Height and width default to the size of the base reference. Up to four numbers are
            // then read from argument 1: row offset, column offset, height and width.
            int height = rr.Height;
            int width = rr.Width;
            double[] values = new double[Math.Min(arrParam.Length - 1, 4)];
            FormulaNodeError error = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, 1, values,
                FormulaValueAcceptedType.SBN);
            if (error != null)
            {
                return error;
            }

            // The new top-left cell is the base start shifted by the truncated offsets, and it
            // must stay inside the sheet limits. For example, a start at row index 1 moved by -2
            // reaches row -1 and gives #REF!.
            int row = rr.StartRow + (int)values[0];
            if (row < 0 || row > relInfo.Cache.MaxRowIndex)
            {
                return FormulaNodeError.RefInstance;
            }

            int col = rr.StartColumn + (int)values[1];
            if (col < 0 || col > relInfo.Cache.MaxColumnIndex)
            {
                return FormulaNodeError.RefInstance;
            }

            // A height or width argument that is present and not empty replaces the default. An
            // explicit 0 gives #REF!, and any other value goes through GetHWForOFFSET.
            if (values.Length > 2)
            {
                if (!arrParam[3].IsNullNode)
                {
                    if (values[2] == 0)
                    {
                        return FormulaNodeError.RefInstance;
                    }
                    height = GetHWForOFFSET(values[2]);
                }
                if (values.Length > 3)
                {
                    if (!arrParam[4].IsNullNode)
                    {
                        if (values[3] == 0)
                        {
                            return FormulaNodeError.RefInstance;
                        }
                        width = GetHWForOFFSET(values[3]);
                    }
                }
            }

            // A positive height extends down from row. A non-positive height extends upward: row1
            // keeps the old row and row moves to row + height + 1. Example: row 10 with height -3
            // gives rows 8 to 10. The same rule applies to width and columns below.
            int row1;
            if (height > 0)
            {
                row1 = row + height - 1;
                if (row1 < 0 || row1 > relInfo.Cache.MaxRowIndex)
                {
                    return FormulaNodeError.RefInstance;
                }
            }
            else
            {
                row1 = row;
                row += height + 1;
                if ((row < 0) || (row > relInfo.Cache.MaxRowIndex))
                    return FormulaNodeError.RefInstance;
            }

            int col1;
            if (width > 0)
            {
                col1 = col + width - 1;
                if ((col1 < 0) || (col1 > relInfo.Cache.MaxColumnIndex))
                    return FormulaNodeError.RefInstance;
            }
            else
            {
                col1 = col;
                col += width + 1;
                if ((col < 0) || (col > relInfo.Cache.MaxColumnIndex))
                {
                    return FormulaNodeError.RefInstance;
                }
            }

            // A one-cell result uses the two-argument BuildInstance; larger results use the
            // four-argument form with start and end.
            if ((row == row1) && (col == col1))
            {
                return new FormulaCalcNodeReference(refMode, rr.BuildInstance(row, col));
            }
            return new FormulaCalcNodeReference(refMode, rr.BuildInstance(row, col, row1, col1));
        }

        internal static IFormulaCalcNode CalcINDEX(RefMode refMode, IFormulaCalcNode[] arrParam,
            FormulaCalcRelInfo relInfo)
        {
            // An empty first argument gives #VALUE! at once.
            IFormulaCalcNode node1 = arrParam[0];
            if (node1.IsNullNode)
            {
                return FormulaNodeError.ValueInstance;
            }

            bool hasListNode = false;

            // The operator chain on the first argument is unwrapped: unary minus and intersection
            // step down to their child, and a list (union) sets hasListNode. A list found beneath
            // an intersection gives #VALUE!. The loop ends at the first non-operator node or any
            // other operator.
            if (node1.IsOperatorNode)
            {
                bool ip = false;
                while (true)
                {
                    FormulaCalcNodeOperator op = (FormulaCalcNodeOperator)node1;
                    switch (op.TokenId)
                    {
                        case FormulaTokenId.OP_UNARY_NEGATIVE:
                            node1 = ((FormulaCalcNodeOperatorUnary)node1).Child;
                            if (node1.IsOperatorNode)
                            {
                                continue;
                            }
                            break;
                        case FormulaTokenId.OP_LIST:
                            {
                                if (ip)
                                {
                                    return FormulaNodeError.ValueInstance;
                                }
                                hasListNode = true;
                                break;
                            }
                        case FormulaTokenId.OP_INTERSECT:
                            if (relInfo.IsXlsFormat && node1.SimpleValue && !node1.IsNumericNode)
                            {
                                return FormulaNodeError.ValueInstance;
                            }

                            ip = true;
                            node1 = ((FormulaCalcNodeOperatorUnary)node1).Child;
                            if (node1.IsOperatorNode)
                            {
                                continue;
                            }
                            break;
                    }

                    break;
                }
            }

            // For the xls format, a simple first argument that is not numeric gives #VALUE!.
            if (relInfo.IsXlsFormat && node1.SimpleValue && !node1.IsNumericNode)
            {
                return FormulaNodeError.ValueInstance;
            }

            IRangeDataWrapperFormulaNode w = null;
            // Without a list, the array wrapper decides the path. An error wrapper returns its
            // first value. A wrapper in reference mode re-evaluates node1 to a raw reference so
            // the reference branch below runs. In the xls format, a single value in value mode
            // that is not numeric gives #VALUE!.
            if (!hasListNode)
            {
                w = RangeDataWrapperUtil.GetWrapperOfArrayRoot(node1, relInfo);
                if (w.BaseType == FormulaNodeType.Error)
                {
                    return w.GetValue(0, 0);
                }

                if (w.RefMode == RefMode.Reference)
                {
                    node1 = FormulaNodeValueUtil.RequireRawReference(node1.Calculate(relInfo), relInfo);
                }
                else if (w.Single && relInfo.IsXlsFormat && w.RefMode == RefMode.Value && node1.GetCalculatedRetMode(relInfo) == RefMode.Value)
                {
                    IFormulaCalcNode iCalc = w.GetValue(0, 0).GetSingleValue(relInfo);
                    if (!iCalc.IsNumericNode)
                    {
                        return FormulaNodeError.ValueInstance;
                    }
                }
            }

            // Up to three numbers follow: row, column and area. The row is required and must be
            // non-negative; a column of -1 means it was not given.
            double[] values = new double[Math.Min(arrParam.Length - 1, 3)];
            IFormulaCalcNode node2 = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, 1, values,
                FormulaValueAcceptedType.SBN);
            if (node2 != null)
            {
                return node2;
            }

            int row = (int)values[0];
            if (row < 0)
            {
                return FormulaNodeError.ValueInstance;
            }
            int col = -1;
            if (values.Length > 1)
            {
                col = (int)values[1];
                if (col < 0)
                {
                    return FormulaNodeError.ValueInstance;
                }
                if (values.Length > 2)
                {
                    // An area below 1 gives #VALUE!. An area above 1 is valid only for a list
                    // first argument: it picks that 1-based element of the list as the reference,
                    // so INDEX((A1:B2, D1:E2), 1, 1, 2) works on D1:E2. Without a list, or past
                    // the list's length, the result is #REF!.
                    int i = (int)values[2];
                    if (i < 1)
                    {
                        return FormulaNodeError.ValueInstance;
                    }
                    if (i > 1)
                    {
                        //fix bug 21558
                        if (!hasListNode)
                        {
                            return FormulaNodeError.RefInstance;
                        }
                        IFormulaCalcNode[] nodes = FormulaNodeValueUtil.ListNodeToArray(
                            (FormulaCalcNodeOperatorTwo)node1);
                        if (i > nodes.Length)
                        {
                            return FormulaNodeError.RefInstance;
                        }
                        node1 = FormulaNodeValueUtil.RequireReference(nodes[i - 1], relInfo);
                        if (node1.IsErrorNode)
                        {
                            return node1;
                        }
                    }
                }
            }

            //只支持单元格引用;
            if (hasListNode && !node1.IsReferenceNode)
            {
                // A list that was not narrowed to one area falls back to its first element, which
                // must be a reference or the result is #REF!.
                IFormulaCalcNode[] nodes = FormulaNodeValueUtil.ListNodeToArray((FormulaCalcNodeOperatorTwo)node1);
                node1 = nodes[0];
                if (!node1.IsReferenceNode)
                {
                    return FormulaNodeError.RefInstance;
                }
            }

            if (hasListNode || node1.IsReferenceNode)
            {
                // Reference results: with row 0 and no column, the whole reference is returned
                // only when it is a single row or a single column. Row 0 with column 0 returns it
                // whole. Row 0 with column n returns that column: A1:C5 with column 2 gives B1:B5.
                FormulaCalcNodeReference cr = (FormulaCalcNodeReference)node1;
                RangeReference rr = cr.RangeReference;

                //输出引用的时候需要NA错误，NA的优先级是高于REF及VALUE的，这里将数组的规模检查提前了;
                if (row == 0)
                {
                    if (col < 0)
                    {
                        if (rr.IsSingleRow || rr.IsSingleColumn)
                        {
                            return node1;
                        }
                        //INDEX的公式数组功能;
                        return FormulaNodeError.RefInstance;
                    }
                    if (col == 0)
                    {
                        return node1;
                    }
                    if (col > rr.Width)
                    {
                        return FormulaNodeError.RefInstance;
                    }
                    col = col + rr.StartColumn - 1;
                    return new FormulaCalcNodeReference(cr.RetMode, rr.DeriveInstance(rr.StartRow, col, rr.EndRow, col));
                }
                else if (col < 0)
                {
                    // A lone index counts across a one-row area and down a one-column area:
                    // INDEX(A1:A5, 3) is A3. A two-dimensional area, or an index past the end,
                    // gives #REF!.
                    if (rr.IsSingleRow)
                    {
                        if (row <= rr.Width)
                        {
                            return new FormulaCalcNodeReference(cr.RetMode,
                                rr.DeriveInstance(rr.StartRow, rr.StartColumn + row - 1));
                        }
                    }
                    else if (rr.IsSingleColumn)
                    {
                        if (row <= rr.Height)
                        {
                            return new FormulaCalcNodeReference(cr.RetMode,
                                rr.DeriveInstance(rr.StartRow + row - 1, rr.StartColumn));
                        }
                    }
                    return FormulaNodeError.RefInstance;
                }
                else if (col == 0)
                {
                    // Column 0 returns a whole row: A1:C5 with row 2 gives A2:C2, and a row past
                    // the height gives #REF!.
                    if (row > rr.Height)
                    {
                        return FormulaNodeError.RefInstance;
                    }
                    row = row + rr.StartRow - 1;
                    return new FormulaCalcNodeReference(cr.RetMode, rr.DeriveInstance(row, rr.StartColumn, row, rr.EndColumn));
                }
                // With both indexes, each is checked against the area size and the 1-based cell is
                // derived from the start: A1:C5 with row 2, column 3 gives C2.
                if (row > rr.Height || col > rr.Width)
                {
                    return FormulaNodeError.RefInstance;
                }

                return new FormulaCalcNodeReference(cr.RetMode,
                    rr.DeriveInstance(rr.StartRow + row - 1, rr.StartColumn + col - 1));
            }
            else
            {
                //INDEX可以输出公式数组，只返回单一值;
                //但是这种返回普通值的方式是否正确，有争议;
                if (w.RefMode == RefMode.Value)
                {
                    // Inputs that are not references are read through the wrapper. A wrapper in
                    // value mode is switched to array mode, so the row and column slices below
                    // come back as arrays.
                    w.RefMode = RefMode.Array;
                }

                // Row 0 with column 0 or no column returns the whole array. Row 0 with column n
                // returns its nth column, or #REF! past the column count.
                if (row == 0)
                {
                    if (col <= 0)
                    {
                        //认为INDEX(A1:B2,,$C$2) 这种公式中当行值为0列值大于0时需要公式数组,当行值为0列值小于0时只能输出错误值;
                        //认为INDEX(A1:B2,$C$2,) 或INDEX(A1:B2,$C$2,0) 这种公式中行值大于0列值小于0时只能输出NA错误值;
                        return FormulaCalcNodeArrayWrapper.ToCalcNode(w);
                    }

                    if (col > w.ColumnCount)
                    {
                        return FormulaNodeError.RefInstance;
                    }

                    return FormulaCalcNodeArrayWrapper.ToCalcNode(w.GetSingleColumn(col - 1));
                }
                else if (col < 0)
                {
                    //可以在数组公式中输出公式数组;
                    if (row > w.RowCount)
                    {
                        // With only a row, a one-row array is indexed across, so INDEX({1,2,3}, 2)
                        // returns 2. Otherwise a row past the count gives #REF!, and a valid row
                        // is returned as an array.
                        if (w.SingleRow && row <= w.ColumnCount)
                        {
                            return w.GetValue(0, row - 1);
                        }

                        return FormulaNodeError.RefInstance;
                    }

                    return FormulaCalcNodeArrayWrapper.ToCalcNode(w.GetSingleRow(row - 1));
                }

                //(row == 0 && col == 0) 是INDEX(Array,0,0)这种情形,返回公式数组;
                else if (col == 0)
                {
                    //这种情况下只能返回公式数组;
                    if (row > w.RowCount)
                    {
                        // Column 0 with a row returns that row as an array, or #REF! past the row
                        // count.
                        return FormulaNodeError.RefInstance;
                    }
                    return FormulaCalcNodeArrayWrapper.ToCalcNode(w.GetSingleRow(row - 1));
                }
                else
                {
                    // With both indexes the single value at (row - 1, col - 1) is returned, after
                    // a bounds check that gives #REF!.
                    if (row > w.RowCount || col > w.ColumnCount)
                    {
                        return FormulaNodeError.RefInstance;
                    }
                    return w.GetValue(row - 1, col - 1);
                }
            }
        }

        /// <summary>
        /// 计算ROW和COLUMN
        /// </summary>
        /// <param name="arrParam"></param>
        /// <param name="relInfo"></param>
        /// <param name="isRow"></param>
        /// <returns></returns>
        public static IFormulaCalcNode CalcROWCOLUMN(IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo, bool isRow)
        {
            // With no argument the result is the formula's own base row or column plus one, so a
            // formula at row index 4 gives 5.
            if ((arrParam == null) || (arrParam.Length < 1))
            {
                if (relInfo.OwnerType == FormulaOwnerType.FormatCondition)
                {
                    FormatCondition fc = (FormatCondition)relInfo.Owner;
                    if ((fc.Type == FormatConditionType.ColorScale) || (fc.Type == FormatConditionType.IconSet) ||
                        (fc.Type == FormatConditionType.DataBar))
                    {
                        // For color-scale, icon-set and data-bar conditional formats, FillBaseInfo
                        // sets the base on relInfo first. The original base row and column are
                        // saved and restored afterwards, so only the returned number reflects the
                        // value FillBaseInfo produced.
                        int resR = relInfo.BaseRow;
                        short resC = relInfo.BaseColumn;
                        fc._u_fmtConds.FillBaseInfo(relInfo);
                        int ret = (isRow) ? relInfo.BaseRow : relInfo.BaseColumn;
                        relInfo.BaseRow = resR;
                        relInfo.BaseColumn = resC;

                        return new FormulaCalcNodeDouble(ret + 1);
                    }
                }

                return new FormulaCalcNodeDouble((isRow ? relInfo.BaseRow : relInfo.BaseColumn) + 1);
            }

            // With an argument, the top-left cell of the reference counts, so ROW(B3:D7) gives 3
            // and COLUMN(B3:D7) gives 2. A non-reference argument returns the error from
            // RequireReference.
            IFormulaCalcNode node = FormulaNodeValueUtil.RequireReference(arrParam[0], relInfo);
            if (node.IsErrorNode)
            {
                return node;
            }
            RangeReference rr = ((FormulaCalcNodeReference)node).RangeReference;
            return new FormulaCalcNodeDouble(1 + (isRow ? rr.StartRow : rr.StartColumn));
        }

        /// <summary>
        /// 计算CELL函数
        /// </summary>
        /// <param name="arrParam"></param>
        /// <param name="relInfo"></param>
        /// <returns></returns>
        public static IFormulaCalcNode CalcCELL(IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo)
        {
            // The first argument must convert to text; otherwise its error is returned.
            string[] strs = new string[1];
            IFormulaCalcNode error = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, 0, strs);
            if (error != null)
            {
                return error; /* 所有传参必须是文本的公式 */
            }

            // The info type is matched without regard to case by uppercasing it first. Types not
            // listed in this switch fall through to the checks at the end of the method.
            strs[0] = strs[0].ToUpper();
            switch (strs[0])
            {
                case "COL":
                    // Without a reference, COL uses the active cell of the active sheet. A missing
                    // active sheet, a sheet that is not a worksheet, or an active address of -1
                    // gives #N/A.
                    if (arrParam.Length < 2)
                    {
                        int sheetIndex = relInfo.Cache.Worksheets.ActiveSheetIndex;
                        if (sheetIndex < 0 || sheetIndex >= relInfo.Cache.Worksheets.Count)
                        {
                            return FormulaNodeError.NAInstance;
                        }

                        Worksheet sheet = relInfo.Cache.Worksheets[sheetIndex];
                        if (sheet.Type != SheetType.Worksheet)
                        {
                            return FormulaNodeError.NAInstance;
                        }

                        long ad = sheet.ActiveCellAddress;
                        if (ad == -1)
                        {
                            return FormulaNodeError.NAInstance;
                        }

                        // sheetIndex is reused to hold the column index taken from the address.
                        // The result is 1-based, so column index 2 gives 3.
                        sheetIndex = Cell.GetColumnFromAddress(ad);
                        if (sheetIndex < 0)
                        {
                            return FormulaNodeError.NAInstance;
                        }
                        if (sheetIndex == 0)
                        {
                            return FormulaCalcNodeDouble.VALUENODE_ONE;
                        }

                        return new FormulaCalcNodeDouble(sheetIndex + 1);
                    }

                    // With a reference, the variable named error holds the reference node.
                    // Non-references are returned unchanged, and a reference into an external
                    // workbook (one that is not the internal supbook) gives #N/A.
                    error = FormulaNodeValueUtil.RequireReference(arrParam[1], relInfo); /* 转换成一个引用 */
                    if (error.NodeType != FormulaNodeType.Reference)
                    {
                        return error; //这里可以为数组公式;
                    }
                    RangeReference rrCol = ((FormulaCalcNodeReference)error).RangeReference;
                    if (rrCol.ExternalSheet != null)
                    {
                        //FIX #33257 返回正确的错误类型;
                        if (!relInfo.Cache.IsInternalSupbook(rrCol.ExternalSheet.SupbookIndex))
                        {
                            return FormulaNodeError.NAInstance;
                        }
                    }
                    return new FormulaCalcNodeDouble(rrCol.StartColumn + 1);
                case "ROW":
                    if (arrParam.Length < 2)
                    {
                        int sheetIndex = relInfo.Cache.Worksheets.ActiveSheetIndex;
                        if (sheetIndex < 0 || sheetIndex >= relInfo.Cache.Worksheets.Count)
                        {
                            return FormulaNodeError.NAInstance;
                        }

                        Worksheet sheet = relInfo.Cache.Worksheets[sheetIndex];
                        if (sheet.Type != SheetType.Worksheet)
                        {
                            return FormulaNodeError.NAInstance;
                        }

                        long ad = sheet.ActiveCellAddress;
                        if (ad == -1)
                        {
                            return FormulaNodeError.NAInstance;
                        }

                        sheetIndex = Cell.GetRowFromAddress(ad);
                        if (sheetIndex < 0)
                        {
                            return FormulaNodeError.NAInstance;
                        }
                        if (sheetIndex == 0)
                        {
                            return FormulaCalcNodeDouble.VALUENODE_ONE;
                        }

                        return new FormulaCalcNodeDouble(sheetIndex + 1);
                    }

                    error = FormulaNodeValueUtil.RequireReference(arrParam[1], relInfo); /* 转换成一个引用 */
                    if (error.NodeType != FormulaNodeType.Reference)
                    {
                        return error;
                    }
                    RangeReference rr1 = ((FormulaCalcNodeReference)error).RangeReference;
                    if (rr1.ExternalSheet != null)
                    {
                        if (!relInfo.Cache.IsInternalSupbook(rr1.ExternalSheet.SupbookIndex))
                        {
                            return FormulaNodeError.NAInstance;
                        }
                    }
                    return new FormulaCalcNodeDouble(rr1.StartRow + 1);
                case "ADDRESS":
                    string sheetName = null;
                    int mr = -1, mc = -1;
                    // Produces the absolute A1 address of a cell. Without a reference it is the
                    // active cell, with the active sheet's name added when that sheet is not the
                    // formula's sheet.
                    if (arrParam.Length < 2)
                    {
                        mr = relInfo.Cache.Worksheets.ActiveSheetIndex;
                        if (mr < 0 || mr >= relInfo.Cache.Worksheets.Count)
                        {
                            return FormulaNodeError.NAInstance;
                        }

                        Worksheet sheet = relInfo.Cache.Worksheets[mr];
                        if (sheet.Type != SheetType.Worksheet)
                        {
                            return FormulaNodeError.NAInstance;
                        }

                        long ad = sheet.ActiveCellAddress;
                        if (ad == -1)
                        {
                            return FormulaNodeError.NAInstance;
                        }

                        mr = Cell.GetRowFromAddress(ad);
                        mc = Cell.GetColumnFromAddress(ad);

                        if (sheet.Index != relInfo.SheetIndex) ///* 在另一个sheet */
                        {
                            sheetName = sheet.Name;
                        }
                    }
                    else
                    {
                        error = FormulaNodeValueUtil.RequireReference(arrParam[1], relInfo); /* 转换成一个引用 */
                        if (error.NodeType != FormulaNodeType.Reference)
                        {
                            return error;
                        }

                        // With a reference, its top-left cell is used. A sheet name is added only
                        // for another sheet of the same workbook whose index is inside the
                        // collection.
                        RangeReference rr = ((FormulaCalcNodeReference)error).RangeReference;
                        ExternalSheet eri = rr.ExternalSheet;
                        if (eri != null)
                        {
                            //FIX BUG #39259
                            if (!relInfo.Cache.IsInternalSupbook(eri.SupbookIndex))
                            {
                                return FormulaNodeError.NAInstance;
                            }
                            // A 3D reference spanning several sheets gives #VALUE!. The sheet name
                            // stays null for the formula's own sheet and for indexes past the end
                            // of the collection.
                            if (eri.FirstSheet != eri.LastSheet)
                            {
                                return FormulaNodeError.ValueInstance;
                            }
                            if (eri.FirstSheet != relInfo.SheetIndex &&
                                eri.FirstSheet < relInfo.Cache.Worksheets.Count)
                            {
                                sheetName = relInfo.Cache.Worksheets[eri.FirstSheet].Name;
                            }
                        }

                        mr = rr.StartRow;
                        mc = rr.StartColumn;
                    }

                    // On the same sheet the result is just the absolute cell address, for example
                    // "$B$3".
                    if (sheetName == null)
                    {
                        return new FormulaCalcNodeString(CellsHelper.CellIndexToName(mr, mc, true, true));
                    }

                    StringBuilder addr = new StringBuilder();
                    bool t1 = FormulaNodeStringUtil.NeedQuoteForExcelSheet(sheetName,
                        relInfo.FormulaBuildRelInfo);
                    if (t1)
                    {
                        addr.Append('\'');
                    }
                    // The file part is the name after the last separator, in brackets, after
                    // slashes have been turned into backslashes. For another sheet the result
                    // looks like "[file]Sheet2!$B$3", wrapped in quotes with the sheet name when
                    // quoting is needed.
                    string fileName = relInfo.Cache.Workbook.FileName;
                    if (!string.IsNullOrEmpty(fileName))
                    {
                        fileName = fileName.Replace('/', '\\');
                        addr.Append('[');
                        addr.Append(fileName.Substring(fileName.LastIndexOf('\\') + 1));
                        addr.Append(']');
                    }
                    addr.Append(sheetName);
                    if (t1)
                    {
                        addr.Append('\'');
                    }
                    addr.Append("!$");
                    CellsHelper.ColumnIndexToName(addr, mc);
                    addr.Append('$');
                    addr.Append(PalFormatter.IntToStr(mr + 1));

                    return new FormulaCalcNodeString(addr.ToString());
                case "FILENAME":
                    // Defaults to the formula's own sheet. A reference into another sheet of the
                    // same workbook replaces the sheet name, and one into an external workbook
                    // gives #N/A.
                    string sheetName1 = relInfo.Sheet.Name;

                    StringBuilder si = new StringBuilder();

                    if (arrParam.Length > 1)
                    {
                        error = FormulaNodeValueUtil.RequireReference(arrParam[1], relInfo); /* 转换成一个引用 */
                        if (error.NodeType != FormulaNodeType.Reference)
                        {
                            return error;
                        }

                        RangeReference rr = ((FormulaCalcNodeReference)error).RangeReference;
                        ExternalSheet external = rr.ExternalSheet;
                        if (external != null)
                        {
                            if (!relInfo.Cache.IsInternalSupbook(external.SupbookIndex))
                            {
                                return FormulaNodeError.NAInstance;
                            }
                            if (external.FirstSheet < relInfo.Cache.Worksheets.Count)
                            {
                                sheetName1 = relInfo.Cache.Worksheets[external.FirstSheet].Name;
                            }
                        }
                    }

                    // An unnamed workbook (null or empty FileName) returns empty text. Otherwise
                    // the output is the folder with its trailing backslash, the file name in
                    // brackets and the sheet, like "C:\d\[file]S1".
                    string bookName = relInfo.Cache.Workbook.FileName;

                    if (bookName == null || bookName == "")
                    {
                        return FormulaCalcNodeString.VALUENODE_EMPTY;
                    }

                    bookName = bookName.Replace('/', '\\');

                    int sp = bookName.LastIndexOf('\\');

                    si.Append(bookName.Substring(0, sp + 1));
                    si.Append('[');
                    si.Append(bookName.Substring(sp + 1));
                    si.Append(']');
                    si.Append(sheetName1);

                    return new FormulaCalcNodeString(si.ToString());
                case "WIDTH":
                case "FORMAT":
                case "PREFIX":
                case "PROTECT":
                case "CONTENTS":
                case "TYPE":
                case "COLOR":
                case "PARENTHESES":

                    // These types read a property of one cell. The row and column come from the
                    // reference's top-left cell or from the active cell, and the cells collection
                    // from the referenced sheet.
                    Cells cells = null;
                    {
                        int row1, col1;
                        if (arrParam.Length > 1)
                        {
                            error = FormulaNodeValueUtil.RequireReference(arrParam[1], relInfo); /* 转换成一个引用 */
                            if (error.IsErrorNode)
                            {
                                return error;
                            }

                            RangeReference rr = ((FormulaCalcNodeReference)error).RangeReference;
                            row1 = rr.StartRow;
                            col1 = rr.StartColumn;
                            if (rr.ExternalSheet != null)
                            {
                                ExternalSheet external = rr.ExternalSheet;
                                WorksheetCollection wcc = relInfo.Cache.Worksheets;
                                // An external workbook gives #N/A, and a sheet index past the end
                                // of the collection gives #REF!.
                                if (external.SupbookIndex != wcc.InternalSupbook)
                                {
                                    return FormulaNodeError.NAInstance; /* 外部工作簿不支持 */
                                }
                                if (external.FirstSheet < wcc.Count)
                                {
                                    cells = wcc[external.FirstSheet].Cells;
                                }
                                else
                                {
                                    return FormulaNodeError.RefInstance;
                                }
                            }
                        }
                        else
                        {
                            int sheetIndex = relInfo.Cache.Worksheets.ActiveSheetIndex;
                            if (sheetIndex < 0 || sheetIndex >= relInfo.Cache.Worksheets.Count)
                            {
                                return FormulaNodeError.NAInstance;
                            }
                            Worksheet sheet = relInfo.Cache.Worksheets[sheetIndex];
                            if (sheet.Type != SheetType.Worksheet)
                            {
                                return FormulaNodeError.NAInstance; /* 只能从工作表里得到 */
                            }
                            long ad = sheet.ActiveCellAddress;
                            if (ad == -1)
                            {
                                return FormulaNodeError.NAInstance;
                            }

                            row1 = Cell.GetRowFromAddress(ad);
                            col1 = Cell.GetColumnFromAddress(ad);
                        }

                        // cells is still null for a reference on the formula's own sheet and for
                        // the active-cell case, and then falls back to the formula sheet's cells.
                        if (cells == null)
                        {
                            cells = relInfo.Sheet.Cells;
                        }

                        switch (strs[0])
                        {
                            case "WIDTH":
                                // WIDTH rounds the column width with Math.Round, which rounds .5
                                // to the nearest even number.
                                return new FormulaCalcNodeDouble(Math.Round(cells.GetColumnWidth(col1)));
                            case "FORMAT":
                                return new FormulaCalcNodeString(CalcCell.GetFormat(cells, row1, col1, relInfo));
                            case "COLOR":
                                return new FormulaCalcNodeDouble(CalcCell.GetColor(cells, row1, col1, relInfo));
                            case "PARENTHESES":
                                return new FormulaCalcNodeDouble(CalcCell.GetParentheses(cells, row1, col1, relInfo));
                            case "PROTECT":
                                return new FormulaCalcNodeDouble(CalcCell.GetProtect(cells, row1, col1, relInfo));
                            case "PREFIX":
                                return new FormulaCalcNodeString(CalcCell.GetPrefix(cells, row1, col1, relInfo));
                            case "CONTENTS":
                                // CONTENTS returns the cell's value node, and 0 when GetCellNode
                                // finds no cell.
                                IFormulaCalcNode node = FormulaNodeValueUtil.GetCellNode(cells, row1, col1, true,
                                    relInfo);
                                if (node == null)
                                {
                                    return FormulaCalcNodeDouble.VALUENODE_ZERO;
                                }
                                return node;
                            case "TYPE":
                                return new FormulaCalcNodeString(CalcCell.GetType(cells, row1, col1, relInfo));
                        }

                        break;
                    }
            }

            // Unknown info types still check the reference argument, so its own error or #N/A
            // takes precedence over the final #VALUE!.
            if (arrParam.Length > 1)
            {
                error = FormulaNodeValueUtil.RequireReference(arrParam[1], relInfo); /* 转换成一个引用 */
                if (error.NodeType != FormulaNodeType.Reference)
                {
                    return error;
                }

                RangeReference rr = ((FormulaCalcNodeReference)error).RangeReference;
                if (rr.ExternalSheet != null)
                {
                    //FIX #33257 返回正确的错误类型;
                    if (!relInfo.Cache.IsInternalSupbook(rr.ExternalSheet.SupbookIndex))
                    {
                        return FormulaNodeError.NAInstance;
                    }
                }
            }

            return FormulaNodeError.ValueInstance;
        }

        /// <summary>
        /// 计算IF函数本身
        /// </summary>
        /// <param name="arrParam"></param>
        /// <param name="relInfo"></param>
        /// <returns></returns>
        internal static IFormulaCalcNode CalcIF(IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo)
        {
            // When the condition is not a simple value, both branch nodes are first passed to
            // CacheForCalc with the condition, before the condition is reduced to a single value.
            IFormulaCalcNode b = arrParam[0];
            if (!b.SimpleValue)
            {
                FormulaNodeValueUtil.CacheForCalc(b, arrParam[1]);
                if (arrParam.Length > 2)
                {
                    FormulaNodeValueUtil.CacheForCalc(b, arrParam[2]);
                }
            }
            b = b.GetSingleValue(relInfo);
            if (b.IsErrorNode)
            {
                return b;
            }
            // The condition must convert to a boolean or the result is #VALUE!. With one argument
            // the boolean itself is returned. The chosen branch is returned as the node it is. A
            // false condition without a third argument gives FALSE.
            FormulaNodeBoolean bn = b.ToBooleanValue(relInfo);
            if (bn == null)
            {
                return FormulaNodeError.ValueInstance;
            }
            if (arrParam.Length < 2)
            {
                return bn;
            }
            if (bn.BooleanValue)
            {
                return arrParam[1];
            }
            if (arrParam.Length > 2)
            {
                return arrParam[2];
            }
            return FormulaNodeBoolean.FalseInstance;
        }

        /// <summary>
        /// 计算TEXTSPLIT函数
        /// </summary>
        /// <param name="arrParam"></param>
        /// <param name="relInfo"></param>
        /// <returns></returns>
        internal static IFormulaCalcNode CalcTEXTSPLIT(IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo)
        {
            // The text argument must convert to a string, and errors in it are returned first.
            IFormulaCalcNode node = arrParam[0].GetSingleValue(relInfo);
            if (node.IsErrorNode)
            {
                return node;
            }
            FormulaCalcNodeString strNode = node.ToStringValue(relInfo);
            if (strNode == null)
            {
                return FormulaNodeError.ValueInstance;
            }
            node = arrParam[1];
            string[] arrSep1;
            int sepCount1;
            // An empty column delimiter is allowed only when a row delimiter argument follows;
            // otherwise the result is #VALUE!.
            if (node.IsNullNode)
            {
                if (arrParam.Length < 3)
                {
                    return FormulaNodeError.ValueInstance;
                }
                sepCount1 = 0;
                arrSep1 = null;
            }
            else
            {
                // Delimiters may be one value or an array. GatherTextSplitSep stores the distinct
                // non-empty ones in arrSep1 and returns their count as a double node. A count
                // below 1 gives #VALUE!.
                IRangeDataWrapperFormulaNode cs = node.GetRangeDataWrapper(relInfo,
                    RangeDataWrapperUtil.InitWrapOptions(RefMode.Value));
                if (cs.BaseType == FormulaNodeType.Error)
                {
                    return cs.GetValue(0, 0);
                }
                arrSep1 = new string[cs.DataCount];
                node = GatherTextSplitSep(cs, arrSep1, relInfo);
                if (node.IsErrorNode)
                {
                    return node;
                }
                sepCount1 = ((FormulaCalcNodeDouble)node).IntValue;
                if (sepCount1 < 1)
                {
                    return FormulaNodeError.ValueInstance;
                }
            }

            string text = strNode.StringValue;
            bool ignoreEmpty = false, ignoreCase = false;
            IFormulaCalcNode valueIfNotFound = FormulaNodeError.NAInstance;
            if (arrParam.Length > 2)
            {
                node = arrParam[2];
                string[] arrSep2;
                int sepCount2;
                // If the column delimiter is also empty (count 0), there is nothing to split on
                // and the result is #VALUE!.
                if (node.IsNullNode)
                {
                    if (sepCount1 < 1)
                    {
                        return FormulaNodeError.ValueInstance;
                    }
                    sepCount2 = 0;
                    arrSep2 = null;
                }
                else
                {
                    IRangeDataWrapperFormulaNode cs = node.GetRangeDataWrapper(relInfo,
                        RangeDataWrapperUtil.InitWrapOptions(RefMode.Value));
                    if (cs.BaseType == FormulaNodeType.Error)
                    {
                        return cs.GetValue(0, 0);
                    }
                    arrSep2 = new string[cs.DataCount];
                    node = GatherTextSplitSep(cs, arrSep2, relInfo);
                    if (node.IsErrorNode)
                    {
                        return node;
                    }
                    sepCount2 = ((FormulaCalcNodeDouble)node).IntValue;
                    if (sepCount2 < 1)
                    {
                        return FormulaNodeError.ValueInstance;
                    }
                }

                if (arrParam.Length > 3)
                {
                    // The fourth argument, ignore empty, must convert to a boolean. When true,
                    // empty pieces between adjacent delimiters are dropped by Split.
                    node = arrParam[3].GetSingleValue(relInfo);
                    if (node.IsErrorNode)
                    {
                        return node;
                    }
                    FormulaNodeBoolean empty = node.ToBooleanValue(relInfo);
                    if (empty == null)
                    {
                        return FormulaNodeError.ValueInstance;
                    }
                    if (empty.BooleanValue)
                    {
                        ignoreEmpty = true;
                    }
                    if (arrParam.Length > 4)
                    {
                        node = arrParam[4].GetSingleValue(relInfo);
                        if (node.IsErrorNode)
                        {
                            return node;
                        }
                        FormulaCalcNodeDouble match = node.ToDoubleValue(relInfo, FormulaValueAcceptedType.SBN);
                        if (match == null)
                        {
                            return FormulaNodeError.ValueInstance;
                        }
                        // Match mode must be 0 or 1. With 1, Split compares against an uppercased
                        // copy of the text, and a delimiter list of more than one entry is
                        // uppercased and de-duplicated by TextSplitSepToIgnoreCase. A sixth
                        // argument replaces the default #N/A handed to the array node.
                        int matchMode = match.IntValue;
                        if (matchMode == 1)
                        {
                            ignoreCase = true;
                            if (sepCount1 > 1)
                            {
                                sepCount1 = TextSplitSepToIgnoreCase(arrSep1, sepCount1);
                            }
                            if (sepCount2 > 1)
                            {
                                sepCount2 = TextSplitSepToIgnoreCase(arrSep2, sepCount2);
                            }
                        }
                        else if (matchMode != 0)
                        {
                            return FormulaNodeError.ValueInstance;
                        }

                        if (arrParam.Length > 5)
                        {
                            valueIfNotFound = arrParam[5];
                        }
                    }
                }
                // With a row delimiter the text is split into rows first, and each row into
                // columns. If only one row results, the code falls through to the one-dimensional
                // path below.
                if (sepCount2 > 0)
                {
                    string[] cr = Split(text, arrSep2, sepCount2, ignoreCase, ignoreEmpty);
                    if (cr.Length > 1)
                    {
                        int index = 0;
                        IFormulaCalcNode[][] arrValue = new IFormulaCalcNode[cr.Length][];
                        // The widest row sets the column count of the 2D result. For "a,b;c" with
                        // "," and ";" the rows are "a,b" and "c", giving 2 × 2 where the short row
                        // has no node for its second cell.
                        for (int i = cr.Length - 1; i > -1; i--)
                        {
                            //这里先取得来自第2个分隔参数的首次分隔长度;
                            string[] cs = Split(cr[i], arrSep1, sepCount1, ignoreCase, ignoreEmpty);
                            IFormulaCalcNode[] arrValue1 = new IFormulaCalcNode[cs.Length];
                            arrValue[i] = arrValue1;
                            for (int j = arrValue1.Length - 1; j > -1; j--)
                            {
                                arrValue1[j] = new FormulaCalcNodeString(cs[j]);
                            }
                            if (cs.Length > index)
                            {
                                index = cs.Length;
                            }
                        }
                        return new FormulaCalcNodeArray2D(
                            new FormulaArray2DCalcNode(arrValue), 0, cr.Length, 0, index, valueIfNotFound,
                            RefMode.Value, FormulaNodeType.Function, false);
                    }
                }
            }

            // Without a row split, the pieces become a one-dimensional array node of strings.
            string[] arr = Split(text, arrSep1, sepCount1, ignoreCase, ignoreEmpty);
            IFormulaCalcNode[] arr1 = new IFormulaCalcNode[arr.Length];
            for (int i = arr1.Length - 1; i > -1; i--)
            {
                arr1[i] = new FormulaCalcNodeString(arr[i]);
            }
            return new FormulaCalcNodeArray1D(new FormulaArray1DCalcNode(arr1), false, 0, arr.Length, 0, 1,
                valueIfNotFound, RefMode.Value, FormulaNodeType.Function, false);
        }

        /// <summary>
        /// Delimiters are found in textToCompare, the uppercased copy in ignore-case mode, but
        /// pieces are cut from the original text. Positions found in one string are used in the
        /// other, so the uppercased copy must keep the original's length.
        /// </summary>
        private static string[] Split(string text, string[] seps, int sepCount, bool ignoreCase, bool ignoreEmpty)
        {
            string textToCompare = ignoreCase ? text.ToUpper() : text;
            // With one delimiter, "a,,b" split on "," gives "a", "" and "b", and a trailing
            // delimiter adds a final "". ignoreEmpty drops both kinds of empty piece. Text without
            // the delimiter comes back as one piece.
            if (sepCount == 1)
            {
                string sep = seps[0];
                int p = textToCompare.IndexOf(sep);
                if (p < 0)
                {
                    return new[] { text };
                }
                // The capacity is at most 8 and never negative, because a match means the text is
                // at least as long as the delimiter.
                ArrayList list = new ArrayList(Math.Min(text.Length - sep.Length, 8));
                list.Add(text.Substring(0, p));
                while (true)
                {
                    p += sep.Length;
                    // The search position has just passed a delimiter. Reaching the exact end of
                    // the text means the text ended with a delimiter.
                    if (p == text.Length)
                    {
                        if (!ignoreEmpty)
                        {
                            list.Add("");
                        }
                        break;
                    }
                    int next = textToCompare.IndexOf(sep, p);
                    if (next < 0)
                    {
                        list.Add(text.Substring(p));
                        break;
                    }
                    if (next == p)
                    {
                        if (!ignoreEmpty)
                        {
                            list.Add("");
                        }
                    }
                    else
                    {
                        list.Add(text.Substring(p, next - p));
                    }
                    p = next;
                }
                string[] arr1 = new string[list.Count];
                PalCollectionUtil.ListToArray(list, (object[])arr1);
                return arr1;
            }
            else
            {
                // With several delimiters, idxs keeps each one's latest known match position (-1
                // once it no longer occurs). idx0 is the delimiter with the earliest match and
                // nextPos its position. Example: "a;b,c" with ";" and "," gives "a", "b" and "c"
                // in three rounds of the loop below.
                ArrayList tempList = new ArrayList(Math.Min(text.Length, 8));
                //获得每个分隔符第一次出现在串中的位置;
                int[] idxs = new int[sepCount];

                //start 是每次要取字符的起始位置,nextPos则是最近的一个分隔符出现的位置;
                int nextPos = text.Length;
                int idx0 = -1;

                // The first search scans delimiters from the last index down with a strict
                // comparison, so on equal positions the delimiter with the higher index keeps the
                // match.
                for (int i = sepCount - 1; i > -1; i--)
                {
                    int idx = textToCompare.IndexOf(seps[i]);
                    idxs[i] = idx;
                    if (idx > -1 && idx < nextPos)
                    {
                        idx0 = i;
                        nextPos = idx;
                    }
                }

                if (idx0 < 0)
                {
                    return new[] { text };
                }

                // start marks the beginning of the current piece. Each round adds text[start,
                // nextPos), or an empty piece when a delimiter starts right at start.
                int start = 0;
                while (true)
                {
                    if (nextPos == start)
                    {
                        if (!ignoreEmpty)
                        {
                            tempList.Add(""); //空串完全由分隔符组成;
                        }
                    }
                    else
                    {
                        tempList.Add(text.Substring(start, nextPos - start));
                    }
                    // start jumps past the chosen delimiter's length. Ending exactly at the end of
                    // the text adds a trailing empty piece unless empties are ignored.
                    start = nextPos + seps[idx0].Length;
                    if (start == text.Length)
                    {
                        if (!ignoreEmpty)
                        {
                            tempList.Add(""); //末尾分隔符后的空串;
                        }
                        break;
                    }

                    //基于idx0比较后的更新;
                    nextPos = textToCompare.IndexOf(seps[idx0], start);
                    // The chosen delimiter is searched again from start. If it no longer occurs,
                    // nextPos is reset to the end of the text and idx0 to -1, so any other
                    // delimiter can win this round.
                    idxs[idx0] = nextPos;
                    if (nextPos < 0)
                    {
                        nextPos = text.Length;
                        idx0 = -1;
                    }
                    //基于其它元素的比较;
                    for (int i = sepCount - 1; i > -1; i--)
                    {
                        // Delimiters at -1 are never searched again. One whose recorded match lies
                        // before start, inside text already consumed, is searched again from
                        // start. One already ahead is compared as recorded.
                        int idx = idxs[i];
                        if (idx < 0)
                        {
                            continue;
                        }
                        if (idx < start) //它只位于已经表达出的最后一个子串中;
                        {
                            //仍有出现的机会;
                            idx = textToCompare.IndexOf(seps[i], start);
                            //记录每个idxs[i]更新的结果;
                            idxs[i] = idx;
                            if (idx > -1 && idx < nextPos)
                            {
                                idx0 = i;
                                nextPos = idx;
                            }
                        }
                        else if (idx < nextPos)
                        {
                            idx0 = i;
                            nextPos = idx;
                        }
                    }

                    //当前分隔符都走完了需要结束;
                    if (idx0 < 0)
                    {
                        // When no delimiter remains, the rest of the text is the last piece.
                        tempList.Add(text.Substring(start));
                        break;
                    }
                }

                string[] arr = new string[tempList.Count];
                PalCollectionUtil.ListToArray(tempList, arr);
                return arr;
            }
        }

        /// <summary>
        /// Uppercases the first count delimiters in place and compacts the list so each uppercased
        /// value appears once, returning the new count. Example: "x", "X", "y" become "X", "Y" with
        /// count 2. Entries past the returned count are left as they were.
        /// </summary>
        private static int TextSplitSepToIgnoreCase(string[] seps, int count)
        {
            //去掉忽略大小写后重复的分隔符;
            int dup = 1;
            seps[0] = seps[0].ToUpper();
            for (int i = 1; i < count; i++)
            {
                string sep = seps[i].ToUpper();
                bool add = true;
                for (int j = dup - 1; j > -1; j--)
                {
                    if (sep == seps[j])
                    {
                        add = false;
                        break;
                    }
                }
                if (add)
                {
                    seps[dup++] = sep;
                }
            }
            return dup;
        }

        private static IFormulaCalcNode GatherTextSplitSep(IRangeDataWrapperFormulaNode w, string[] seps,
            FormulaCalcRelInfo relInfo)
        {
            // p counts the accepted delimiters and is also the next free slot in seps. DataIndex
            // is the position the next stored item would have if the data had no gaps.
            int p = 0;
            w.ResetIterator();
            int DataIndex = 0;
            while (w.MoveNext())
            {
                IFormulaCalcNode node = AddTextSplitSep(w.Current, seps, p, relInfo);
                if (node.IsErrorNode)
                {
                    return node;
                }
                if (((FormulaNodeBoolean)node).BooleanValue)
                {
                    p++;
                }
                // When the wrapper's DataIndex differs from the expected one, cells without stored
                // data lie in between. Their DefaultValue is then added once, and tracking stops
                // by setting DataIndex to -1.
                if (DataIndex > -1)
                {
                    if (w.DataIndex != DataIndex)
                    {
                        node = AddTextSplitSep(w.DefaultValue, seps, p, relInfo);
                        if (node.IsErrorNode)
                        {
                            return node;
                        }
                        if (((FormulaNodeBoolean)node).BooleanValue)
                        {
                            p++;
                        }
                        DataIndex = -1;
                    }
                    else
                    {
                        DataIndex++;
                    }
                }
            }
            // Without a gap, if fewer items than seps.Length were visited, the trailing cells
            // still hold the default, and it is added once here. A default that converts to empty
            // text makes the whole result #VALUE!.
            if (DataIndex > -1 && DataIndex < seps.Length)
            {
                IFormulaCalcNode node = AddTextSplitSep(w.DefaultValue, seps, p, relInfo);
                if (node.IsErrorNode)
                {
                    return node;
                }
                if (((FormulaNodeBoolean)node).BooleanValue)
                {
                    p++;
                }
            }
            return new FormulaCalcNodeDouble(p);
        }

        /// <summary>
        /// The value must convert to non-empty text: errors pass through, and empty or
        /// unconvertible values give #VALUE!. A delimiter already among the first count entries
        /// (exact, case-sensitive comparison) returns FALSE and is not stored. A new one is written
        /// at seps[count], and TRUE tells the caller to advance.
        /// </summary>
        private static IFormulaCalcNode AddTextSplitSep(IFormulaCalcNode n, string[] seps, int count,
            FormulaCalcRelInfo relInfo)
        {
            n = n.GetSingleValue(relInfo);
            if (n.IsErrorNode)
            {
                return n;
            }
            FormulaCalcNodeString strNode = n.ToStringValue(relInfo);
            if (strNode == null || strNode.IsEmpty)
            {
                return FormulaNodeError.ValueInstance;
            }
            string sep = strNode.StringValue;
            if (count > 0)
            {
                for (int i = count - 1; i > -1; i--)
                {
                    if (seps[i] == sep)
                    {
                        return FormulaNodeBoolean.FalseInstance;
                    }
                }
            }
            seps[count] = sep;
            return FormulaNodeBoolean.TrueInstance;
        }

        #region#28877函数,返回文本字符串

        /// <summary>
        /// 计算VALUETOTEXT函数，字符串加引号，数字原样输出;
        /// </summary>
        /// <param name="arrParam"></param>
        /// <param name="relInfo"></param>
        /// <returns></returns>
        internal static IFormulaCalcNode CalcVALUETOTEXT(IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo)
        {
            // The format argument must convert to a number in [0, 2), otherwise #VALUE!. Its
            // IntValue selects the form, 1 being the quoted one.
            if (arrParam.Length > 1)
            {
                IFormulaCalcNode node = arrParam[1].GetSingleValue(relInfo);
                if (node.IsErrorNode)
                {
                    return node;
                }
                FormulaCalcNodeDouble dbl = node.ToDoubleValue(relInfo, FormulaValueAcceptedType.SBN);
                //修复 #14753 No such foramt 0;
                if ((dbl == null || dbl.DoubleValue >= 2) || dbl.DoubleValue < 0)
                {
                    return FormulaNodeError.ValueInstance;
                }
                // Strict form: text is wrapped in double quotes and inner quotes are doubled, so
                // He said "hi" becomes "He said ""hi""". Other value types are simply converted to
                // text.
                if (dbl.IntValue == 1)
                {
                    node = arrParam[0].GetSingleValue(relInfo);
                    if (node.IsStringNode)
                    {
                        return new FormulaCalcNodeString("\"" + ((FormulaCalcNodeString)node).StringValue.Replace("\"", "\"\"") + "\"");
                    }
                    return node.ToStringValue(relInfo);
                }
            }
            // The concise form, and the case without a format argument, convert the first
            // argument's value to text.
            return arrParam[0].ToStringValue(relInfo);
        }

        /// <summary>
        /// 基于原始数据Range参数返回纯文本字符串的计算，字符串加单个引号，数字原样输出
        /// （暂时还没有做到将数字如123000000.12与字符串"123000000.12"无歧义区分，比如转换为CSV后保留数字123000000.12的原始格式）;
        /// </summary>
        /// <param name="arrParam"></param>
        /// <param name="relInfo"></param>
        /// <returns></returns>
        internal static IFormulaCalcNode CalcARRAYTOTEXT(IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo)
        {
            // An error wrapper sets IsIdle and returns its first value. A single-cell input is
            // read once, and an empty cell gives #VALUE!.
            IRangeDataWrapperFormulaNode vw = arrParam[0].GetRangeDataWrapper(relInfo,
                RangeDataWrapperUtil.InitWrapOptions(RefMode.Value) | 1);
            if (vw.BaseType == FormulaNodeType.Error)
            {
                vw.IsIdle = true;
                return vw.GetValue(0, 0);
            }
            IFormulaCalcNode single = null;
            if (vw.Single)
            {
                vw.IsIdle = true;
                single = vw.GetValue(0, 0).GetSingleValue(relInfo);
                if (single.IsNullNode)
                {
                    return FormulaNodeError.ValueInstance;
                }
            }
            if (arrParam.Length > 1)
            {
                IFormulaCalcNode node = arrParam[1].GetSingleValue(relInfo);
                if (node.IsErrorNode)
                {
                    return node;
                }
                FormulaCalcNodeDouble dbl = node.ToDoubleValue(relInfo, FormulaValueAcceptedType.SBN);
                //修复 #14753 No such foramt 0;
                if ((dbl == null || dbl.DoubleValue >= 2) || dbl.DoubleValue < 0)
                {
                    return FormulaNodeError.ValueInstance;
                }
                // Strict form for a single value: {"x"} for text (with inner quotes doubled) or
                // {3} for a number, wrapped in braces.
                if (dbl.IntValue == 1)
                {
                    if (single != null)
                    {
                        if (single.IsStringNode)
                        {
                            return new FormulaCalcNodeString("{\"" + ((FormulaCalcNodeString)single).StringValue.Replace("\"", "\"\"") + "\"}");
                        }
                        return new FormulaCalcNodeString("{" + single.ToStringValue(relInfo).StringValue + "}");
                    }
                    StringBuilder sb = new StringBuilder();
                    vw.ResetIterator();
                    sb.Append('{');
                    // One-dimensional data is joined with the column separator for a row and the
                    // row separator for a column. A gap in the stored indexes adds extra
                    // separators for the missing cells, and the final trailing separator is
                    // overwritten by '}'.
                    if (vw.SingleRow || vw.SingleColumn)
                    {
                        char sep = vw.SingleRow ? relInfo.Cache.GlobalizationSettings.ColumnSeparatorOfFormulaArray : relInfo.Cache.GlobalizationSettings.RowSeparatorOfFormulaArray;
                        int p = 0;
                        while (vw.MoveNext())
                        {
                            // Example with ',' as separator, three cells, and stored items at
                            // indexes 0 and 2: "{1," then one more ',' for the gap, then "3,",
                            // giving "{1,,3}" after the closing brace replaces the last comma.
                            int n = vw.DataIndex;
                            if (p < n)
                            {
                                sb.Append(sep, n - p);
                                p = n + 1;
                            }
                            else
                            {
                                p++;
                            }
                            IFormulaCalcNode node0 = vw.Current.GetSingleValue(relInfo);
                            if (node0.IsStringNode)
                            {
                                sb.Append('"');
                                sb.Append(((FormulaCalcNodeString)node0).StringValue.Replace("\"", "\"\""));
                                sb.Append('"');
                            }
                            else
                            {
                                sb.Append(node0.ToStringValue(relInfo).StringValue);
                            }
                            sb.Append(sep);
                        }
                        if (p < vw.DataCount)
                        {
                            sb.Append(sep, vw.DataCount - p);
                        }
                        sb[sb.Length - 1] = '}';
                        return new FormulaCalcNodeString(sb.ToString());
                    }
                    else
                    {
                        // Two-dimensional data is walked in row order. Every skipped cell gets the
                        // default value's text, computed once into s with a trailing column
                        // separator. The last column separator of each finished row becomes the
                        // row separator, and the very last character becomes '}'.
                        string s = null;
                        char cSep = relInfo.Cache.GlobalizationSettings.ColumnSeparatorOfFormulaArray, rSep = relInfo.Cache.GlobalizationSettings.RowSeparatorOfFormulaArray;
                        int row = 0, col = 0;
                        while (vw.MoveNext())
                        {
                            // Example, 2 × 2 with only (0,0) = 1 and (1,1) = 2, separators ',' and
                            // ';', default text D: "{1," then D and ',' finish row 0 as "{1,D;",
                            // then D for (1,0), then "2", giving "{1,D;D,2}".
                            int r0 = vw.RowIndex, c0 = vw.ColumnIndex;
                            if (row < r0)
                            {
                                if (s == null)
                                {
                                    s = vw.DefaultValue.ToStringValue(relInfo).StringValue + cSep;
                                }
                                for (; col < vw.ColumnCount; col++)
                                {
                                    sb.Append(s);
                                }
                                sb[sb.Length - 1] = rSep;
                                row++;
                                for (; row < r0; row++)
                                {
                                    col = 0;
                                    for (; col < vw.ColumnCount; col++)
                                    {
                                        sb.Append(s);
                                    }
                                    sb[sb.Length - 1] = rSep;
                                }
                                col = 0;
                            }
                            if (col < c0)
                            {
                                if (s == null)
                                {
                                    s = vw.DefaultValue.ToStringValue(relInfo).StringValue + cSep;
                                }
                                for (; col < c0; col++)
                                {
                                    sb.Append(s);
                                }
                                col = c0 + 1;
                            }
                            else
                            {
                                col++;
                            }
                            IFormulaCalcNode node0 = vw.Current.GetSingleValue(relInfo);
                            if (node0.IsStringNode)
                            {
                                sb.Append('"');
                                sb.Append(((FormulaCalcNodeString)node0).StringValue.Replace("\"", "\"\""));
                                sb.Append('"');
                            }
                            else
                            {
                                sb.Append(node0.ToStringValue(relInfo).StringValue);
                            }
                            if (col == vw.ColumnCount)
                            {
                                row++;
                                col = 0;
                                sb.Append(rSep);
                            }
                            else
                            {
                                sb.Append(cSep);
                            }
                        }
                        // Rows after the last stored item are filled entirely with the default
                        // text, each ending with the row separator.
                        if (row < vw.RowCount)
                        {
                            if (s == null)
                            {
                                s = vw.DefaultValue.ToStringValue(relInfo).StringValue + cSep;
                            }
                            for (; col < vw.ColumnCount; col++)
                            {
                                sb.Append(s);
                            }
                            sb[sb.Length - 1] = rSep;
                            row++;
                            for (; row < vw.RowCount; row++)
                            {
                                col = 0;
                                for (; col < vw.ColumnCount; col++)
                                {
                                    sb.Append(s);
                                }
                                sb[sb.Length - 1] = rSep;
                            }
                        }
                        sb[sb.Length - 1] = '}';
                        return new FormulaCalcNodeString(sb.ToString());
                    }
                }
            }
            // Concise form: a single value is simply converted to text.
            if (single != null)
            {
                return single.ToStringValue(relInfo);
            }
            // Otherwise StatisticsAlgorithmConcat, configured with the list separator followed by
            // a space, walks the wrapper and builds the result.
            StatisticsAlgorithmConcat cc = new StatisticsAlgorithmConcat(false, relInfo.Cache.GlobalizationSettings.ListSeparator + " ", true, new StringBuilder());
            RangeDataWrapperUtil.Process(vw, cc, relInfo, false, true);
            return cc.Result;
        }

        /// <summary>
        /// 基于特定格式的文本返回数字的计算，该函数只能转换部分特定的文本;
        /// </summary>
        /// <param name="arrParam"></param>
        /// <param name="relInfo"></param>
        /// <returns></returns>
        internal static IFormulaCalcNode CalcNUMBERVALUE(IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo)
        {
            // Up to three text arguments are read: the text, a decimal separator and a group
            // separator. Only the first character of each separator counts, and an empty separator
            // gives #VALUE!.
            string[] paramStrs = new string[Math.Min(arrParam.Length, 3)];
            FormulaNodeError nodeError = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, 0, paramStrs);
            if (nodeError != null)
            {
                return nodeError;
            }

            const char defSep = ' ';
            Aspose.Cells.Format.FormatRelInfo fri = relInfo.Cache.FormatRelInfo;

            char decimalSep, groupSep;
            string text;
            // A space given as decimal separator means the locale's own decimal separator.
            if (paramStrs.Length > 1)
            {
                text = paramStrs[1];
                if (String.IsNullOrEmpty(text))
                {
                    return FormulaNodeError.ValueInstance;
                }
                decimalSep = text[0];
                if (decimalSep == defSep)
                {
                    decimalSep = fri.LocaleNumberFormatConstants.NumberDecimalSeparator;
                }
                if (paramStrs.Length > 2)
                {
                    text = paramStrs[2];
                    if (String.IsNullOrEmpty(text))
                    {
                        return FormulaNodeError.ValueInstance;
                    }
                    groupSep = text[0];
                }
                else
                {
                    //只有一个;
                    if (decimalSep == fri.LocaleNumberFormatConstants.NumberGroupSeparator)
                    {
                        // With only a decimal separator, the group separator is the locale's group
                        // separator unless the two would collide. In that case the locale decimal
                        // separator is used: a locale with '.' and ',' plus a decimal of ',' gives
                        // '.' as the group separator.
                        groupSep = fri.LocaleNumberFormatConstants.NumberDecimalSeparator;
                    }
                    else
                    {
                        groupSep = fri.LocaleNumberFormatConstants.NumberGroupSeparator;
                    }
                }
            }
            else
            {
                decimalSep = fri.LocaleNumberFormatConstants.NumberDecimalSeparator;
                groupSep = fri.LocaleNumberFormatConstants.NumberGroupSeparator;
            }

            // Spaces are removed first. A group separator after the decimal separator gives
            // #VALUE!: "1.234,5" with decimal '.' and group ',' fails. The group separators are
            // then dropped, and text left empty is 0.
            text = paramStrs[0].Replace(" ", "");
            if (groupSep != defSep)
            {
                int p = text.IndexOf(decimalSep);
                if (p > -1 && text.IndexOf(groupSep) > p)
                {
                    return FormulaNodeError.ValueInstance;
                }
                text = text.Replace(groupSep.ToString(), "");
            }
            if (String.IsNullOrEmpty(text))
            {
                return FormulaCalcNodeDouble.VALUENODE_ZERO;
            }

            // The default parse options are copied, with strict year-month-day order and no token
            // inspector. Custom locale constants are built only when the decimal separator differs
            // from the locale's.
            ParseOptions po = new ParseOptions();
            po.Copy(fri.DefaultParseOptions);
            po.StrictYmdOrder = true;
            po.ParseTokenInspector = null;
            Aspose.Cells.Format.LocaleNumberFormatConstants lnfc =
                (decimalSep != fri.LocaleNumberFormatConstants.NumberDecimalSeparator)
                    ? new Aspose.Cells.Format.LocaleNumberFormatConstants(
                        fri.LocaleNumberFormatConstants, decimalSep, groupSep)
                    : fri.LocaleNumberFormatConstants;
            object value = new Aspose.Cells.Format.CellsNumberParser(po, lnfc).ParseObject(text);
            if (value != null)
            {
                return FormulaNodeValueUtil.ToFormulaNode((double)value);
            }
            Aspose.Cells.Format.CellsDateParser dateParser = new Aspose.Cells.Format.CellsDateParser(po, lnfc);
            value = dateParser.ParseObject(text);
            if (value != null)
            {
                Aspose.Cells.Format.ParsedDateTimeInfo pdti = dateParser.GetParsedInfo();
                if (pdti.HasField(Aspose.Cells.Format.DateTimeFieldType.Date) && pdti.HasField(Aspose.Cells.Format.DateTimeFieldType.Time))
                {
                    return FormulaNodeError.ValueInstance;
                }
                return FormulaNodeValueUtil.ToFormulaNode(relInfo.ToDouble((DateTime)value));
            }
            return FormulaNodeError.ValueInstance;
        }

        #endregion

        #region#28877函数,返回数组对象

        /// <summary>
        /// 默认参数的工作表函数计算返回矩阵数组的函数;
        /// </summary>
        /// <param name="arrParam"></param>
        /// <param name="relInfo"></param>
        /// <returns></returns>
        internal static IFormulaCalcNode CalcSEQUENCE(IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo)
        {
            // All four values default to 1, and only supplied arguments overwrite them, so
            // SEQUENCE(3) is a 3 × 1 column 1, 2, 3. Rows and columns are truncated and must be at
            // least 1.
            double[] values = new double[4];
            PalArrayUtil.Fill(values, 0, values.Length, 1);
            FormulaNodeError error = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, 0, values, 0,
                Math.Min(arrParam.Length, values.Length), FormulaValueAcceptedType.SBN);
            if (error != null)
            {
                return error;
            }
            int rowCount = (int)values[0];
            if (rowCount < 1)
            {
                return FormulaNodeError.ValueInstance;
            }
            int colCount = (int)values[1];
            if (colCount < 1)
            {
                return FormulaNodeError.ValueInstance;
            }
            double start = values[2];
            double step = values[3];
            // A 1 × 1 result is a plain number. A single row or column gets a 1D wrapper, anything
            // else a 2D wrapper. The wrappers compute each element from start and step when asked
            // instead of storing them.
            var fr = new CalcFuncWithDefaultParams();
            if (rowCount == 1)
            {
                if (colCount == 1)
                {
                    return new  FormulaCalcNodeDouble(start);
                }
                else
                {
                    return new FormulaCalcNodeArrayWrapper(fr.GetSequence1DWrapper(colCount, false, start, step, relInfo));
                }
            }
            else if (colCount == 1)
            {
                return new FormulaCalcNodeArrayWrapper(fr.GetSequence1DWrapper(rowCount, true, start, step, relInfo));
            }
            else
            {
                return new FormulaCalcNodeArrayWrapper(fr.GetSequence2DWrapper(rowCount, colCount, start, step, relInfo));
            }
        }

        /// <summary>
        /// 默认参数的工作表函数计算返回矩阵数组的函数;
        /// </summary>
        /// <param name="arrParam"></param>
        /// <param name="relInfo"></param>
        /// <returns></returns>
        internal static IFormulaCalcNode CalcRANDARRAY(IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo)
        {
            // The defaults are 1 row, 1 column, minimum 0, maximum 1 and the decimal mode
            // (values[4] = 0). Rows and columns are truncated and must be at least 1.
            double[] values = new double[5];
            values[0] = 1;
            values[1] = 1;
            values[3] = 1;
            FormulaNodeError e = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, 0, values, 0,
                Math.Min(arrParam.Length, values.Length), FormulaValueAcceptedType.SBN);
            if (e != null)
            {
                return e;
            }
            int rowCount = (int)values[0];
            if (rowCount < 1)
            {
                return FormulaNodeError.ValueInstance;
            }
            int colCount = (int)values[1];
            if (colCount < 1)
            {
                return FormulaNodeError.ValueInstance;
            }
            // Whole-number mode needs integral bounds with maximum ≥ minimum, otherwise #VALUE!.
            // Equal bounds give a constant array.
            if (!NumberHelper.IsZero(values[4]))
            {
                //为true，整数返回;
                int min, max;
                if ((int)values[2] == values[2])
                {
                    min = (int)values[2];
                }
                else
                {
                    return FormulaNodeError.ValueInstance;
                }
                if ((int)values[3] == values[3] && values[3] >= values[2])
                {
                    max = (int)values[3];
                }
                else
                {
                    return FormulaNodeError.ValueInstance;
                }
                if (min == max)
                {
                    if (rowCount == 1 && colCount == 1)
                    {
                        return new FormulaCalcNodeDouble(min);
                    }
                    return new FormulaCalcNodeArrayEmpty(new FormulaCalcNodeDouble(min), rowCount, colCount, RefMode.Value, FormulaNodeType.Function, false);
                }
                // Random.Next excludes its upper bound, so one is added: minimum 1 and maximum 6
                // call Next(1, 7) and produce 1 to 6.
                max += 1;
                if (rowCount == 1)
                {
                    if (colCount == 1)
                    {
                        return new FormulaCalcNodeDouble(CellsHelper.mRandomInstance.Next(min, max));
                    }
                    else
                    {
                        CalcFuncWithDefaultParams fr = new CalcFuncWithDefaultParams();
                        return new FormulaCalcNodeArrayWrapper(fr.GetRandom1DWrapperInt(colCount, false, min, max, relInfo));
                    }
                }
                else
                {
                    CalcFuncWithDefaultParams fr = new CalcFuncWithDefaultParams();
                    if (colCount == 1)
                    {
                        return new FormulaCalcNodeArrayWrapper(fr.GetRandom1DWrapperInt(rowCount, true, min, max, relInfo));
                    }
                    else
                    {
                        return new FormulaCalcNodeArrayWrapper(fr.GetRandom2DWrapperInt(rowCount, colCount, min, max, relInfo));
                    }
                }
            }
            //为false，返回小数;
            double l = values[2];
            // Decimal mode: r is the width of the range. A maximum below the minimum gives
            // #VALUE!, and a zero width gives a constant array. Otherwise each value is minimum +
            // NextDouble() × width, which lies in [minimum, maximum).
            double r = values[3] - l;
            if (r < 0)
            {
                return FormulaNodeError.ValueInstance;
            }
            else if (NumberHelper.IsZero(r))
            {
                if (rowCount == 1 && colCount == 1)
                {
                    return new FormulaCalcNodeDouble(l);
                }
                return new FormulaCalcNodeArrayEmpty(new FormulaCalcNodeDouble(l), rowCount, colCount, RefMode.Value, FormulaNodeType.Function, false);
            }
            else
            {
                if (rowCount == 1)
                {
                    if (colCount == 1)
                    {
                        return new FormulaCalcNodeDouble(l + CellsHelper.mRandomInstance.NextDouble() * r);
                    }
                    else
                    {
                        CalcFuncWithDefaultParams fr = new CalcFuncWithDefaultParams();
                        return new FormulaCalcNodeArrayWrapper(fr.GetRandom1DWrapperDouble(colCount, false,
                             l, values[3], relInfo));
                    }
                }
                else
                {
                    CalcFuncWithDefaultParams fr = new CalcFuncWithDefaultParams();
                    if (colCount == 1)
                    {
                        return new FormulaCalcNodeArrayWrapper(fr.GetRandom1DWrapperDouble(rowCount, true, l,
                            values[3], relInfo));
                    }
                    else
                    {
                        return new FormulaCalcNodeArrayWrapper(fr.GetRandom2DWrapperDouble(rowCount, colCount, l,
                            values[3], relInfo));
                    }
                }
            }
        }

        #endregion

        #region#28877函数,返回数组对象

        private static IFormulaCalcNode BuildSeq1DInt(int start, int step, int count, bool vertical)
        {
            var values = new int[count];
            for (int i = 0; i < count; i++)
            {
                values[i] = start;
                start += step;
            }
            return new FormulaCalcNodeArray1D(new FormulaArray1DInt(values),
                vertical, RefMode.Value, FormulaNodeType.Function, false);
        }

        private static IFormulaCalcNode BuildSeq1DDouble(double start, double step, int count, bool vertical)
        {
            var values = new double[count];
            for (int i = 0; i < count; i++)
            {
                values[i] = start;
                start += step;
            }
            return new FormulaCalcNodeArray1D(new FormulaArray1DDouble(values),
                vertical, RefMode.Value, FormulaNodeType.Function, false);
        }

        #endregion

        /// <summary>
        /// A result shorter than ten digits is padded with zeros to places, or gives #NUM! when it
        /// is longer than places. Ten-digit results are kept and longer ones cut to their last ten,
        /// so negative two's complement forms ignore places. "101" with 5 gives "00101"; with 2 it
        /// gives #NUM!.
        /// </summary>
        private static IFormulaCalcNode PadForBaseConversion(string result, int places)
        {
            if (result.Length < 10)
            {
                if (result.Length > places)
                {
                    return FormulaNodeError.NumInstance;
                }
                else
                {
                    result = result.PadLeft(places, '0');
                }
            }
            else if (result.Length > 10)
                result = result.Substring(result.Length - 10, 10);

            return new FormulaCalcNodeString(result);
        }

        /// <summary>
        /// Without places, the converted string is cut to its last ten digits. With places, the
        /// value must lie from 1 up to but not including 11, and is truncated before padding.
        /// </summary>
        private static IFormulaCalcNode ConvertBase(string bin, int fromBase, int toBase, double[] dvs)
        {
            if (dvs == null)
            {
                string r = CalcEngineer.ConvertString(bin, fromBase, toBase);
                if (r.Length > 10)
                {
                    r = r.Substring(r.Length - 10, 10);
                }
                return new FormulaCalcNodeString(r);
            }
            if (dvs[0] < 1 || dvs[0] >= 11)
            {
                return FormulaNodeError.NumInstance;
            }
            return PadForBaseConversion(CalcEngineer.ConvertString(bin, fromBase, toBase), (int)dvs[0]);
        }

        /// <summary>
        /// 这些默认参数的函数的内部方法
        /// </summary>
        /// <param name="value"></param>
        /// <param name="decimals"></param>
        /// <param name="relInfo"></param>
        /// <returns></returns>
        private static string Dollar(double value, int decimals, FormulaCalcRelInfo relInfo)
        {
            // The absolute value is formatted with a currency pattern of decimals zeros
            // ("$#,##0.00" for 2). A negative input is wrapped in parentheses only when its
            // rounded absolute value is still above zero.
            bool flag = false;
            if (value < 0)
            {
                flag = true;
                value = Math.Abs(value);
            }

            string str;
            // For negative decimals the value is rounded to 10^-decimals by adding 0.5 and
            // truncating: 1234 with -2 gives (int)(12.34 + 0.5) = 12, so 1200. -40 with -2 rounds
            // to 0, so no parentheses are added.
            if (decimals > 0)
            {
                str = "$#,##0." + new String('0', decimals);
            }
            else
            {
                if (decimals < 0)
                {
                    value = (int)(value / Math.Pow(10, -decimals) + .5) * Math.Pow(10, -decimals);
                }
                str = "$#,##0";
            }

            str = relInfo.Cache.Format(str, TypeCode.Double, value).StringValue;
            if (flag)
            {
                if (value > 0)
                {
                    return "(" + str + ")";
                }
            }
            return str;
        }

        /// <summary>
        /// The pattern is "#,##0", or "0" when noCommas is set, followed by decimals zeros after a
        /// point when decimals is positive.
        /// </summary>
        private static string Fixed(double number, int decimals, bool noCommas, FormulaCalcRelInfo relInfo)
        {
            string str;
            if (noCommas)
            {
                str = "0";
            }
            else
            {
                str = "#,##0";
            }

            string str1;
            if (decimals > 0)
            {
                str = str + "." + new String('0', decimals);
            }
            else if (decimals < 0)
            {
                // For negative decimals, d is 10^decimals and the number rounds half away from
                // zero: 1260 with -2 gives (int)(12.6 + 0.5) = 13, so 1300; -1260 gives
                // (int)(-12.6 - 0.5) = -13, so -1300.
                double d = Math.Pow(10, decimals);
                if (number > 0)
                {
                    number = (int)(number * d + 0.5) / d;
                }
                else
                {
                    number = (int)(number * d - 0.5) / d;
                }
            }

            str1 = relInfo.Cache.Format(str, TypeCode.Double, number).StringValue;
            return str1;
        }

        /// <summary>
        /// Maps a non-zero height or width: v ≥ 1 truncates; 0 &lt; v &lt; 1 gives -2; -1 &lt; v
        /// &lt; 0 gives 2; -2 &lt; v ≤ -1 gives 1; v ≤ -2 truncates. For example 0.5 gives -2, -0.5
        /// gives 2, -1.5 gives 1 and -3.7 gives -3.
        /// </summary>
        private static int GetHWForOFFSET(double v)
        {
            if (v >= 1)
            {
                return (int)v;
            }
            if (v > 0) //v<1 
            {
                return -2;
            }
            if (v > -1) //v<0
            {
                return +2;
            }
            if (v > -2) //-1
            {
                return +1;
            }
            return (int)v;
        }

        /// <summary>
        /// Factory used by CalcSEQUENCE. The wrapper it returns stores only its shape, start and
        /// step.
        /// </summary>
        private IRangeDataWrapperFormulaNode GetSequence2DWrapper(int rowCount, int colCount, double start, double step,
            FormulaCalcRelInfo relInfo)
        {
            return new RangeDataWrapperSequence2D(rowCount, colCount, start, step);
        }

        private IRangeDataWrapperFormulaNode GetSequence1DWrapper(int dataCount, bool vertical, double start, double step,
            FormulaCalcRelInfo relInfo)
        {
            return new RangeDataWrapperSequence1D(dataCount, vertical, start, step);
        }

        private IRangeDataWrapperFormulaNode GetRandom2DWrapperDouble(int rowCount, int colCount, double min, double max,
            FormulaCalcRelInfo relInfo)
        {
            return new RangeDataWrapperRandomDouble2D(rowCount, colCount, CellsHelper.mRandomInstance, min, max);
        }

        private IRangeDataWrapperFormulaNode GetRandom1DWrapperDouble(int dataCount, bool vertical, double min, double max,
            FormulaCalcRelInfo relInfo)
        {
            return new RangeDataWrapperRandomDouble1D(dataCount, vertical, CellsHelper.mRandomInstance, min, max);
        }

        private IRangeDataWrapperFormulaNode GetRandom2DWrapperInt(int rowCount, int colCount, int min, int max,
            FormulaCalcRelInfo relInfo)
        {
            return new RangeDataWrapperRandomInt2D(rowCount, colCount, CellsHelper.mRandomInstance, min, max);
        }

        private IRangeDataWrapperFormulaNode GetRandom1DWrapperInt(int dataCount, bool vertical, int min, int max,
            FormulaCalcRelInfo relInfo)
        {
            return new RangeDataWrapperRandomInt1D(dataCount, vertical, CellsHelper.mRandomInstance, min, max);
        }

        #region 下面是内部类

        #region SEQUENCE

        /// <summary>
        /// 这些接口IRangeDataWrapperFormulaNode用于1D和2D带默认值参数的工作表函数传参至FORWARD时所需的数据包装类;
        /// </summary>
        private class RangeDataWrapperSequence2D : RangeDataWrapperFull2D
        {
            /// <summary>
            /// 初始值
            /// </summary>
            protected readonly double _start;

            /// <summary>
            /// 步长
            /// </summary>
            protected readonly double _step;

            /// <summary>
            /// A row-major arithmetic sequence: cell (r, c) holds start + (r × colCount + c) ×
            /// step. So SEQUENCE(2, 3, 10, 5) has row 1 equal to 25, 30, 35.
            /// </summary>
            internal RangeDataWrapperSequence2D(int rowCount, int colCount, double start, double step)
                : base(Aspose.Cells.FormulaModel.RefMode.Value, FormulaNodeType.Function, rowCount, colCount)
            {
                _start = start;
                _step = step;
            }

            /// <summary>
            /// Copies start and step; the base copy constructor copies the remaining wrapper state.
            /// </summary>
            protected RangeDataWrapperSequence2D(RangeDataWrapperSequence2D source) : base(source)
            {
                _start = source._start;
                _step = source._step;
            }

            public override IRangeDataWrapperFormulaNode GetCopy()
            {
                return new RangeDataWrapperSequence2D(this);
            }

            public override IRangeDataWrapperFormulaNode GetCopy(FormulaCalcRelInfo relInfo)
            {
                return new RangeDataWrapperSequence2D(this);
            }

            /// <summary>
            /// Each call computes the value from its indexes; no element is stored.
            /// </summary>
            public override IFormulaCalcNode GetValue(int row, int column)
            {
                return new FormulaCalcNodeDouble(_start + (row * _colCount + column) * _step);
            }

            /// <summary>
            /// dataIndex is the row-major position, so index 4 of a 2 × 3 sequence is cell (1, 1).
            /// </summary>
            public override IFormulaCalcNode GetValueBySequence(int dataIndex)
            {
                //使用乘法计算提升计算精度
                return new FormulaCalcNodeDouble(_start + dataIndex * _step);
            }

            /// <summary>
            /// Uses the base iterator's current row and column, so the value follows MoveNext.
            /// </summary>
            public override IFormulaCalcNode Current
            {
                get
                {
                    return new FormulaCalcNodeDouble(_start + (_rowIndex * _colCount + _colIndex) * _step);
                }
            }

            /// <summary>
            /// A single-row sequence returns itself, and a single column yields the one value start
            /// + row × step. Otherwise the result is a horizontal 1D sequence from the row's first
            /// element with the same step: row 1 of the 2 × 3 example starts at 10 + 1 × 3 × 5 =
            /// 25.
            /// </summary>
            public override IRangeDataWrapperFormulaNode GetSingleRow(int row)
            {
                if (_rowCount == 1)
                {
                    //即便只有一个元素也使用原对象，因为是最简单的包装对象类;
                    return this;
                }
                else if (_colCount == 1)
                {
                    //这里是极端情况，为非等差数列;
                    return new RangeDataWrapperSingle(new FormulaCalcNodeDouble(_start + row * _step), Aspose.Cells.FormulaModel.RefMode.Value,
                        FormulaNodeType.Function, false);
                }
                return new RangeDataWrapperSequence1D(_colCount, false, _start + row * _colCount * _step, _step);
            }

            /// <summary>
            /// A partial row starts at (row × colCount + colOffset) × step beyond start. It returns
            /// itself only for the full single row.
            /// </summary>
            public override IRangeDataWrapperFormulaNode GetSingleRow(int row, int colOffset, int colCount, RefMode refMode,
                FormulaNodeType baseType)
            {
                if (_rowCount == 1 && colOffset == 0 && colCount == _colCount)
                {
                    return this;
                }
                else if (colCount == 1)
                {
                    return new RangeDataWrapperSingle(new FormulaCalcNodeDouble(_start + (row * _colCount + colOffset) * _step), refMode, baseType, false);
                }
                else
                {
                    return new RangeDataWrapperSequence1D(colCount, false, _start + (row * _colCount + colOffset) * _step,
                        _step);
                }
            }

            /// <summary>
            /// A column's elements are colCount × step apart: column 2 of the 2 × 3 example is a
            /// vertical sequence starting at 20 with step 15, giving 20 and 35.
            /// </summary>
            public override IRangeDataWrapperFormulaNode GetSingleColumn(int column)
            {
                if (_colCount == 1)
                {
                    return this;
                }
                else if (_rowCount == 1)
                {
                    return new RangeDataWrapperSingle(new FormulaCalcNodeDouble(_start + column * _step), Aspose.Cells.FormulaModel.RefMode.Value,
                        FormulaNodeType.Function, false);
                }
                else
                {
                    return new RangeDataWrapperSequence1D(_rowCount, true, _start + column * _step, _colCount * _step);
                }
            }

            /// <summary>
            /// A partial column starts at (rowOffset × colCount + column) and steps by colCount ×
            /// step. It returns itself only for the full single column.
            /// </summary>
            public override IRangeDataWrapperFormulaNode GetSingleColumn(int column, int rowOffset, int rowCount, RefMode refMode,
                FormulaNodeType baseType)
            {
                if (_colCount == 1 && rowOffset == 0 && rowCount == _rowCount)
                {
                    return this;
                }
                else if (rowCount == 1)
                {
                    return new RangeDataWrapperSingle(new FormulaCalcNodeDouble(_start + (rowOffset * _colCount + column) * _step), refMode, baseType,
                        false);
                }
                else
                {
                    return new RangeDataWrapperSequence1D(rowCount, true,
                        _start + (rowOffset * _colCount + column) * _step, _colCount * _step);
                }
            }

            /// <summary>
            /// Fills rowCount × colCount entries of the caller's array by repeated addition, so the
            /// array must be at least that long. Returns the count as a number node.
            /// </summary>
            public override IFormulaCalcNode ToDoubleArray(double[] arrValue, FormulaCalcRelInfo relInfo, FormulaValueOptions opts)
            {
                double currentStart = _start;
                int count = _rowCount * _colCount;
                for (int i = 0; i < count; i++)
                {
                    arrValue[i] = currentStart;
                    currentStart += _step;
                }
                return new FormulaCalcNodeDouble(count);
            }

            /// <summary>
            /// Fills each row array in row-major order; null means no error.
            /// </summary>
            public override FormulaNodeError ToDoubleArray(double[][] arrValue, FormulaCalcRelInfo relInfo, FormulaValueOptions opts)
            {
                double currentStart = _start;
                for (int r = 0; r < _rowCount; r++)
                {
                    double[] a = arrValue[r];
                    for (int c = 0; c < _colCount; c++)
                    {
                        a[c] = currentStart;
                        currentStart += _step;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// 这些接口IRangeDataWrapperFormulaNode用于1D和2D带默认值参数的工作表函数传参至FORWARD时所需的数据包装类;
        /// </summary>
        private class RangeDataWrapperSequence1D : RangeDataWrapperFull1D
        {
            /// <summary>
            /// 初始值
            /// </summary>
            protected readonly double _start;

            /// <summary>
            /// 步长
            /// </summary>
            protected readonly double _step;

            /// <summary>
            /// An arithmetic sequence of dataCount values along one axis. The vertical flag is
            /// stored by the base and read back as bit 256 of _options when the wrapper is copied,
            /// so copies keep their orientation.
            /// </summary>
            internal RangeDataWrapperSequence1D(int dataCount, bool vertical, double start, double step)
                : base(Aspose.Cells.FormulaModel.RefMode.Value, FormulaNodeType.Function, dataCount, vertical)
            {
                _start = start;
                _step = step;
            }

            /// <summary>
            /// Both copy methods rebuild the wrapper from count, orientation, start and step;
            /// nothing else needs copying.
            /// </summary>
            public override IRangeDataWrapperFormulaNode GetCopy()
            {
                return new RangeDataWrapperSequence1D(_dataCount, (_options & 256) != 0, _start, _step);
            }

            public override IRangeDataWrapperFormulaNode GetCopy(FormulaCalcRelInfo relInfo)
            {
                return new RangeDataWrapperSequence1D(_dataCount, (_options & 256) != 0, _start, _step);
            }

            /// <summary>
            /// A sub-range that starts offset items in: the start advances by offset × step and the
            /// step stays, so offset 2 of 10, 15, 20, 25 begins at 20.
            /// </summary>
            protected override IRangeDataWrapperFormulaNode DeriveInstance(int offset, int count)
            {
                return new RangeDataWrapperSequence1D(count, (_options & 256) != 0, _start + offset * _step,
                    _step);
            }

            /// <summary>
            /// Transposing only flips the orientation bit; the values stay the same.
            /// </summary>
            public override IRangeDataWrapperFormulaNode Transpose()
            {
                return new RangeDataWrapperSequence1D(_dataCount, (_options & 256) == 0, _start, _step);
            }

            /// <summary>
            /// The reversed sequence begins at the last element and uses the negated step: 10, 15,
            /// 20 becomes start 20 with step -5.
            /// </summary>
            public override IRangeDataWrapperFormulaNode Reverse()
            {
                //从尾部往前，起始值为最后一个元素;
                return new RangeDataWrapperSequence1D(_dataCount, (_options & 256) != 0,
                    _start + _step * (_dataCount - 1), -_step);
            }

            /// <summary>
            /// Computes the value at dataIndex from start and step.
            /// </summary>
            public override IFormulaCalcNode GetValueBySequence(int dataIndex)
            {
                return new FormulaCalcNodeDouble(_start + dataIndex * _step);
            }

            public override IFormulaCalcNode Current
            {
                get
                {
                    return new FormulaCalcNodeDouble(_start + _dataIndex * _step);
                }
            }

            public override IFormulaCalcNode ToDoubleArray(double[] arrValue, FormulaCalcRelInfo relInfo, FormulaValueOptions opts)
            {
                double currentStart = _start;
                for (int i = 0; i < _dataCount; i++)
                {
                    arrValue[i] = currentStart;
                    currentStart += _step;
                }
                return new FormulaCalcNodeDouble(_dataCount);
            }

            /// <summary>
            /// A vertical sequence writes into element 0 of each row array; a horizontal one fills
            /// the first row array.
            /// </summary>
            public override FormulaNodeError ToDoubleArray(double[][] arrValue, FormulaCalcRelInfo relInfo, FormulaValueOptions opts)
            {
                if ((_options & 256) != 0)
                {
                    double currentStart = _start;
                    for (int i = 0; i < _dataCount; i++)
                    {
                        arrValue[i][0] = currentStart;
                        currentStart += _step;
                    }
                }
                else
                {
                    double[] v0 = arrValue[0];
                    double currentStart = _start;
                    for (int i = 0; i < _dataCount; i++)
                    {
                        v0[i] = currentStart;
                        currentStart += _step;
                    }
                }
                return null;
            }
        }

        #endregion

        #region RANDARRAY

        /// <summary>
        /// 2D随机数
        /// </summary>
        private abstract class RangeDataWrapperRandom2D : RangeDataWrapperFull2D
        {
            /// <summary>
            /// 随机数对象
            /// </summary>
            protected readonly Random _random;

            /// <summary>
            /// Base for random 2D arrays. Every read calls NextValue on the shared Random, so
            /// reading the same cell twice gives different numbers and nothing is stored.
            /// </summary>
            protected RangeDataWrapperRandom2D(int rowCount, int colCount, Random random) : base(
                Aspose.Cells.FormulaModel.RefMode.Value, FormulaNodeType.Function, rowCount, colCount)
            {
                _random = random;
            }

            protected RangeDataWrapperRandom2D(RangeDataWrapperRandom2D source) : base(source)
            {
                _random = source._random;
            }

            /// <summary>
            /// Draws one value within the subclass's range.
            /// </summary>
            protected abstract double NextValue();

            protected abstract IRangeDataWrapperFormulaNode Derive1DInstance(int dataCount, bool vertical);

            public override IRangeDataWrapperFormulaNode Transpose()
            {
                return this;
            }

            public override IRangeDataWrapperFormulaNode Reverse()
            {
                return this;
            }

            /// <summary>
            /// The row and column are ignored; each call draws a new value.
            /// </summary>
            public override IFormulaCalcNode GetValue(int row, int column)
            {
                return new FormulaCalcNodeDouble(NextValue());
            }

            public override IFormulaCalcNode GetValueBySequence(int dataIndex)
            {
                return new FormulaCalcNodeDouble(NextValue());
            }

            public override IFormulaCalcNode Current
            {
                get
                {
                    //每次取值都产生新值;
                    return new FormulaCalcNodeDouble(NextValue());
                }
            }

            /// <summary>
            /// Slices do not reuse earlier values. They return a new wrapper, or a single new draw,
            /// that produces fresh numbers from the same Random.
            /// </summary>
            public override IRangeDataWrapperFormulaNode GetSingleRow(int row)
            {
                if (_rowCount == 1)
                {
                    //即便只有一个元素也使用原对象，因为是最简单的包装对象类;
                    return this;
                }
                else if (_colCount == 1)
                {
                    return new RangeDataWrapperSingle(new FormulaCalcNodeDouble(NextValue()), Aspose.Cells.FormulaModel.RefMode.Value,
                        FormulaNodeType.Function, false);
                }
                return Derive1DInstance(_colCount, false);
            }

            public override IRangeDataWrapperFormulaNode GetSingleRow(int row, int colOffset, int colCount, RefMode refMode,
                FormulaNodeType baseType)
            {
                if (_rowCount == 1 && colOffset == 0 && colCount == _colCount)
                {
                    return this;
                }
                else if (colCount == 1)
                {
                    return new RangeDataWrapperSingle(new FormulaCalcNodeDouble(NextValue()), refMode, baseType, false);
                }
                return Derive1DInstance(colCount, false);
            }

            public override IRangeDataWrapperFormulaNode GetSingleColumn(int column)
            {
                if (_colCount == 1)
                {
                    return this;
                }
                else if (_rowCount == 1)
                {
                    return new RangeDataWrapperSingle(new FormulaCalcNodeDouble(NextValue()), Aspose.Cells.FormulaModel.RefMode.Value,
                        FormulaNodeType.Function, false);
                }
                return Derive1DInstance(_rowCount, true);
            }

            public override IRangeDataWrapperFormulaNode GetSingleColumn(int column, int rowOffset, int rowCount, RefMode refMode,
                FormulaNodeType baseType)
            {
                if (_colCount == 1 && rowOffset == 0 && rowCount == _rowCount)
                {
                    return this;
                }
                else if (rowCount == 1)
                {
                    return new RangeDataWrapperSingle(new FormulaCalcNodeDouble(NextValue()), refMode, baseType, false);
                }
                return Derive1DInstance(rowCount, true);
            }

            /// <summary>
            /// Fills rowCount × colCount entries with consecutive draws and returns the count as a
            /// number node.
            /// </summary>
            public override IFormulaCalcNode ToDoubleArray(double[] arrValue, FormulaCalcRelInfo relInfo, FormulaValueOptions opts)
            {
                int count = _rowCount * _colCount;
                for (int i = 0; i < count; i++)
                {
                    //随机数暂时无规则，连续生成随机数;
                    arrValue[i] = NextValue();
                }

                return new FormulaCalcNodeDouble(count);
            }

            public override FormulaNodeError ToDoubleArray(double[][] arrValue, FormulaCalcRelInfo relInfo, FormulaValueOptions opts)
            {
                for (int r = 0; r < _rowCount; r++)
                {
                    double[] a = arrValue[r];
                    for (int c = 0; c < _colCount; c++)
                    {
                        a[c] = NextValue();
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// 1D随机数
        /// </summary>
        private abstract class RangeDataWrapperRandom1D : RangeDataWrapperFull1D
        {
            /// <summary>
            /// 随机数对象
            /// </summary>
            protected readonly Random _random;

            /// <summary>
            /// The 1D form of the random wrapper, with the same per-read drawing from the shared
            /// Random.
            /// </summary>
            protected RangeDataWrapperRandom1D(int dataCount, bool vertical, Random random) : base(
                Aspose.Cells.FormulaModel.RefMode.Value, FormulaNodeType.Function, dataCount, vertical)
            {
                _random = random;
            }

            protected abstract double NextValue();

            public override IRangeDataWrapperFormulaNode Transpose()
            {
                return this;
            }

            public override IRangeDataWrapperFormulaNode Reverse()
            {
                return this;
            }

            /// <summary>
            /// The index is ignored; each call draws a new value.
            /// </summary>
            public override IFormulaCalcNode GetValueBySequence(int dataIndex)
            {
                return new FormulaCalcNodeDouble(NextValue());
            }

            public override IFormulaCalcNode Current
            {
                get
                {
                    //每次取值都产生新值;
                    return new FormulaCalcNodeDouble(NextValue());
                }
            }

            public override IFormulaCalcNode ToDoubleArray(double[] arrValue, FormulaCalcRelInfo relInfo, FormulaValueOptions opts)
            {
                for (int i = 0; i < _dataCount; i++)
                {
                    //随机数暂时无规则，连续生成随机数;
                    arrValue[i] = NextValue();
                }
                return new FormulaCalcNodeDouble(_dataCount);
            }

            public override FormulaNodeError ToDoubleArray(double[][] arrValue, FormulaCalcRelInfo relInfo, FormulaValueOptions opts)
            {
                if ((_options & 256) != 0)
                {
                    for (int i = 0; i < _dataCount; i++)
                    {
                        arrValue[i][0] = NextValue();
                    }
                }
                else
                {
                    double[] v0 = arrValue[0];
                    for (int i = 0; i < _dataCount; i++)
                    {
                        v0[i] = NextValue();
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// 2D随机数
        /// </summary>
        private class RangeDataWrapperRandomDouble2D : RangeDataWrapperRandom2D
        {
            /// <summary>
            /// _gap holds max − min. The copy and slice methods rebuild the maximum as _min + _gap.
            /// </summary>
            private readonly double _min, _gap;

            internal RangeDataWrapperRandomDouble2D(int rowCount, int colCount, Random random, double min, double max)
                : base(rowCount, colCount, random)
            {
                _min = min;
                _gap = max - min;
            }

            public override IRangeDataWrapperFormulaNode GetCopy()
            {
                return new RangeDataWrapperRandomDouble2D(_rowCount, _colCount, _random, _min, _min + _gap);
            }

            public override IRangeDataWrapperFormulaNode GetCopy(FormulaCalcRelInfo relInfo)
            {
                return new RangeDataWrapperRandomDouble2D(_rowCount, _colCount, _random, _min, _min + _gap);
            }

            /// <summary>
            /// Returns a value in [_min, _min + _gap), because NextDouble lies in [0, 1).
            /// </summary>
            protected override double NextValue()
            {
                return _min + _random.NextDouble() * _gap;
            }

            protected override IRangeDataWrapperFormulaNode Derive1DInstance(int dataCount, bool vertical)
            {
                return new RangeDataWrapperRandomDouble1D(dataCount, vertical, _random, _min, _min + _gap);
            }
        }

        /// <summary>
        /// 1D随机数
        /// </summary>
        private class RangeDataWrapperRandomDouble1D : RangeDataWrapperRandom1D
        {
            private readonly double _min, _gap;

            internal RangeDataWrapperRandomDouble1D(int dataCount, bool vertical, Random random, double min, double max)
                : base(dataCount, vertical, random)
            {
                _min = min;
                _gap = max - min;
            }

            public override IRangeDataWrapperFormulaNode GetCopy()
            {
                return new RangeDataWrapperRandomDouble1D(_dataCount, (_options & 256) != 0, _random, _min, _min + _gap);
            }

            public override IRangeDataWrapperFormulaNode GetCopy(FormulaCalcRelInfo relInfo)
            {
                return new RangeDataWrapperRandomDouble1D(_dataCount, (_options & 256) != 0, _random, _min, _min + _gap);
            }

            protected override double NextValue()
            {
                return _min + _random.NextDouble() * _gap;
            }

            /// <summary>
            /// The offset is ignored, because the derived wrapper draws new values anyway; only
            /// count and orientation are carried over.
            /// </summary>
            protected override IRangeDataWrapperFormulaNode DeriveInstance(int offset, int count)
            {
                return new RangeDataWrapperRandomDouble1D(count, (_options & 256) != 0, _random, _min, _min + _gap);
            }
        }

        /// <summary>
        /// 2D随机数
        /// </summary>
        private class RangeDataWrapperRandomInt2D : RangeDataWrapperRandom2D
        {
            private readonly int _min, _max;

            internal RangeDataWrapperRandomInt2D(int rowCount, int colCount, Random random, int min, int max)
                : base(rowCount, colCount, random)
            {
                _min = min;
                _max = max;
            }

            public override IRangeDataWrapperFormulaNode GetCopy()
            {
                return new RangeDataWrapperRandomInt2D(_rowCount, _colCount, _random, _min, _max);
            }

            public override IRangeDataWrapperFormulaNode GetCopy(FormulaCalcRelInfo relInfo)
            {
                return new RangeDataWrapperRandomInt2D(_rowCount, _colCount, _random, _min, _max);
            }

            /// <summary>
            /// Random.Next excludes _max; CalcRANDARRAY has already added one to the requested
            /// maximum, so the top value can still occur.
            /// </summary>
            protected override double NextValue()
            {
                return _random.Next(_min, _max);
            }

            protected override IRangeDataWrapperFormulaNode Derive1DInstance(int dataCount, bool vertical)
            {
                return new RangeDataWrapperRandomInt1D(dataCount, vertical, _random, _min, _max);
            }
        }

        /// <summary>
        /// 1D随机数
        /// </summary>
        private class RangeDataWrapperRandomInt1D : RangeDataWrapperRandom1D
        {
            private readonly int _min, _max;

            internal RangeDataWrapperRandomInt1D(int dataCount, bool vertical, Random random, int min, int max)
                : base(dataCount, vertical, random)
            {
                _min = min;
                _max = max;
            }

            public override IRangeDataWrapperFormulaNode GetCopy()
            {
                return new RangeDataWrapperRandomInt1D(_dataCount, (_options & 256) != 0, _random, _min, _max);
            }

            public override IRangeDataWrapperFormulaNode GetCopy(FormulaCalcRelInfo relInfo)
            {
                return new RangeDataWrapperRandomInt1D(_dataCount, (_options & 256) != 0, _random, _min, _max);
            }

            protected override double NextValue()
            {
                return _random.Next(_min, _max);
            }

            /// <summary>
            /// As in the double variant, the offset is ignored and only count, orientation and
            /// bounds are carried over.
            /// </summary>
            protected override IRangeDataWrapperFormulaNode DeriveInstance(int offset, int count)
            {
                return new RangeDataWrapperRandomInt1D(count, (_options & 256) != 0, _random, _min, _max);
            }
        }

        #endregion

        #endregion
    }
}
