/*
 * Turns a filter criterion, which may start with a comparison operator (=, >, >=, <, <=, <>), into
 * an operator code and an operand. CreateCriteria takes a single value or a jagged array of rows.
 * When expanding, it returns a grid of FilterValue2; otherwise it parses only the first cell.
 * Parse strips the operator and passes the rest to CellFormatHelper2.TryFindStyle, replacing the
 * text with a number when it reads as numeric or date. GetOperatorType and GetOperatorName map the
 * code back, treating unknown codes as Equal.
 */
using System;
using Aspose.Cells;

internal sealed class FilterValue2
{
    /// <summary>
    /// Codes set by Parse: 9 LessThan, 10 LessOrEqual, 11 Equal, 12 GreaterOrEqual, 13 GreaterThan,
    /// 14 NotEqual.
    /// </summary>
    internal byte OperatorCode;

    internal object Value;

    /// <summary>
    /// Parse gives this the same operand as Value in every branch.
    /// </summary>
    internal object CriteriaValue;

    internal FilterValue2(object value, WorkbookSettings settings)
    {
        Parse(value, settings);
    }

    internal FilterOperatorType GetOperatorType()
    {
        switch (OperatorCode)
        {
            case 11: return FilterOperatorType.Equal;
            case 12: return FilterOperatorType.GreaterOrEqual;
            case 13: return FilterOperatorType.GreaterThan;
            case 10: return FilterOperatorType.LessOrEqual;
            case 9: return FilterOperatorType.LessThan;
            case 14: return FilterOperatorType.NotEqual;
            default: return FilterOperatorType.Equal;
        }
    }

    internal string GetOperatorName()
    {
        switch (OperatorCode)
        {
            case 11: return StringTable.xjd(-301352423);
            case 12: return StringTable.xjd(-301450344);
            case 13: return StringTable.xjd(-301382549);
            case 10: return StringTable.xjd(-301450335);
            case 9: return StringTable.xjd(-301382652);
            case 14: return StringTable.xjd(-301452268);
            default: return StringTable.xjd(-301352423);
        }
    }

    /// <summary>
    /// Returns either object[][] of FilterValue2 or one FilterValue2. Each row is read to the first
    /// row's width, so non-null rows must be at least that long.
    /// </summary>
    internal static object CreateCriteria(object value, WorkbookSettings settings, bool expand)
    {
        if (value is object[][])
        {
            // Parsing null yields Equal with a null operand, and this single instance fills every
            // cell of a null row.
            FilterValue2 emptyValue = new FilterValue2(null, settings);
            object[][] source = ((object[][])value);
            if (expand)
            {
                object[][] result = new object[source.Length][];
                int columnCount = source[0].Length;
                for (int i = 0; i < source.Length; i++)
                {
                    result[i] = new object[columnCount];
                    if (source[i] == null)
                    {
                        for (int j = 0; j < columnCount; j++)
                        {
                            result[i][j] = emptyValue;
                        }
                    }
                    else
                    {
                        for (int k = 0; k < columnCount; k++)
                        {
                            result[i][k] = new FilterValue2(source[i][k], settings);
                        }
                    }
                }

                return result;
            }
            else
            {
                // Without expansion, only the top-left cell becomes the criterion.
                value = source[0][0];
            }
        }

        return new FilterValue2(value, settings);
    }

    private void Parse(object value, WorkbookSettings settings)
    {
        // Defaults cover non-string and empty input: for example, the number 5 stays Equal with
        // operand 5.
        OperatorCode = 11;
        Value = value;
        CriteriaValue = value;
        if (value == null || (!(value is string)))
        {
            return;
        }

        string text = ((string)value);
        if (text.Length <= 0)
        {
            return;
        }

        // Example: ">=10" gives code 12 and text "10", while "<>" gives code 14 and empty text,
        // which becomes null.
        switch (text[0])
        {
            case '=':
                OperatorCode = 11;
                text = text.Substring(1);
                if (text.Length <= 0)
                {
                    // An operator alone, such as "=", leaves a null operand, so the style lookup
                    // below is skipped.
                    text = null;
                }

                break;
            case '>':
                if (text.Length > 1)
                {
                    // ">=" is tested before falling back to plain ">".
                    if (text[1] == '=')
                    {
                        OperatorCode = 12;
                        text = text.Substring(2);
                    }
                    else
                    {
                        OperatorCode = 13;
                        text = text.Substring(1);
                    }
                }
                else
                {
                    OperatorCode = 13;
                    text = text.Substring(1);
                }

                if (text.Length <= 0)
                {
                    text = null;
                }

                break;
            case '<':
                if (text.Length > 1)
                {
                    char next = text[1];
                    // Two-character forms "<=" and "<>" are tested before plain "<".
                    if (next == '=')
                    {
                        OperatorCode = 10;
                        text = text.Substring(2);
                    }
                    else if (next == '>')
                    {
                        OperatorCode = 14;
                        text = text.Substring(2);
                    }
                    else
                    {
                        OperatorCode = 9;
                        text = text.Substring(1);
                    }
                }
                else
                {
                    OperatorCode = 9;
                    text = text.Substring(1);
                }

                if (text.Length <= 0)
                {
                    text = null;
                }

                break;
            default:
                // With no operator prefix, the whole text is kept as the Equal operand, for
                // example "abc".
                OperatorCode = 11;
                break;
        }

        Value = text;
        CriteriaValue = text;
        if (text != null)
        {
            // If no item is found, the operand stays the stripped string.
            CellItem item = CellFormatHelper2.TryFindStyle(text, settings.ciwy());
            if (item != null)
            {
                CellValueType type = item.ppg();
                switch (type)
                {
                    case CellValueType.IsNumeric:
                        Value = item.agkd();
                        CriteriaValue = item.agkd();
                        break;
                    case CellValueType.IsDateTime:
                        // Dates are stored as a double serial, honoring the workbook's 1904 date
                        // system.
                        Value = CellsHelper.GetDoubleFromDateTime((DateTime)item.agkd(), settings.Date1904);
                        CriteriaValue = Value;
                        break;
                }
            }
        }
    }
}
