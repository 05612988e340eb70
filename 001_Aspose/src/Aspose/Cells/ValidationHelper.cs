/*
 * Checks whether a cell value passes a data validation rule and pulls constant condition values
 * out of a validation's stored formulas. GetValue is the main check: it finds the cell, applies
 * the blank-cell rule, sends list and custom rules to their own helpers, and otherwise turns the
 * cell and the one or two evaluated formulas into doubles compared by the rule's operator.
 * GetConditionValue reads formula bytes with a token visitor through GetConstantFormula and
 * converts the constant to a date, an int or a long depending on the rule type. The two
 * CalculateListValue overloads either split an inline comma- or NUL-separated list or evaluate a
 * range formula.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Aspose.Cells.CellsSs;
using Aspose.Cells.FormulaModel;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells
{
    class ValidationHelper
    {
        /// <summary>
        /// Returns the condition constant for a rule, or null when the formula is more than one
        /// constant. List rules give an object[] of the distinct list entries. Date and Time
        /// numbers become DateTime values using the workbook's 1904 date setting. TextLength and
        /// WholeNumber doubles are cut to int, or to long when they fall outside the int range: 2.7
        /// gives 2 and 3000000000.0 gives 3000000000L. Any other type returns the raw constant.
        /// </summary>
        internal static object GetConditionValue(Validation v, byte[] data, int row, int column)
        {
            switch (v.Type)
            {
                case ValidationType.List:
                    return ValidationHelper.CalculateListValue(v, null, row, column);
                case ValidationType.Date:
                case ValidationType.Time:
                    object formula2 = GetConstantFormula(v, data);
                    if (formula2 == null)
                    {
                        return null;
                    }
                    if ((formula2 is int))
                    {
                        return CellsHelper.GetDateTimeFromDouble((int)formula2, v.m_Validations.Worksheet.Workbook.Settings.Date1904);
                    }
                    if ((formula2 is double))
                    {
                        return CellsHelper.GetDateTimeFromDouble((double)formula2, v.m_Validations.Worksheet.Workbook.Settings.Date1904);
                    }
                    return formula2;

                case ValidationType.TextLength:
                case ValidationType.WholeNumber:
           
                    object num = GetConstantFormula(v,data);
                    if (num == null)
                    {
                        return null;
                    }
                    if (num is int)
                    {
                        return (int)num;
                    }
                    if (num is double)
                    {
                        double d = (double)num;
                        if ((d > 2147483647d) || (d < -2147483648d))
                        {
                            return (long)d;
                        }
                        return (int)d;
                    }
                    return num;
            }
            return GetConstantFormula(v, data);
        }

        /// <summary>
        /// Points a new token visitor at the whole byte array, from offset 0 with -1 as the end,
        /// and reads a lone constant from it.
        /// </summary>
        private static object GetConstantFormula(Validation dv, byte[] data)
        {
            FormulaTokenVisitor visitor = dv.m_Validations.Worksheet.Workbook.CreateFormulaTokenVisitor();
            visitor.ResetFormula(data, 0, -1);
            return GetConstantFormula(visitor);
        }

        /// <summary>
        /// Accepts a formula only when it is exactly one constant: a string, an integer or a
        /// double. Any extra token after the constant gives null, and so does any other first
        /// token.
        /// </summary>
        internal static object GetConstantFormula(FormulaTokenVisitor visitor)
        {
            switch (visitor.Current)
            {
                case 0x17:
                    {
                        visitor.Jump(1);
                        string str = visitor.ReadString(false);
                        if (visitor.HasToken)
                        {
                            return null;
                        }
                        return str;
                    }
                // An integer may be followed by exactly one 0x13 token, which negates it; 5
                // followed by that token returns -5.
                case 30:
                    {
                        int num = visitor.ReadInt();
                        if (!visitor.HasToken)
                        {
                            return num;
                        }
                        if (visitor.Current != 0x13)
                        {
                            return null;
                        }
                        visitor.Jump(1);
                        if (visitor.HasToken)
                        {
                            return null;
                        }
                        return -num;
                    }
                case 0x1f:
                    {
                        double num2 = visitor.ReadDouble();
                        if (visitor.HasToken)
                        {
                            return null;
                        }
                        return num2;
                    }
            }
            return null;
        }

        /// <summary>
        /// Evaluates a custom rule's first formula as a boolean. A missing formula passes. A blank
        /// reference passes when IgnoreBlank is set. A result that cannot become a boolean fails.
        /// </summary>
        private static bool GetCustom(Validation dv, FormulaCalcRelInfo relInfo)
        {
            // Cleared before evaluation and read afterwards, so a flag left by an earlier rule
            // cannot carry over.
            dv.HasBlankRef = false;
            IFormulaCalcNode node = FormulaTokenBinToValue.Convert(relInfo, dv.BinaryFormula1, 0, -1);
            if (node == null)
            {
                return true;
            }
            node = node.GetSingleValue(relInfo);
            if (dv.IgnoreBlank && dv.HasBlankRef)
            {
                return true;
            }
            FormulaNodeBoolean node2 = node.ToBooleanValue(relInfo);
            if (node2 == null)
            {
                return false;
            }
            return node2.BooleanValue;
        }

        /// <summary>
        /// Returns true when the cell passes the rule. cellData and rowData may be null; in that
        /// case the cell at relInfo's base row and column is looked up, and a missing row or column
        /// counts as blank. Inputs the check cannot judge, such as a missing first formula or a
        /// bound that won't convert to a number, are treated as passing.
        /// </summary>
        internal static bool GetValue(Validation dv, FormulaCalcRelInfo relInfo, AbstractRow rowData, CellData cellData)
        {
            if (dv.Type == ValidationType.AnyValue)
            {
                return true;
            }
            if (dv.BinaryFormula1 == null)
            {
                return true;
            }
            bool isNullContent;
            if (cellData == null)
            {
                if (rowData == null)
                {
                    int rowPosition = relInfo.Cells.RowsData.GetPosition(relInfo.BaseRow);
                    if (rowPosition <= -1)
                    {
                        isNullContent = true;
                    }
                    else
                    {
                        rowData = relInfo.Cells.RowsData.GetRowByPosition(rowPosition, true);
                        int colPosition = rowData.GetPosition((int)relInfo.BaseColumn);
                        if (colPosition <= -1)
                        {
                            isNullContent = true;
                        }
                        else
                        {
                            cellData = rowData.ToCellData(colPosition, new CellData(), 7);
                            isNullContent = cellData.IsNullContent;
                        }
                    }
                }
                else
                {
                    int colPosition = rowData.GetPosition((int)relInfo.BaseColumn);
                    if (colPosition <= -1)
                    {
                        isNullContent = true;
                    }
                    else
                    {
                        cellData = rowData.ToCellData(colPosition, new CellData(), 7);
                        isNullContent = cellData.IsNullContent;
                    }
                }
            }
            else
            {
                isNullContent = cellData.IsNullContent;
            }

            // A blank cell passes at once when blanks are ignored. Otherwise blank cells go on to
            // be checked.
            if (isNullContent && dv.IgnoreBlank)
            {
                return true;
            }

            if (dv.Type == ValidationType.List)
            {
                return CalculateListValue(dv, relInfo, rowData, cellData);
            }

            if (dv.Type == ValidationType.Custom)
            {
                return GetCustom(dv, relInfo);
            }
            double cellValue = 0;
            // For TextLength the compared value is the string length of the cell, and 0 for a
            // blank cell, so "abc" compares as 3.
            if (dv.Type == ValidationType.TextLength)
            {
                cellValue = isNullContent ? 0 : (double)Cell.GetStringValue(relInfo.Cells, rowData, cellData).Length;
            }
            else if (isNullContent || !cellData.IsNumericValue())
            {
                if (dv.IgnoreBlank)
                {
                    isNullContent = true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                cellValue = cellData.GetDoubleValue();
                switch (dv.Type)
                {
                    // Dates must not be negative, and times must lie in [0, 1), so 1.5 fails a
                    // Time rule.
                    case ValidationType.Date:
                        if (cellValue < 0)
                        {
                            return false;
                        }
                        break;

                    case ValidationType.Time:
                        if (cellValue < 0 || cellValue >= 1)
                        {
                            return false;
                        }
                        break;

                    // The whole-number test is skipped for values beyond the long range, where the
                    // cast to long cannot be trusted. Inside the range, 3.2 fails and 3.0 passes.
                    case ValidationType.WholeNumber:
                        if (cellValue < long.MaxValue
                          && cellValue > long.MinValue
                            && !CalcMath.IsEqual(cellValue, (long)cellValue))
                        {
                            return false;
                        }
                        break;
                }
            }

            // Each bound formula is reduced to one value. A blank reference or a null node in
            // either bound makes the rule pass when blanks are ignored.
            dv.HasBlankRef = false;
            IFormulaCalcNode num3 = FormulaTokenBinToValue.Convert(relInfo, dv.BinaryFormula1, 0, -1);
            if (num3 == null)
            {
                return true;
            }
            num3 = num3.GetSingleValue(relInfo);
            if (dv.IgnoreBlank && (dv.HasBlankRef || num3.IsNullNode))
            {
                return true;
            }
            IFormulaCalcNode num2 = null;
            if ((dv.Operator == OperatorType.Between) || (dv.Operator == OperatorType.NotBetween))
            {
                num2 = FormulaTokenBinToValue.Convert(relInfo, dv.BinaryFormula2, 0, -1);
                if (num2 == null)
                {
                    return true;
                }
                num2 = num2.GetSingleValue(relInfo);
                if (dv.IgnoreBlank && (dv.HasBlankRef || num2.IsNullNode))
                {
                    return true;
                }
            }
            // Reached only by a non-numeric or blank cell whose bounds were not blank, so it
            // fails.
            if (isNullContent)
            {
                return false;
            }

            double doubleValue = 0;
            double num4 = 0;
            // Both bounds must convert to doubles, and a bound that won't convert lets the cell
            // pass. Other types leave both bounds at 0.
            switch (dv.Type)
            {
                case ValidationType.WholeNumber:
                case ValidationType.Decimal:
                case ValidationType.Date:
                case ValidationType.Time:
                case ValidationType.TextLength:
                    {
                        FormulaCalcNodeDouble nodeDouble = num3.ToDoubleValue(relInfo, FormulaValueAcceptedType.SBN);
                        if (nodeDouble != null)
                        {
                            doubleValue = nodeDouble.DoubleValue;
                        }
                        else
                        {
                            return true;
                        }
                        if (num2 != null)
                        {
                            nodeDouble = num2.ToDoubleValue(relInfo, FormulaValueAcceptedType.SBN);
                            if (nodeDouble != null)
                            {
                                num4 = nodeDouble.DoubleValue;
                            }
                            else
                            {
                                return true;
                            }
                        }
                        break;
                    }
            }
            // The comparisons use CalcMath.IsEqual as a tolerance. Near-equal values count as
            // equal for Between and the "or equal" operators, and they are excluded for the strict
            // and NotBetween operators.
            switch (dv.Operator)
            {
                case OperatorType.Between:
                    return (((cellValue >= doubleValue) && (cellValue <= num4)) || CalcMath.IsEqual(cellValue, doubleValue)) || CalcMath.IsEqual(cellValue, num4);

                case OperatorType.Equal:
                    return CalcMath.IsEqual(cellValue, doubleValue);

                case OperatorType.GreaterOrEqual:
                    return ((cellValue > doubleValue) || CalcMath.IsEqual(cellValue, doubleValue));

                case OperatorType.GreaterThan:
                    return ((cellValue > doubleValue) && !CalcMath.IsEqual(cellValue, doubleValue));

                case OperatorType.LessOrEqual:
                    return ((cellValue < doubleValue) || CalcMath.IsEqual(cellValue, doubleValue));

                case OperatorType.LessThan:
                    return ((cellValue < doubleValue) && !CalcMath.IsEqual(cellValue, doubleValue));

                case OperatorType.NotBetween:
                    return (((cellValue < doubleValue) && !CalcMath.IsEqual(cellValue, doubleValue)) || ((cellValue > num4) && !CalcMath.IsEqual(cellValue, num4)));

                case OperatorType.NotEqual:
                    return !CalcMath.IsEqual(cellValue, doubleValue);
            }
            return true;
        }

        /// <summary>
        /// Builds the dropdown entries. An inline list is split on NUL characters if there are any,
        /// otherwise on commas, and is returned untrimmed. A formula list is evaluated at the given
        /// row and column and its non-null values are kept once each in first-seen order: a range
        /// holding A, B, A, C gives [A, B, C]. A formula that cannot be converted gives a single
        /// "#N/A" entry.
        /// </summary>
        private static object[] CalculateListValue(Validation dv, FormulaCalcRelInfo relInfo, int row, int column)
        {
            string constantListValue = dv.GetConstantListValue();
            if (constantListValue != null)
            {
                string[] values;
                if (constantListValue.IndexOf('\0') != -1)
                {
                    values = constantListValue.Split('\0');
                }
                else if (constantListValue.IndexOf(',') != -1)
                {
                    values = constantListValue.Split(',');
                }
                else
                {
                    values = new string[] { constantListValue };
                }
                object[] objArray = new object[values.Length];
                for (int i = 0; i < objArray.Length; i++)
                {
                    objArray[i] = values[i];
                }
                return objArray;
            }

            // With no caller context, a temporary one is built for this rule and disposed on both
            // return paths. A context passed in by the caller is left open.
            bool isNew = false;
            if ( relInfo  == null)
            {
                relInfo = CmfHelper.CreateFormulaCalcRelInfo( dv.m_Validations.Worksheet, FormulaProcessType.CalcSingle );
                relInfo.SetOwner( dv );
                dv.FillBaseInfo ( relInfo );
                isNew = true;
            }
            relInfo.BaseRow = row;
            relInfo.BaseColumn = (short)column;

            IFormulaCalcNode node = FormulaTokenBinToValue.Convert(relInfo, dv.BinaryFormula1, 0, -1);
            if (node == null)
            {
                if (isNew)
                {
                    relInfo.Dispose();
                }
                return new object[] { "#N/A" };
            }

            object[][] customFunctionParam = RangeDataWrapperUtil.ToCustomFunctionParam(node.GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value)), relInfo, false);
            int rowCount = customFunctionParam.Length;
            int columnCount = customFunctionParam[0].Length;

            // The hashtable maps each value to its first-seen index. The array is then filled by
            // index, which keeps the original order despite the hashtable's own key order.
            Hashtable hashtable = new Hashtable();
            int num4 = 0;
            for (int i = 0; i < rowCount; i++)
            {
                object[] objArray2 = customFunctionParam[i];
                if (objArray2 == null)
                {
                    continue;
                }
                for (int j = 0; j < columnCount; j++)
                {
                    if (objArray2[j] != null && hashtable[objArray2[j]] == null)
                    {
                        hashtable[objArray2[j]] = num4;
                        num4++;
                    }
                }
            }
            object[] objArray3 = new object[hashtable.Count];
            foreach (object obj2 in hashtable.Keys)
            {
                int num6 = (int)hashtable[obj2];
                objArray3[num6] = obj2;
            }
            if (isNew)
            {
                relInfo.Dispose();
            }
            return objArray3;
        }

        /// <summary>
        /// Checks that the cell's value appears in the list. For an inline list a blank cell fails,
        /// and the text is compared after trimming spaces. For a formula list, a criterion built
        /// from the cell is matched against the evaluated range, and the first match returns true.
        /// </summary>
        private static bool CalculateListValue(Validation dv, FormulaCalcRelInfo relInfo, AbstractRow rowData, CellData cellData)
        {
            string constantListValue = dv.GetConstantListValue();
            if (constantListValue != null)
            {
                if (cellData == null || cellData.IsNullContent)
                {
                    return false;
                }
                string[] strArray = null;
                if (constantListValue.IndexOf('\0') != -1)
                {
                    strArray = constantListValue.Split('\0');
                }
                else if (constantListValue.IndexOf(',') != -1)
                {
                    strArray = constantListValue.Split(',');
                }
                string text = TrimSpace(Cell.GetStringValue(relInfo.Cells, rowData, cellData));
                // Boolean and error cells, whether typed in or produced by a formula, match list
                // items ignoring case, so TRUE matches "true". All other cells must match exactly,
                // case included.
                if (cellData.RawType == RawCellValueType.Bool || cellData.RawType == RawCellValueType.Error || (cellData.RawType == RawCellValueType.Formula && (((FormulaCell)cellData.Value).RawType == RawCellValueType.Bool || ((FormulaCell)cellData.Value).RawType == RawCellValueType.Error)))
                {
                    if (strArray == null)
                    {
                        return PalString.EqualsIgnoreCase(constantListValue, text);
                    }
                    for (int j = 0; j < strArray.Length; j++)
                    {
                        if (PalString.EqualsIgnoreCase(TrimSpace(strArray[j]), text))
                        {
                            return true;
                        }
                    }
                    return false;
                }
                else
                {
                    // With a one-item list the raw list text is compared without trimming the
                    // item.
                    if (strArray == null)
                    {
                        return constantListValue.Equals(text);
                    }
                    for (int i = 0; i < strArray.Length; i++)
                    {
                        if (TrimSpace(strArray[i]).Equals(text))
                        {
                            return true;
                        }
                    }
                    return false;
                }
            }

            // The criterion's kind follows the cell: a null criterion for blanks, a numeric one
            // for numbers, and otherwise a string one built with the workbook's globalization
            // settings.
            Criteria criteria;
            if (cellData == null || cellData.IsNullContent)
            {
                criteria = new CriteriaNull(11);
            }
            else if (cellData.IsNumericValue())
            {
                criteria = new CriteriaNumber(11, cellData.GetDoubleValue());
            }
            else
            {
                criteria = new CriteriaString(11, Cell.GetStringValue(relInfo.Cells, rowData, cellData),0,relInfo.Cache.GlobalizationSettings);
            }
            IFormulaCalcNode node = FormulaTokenBinToValue.Convert(relInfo, dv.BinaryFormula1, 0, -1);
            if (node == null)
            {
                return false;
            }

            IRangeDataWrapperFormulaNode rangeData = new RangeDataWrapperCombinedWithAlg(RefMode.Value,
                FormulaNodeType.Operator,
                node.GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value)),
                new CombinedAlgorithmCriteria( relInfo, criteria, 0, 0, false), relInfo);
            // IsIdle is set on both exits, including the early return on the first true value.
            rangeData.ResetIterator();
            while (rangeData.MoveNext())
            {
                if (rangeData.Current == FormulaNodeBoolean.TrueInstance)
                {
                    rangeData.IsIdle = true;
                    return true;
                }
            }
            rangeData.IsIdle = true;
            return false;
        }

        /// <summary>
        /// Removes only leading and trailing space characters; tabs and other whitespace stay. "
        /// ab " becomes "ab", a string of spaces becomes "", and text with nothing to trim is
        /// returned as the same instance.
        /// </summary>
        private static string TrimSpace(string v)
        {
            if (v.Length < 1)
            {
                return v;
            }
            // The trailing scan stops at a non-space, so the leading scan that follows always ends
            // inside the string.
            if (v[v.Length - 1] == ' ')
            {
                int index = v.Length - 2;
                while ((index > -1) && (v[index] == ' '))
                {
                    index--;
                }
                if (index < 0)
                {
                    return "";
                }
                if (v[0] != ' ')
                {
                    return v.Substring(0, index + 1);
                }
                int startIndex = 1;
                while (v[startIndex] == ' ')
                {
                    startIndex++;
                }
                return v.Substring(startIndex, (index + 1) - startIndex);
            }
            if (v[0] == ' ')
            {
                int num3 = 1;
                while (v[num3] == ' ')
                {
                    num3++;
                }
                return v.Substring(num3);
            }
            return v;
        }
    }
}
