/*
 * Maps the first character of text held in a NodeData to a formula type or cell data type, falling
 * back to a default on empty or unmatched text. It also forwards evaluation-flag lookups to the
 * workbook's access cache.
 */
using System;using System.Reflection;using System.Collections.Generic;using System.Text;using System.IO;using System.Collections;using System.Globalization;using Aspose.Cells.Xml;using Aspose.Cells.Utility;namespace Aspose.Cells.OpenXML{
internal class XlsxCharsUtil{
    internal const string ReleaseVersion = "22.06";
    internal static byte[] _InnerData;
    internal static int _InnerDataFlag;

    [Obfuscation(Feature = "virtualization", Exclude = false)]
    internal int GetEvalFlags(Workbook workbook, int apiId, FileFormatType toFormat)
    {
        // Uses only the workbook's AccessCache and reads no state of this instance.
        return workbook.AccessCache.GetEvalFlags(apiId, toFormat);
    }

    internal static XlsxCellFormulaType ToXlsxCellFormulaType(NodeData data)
    {
        // Null or null-valued data counts as a normal formula. Only the first character is read,
        // so "array" and "a" both give Array.
        if (data == null || data.IsNullValue) return XlsxCellFormulaType.Normal;

        switch (data._value[data._index])
        {
            case 'a': return XlsxCellFormulaType.Array;
            case 's': return XlsxCellFormulaType.Shared;
            case 'd': return XlsxCellFormulaType.DataTable;
            default: break;
        }
        return XlsxCellFormulaType.Normal;
    }

    internal static XlsxCellDataType ToXlsxCellDataType(NodeData chs)
    {
        // Empty text yields NumberValue, the same result as 'n'.
        if (chs._size == 0) return XlsxCellDataType.NumberValue;

        switch (chs._value[chs._index])
        {
            case 'n': return XlsxCellDataType.NumberValue;
            // A lone "s" gives Shared, while a longer value starting with 's', such as "str" with
            // size 3, gives SharedString.
            case 's':if (chs._size == 1) return XlsxCellDataType.Shared;
                    else return XlsxCellDataType.SharedString;

            case 'd': return XlsxCellDataType.DateValue;
            case 'e': return XlsxCellDataType.ErrorValue;
            case 'b': return XlsxCellDataType.BoolValue;
            case 'i': return XlsxCellDataType.InlineStr;
            default: break;
        }
        // Any first character not matched above gives Others.
        return XlsxCellDataType.Others;
    }
}
}
