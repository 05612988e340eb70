/*
 * Compiles formula text into binary token data, and reads binary formulas back into trees, for one
 * sheet collection. Text goes through the shared parser into a FormulaTree and then through
 * tree2Bin into bytes. The cell-level methods wrap those bytes in FormulaCell or FormulaCellExp
 * objects and attach them with SetFormula. The reverse path, and the header helpers, choose the
 * XLS or XLSX layout by the workbook's Is2007Process flag.
 */
using System;
using Aspose.Cells.FormulaModel;
using Aspose.Cells.FormulaModel.Formula2003;
using Aspose.Cells.FormulaModel.Formula2007;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells;

internal class FormulaHandle
{
    [CXXRawPointerMember] private WorksheetCollection sheets;

    internal const byte TExpToken = 1;

    internal const byte TTableToken = 2;

    internal FormulaTree2Bin tree2Bin;

    private FormulaParse formulaParse;

    private XlsBin2Tree bin2Tree2003;

    private XlsxBin2Tree bin2Tree2007;

    internal FormulaTree2Bin FormulaTree2Bin => tree2Bin;

    internal FormulaHandle(WorksheetCollection excelSheets)
    {
        sheets = excelSheets;
        formulaParse = new(sheets);
        tree2Bin = new(sheets);
        bin2Tree2003 = new(sheets);
        bin2Tree2007 = new(sheets);
    }

    /// <summary>
    /// The text must start with '=' and parse to a single function call, which is then marked as an
    /// add-in function. The compiled bytes are copied behind a 7-byte header whose first byte is 57
    /// and whose other six bytes stay zero, so a 10-byte body gives a 17-byte result.
    /// </summary>
    internal byte[] ParseAddIn(string addInFormula, out string functionName, Cell cell)
    {
        if (addInFormula[0] != '=')
            throw new CellsException(ExceptionType.Formula, "Invalid function format.");
        FormulaTree formulaTree = ParseTree(addInFormula);
        if (formulaTree.Type != NodeType.Function)
            throw new CellsException(ExceptionType.Formula, "Invalid function format.");
        formulaTree.Type = NodeType.AddInFunction;
        functionName = formulaTree.Node;
        byte[] array = tree2Bin.ToBinary(formulaTree, sheets, cell.InCells.sheet.Index, 0, 0, 0, RefMode.Value,
            FormulaOType.Cell, false);
        byte[] array2 = new byte[array.Length + 7];
        array2[0] = 57;
        Array.Copy(array, 0, array2, 7, array.Length);
        return array2;
    }

    internal bool ContainsInvalidTable => tree2Bin.ContainsInvalidTable;

    internal byte[] Parse(int sheetIndex, string formula, int row, int column, FormulaOType type, RefMode mode,
        bool isRef,
        bool hasHeader, bool force3D)
    {
        FormulaTree formulaTree = ParseTree(formula);
        return tree2Bin.ToBinary(formulaTree, sheets, sheetIndex, row, column,
            FormulaTree2Bin.InitOption(isRef, force3D, false), mode, type, hasHeader);
    }

    internal byte[] Parse(int sheetIndex, string formula, int row, int column, FormulaOType type, RefMode mode,
        bool hasHeader, int option)
    {
        FormulaTree formulaTree = ParseTree(formula);
        return tree2Bin.ToBinary(formulaTree, sheets, sheetIndex, row, column, option, mode, type, hasHeader);
    }

    internal byte[] Parse03(Cell cell, string formula0, byte option)
    {
        // A leading '=' makes the parser start at index 1, otherwise at index 0. An empty string
        // fails on formula0[0] here, outside the try, so that error is not wrapped in a
        // CellsException.
        int num = 1;
        if (formula0[0] != '=')
            num = 0;
        try
        {
            FormulaTree tree = formulaParse.Parse(formula0, num);
            byte[] result = tree2Bin.ToBinary03(tree, sheets, cell.InCells.sheet.Index, cell.Row, cell.Column,
                option, RefMode.Value, FormulaOType.Cell, true);
            return result;
        }
        catch (Exception ex)
        {
            throw new CellsException(ExceptionType.Formula,
                "Error in Cell: " + cell.Name + "-" + ex.Message + "\"" + formula0 + "\".");
        }
    }

    internal void Parse(Cell cell, string formula0, byte option, bool keepFormula)
    {
        int num = 1;
        if (formula0[0] != '=') num = 0;
        try
        {
            FormulaTree tree = formulaParse.Parse(formula0, num);
            byte[] binaryFormula = tree2Bin.ToBinary(tree, sheets, cell.InCells.sheet.Index, cell.Row, cell.Column,
                option, RefMode.Value, FormulaOType.Cell, true);
            // The compiled bytes are attached to the cell through a new FormulaCell placed at the
            // cell's own row and column.
            FormulaCell formulaCell = new(cell.Row, cell.Column);
            formulaCell.BinaryFormula = binaryFormula;
            cell.SetFormula(formulaCell);
        }
        catch (Exception ex)
        {
            throw new CellsException(ExceptionType.Formula,
                "Error in Cell: " + cell.Name + "-" + ex.Message + "\"" + formula0 + "\".");
        }
    }

    /// <summary>
    /// Here the '=' check runs inside ParseTree within the try, so an empty formula also comes out
    /// as a CellsException, with the cell name built from row and column.
    /// </summary>
    internal byte[] Parse0(int sheetIndex, int row, int column, string formula0, byte option)
    {
        try
        {
            FormulaTree tree = ParseTree(formula0);
            return tree2Bin.ToBinary(tree, sheets, sheetIndex, row, column, option, RefMode.Value,
                FormulaOType.Cell,
                true);
        }
        catch (Exception ex)
        {
            throw new CellsException(ExceptionType.Formula,
                "Error in Cell: " + CellsHelper.CellIndexToName(row, column) + "-" + ex.Message + "\"" +
                formula0 + "\".");
        }
    }

    internal void ParseArrayFormula(Cell cell, string formula0, int rowNumber, int columnNumber)
    {
        FormulaTree tree = ParseTree(formula0);
        byte[] calcStack = tree2Bin.ToBinary(tree, sheets, cell.InCells.sheet.Index, cell.Row, cell.Column, 0,
            RefMode.Value, FormulaOType.Array, true);
        // The area spans rowNumber by columnNumber cells from the anchor cell. For example, a cell
        // at row 2, column 3 with 4 rows and 2 columns covers rows 2 to 5 and columns 3 to 4.
        CellArea area2 = default;
        area2.StartRow = cell.Row;
        area2.StartColumn = cell.Column;
        area2.EndRow = cell.Row + rowNumber - 1;
        area2.EndColumn = cell.Column + columnNumber - 1;
        FormulaCellExp formulaCellExp = new(cell.Row, cell.Column, area2, calcStack);
        // The compiled formula is kept as the calc stack. The cell's BinaryFormula is set to the
        // bytes that ConvertSharedFormula produces for the anchor row and column, with a first
        // argument of 1, the same value as TExpToken.
        formulaCellExp.BinaryFormula = tree2Bin.ConvertSharedFormula(1, cell.Row, cell.Column);
        formulaCellExp.IsInArrayFormula = true;
        cell.SetFormula(formulaCellExp);
    }

    internal FormulaTree ParseTree(string formula)
    {
        int num = 1;
        if (formula[0] != '=') num = 0;
        return formulaParse.Parse(formula, num);
    }

    internal void ParseSharedFormula(Cell cell, string formula0, int rowNumber, int columnNumber)
    {
        try
        {
            FormulaTree tree = ParseTree(formula0);
            // The formula is compiled with option 1, where the array case uses 0. The area and
            // BinaryFormula are then built the same way as for arrays, but IsInArrayFormula is not
            // set.
            byte[] binaryPostfixHead = tree2Bin.ToBinary(tree, sheets, cell.InCells.sheet.Index, cell.Row,
                cell.Column,
                1, RefMode.Value, FormulaOType.Cell, true);
            CellArea cellArea = new();
            cellArea.StartRow = cell.Row;
            cellArea.StartColumn = cell.Column;
            cellArea.EndRow = cell.Row + rowNumber - 1;
            cellArea.EndColumn = cell.Column + columnNumber - 1;
            FormulaCell formulaCell = new FormulaCellExp(cell.Row, cell.Column, cellArea, binaryPostfixHead);
            formulaCell.BinaryFormula =
                tree2Bin.ConvertSharedFormula(1, cell.Row, cell.Column);
            cell.SetFormula(formulaCell);
        }
        catch (Exception ex)
        {
            throw new CellsException(ExceptionType.Formula,
                "Error in Cell: " + cell.InnerName + "-" + ex.Message + "\"" + formula0 + "\".");
        }
    }

    /// <summary>
    /// A stored binary formula takes priority over RefersTo text, and the result is null when the
    /// name has neither. For text, ToBinary runs with sheet index -1 and the Name formula type, but
    /// its bytes are thrown away and only the tree is returned.
    /// </summary>
    internal FormulaTree ParseBeforeCalculation(Name name, Cell cell)
    {
        if (name.BinaryFormula != null)
            return ParseStaticFormula(cell, name.BinaryFormula, -1);
        if (name.RefersTo != null)
        {
            FormulaTree formulaTree = ParseTree(name.RefersTo);
            tree2Bin.ToBinary(formulaTree, sheets, -1, 0, 0, 0, RefMode.Value, FormulaOType.Name, true);
            return formulaTree;
        }

        return null;
    }

    internal FormulaTree ParseBeforeCalculation1(Name name, Cell cell)
    {
        if (name.BinaryFormula != null)
        {
            if (sheets.Workbook.Is2007Process)
            {
                // IsNameInCal stays set only for this one read, so it is off again for later
                // reads.
                bin2Tree2007.IsNameInCal = true;
                FormulaTree result = bin2Tree2007.ParseStaticFormula(cell, name.BinaryFormula, -1);
                bin2Tree2007.IsNameInCal = false;
                return result;
            }

            return bin2Tree2003.ParseStaticFormula(cell, name.BinaryFormula, -1);
        }

        FormulaTree formulaTree = ParseTree(name.RefersTo);
        tree2Bin.ToBinary(formulaTree, sheets, -1, 0, 0, 0, RefMode.Value, FormulaOType.Name, true);
        return formulaTree;
    }

    internal FormulaTree ParseBeforeCalculation(Cell cell)
    {
        if (cell.BinaryFormula != null)
            return ParseStaticFormula(cell, null, -1);
        throw new CellsException(ExceptionType.Formula,
            "Unsupported formula in cell " + cell.InnerName + ":\"" + cell.Formula + "\".");
    }

    internal FormulaTree ParseStaticFormula(Cell cell, byte[] data, int pos)
    {
        if (sheets.Workbook.Is2007Process)
            return bin2Tree2007.ParseStaticFormula(cell, data, pos);
        return bin2Tree2003.ParseStaticFormula(cell, data, pos);
    }

    internal bool ContainsCubeFunction
    {
        get
        {
            if (sheets.Workbook.Is2007Process)
                return bin2Tree2007.ContainsCubeFunction;
            return bin2Tree2003.ContainsCubeFunction;
        }
    }

    /// <summary>
    /// Checks the marker bytes at the start of the data. XLSX data needs the 32-bit value 7 at
    /// offset 0 and the token at byte 4. XLS data needs byte 0 equal to 5 and the token at byte 2.
    /// For example, bytes 07 00 00 00 01 match TExpToken in the 2007 process.
    /// </summary>
    internal bool IsSharedFormula(byte token, byte[] data)
    {
        if (sheets.Workbook.Is2007Process)
        {
            int num = BitConverter.ToInt32(data, 0);
            return num == 7 && data[4] == token;
        }

        return data[0] == 5 && data[2] == token;
    }

    /// <summary>
    /// Reads the anchor that follows the token byte checked by IsSharedFormula. XLSX data has a
    /// 32-bit row at offset 5 and a column decoded at offset 9. XLS data has an unsigned 16-bit row
    /// at offset 3 and a one-byte column at offset 5.
    /// </summary>
    internal void GetSharedHeader(byte[] data, out int row, out int column)
    {
        if (sheets.Workbook.Is2007Process)
        {
            row = BitConverter.ToInt32(data, 5);
            column = XlsxFormulaHelper2007.GetColumn(data, 9);
        }
        else
        {
            row = BitConverter.ToUInt16(data, 3);
            column = data[5];
        }
    }
}
