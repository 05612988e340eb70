/*
 * Turns the raw value lists of chart series sources into ChartDataValue entries and into text.
 * AddChartValuesWithFlag classifies each value as numeric, null, error or string, and
 * AddChartValues calls it with blankNotAvailable off. SplitLinesToRows splits values on newlines
 * into one list per line. HasNewlineText and IsSimpleCell report whether a source's literals
 * contain such text or it resolves to a plain reference. FormatAsBraces writes a list as a braced,
 * comma-separated string, and ParseQuotedCsv splits comma-separated text that may hold
 * double-quoted fields.
 */
using Aspose.Cells;
using Aspose.Cells.Charts;
using System;
using System.Collections;
using System.Text;

internal sealed class DataSourceChecker
{
    /// <summary>
    /// True only when some element is a string holding '\n'; a null list, null elements and
    /// non-string values count as false.
    /// </summary>
    internal static bool HasNewlineText(ArrayList values)
    {
        if (values != null)
        {
            foreach (object item in values)
            {
                if (item != null && item is string && ((string)item).IndexOf('\n') != -1)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// If the formula tokens evaluate to a value, the result is true only for a resolved cell
    /// reference whose area gives false for both wtp() and wtq(). The literals must also all be
    /// null or strings; any other evaluated value gives false. With no tokens, or when evaluation
    /// returns null, the result is whether the literals contain newline text.
    /// </summary>
    internal static bool IsSimpleCell(ChartSeriesSource source, EvalContext3 context)
    {
        if (source.FormulaTokens != null)
        {
            FormulaValue2 value = FormulaParser.tqz((EvalContext2)context, source.FormulaTokens, 0, -1);
            if (value != null)
            {
                value = ValueConverter2.SafeResolveReference(value, context);
                if (value.IsCellReference())
                {
                    CellRange area = ((ReferenceExpression)(object)value).GetArea();
                    if (!area.wtp() && !area.wtq())
                    {
                        if (source.GetLiterals() != null && source.GetLiterals().Count > 0)
                        {
                            foreach (object item in source.GetLiterals())
                            {
                                if (item != null && !(item is string))
                                {
                                    return false;
                                }
                            }
                        }
                        return true;
                    }
                }
                return false;
            }
        }
        return HasNewlineText(source.GetLiterals());
    }

    internal static void AddChartValues(ArrayList values, string name, ArrayList result, bool parseNumbers, bool flag)
    {
        AddChartValuesWithFlag(values, name, result, parseNumbers, false, flag);
    }

    /// <summary>
    /// Each value is added to result before its type is set, giving one entry per input value in
    /// order.
    /// </summary>
    internal static void AddChartValuesWithFlag(ArrayList values, string name, ArrayList result, bool parseNumbers, bool blankNotAvailable, bool flag)
    {
        if (values == null)
        {
            return;
        }
        foreach (object item in values)
        {
            ChartDataValue chartDataValue = new ChartDataValue(item, 0, name, flag);
            result.Add(chartDataValue);
            // Numbers keep their boxed value and are marked numeric without parsing.
            if (item is double || item is int)
            {
                chartDataValue.cbyy = CellValueType.IsNumeric;
                continue;
            }
            string text = null;
            // A DateTime is classified through its ToString text; other values are cast to string.
            text = ((!(item is DateTime dateTime)) ? ((string)item) : dateTime.ToString());
            if (text == null || text.Length == 0)
            {
                // Null and empty text are marked null with cbys set.
                chartDataValue.cbyy = CellValueType.IsNull;
                chartDataValue.cbys = true;
            }
            else if (AlignmentCode.les(text))
            {
                // This test comes before number parsing, so text that AlignmentCode.les accepts is
                // marked as an error even if DoubleFormatter.stu would also accept it.
                chartDataValue.cbyy = CellValueType.IsError;
                // With blankNotAvailable set, a string equal to this table entry is also flagged
                // cbys and given a replacement value: 0.0 when numbers are parsed, otherwise an
                // empty string.
                if (blankNotAvailable && item is string && (string)item == StringTable.xjd(-301372023))
                {
                    chartDataValue.cbys = true;
                    chartDataValue.cbyo = (parseNumbers ? ((object)0.0) : ((object)string.Empty));
                }
            }
            else if (parseNumbers && DoubleFormatter.stu(text))
            {
                // Text accepted by DoubleFormatter.stu is parsed only when parseNumbers is set;
                // otherwise it falls through to a string.
                chartDataValue.cbyo = NumberFormatter.ParseDouble(text);
                chartDataValue.cbyy = CellValueType.IsNumeric;
            }
            else
            {
                chartDataValue.cbyy = CellValueType.IsString;
            }
        }
    }

    /// <summary>
    /// Writes '{', then each value followed by ',', then drops the last comma and appends a table
    /// string; an empty list gives '{' plus that string. Nulls are written as the same table entry
    /// that AddChartValuesWithFlag compares against. Example: [2.0, null, "x"] gives "{2,", then
    /// the null entry, then ",x", then the final string.
    /// </summary>
    internal static string FormatAsBraces(ArrayList values)
    {
        StringBuilder stringBuilder = new StringBuilder();
        stringBuilder.Append('{');
        for (int i = 0; i < values.Count; i++)
        {
            object obj = values[i];
            if (obj == null)
            {
                stringBuilder.Append(StringTable.xjd(-301372023));
            }
            else if (obj is double)
            {
                double number = (double)obj;
                // Whole doubles in int range are written through an int cast, so 3.0 prints as 3.
                if (number == Math.Floor(number) && number >= int.MinValue && number <= int.MaxValue)
                {
                    stringBuilder.Append(NumberFormatter.FormatInt((int)number));
                }
                else
                {
                    stringBuilder.Append(DoubleFormatter.stt(number));
                }
            }
            else
            {
                stringBuilder.Append((string)obj);
            }
            stringBuilder.Append(',');
        }
        return stringBuilder.ToString(0, stringBuilder.Length - (values.Count > 0 ? 1 : 0)) + StringTable.xjd(-301353898);
    }

    /// <summary>
    /// rowCount receives the largest number of lines in any value, at least 1. If no value has a
    /// newline, the result is a flat list built by AddChartValues with number parsing on. Otherwise
    /// it is a list of rowCount row lists, each holding one entry per input value, so callers need
    /// rowCount to know which shape they got.
    /// </summary>
    internal static ArrayList SplitLinesToRows(ArrayList values, string name, bool parseNumbers, bool blankNotAvailable, bool flag, ref int rowCount)
    {
        rowCount = 1;
        string[][] array = new string[values.Count][];
        for (int j = 0; j < values.Count; j++)
        {
            if (values[j] != null)
            {
                string text = values[j].ToString();
                array[j] = text.Split('\n');
                if (array[j] != null && rowCount < array[j].Length)
                {
                    rowCount = array[j].Length;
                }
            }
        }
        if (rowCount == 1)
        {
            ArrayList arrayList = new ArrayList();
            AddChartValues(values, name, arrayList, true, flag);
            return arrayList;
        }
        ArrayList rows = new ArrayList();
        for (int k = 0; k < rowCount; k++)
        {
            rows.Add(new ArrayList());
        }
        for (int l = 0; l < array.Length; l++)
        {
            // A null value adds an empty entry to every row so that columns stay aligned.
            if (array[l] == null)
            {
                for (int m = 0; m < rowCount; m++)
                {
                    ChartDataValue value = new ChartDataValue(null, 0, null, flag);
                    ((ArrayList)rows[m]).Add(value);
                }
                continue;
            }
            // The first line of each value goes into the last row and later lines into earlier
            // rows; a value with fewer lines leaves the leading rows empty. Example: with rowCount
            // 3, "a\nb" puts "a" in row 2, "b" in row 1 and an empty entry in row 0.
            for (int j = rowCount - 1; j >= 0; j--)
            {
                int lineIndex = rowCount - 1 - j;
                if (lineIndex < array[l].Length)
                {
                    string line = array[l][lineIndex];
                    ChartDataValue chartDataValue = new ChartDataValue(line, 0, null, flag);
                    ((ArrayList)rows[j]).Add(chartDataValue);
                    // Lines are only marked as error or string; the multi-line path does no number
                    // parsing.
                    if (line != null)
                    {
                        if (AlignmentCode.les(line))
                        {
                            chartDataValue.cbyy = CellValueType.IsError;
                        }
                        else
                        {
                            chartDataValue.cbyy = CellValueType.IsString;
                        }
                    }
                    continue;
                }
                ChartDataValue emptyValue = new ChartDataValue(null, 0, null, flag);
                ((ArrayList)rows[j]).Add(emptyValue);
            }
        }
        return rows;
    }

    /// <summary>
    /// Spaces outside fields are skipped, quoted fields run to the next quote and are trimmed, and
    /// an empty field adds a fixed table entry. Example: "a, ,b" gives "a", that entry, then "b".
    /// </summary>
    internal static ArrayList ParseQuotedCsv(string text)
    {
        ArrayList arrayList = new ArrayList();
        int start = 0;
        for (int i = 0; i < text.Length; i++)
        {
            // After the closing quote, characters up to the next comma are dropped; an opening
            // quote with no closing quote adds nothing.
            if (text[i] == '"')
            {
                i++;
                start = i;
                while (i < text.Length)
                {
                    if (text[i] == '"')
                    {
                        string quoted = text.Substring(start, i - start);
                        if (quoted == string.Empty)
                        {
                            arrayList.Add(StringTable.xjd(-301355666));
                        }
                        else
                        {
                            arrayList.Add(quoted.Trim());
                        }
                        i++;
                        while (i < text.Length)
                        {
                            if (text[i] == ',')
                            {
                                break;
                            }
                            i++;
                        }
                        break;
                    }
                    i++;
                }
                continue;
            }
            if (text[i] != ' ')
            {
                start = i;
                // A comma met here means an empty field; a comma in the last position adds a
                // second empty entry for the field after it.
                if (text[i] == ',')
                {
                    arrayList.Add(StringTable.xjd(-301355666));
                    if (i == text.Length - 1)
                    {
                        arrayList.Add(StringTable.xjd(-301355666));
                    }
                }
                else
                {
                    i++;
                    if (i == text.Length)
                    {
                        string last = text.Substring(start, i - start);
                        arrayList.Add(last.Trim());
                        break;
                    }
                    while (i < text.Length)
                    {
                        if (text[i] == ',')
                        {
                            string token = text.Substring(start, i - start);
                            arrayList.Add(token.Trim());
                            if (i == text.Length - 1)
                            {
                                arrayList.Add(StringTable.xjd(-301355666));
                            }
                            break;
                        }
                        // When the text ends without a comma, the last field runs through the
                        // final character.
                        if (i == text.Length - 1)
                        {
                            string tail = text.Substring(start, i - start + 1);
                            arrayList.Add(tail.Trim());
                        }
                        i++;
                    }
                }
            }
        }
        return arrayList;
    }
}
