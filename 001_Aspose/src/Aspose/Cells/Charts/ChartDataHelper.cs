/*
 * Turns cached chart series data into the forms the chart code works with. Raw lists of numbers,
 * strings, dates and nulls become ChartDataValue lists, with each value type set from its content.
 * Category labels whose levels are joined by newlines are split into one aligned list per level,
 * and the flat conversion is reused when there is only one level. Whether data is multi-level is
 * decided from the shape of the referenced range when a formula is stored, and from newlines in
 * the cached text otherwise. Lists can also be rendered as brace-enclosed literal text, and
 * comma-separated literal text can be split back into item strings.
 */
using System;
using System.Collections;
using System.Text;

namespace Aspose.Cells.Charts
{
    internal class ChartDataHelper
    {
        /// <summary>
        /// Reports whether any string entry holds a newline, which is how cached multi-level labels
        /// join their levels; a null list or a list with no such entry gives false.
        /// </summary>
        internal static bool IsMultiLevel(ArrayList numberList)
        {
            if (numberList != null)
            {
                foreach (object obj in numberList)
                {
                    if (obj != null && obj is string)
                    {
                        string refStr = (string)obj;
                        int pos = refStr.IndexOf('\n');
                        if (pos != -1) return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// When a formula is stored, the decision comes from that formula: the byte tokens are
        /// evaluated against relInfo, and if they resolve to a range reference, only a range that
        /// spans several rows and several columns counts as multi-level.
        /// </summary>
        internal static bool IsMultiLevel(ChartData data, Aspose.Cells.FormulaModel.FormulaCalcRelInfo relInfo)
        {
            if (data.ByteValues != null)
            {
                Aspose.Cells.FormulaModel.IFormulaCalcNode node = Aspose.Cells.FormulaModel.FormulaTokenBinToValue.Convert(relInfo, data.ByteValues, 0, -1);
                if (node != null)
                {
                    node = Aspose.Cells.FormulaModel.FormulaNodeValueUtil.TryRequireRawReference(node, relInfo);
                    if (node.IsReferenceNode)
                    {
                        Aspose.Cells.FormulaModel.RangeReference reference = ((Aspose.Cells.FormulaModel.FormulaCalcNodeReference)node).RangeReference;
                        if (!reference.IsSingleRow && !reference.IsSingleColumn)
                        {
                            // Such a range still counts as single-level if the cached list holds
                            // any non-null entry that is not a string, such as a double; null
                            // entries and an empty or null list do not change the result.
                            if (data.NumberList != null && data.NumberList.Count > 0)
                            {
                                foreach (object obj in data.NumberList)
                                {
                                    if (obj == null)
                                    {
                                        continue;
                                    }
                                    if (!(obj is string))
                                    {
                                        return false;
                                    }
                                }
                            }
                            return true;
                        }
                    }
                    // A single-row or single-column reference, or a formula that is not a
                    // reference, is never multi-level, even if the cached labels contain newlines.
                    return false;
                }
            }
            // With no stored formula, or one that evaluates to null, fall back to the newline test
            // on the cached values.
            return ChartDataHelper.IsMultiLevel(data.NumberList);
        }

        /// <summary>
        /// Same as the overload below with displayNaAsBlank false, so #N/A stays an error value.
        /// </summary>
        internal static void NumberListToDataValuesList(ArrayList numberList, string formatCode, ArrayList dataList, bool isValue)
        {
            NumberListToDataValuesList(numberList, formatCode, dataList, isValue, false);
        }

        /// <summary>
        /// Appends one ChartDataValue per element to dataList, in order, so indexes stay aligned
        /// with numberList; nothing is added when numberList is null. Elements are expected to be
        /// double, int, DateTime, string or null, since any other type reaches the string cast.
        /// </summary>
        internal static void NumberListToDataValuesList(ArrayList numberList, string formatCode, ArrayList dataList, bool isValue, bool displayNaAsBlank)
        {
            if (numberList != null)
            {
                foreach (object obj in numberList)
                {
                    ChartDataValue dataValue = new ChartDataValue(obj, 0, formatCode);
                    // The value is added before its type is set, so every branch below only
                    // adjusts an entry that is already in the list.
                    dataList.Add(dataValue);
                    if (obj is double || obj is int)
                    {
                        dataValue.CellValueType = CellValueType.IsNumeric;
                        continue;
                    }
                    string str = null;

                    // DataValue keeps the DateTime object; only its text form is classified by the
                    // checks below.
                    if (obj is DateTime)
                    {
                        str = ((DateTime)obj).ToString();
                    }
                    else
                    {
                        str = (string)obj;
                    }

                    if (str == null || str.Length == 0)
                    {
                        dataValue.CellValueType = CellValueType.IsNull;
                        dataValue.IsNull = true;
                        continue;
                    }

                    // Error text is checked before numbers, so a built-in error string is never
                    // parsed.
                    if (EnumHelper.IsBuiltInError(str))
                    {
                        dataValue.CellValueType = CellValueType.IsError;
                        // Only the literal string #N/A is blanked, not other errors: it is flagged
                        // null and given 0 for values or an empty string for categories, while
                        // keeping the error type.
                        if (displayNaAsBlank)
                        {
                            if ((obj is string) && ((string)obj) == "#N/A")
                            {
                                dataValue.IsNull = true;
                                dataValue.DataValue = isValue ? (object)0d : string.Empty;
                            }
                        }
                        continue;
                    }
                    // Numeric text is converted only for value data, using invariant culture; for
                    // example "3.5" becomes the double 3.5 for values but stays a string for
                    // categories.
                    if (isValue && NumberHelper.IsInvariantCultureNumber(str))
                    {
                        dataValue.DataValue = Aspose.Cells.Internal.Porting.PalFormatter.ParseDouble(str);
                        dataValue.CellValueType = CellValueType.IsNumeric;
                        continue;
                    }
                    dataValue.CellValueType = CellValueType.IsString;
                }
            }
        }

        /// <summary>
        /// Renders the list as brace-enclosed, comma-separated text: null becomes #N/A, whole
        /// doubles within int range are written as integers, other doubles go through
        /// DoubleToAllPoints, and anything else is cast to string. For example, 2.0, null and "x"
        /// give {2,#N/A,x}.
        /// </summary>
        internal static string GetStrListValues(ArrayList numberList)
        {
            StringBuilder sbuilder = new StringBuilder();
            sbuilder.Append('{');
            for (int i = 0; i < numberList.Count; i++)
            {
                object obj_Value = numberList[i];
                if (obj_Value == null)
                {
                    sbuilder.Append("#N/A");
                }
                else if (obj_Value is double)
                {
                    double d_Value = (double)obj_Value;
                    if (d_Value == Math.Floor(d_Value) && d_Value >= int.MinValue && d_Value <= int.MaxValue)
                    {
                        sbuilder.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr((int)d_Value));
                    }
                    else
                    {
                        sbuilder.Append(NumberHelper.DoubleToAllPoints(d_Value));
                    }
                }
                else
                {
                    sbuilder.Append((string)obj_Value);
                }
                sbuilder.Append(',');
            }
            // Drops the trailing comma before closing the brace; an empty list yields {}.
            return sbuilder.ToString(0, sbuilder.Length - (numberList.Count > 0 ? 1 : 0)) + "}";
        }

        /// <summary>
        /// Sets category to the largest number of newline-separated levels among the entries, with
        /// a minimum of one.
        /// </summary>
        internal static ArrayList ToPivotCategoryDataValuesList(ArrayList numberList, string formatCode, bool isVertical, bool isPivotChart, ref int category)
        {
            category = 1;

            string[][] strs = new string[numberList.Count][];

            for (int i = 0; i < numberList.Count; i++)
            {
                if (numberList[i] == null) continue;
                string temp = numberList[i].ToString();

                strs[i] = temp.Split('\n');

                if (strs[i] != null && category < strs[i].Length)
                    category = strs[i].Length;
            }

            // Single-level input returns a flat list typed as values with formatCode; multi-level
            // input returns a list of category lists, one per level, with no format code.
            if (category == 1)
            {
                ArrayList dataValueList = new ArrayList();
                ChartDataHelper.NumberListToDataValuesList(numberList, formatCode, dataValueList, true);
                return dataValueList;
            }
            else
            {
                ArrayList list = new ArrayList();
                for (int i = 0; i < category; i++)
                    list.Add(new ArrayList());

                for (int i = 0; i < strs.Length; i++)
                {
                    // A null entry gets a null value in every level list, so all level lists keep
                    // one item per input entry and stay aligned by index.
                    if (strs[i] == null)
                    {
                        for (int j = 0; j < category; j++)
                        {
                            ChartDataValue data = new ChartDataValue(null, 0, null);
                            ((ArrayList)list[j]).Add(data);
                        }
                        continue;
                    }

                    // Segment k goes into list category-1-k, so the first segment fills the last
                    // list. With two levels, "A\nX" puts A in list 1 and X in list 0, and a lone
                    // "B" puts B in list 1 and a null value in list 0.
                    for (int j = category - 1; j >= 0; j--)
                    {
                        int k = category - 1 - j;
                        ArrayList lst = (ArrayList)list[j];
                        if (k < strs[i].Length)
                        {
                            string data = strs[i][k];
                            ChartDataValue dataValue1 = new ChartDataValue(data, 0, null);
                            ((ArrayList)list[j]).Add(dataValue1);

                            // Each segment is typed as an error when it is built-in error text and
                            // as a string otherwise; numbers are not parsed at this level.
                            if (data != null)
                            {
                                if (EnumHelper.IsBuiltInError(data))
                                {
                                    dataValue1.CellValueType = CellValueType.IsError;
                                }
                                else dataValue1.CellValueType = CellValueType.IsString;
                            }
                        }
                        else
                        {
                            ChartDataValue dataValue1 = new ChartDataValue(null, 0, null);
                            ((ArrayList)list[j]).Add(dataValue1);
                        }
                    }
                }
                return list;
            }
        }

        /// <summary>
        /// Splits comma-separated literal text into trimmed item strings. Spaces between items are
        /// skipped. A double-quoted item is taken up to its closing quote, and anything before the
        /// next comma is ignored. An empty item, whether "" or a missing slot between commas,
        /// becomes "0"; for example 1, ,3 gives 1, 0, 3.
        /// </summary>
        internal static ArrayList SplitStringToList(string refString)
        {
            ArrayList list = new ArrayList();
            int start = 0;
            for (int i = 0; i < refString.Length; i++)
            {
                if (refString[i] == '"')// text
                {
                    i++;
                    start = i;
                    // If no closing quote follows, this loop runs to the end of the text and no
                    // item is added.
                    for (; i < refString.Length; i++)
                    {
                        if (refString[i] == '"')
                        {
                            string refStr = refString.Substring(start, i - start);
                            if (refStr == "")
                            {
                                list.Add("0");
                            }
                            else
                            {
                                list.Add(refStr.Trim());
                            }
                            // Step past the closing quote and skip to the next comma; the outer
                            // loop's increment then moves past that comma.
                            i++;
                            for (; i < refString.Length; i++)
                            {
                                if (refString[i] == ',') break;
                            }
                            break;
                        }
                    }
                }
                else if (refString[i] != ' ')
                {
                    start = i;
                    // A comma where an item should start marks an empty slot. A comma that is also
                    // the last character adds a second "0" for the empty slot after it, so ",5"
                    // gives 0, 5 and "1,," gives 1, 0, 0.
                    if (refString[i] == ',')
                    {
                        list.Add("0");
                        if (i == refString.Length - 1)
                        {
                            list.Add("0");
                        }
                    }
                    else
                    {
                        i++;
                        // A one-character item at the very end is added here, because the loop
                        // below would not run.
                        if (i == refString.Length)
                        {
                            string refStr = refString.Substring(start, i - start);
                            list.Add(refStr.Trim());
                            break;
                        }

                        for (; i < refString.Length; i++)
                        {
                            if (refString[i] == ',')
                            {
                                string refStr = refString.Substring(start, i - start);
                                list.Add(refStr.Trim());
                                // A trailing comma means one more empty item, so "5," gives 5 and
                                // 0.
                                if (i == refString.Length - 1)
                                {
                                    list.Add("0");
                                }
                                break;
                            }
                            else if (i == refString.Length - 1)
                            {
                                // Reaching the last character without a comma ends the item there,
                                // including that character.
                                string refStr = refString.Substring(start, i - start + 1);
                                list.Add(refStr.Trim());

                            }

                        }
                    }

                }
            }
            return list;
        }
    }
}
