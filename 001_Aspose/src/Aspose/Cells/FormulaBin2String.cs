/*
 * Turns binary formula data back into formula text for a workbook. Each call picks either an
 * XLS-style converter or an XLSX-style converter, based on the workbook's Is2007Process flag. The
 * constructor builds both converters together, so a change of the flag needs no setup. Dispose
 * releases both converters and drops the workbook reference, and after that the dispatching
 * members can no longer be used.
 */
using System;
using System.ComponentModel;
using System.Text;
using Aspose.Cells.FormulaModel.Formula2003;
using Aspose.Cells.FormulaModel.Formula2007;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells;

[Obsolete("Use FormulaBuildRelInfo instead.")]
[EditorBrowsable(EditorBrowsableState.Never)]
[Browsable(false)]
internal class FormulaBin2String : IDisposable
{
    private XlsBin2String bin2String2003;

    private XlsxBin2String bin2String2007;

    [CXXRawPointerMember] private Workbook workbook;

    public void Dispose()
    {
        workbook = null;

        if (bin2String2003 != null) bin2String2003.InnerDispose();

        if (bin2String2007 != null) bin2String2007.InnerDispose();

        bin2String2003 = null;
        bin2String2007 = null;

        // Dispose has already done the cleanup, so a finalizer has nothing left to do.
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// The getter reads only the converter for the current format, but the setter writes both, so
    /// the value is kept if Is2007Process changes later.
    /// </summary>
    internal int ProcessStation
    {
        get
        {
            if (workbook.Is2007Process)
                return bin2String2007.ProcessStation;
            return bin2String2003.ProcessStation;
        }
        set
        {
            if (bin2String2003 != null)
                bin2String2003.ProcessStation = value;
            if (bin2String2007 != null)
                bin2String2007.ProcessStation = value;
        }
    }

    internal void InitExported2007()
    {
        if (workbook.Is2007Process)
            bin2String2007.InitExported2007();
        else
            bin2String2003.InitExported2007();
    }

    internal void ClearExported2007()
    {
        if (workbook.Is2007Process)
            bin2String2007.ClearExported2007();
        else
            bin2String2003.ClearExported2007();
    }

    /// <summary>
    /// Both converters are built from the same sheet collection. The workbook is taken from that
    /// collection so Is2007Process can be read on each call.
    /// </summary>
    internal FormulaBin2String(WorksheetCollection sheets)
    {
        workbook = sheets.Workbook;
        bin2String2003 = new(sheets);
        bin2String2007 = new(sheets);
    }

    internal string ConvertFormulaDataToString(Cell cell)
    {
        if (workbook.Is2007Process)
            return bin2String2007.ConvertFormulaDataToString(cell);
        return bin2String2003.ConvertFormulaDataToString(cell);
    }

    internal string ConvertFormulaDataToString(int pos, byte[] data, int row, int column,
        bool refToCurrent)
    {
        // Short form that passes size -1, no pivot source and external sheet index -1.
        return ConvertFormulaDataToString(pos, -1, data, row, column, refToCurrent, false, -1);
    }

    internal string ConvertFormulaDataToString(int pos, int size, byte[] data, int row, int column,
        bool refToCurrent,
        bool isPivotSource, int extSheetIndex)
    {
        if (workbook.Is2007Process)
            return bin2String2007.ConvertFormulaDataToString(pos, size, data, row, column,
                refToCurrent, isPivotSource, extSheetIndex);
        return bin2String2003.ConvertFormulaDataToString(pos, size, data, row, column,
            refToCurrent, isPivotSource, extSheetIndex);
    }

    internal void ConvertFormulaDataToString(StringBuilder formula, FormulaTree notation, int row, int column,
        bool refToCurrent)
    {
        if (workbook.Is2007Process)
            bin2String2007.ConvertFormulaDataToString(formula, notation, row, column, refToCurrent);
        else
            bin2String2003.ConvertFormulaDataToString(formula, notation, row, column, refToCurrent);
    }

    /// <summary>
    /// Both branches use the XLSX external-name converter. Only the boolean given to ToString
    /// differs: false for the 2007 process and true otherwise.
    /// </summary>
    internal string ConvertBinToExternalName(ExternName externName)
    {
        if (workbook.Is2007Process)
        {
            XlsxExternalBin2String obj = new();
            return obj.ToString(externName, false);
        }

        XlsxExternalBin2String obj2 = new();
        return obj2.ToString(externName, true);
    }
}
