/*
 * Models the header of a data-table formula block, which fills a cell area from one or two input
 * cells. The input cells are held as two row/column pairs, and the flags that say which pair is in
 * use, whether there are two inputs, whether an input was deleted and whether the table always
 * recalculates are packed into one option byte. Both full constructors build the header's area
 * formula binary and then fill the pairs by case; GetCopy and Clone rebuild the object with its
 * area, pairs and option byte, and the insert handlers shift the input cells and the area when
 * rows or columns are inserted before them.
 */
using System;
using Aspose.Cells.FormulaModel.Tokens;
using Aspose.Cells.CellsSs;

namespace Aspose.Cells.FormulaModel
{
    class FormulaCellTable : FormulaCellRangeHeader
    {
        internal int RowOfRow; //两变量模拟分析时的行引用单元格
        internal int ColumnOfRow;
        internal int RowOfColumn; //两变量模拟分析时的列引用单元格
        internal int ColumnOfColumn;
        /// <summary>
        /// Bit flags: 0x01 AlwaysCalc, 0x04 row input used in a one-input table, 0x08 two inputs,
        /// 0x10 and 0x20 first and second input deleted.
        /// </summary>
        private byte m_TableOption;


        internal FormulaCellTable(int rowIndex, int columnIndex, CellArea range)
            : base(rowIndex, columnIndex, range)
		{
		}

        /// <summary>
        /// Input cells come as cell names and are parsed by the RowInputCell and ColumnInputCell
        /// setters; in a one-input table inputCell2 is ignored and inputCell1 goes to the row or
        /// the column pair according to isRowInputCell.
        /// </summary>
        internal FormulaCellTable(int rowIndex, int columnIndex, CellArea range,
            Cells cells, bool isTwoVariableTable, bool isRowInputCell,
            String inputCell1, String inputCell2,
            bool isInputCell1Deleted, bool isInputCell2Deleted)
            : base(rowIndex, columnIndex, range)
		{
            // The stored formula is an area formula built from the header's own position; the flag
            // passed is the negation of the workbook's Is2007Process.
            this.BinaryFormula = FormulaParseRelInfo.CreateAreaFormulaBinary(rowIndex, columnIndex,
                !cells.sheet.Workbook.Is2007Process, 2);

			this.IsInput1Deleted = isInputCell1Deleted; 
			this.IsInput2Deleted =  isInputCell2Deleted; 
			if(isTwoVariableTable)
			{
				this.TwoInput = true;
				this.RowInputCell = inputCell1;
				this.ColumnInputCell = inputCell2;
			}
			else if(isRowInputCell)	//isRowInputCell和占用的标识符C没有关系，但占用的标识符R和C的关系是不取反的
			{	//但这里不是原始XLS二进制格式存储，而是用xml格式
				this.TwoInput = false;
                this.IsRowInputed = true;
				this.RowInputCell = inputCell1;
			}
			else
			{
                this.TwoInput = false;
                this.IsRowInputed = false;
                this.ColumnInputCell = inputCell1;
			}
		}
        /// <summary>
        /// Same case split as the name-based constructor, but with numeric coordinates; in a
        /// one-input table rowOfCell2 and colOfCell2 are ignored.
        /// </summary>
        internal FormulaCellTable(int rowIndex, int columnIndex, CellArea range,
            Cells cells, bool isTwoVariableTable, bool isRowInputCell, 
            int rowOfCell1, int colOfCell1, int rowOfCell2, int colOfCell2,
            bool isInputCell1Deleted, bool isInputCell2Deleted)
            : base(rowIndex, columnIndex, range)
        {
			this.BinaryFormula = FormulaParseRelInfo.CreateAreaFormulaBinary(rowIndex, columnIndex,
                !cells.sheet.Workbook.Is2007Process, 2);

			this.IsInput1Deleted = isInputCell1Deleted; 
			this.IsInput2Deleted =  isInputCell2Deleted; 
			if(isTwoVariableTable)
			{
				this.TwoInput = true;
				this.RowOfRow = rowOfCell1; 
				this.ColumnOfRow = colOfCell1; 
				this.RowOfColumn = rowOfCell2; 
				this.ColumnOfColumn = colOfCell2; 
			}
			else if(isRowInputCell)	//isRowInputCell和占用的标识符C没有关系，但占用的标识符R和C的关系是不取反的
			{	//但这里不是原始XLS二进制格式存储，而是用xml格式
				this.TwoInput = false;
                this.IsRowInputed = true;
                this.RowOfRow = rowOfCell1;
                this.ColumnOfRow = colOfCell1;
			}
			else
			{
                this.TwoInput = false;
                this.IsRowInputed = false;
                this.RowOfColumn = rowOfCell1;
                this.ColumnOfColumn = colOfCell1;
			}
		}
        internal override FormulaCell GetCopy() 
		{
            // The copy keeps the same position; CopyTableAttrs afterwards also carries the option
            // byte, so the flags survive the copy.
            FormulaCellTable copy =
                new FormulaCellTable(CellRow, CellColumn, CellArea.CreateCellArea(m_CellArea));
            copy.CopyForClone(this);
            copy.CopyTableAttrs(this);
            return copy;
        }
        internal void CopyTableAttrs(FormulaCellTable src) 
		{
			this.RowOfRow = src.RowOfRow; //两变量模拟分析时的行引用单元格
			this.ColumnOfRow = src.ColumnOfRow;
			this.RowOfColumn = src.RowOfColumn; //两变量模拟分析时的列引用单元格
			this.ColumnOfColumn = src.ColumnOfColumn;
            m_TableOption = src.m_TableOption;
        }
        internal override bool IsTableFormulaHeader 
		{
			get{return true;}
		}

		internal override bool IsInSharedFormula(bool isXlsFormat)
		{
			return false;
		}
		internal override bool IsInTableFormula(bool isXlsFormat)
		{
			return true;
		}
        internal override FormulaCell Clone(
            int rowIndex, int columnIndex, WorksheetCollection sourceSheets, WorksheetCollection destSheets, CopyOptions copyOption)
        {
            // The new area keeps the source's height and width from the destination position: a
            // 3-row by 2-column area cloned to row 10, column 4 covers rows 10 to 12 and columns 4
            // to 5. The input-cell pairs are copied unchanged, not moved with the block.
            FormulaCellTable copy = new FormulaCellTable(rowIndex, columnIndex,
                CellArea.CreateCellArea(rowIndex, columnIndex, 
                rowIndex + this.m_CellArea.Height - 1, columnIndex + this.m_CellArea.Width - 1));
            copy.CopyCommon(this);
            // The clone starts with its calculation state reset to 0.
            copy.CalculationFlag = 0;
            copy.RowOfRow = this.RowOfRow;
            copy.ColumnOfRow = this.ColumnOfRow;
            copy.RowOfColumn = this.RowOfColumn;
            copy.ColumnOfColumn = this.ColumnOfColumn;
                    
            // The formula binary is rebuilt for the new position, using the format of the workbook
            // that owns the first destination sheet.
            copy.BinaryFormula = FormulaParseRelInfo.CreateAreaFormulaBinary(rowIndex, columnIndex,
                !destSheets[0].Workbook.Is2007Process, 2);
            copy.m_TableOption = this.m_TableOption;
            return copy;
        }

        internal byte TableOption
        {
            get{return m_TableOption; }
            set{ m_TableOption = value; }
        }
        internal bool AlwaysCalc
        { 
            get{return (m_TableOption & 0x01) != 0;}
            set{   
                if(value) m_TableOption |= 0x01;
				else m_TableOption = (byte)(m_TableOption & 0xFE);
			}
        }
        internal bool IsInput1Deleted 
		{ 
			get{return (m_TableOption & 0x10) != 0;}
            set{   
                if(value) m_TableOption |= 0x10;
				else m_TableOption = (byte)(m_TableOption & 0xEF);
			}
		}
        internal bool IsInput2Deleted
		{ 
			get{return (m_TableOption & 0x20) != 0;}
            set{   
                if(value) m_TableOption |= 0x20;
				else m_TableOption = (byte)(m_TableOption & 0xDF);
			}
		}
        internal bool TwoInput
		{ 
			get{return (m_TableOption & 0x8) != 0;}
            set{   
                if(value) m_TableOption |= 0x8;
				else m_TableOption = (byte)(m_TableOption & 0xF7);
			}
		}
        internal bool IsRowInputed
        {
            // A two-input table always reports a row input, whatever bit 0x04 holds.
            get { return TwoInput || (m_TableOption & 0x4) != 0; }
            set
            {
                if (value) m_TableOption |= 0x4;
                else m_TableOption = (byte)(m_TableOption & 0xFB);
            }
        }
        internal bool IsColumnInputed
        {
            // Has no setter: in a one-input table it is the inverse of bit 0x04, so exactly one of
            // IsRowInputed and IsColumnInputed is true; with two inputs both are true.
            get { return TwoInput || (m_TableOption & 0x4) == 0; }
        }
        internal string RowInputCell
		{
            get
            {
                return IsRowInputed ? CellsHelper.CellIndexToName(RowOfRow, ColumnOfRow) : null;
			}
			set
			{
				// Coordinates are reset to 0 before parsing, so an unparsable name leaves the
				// input at row 0, column 0, and a -1 part from the parser also becomes 0. A null
				// value throws on ToCharArray.
				RowOfRow = ColumnOfRow = 0;
                int[] addr = CellsHelper.InnerCellNameToIndex(value.ToCharArray(),
                     0, value.Length - 1, true, 1048575, 16383);
				if(addr != null) 
				{
					RowOfRow = (addr[0] == -1 ? 0 : addr[0]);
					ColumnOfRow = (addr[1] == -1 ? 0 : addr[1]);
				}
			}
		}
        internal string ColumnInputCell
        {
            get
            {
                return IsColumnInputed ? CellsHelper.CellIndexToName(RowOfColumn, ColumnOfColumn) : null;
            }
            set
            {
                RowOfColumn = ColumnOfColumn = 0;
                int[] addr = CellsHelper.InnerCellNameToIndex(value.ToCharArray(),
                     0, value.Length - 1, true, 1048575, 16383);
                if (addr != null)
                {
                    RowOfColumn = (addr[0] == -1 ? 0 : addr[0]);
                    ColumnOfColumn = (addr[1] == -1 ? 0 : addr[1]);
                }
            }
        }
        internal override void OnInsertRows(int rowIndex, int count, int startCol, int endCol)
        {
            base.OnInsertRows(rowIndex, count, startCol, endCol);

            // The row input cell moves down only when the insertion is at or above its row and
            // either spans all columns (startCol below 0) or covers its column; for example
            // RowOfRow 5 with 3 rows inserted at row 2 becomes 8, clamped at the last row index
            // 1048575.
            if (IsRowInputed && rowIndex <= RowOfRow &&
                (startCol < 0 || (startCol <= ColumnOfRow && endCol >= ColumnOfRow)))
            {
                RowOfRow += count;
                if (RowOfRow > 1048575)
                    RowOfRow = 1048575;
            }
            if (IsColumnInputed && rowIndex <= RowOfColumn &&
                (startCol < 0 || (startCol <= ColumnOfColumn && endCol >= ColumnOfColumn)))
            {
                RowOfColumn += count;
                if (RowOfColumn > 1048575)
                    RowOfColumn = 1048575;
            }
            // The area shifts only when the insertion spans all its columns and is at or above its
            // last row. Inserting inside the area widens it: rows 4 to 9 with 2 rows inserted at
            // row 6 become 4 to 11, while inserting at row 2 gives 6 to 11.
            if ((startCol < 0 || (startCol <= m_CellArea.StartColumn && endCol >= m_CellArea.EndColumn)) &&
                rowIndex <= m_CellArea.EndRow)
            {
                //对于D:F这样的区域，在C前插入行不会使区域行起始点后移
                if (rowIndex <= m_CellArea.StartRow) m_CellArea.StartRow += count;
                m_CellArea.EndRow += count;
                if (m_CellArea.EndRow > 1048575)
                    m_CellArea.EndRow = 1048575;
            }
        }

        internal override void OnInsertColumns(int colIndex, int count, int startRow, int endRow)
        {
            // Mirrors OnInsertRows for columns, clamping at column index 16383.
            base.OnInsertColumns(colIndex, count, startRow, endRow);

            if (IsRowInputed && colIndex <= ColumnOfRow &&
                (startRow < 0 || (startRow <= RowOfRow && endRow >= RowOfRow)))
            {
                ColumnOfRow += count;
                if (ColumnOfRow > 16383)
                    ColumnOfRow = 16383;
            }
            if (IsColumnInputed && colIndex <= ColumnOfColumn &&
                (startRow < 0 || (startRow <= RowOfColumn && endRow >= RowOfColumn)))
            {
                ColumnOfColumn += count;
                if (ColumnOfColumn > 16383)
                    ColumnOfColumn = 16383;
            }
            if ((startRow < 0 || (startRow <= m_CellArea.StartRow && endRow >= m_CellArea.EndRow)) &&
                colIndex <= m_CellArea.EndColumn)
            {
                //对于D:F这样的区域，在C前插入列不会使区域列起始点后移
                if (colIndex <= m_CellArea.StartColumn) m_CellArea.StartColumn += count;
                m_CellArea.EndColumn += count;
                if (m_CellArea.EndColumn > 16383)
                    m_CellArea.EndColumn = 16383;
            }
        }
    }
}
