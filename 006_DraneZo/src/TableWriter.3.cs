/*
 * Writes tabular sources into a DraneZo Table: a DataGrid becomes a DataTable, a DataView is
 * copied with ToTable, a DataTable becomes a flat row-major object array, and FillRowCells places
 * one paragraph per value, wrapping to a new row when the table's hcut() column count is reached.
 * CheckTableAndIndexes runs before any filling and throws PdfException on null inputs, negative
 * counts or indexes, or a start column outside the table. DomAttribute is an attribute node whose
 * value is stored in its owner element while attached and in its own field while detached.
 * LayoutVisitor supplies overridable hooks whose defaults do nothing or return their input.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using DraneZo;
using DraneZo.Drawing;
using DraneZo.Text;

using Table = DraneZo.Table;

/// <summary>
/// Fills DraneZo tables from arrays, DataTables, DataViews and DataGrids. Every path ends in
/// FillRowCells, one value per cell.
/// </summary>
internal sealed class TableWriter
{
    #region Array To Table 

    /// <summary>
    /// Values go right from (rowIndex, columnIndex); reaching hcut() moves to the next row at
    /// column 0 when isInsertColumns is set, otherwise back to columnIndex. With hcut 3, start
    /// column 1 and four values, the cells are (r,1), (r,2), (r+1,1), (r+1,2).
    /// </summary>
    internal static void FillRowCells(object[] source, Table resultTable, int rowIndex, int columnIndex, bool isInsertColumns, bool isHtmlMode)
    {
        // Counts of 1 leave only the null and index checks meaningful for an array source.
        CheckTableAndIndexes(source, 1, 1, resultTable, rowIndex, columnIndex);
        // Rows up to rowIndex are created with hcut() cells, and the start row is widened to at
        // least columnIndex + 1 cells.
        EnsureCellsExist(resultTable, rowIndex, columnIndex);
        int tableColumnIndex = columnIndex;
        int tableRowIndex = rowIndex;
        Cell currentCell = resultTable.Rows[rowIndex].Cells[columnIndex];
        for (int itemIndex = 0; itemIndex < source.Length; itemIndex++)
        {
            // A null value becomes an empty paragraph; others use ToString.
            string value = source[itemIndex] == null ? String.Empty : source[itemIndex].ToString();
            BaseParagraph bp = null;
            if (isHtmlMode)
            {
                bp = new HtmlFragment(value);
            }
            else
            {
                bp = new TextFragment(value);
            }
            currentCell.Paragraphs.Add(bp);
            // Breaking before advancing keeps the last value from adding an empty trailing row.
            if (itemIndex == source.Length - 1)
            {
                break;
            }
            tableColumnIndex++;
            if (tableColumnIndex == resultTable.hcut())
            {
                tableRowIndex++;
                // Existing rows are reused; a row is added only when the wrap passes the current
                // row count.
                if (resultTable.Rows.Count <= tableRowIndex)
                {
                    resultTable.Rows.Add();
                }
                if (isInsertColumns)
                {
                    tableColumnIndex = 0;
                }
                else
                {
                    tableColumnIndex = columnIndex;
                }
            }
            Row currentRow = resultTable.Rows[tableRowIndex];
            // Every row is widened to at least hcut() cells before indexing, so short rows cannot
            // throw.
            int newColumnCount = Math.Max(resultTable.hcut(), tableColumnIndex + 1);
            AddCellsToRow(currentRow, newColumnCount);
            currentCell = currentRow.Cells[tableColumnIndex];
        }

    }

    /// <summary>
    /// Only adds cells up to newColumnCount; a row already that wide is left unchanged.
    /// </summary>
    private static void AddCellsToRow(Row row, int newColumnCount)
    {
        for (int i = row.Cells.Count; i < newColumnCount; i++)
        {
            row.Cells.Add();
        }
    }

    private static void EnsureCellsExist(Table resultTable, int rowIndex, int columnIndex)
    {
        if (resultTable.Rows.Count <= rowIndex)
        {
            for (int i = resultTable.Rows.Count; i <= rowIndex; i++)
            {
                AddCellsToRow(resultTable.Rows.Add(), resultTable.hcut());
            }
        }
        AddCellsToRow(resultTable.Rows[rowIndex], columnIndex + 1);
    }

    #endregion

    #region DataTable To Table 

    /// <summary>
    /// Returns before validation when the table has no rows. isInsertColumns reaches ToArray as the
    /// flag for a caption row, while FillRowCells gets false so each source row restarts at
    /// columnIndex.
    /// </summary>
    internal static void FillFromDataTable(DataTable data, int rowCount, int columnCount, Table resultTable, int rowIndex, int columnIndex, bool isInsertColumns, bool isHtmlMode)
    {
        if (data.Rows.Count <= 0)
        {
            return;
        }

        CheckTableAndIndexes(data, rowCount, columnCount, resultTable, rowIndex, columnIndex);

        // Cells left right of the start column, e.g. hcut 5 and columnIndex 2 give 3, so each
        // padded source row fills the table exactly to its right edge.
        int cellCount = resultTable.hcut() - columnIndex;
        FillRowCells(ToArray(data, rowCount, columnCount, columnIndex, cellCount, isInsertColumns), resultTable, rowIndex, columnIndex, false, isHtmlMode);  
    }

    #endregion

    #region DataGrid to Table 

    internal static void FillFromDataGrid(DataGrid data, int rowCount, int columnCount, Table resultTable, int rowIndex, int columnIndex)
    {
        if (data.Items.Count <= 0)
        {
            return;
        }

        CheckTableAndIndexes(data, rowCount, columnCount, resultTable, rowIndex, columnIndex);

        // Columns are limited by the first grid item's cell count, columnCount and the room right
        // of columnIndex; rows by rowCount.
        int colCnt = Math.Min(Math.Min(data.Items[0].Cells.Count, columnCount), resultTable.hcut() - columnIndex);
        int rowCnt = Math.Min(data.Items.Count, rowCount);
        // The grid path never adds a caption row and never uses HTML fragments.
        FillFromDataTable(ToDataTable(data, colCnt, rowCnt), rowCnt, colCnt, resultTable, rowIndex, columnIndex, false, false);
    }

    /// <summary>
    /// Columns are added untitled and each value is the grid cell's Text.
    /// </summary>
    private static DataTable ToDataTable(DataGrid source, int columnCount, int rowCount)
    {
        DataTable dataTable = new DataTable();
        for (int i = 0; i < columnCount; i++)
        {
            dataTable.Columns.Add();
        }

        for (int rowIndex = 0; rowIndex < rowCount; rowIndex++)
        {
            object[] contents = new object[columnCount];
            for (int i = 0; i < columnCount; i++)
            {
                contents[i] = source.Items[rowIndex].Cells[i].Text;
            }

            dataTable.Rows.Add(contents);
        }

        return dataTable;
    }

    #endregion

    #region Common for data tables 


    /// <summary>
    /// cellIndex is used as the starting row and row as the starting column, both in validation and
    /// in FillRowCells.
    /// </summary>
    internal static void FillFromDataTable(DataTable data, int[] rowIndexes, int[] columnIndexes, Table resultTable, int cellIndex, int row, bool isInsertColumns, bool isHtmlMode)
    {
        if (data.Rows.Count <= 0)
        {
            return;
        }

        CheckTableAndIndexes(data, 1, 1, resultTable, cellIndex, row);

        int cellCount = resultTable.hcut() - row;
        FillRowCells(ToArray(data, rowIndexes, columnIndexes, cellCount, isInsertColumns), resultTable, cellIndex, row, false, isHtmlMode);  
    }

    /// <summary>
    /// Builds index lists 0..n-1, with rows capped by data rows and rowCount and columns by data
    /// columns, columnCount and cellCount; 10 rows with rowCount 3 give [0, 1, 2].
    /// </summary>
    private static object[] ToArray(DataTable data, int rowCount, int columnCount, int columnIndex, int cellCount, bool insertColumns)
    {
        int[] rowIndexes = new int[Math.Min(data.Rows.Count, rowCount)];
        for (int k = 0; k < rowIndexes.Length; k++)
        {
            rowIndexes[k] = k;
        }

        int[] columnIndexes = new int[Math.Min(Math.Min(data.Columns.Count, columnCount), cellCount)];
        for (int k = 0; k < columnIndexes.Length; k++)
        {
            columnIndexes[k] = k;
        }

        return ToArray(data, rowIndexes, columnIndexes, cellCount, insertColumns);
    }

    /// <summary>
    /// Indexes are checked against the data's row and column counts before copying. Each output row
    /// has exactly columnCount slots, padded with empty strings; 2 rows, 2 chosen columns,
    /// columnCount 3 and a caption row give 9 slots, starting with both captions and an empty
    /// string.
    /// </summary>
    private static object[] ToArray(DataTable data, int[] rowIndexes, int[] columnIndexes, int columnCount, bool insertColumns)
    {
        if (rowIndexes == null)
        {
            throw new PdfException(StringDecoder.cnxq(-1297537114));
        }
        if (columnIndexes == null)
        {
            throw new PdfException(StringDecoder.cnxq(-1297537138));
        }
        foreach (int i in rowIndexes)
        {
            if (i >= data.Rows.Count)
            {
                throw new PdfException(StringDecoder.cnxq(-1297537163) + i.ToString() + StringDecoder.cnxq(-1297537333));
            }
        }
        foreach (int j in columnIndexes)
        {
            if (j >= data.Columns.Count)
            {
                throw new PdfException(StringDecoder.cnxq(-1297537227) + j.ToString() + StringDecoder.cnxq(-1297537738));
            }
        }
        // More chosen columns than slots per row would misalign every following row, so it is
        // rejected.
        if (columnIndexes.Length > columnCount)
        {
            throw new PdfException(StringDecoder.cnxq(-1297538824) + columnIndexes.Length + StringDecoder.cnxq(-1297538891)
                + columnIndexes.Length + StringDecoder.cnxq(-1297538927));
        }
        object[] result = new object[((insertColumns ? 1 : 0) + rowIndexes.Length) * columnCount];
        int resultIndex = 0; 
        if (insertColumns)
        {
            for (int j = 0; j < columnIndexes.Length; j++)
            {
                int index = columnIndexes[j];
                result[resultIndex++] = data.Columns[index].Caption;
            }
            for (int j = columnIndexes.Length; j < columnCount; j++)
            {
                result[resultIndex++] = String.Empty;
            }
        }
        for (int i = 0; i < rowIndexes.Length; i++)
        {
            for (int j = 0; j < columnIndexes.Length; j++)
            {
                int rowIndex = rowIndexes[i];
                int columnIndex = columnIndexes[j];
                result[resultIndex++] = data.Rows[rowIndex][columnIndex];
            }
            for (int j = columnIndexes.Length; j < columnCount; j++)
            {
                result[resultIndex++] = String.Empty;
            }
        }
        return result;
    }

    #endregion

    #region DateView to Table 

    internal static void FillFromDataView(DataView data, int rowCount, int columnCount, Table resultTable, int rowIndex, int columnIndex, bool isTransposed)
    {
        CheckTableAndIndexes(data, rowCount, columnCount, resultTable, rowIndex, columnIndex);
        // isTransposed reaches ToArray as the flag that adds a row of column captions.
        FillFromDataTable(data.ToTable(), rowCount, columnCount, resultTable, rowIndex, columnIndex, isTransposed, false);
    }
    #endregion  
    /// <summary>
    /// Checks run in a fixed order, so the first failing rule decides the message; rowIndex has no
    /// upper limit because EnsureCellsExist adds rows.
    /// </summary>
    private static void CheckTableAndIndexes(object data, int rowCount, int columnCount, Table resultTable, int rowIndex, int columnIndex)
    {
        if (data == null)
        {
            throw new PdfException(StringDecoder.cnxq(-1297537967));
        }
        if (resultTable == null)
        {
            throw new PdfException(StringDecoder.cnxq(-1297538030));
        }
        if (rowIndex < 0)
        {
            throw new PdfException(StringDecoder.cnxq(-1297537595) + rowIndex.ToString() + StringDecoder.cnxq(-1297537663));
        }
        if (columnCount < 0)
        {
            throw new PdfException(StringDecoder.cnxq(-1297537692) + columnCount.ToString() + StringDecoder.cnxq(-1297537738));
        }
        if (rowCount < 0)
        {
            throw new PdfException(StringDecoder.cnxq(-1297537732) + rowCount.ToString() + StringDecoder.cnxq(-1297537333));
        }
        if (columnIndex < 0)
        {
            throw new PdfException(StringDecoder.cnxq(-1297537328) + columnIndex.ToString() + StringDecoder.cnxq(-1297537663));
        }
        if (resultTable.hcut() <= 0)
        {
            int _columnWidths = resultTable.hcut();
            throw new PdfException(StringDecoder.cnxq(-1297537389) + _columnWidths + StringDecoder.cnxq(-1297537448));
        }
        if (columnIndex >= resultTable.hcut())
        {
            throw new PdfException(StringDecoder.cnxq(-1297537497) + columnIndex.ToString() + StringDecoder.cnxq(-1297537038)
                + (resultTable.hcut() - 1).ToString() + StringDecoder.cnxq(-1297537333));
        }
    }
}

/// <summary>
/// While _ownerElement is set, reads go through ElementStore.fvqa and writes through
/// ElementStore.fvre; otherwise both use _value.
/// </summary>
[ComVisible(true)]
[Exclude]
[SerialName("Attr")]
[Provider(ProviderKind.Attribute)]
internal sealed class DomAttribute : DomNodeBase
{

    private AttrName2 _atomName;    // attribute name
    private ElementStore _ownerElement;
    /// <summary>
    /// Only meaningful while detached; AttachToElement resets it to cwkj.
    /// </summary>
    private AttrValue _value = AttrValue.cwkj; // used if there is no owner element

    internal DomAttribute(AttrName2 atomName, ParentNode doc)
        : base(doc)
    {
        _atomName = AttrName2.bvnx(this, atomName);
    }

    // The name of this attribute
    [SerialName("name")]
    public string Name { get {
        return _atomName.bvnu();
    } 
    }

    [SerialName("specified")]
    public bool Specified { get {
        // Always reported as specified.
        return true;
    } 
    }

    // On retrieval, the value of the attribute is returned as a string
    [SerialName("value")]
    public string Value { get {
        return GetCurrentValue().cwkm(); 
    } 
    set {
        // Converting through cfvw and then SetValue sends public writes down the same attached or
        // detached route as internal ones.
        AttrValue atom = btjy.ebon.Atom.cfvw(value);

        SetValue(atom);
    } 
    }

    // The Element node this attribute is attached to or null if this attribute is not in use
    [SerialName("ownerElement")]
    public ElementStore OwnerElement {
        get
        {
            return _ownerElement; 
        }
    }

    //
    // Overrides of base node methods 
    //  

    public override string NodeName {
        get {
            return Name; 
        }
    }

    public override string NodeValue {

        get {
            return Value;
        }

        set {
            Value = value;
        }
    }

    public override string TextContent {
        get {
            return Value;
        }

        set {
            Value = value;
        }
    }

    public override string LocalName { 
        get {
            return _atomName.bvnr();
        }
    }

    public override string NamespaceURI { 
        get {
            return _atomName.bvnt();
        }
    }

    public override string Prefix { 
        get {
            return _atomName.bvns();
        }
    }

    public override ushort NodeType {
        get {
            // 2 is the DOM node type for attributes.
            return 2;
        }
    }

    internal AttrName2 GetNameRef()
    {
        return _atomName;
    }

    internal AttrValue GetCurrentValue()
    {
        if (_ownerElement != null)
        {
            return ElementStore.fvqa(_ownerElement, _atomName).clqz();
        }

        return _value;
    }

    internal void SetValue(AttrValue value)
    {
        if (_ownerElement != null)
        {
            ElementStore.fvre(OwnerElement, _atomName, value);
        }
        else
        {
            _value = value;  
        }
    }

    /// <summary>
    /// After this, reads and writes go to elem and the local value is reset.
    /// </summary>
    internal void AttachToElement(ElementStore elem)
    {
        _ownerElement = elem;
        _value        = AttrValue.cwkj;
    }

    /// <summary>
    /// The given value is kept locally so the attribute still has a value after leaving the
    /// element.
    /// </summary>
    internal void DetachFromElement(ElementStore elem, AttrValue value)
    {
        _ownerElement = null;
        _value        = value;  
    }

    /// <summary>
    /// References are dropped only on an explicit dispose; the base class runs in both cases.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing) 
        {
            _atomName = null;
            _ownerElement = null;
        }
        base.Dispose(disposing);    //call parent
    }
}

/// <summary>
/// Every hook is virtual with a no-op or pass-through default, so a subclass overrides only the
/// steps it needs.
/// </summary>
internal abstract class LayoutVisitor
{
    protected virtual void OnStart()
    {
        //do nothing
    }

    protected virtual void OnEnd()
    {
        //do nothing
    }

    /// <summary>
    /// Default returns a new two-element array of start and end, e.g. 5 and 9 give {5, 9}; region
    /// and sink are not read.
    /// </summary>
    protected virtual int[] GetOffsets(Region region, int start, int end, ResultSink sink)
    {
        int[] array = new int[2];
        array[0] = start;
        array[1] = end;
        return array;
    }

    protected virtual void VisitItemStart(Item item)
    {
        //do nothing
    }

    protected virtual void VisitItemEnd(Item item)
    {
        //do nothing
    }

    protected virtual void ApplyOptions(Options options)
    {
        //do nothing
    }

    protected virtual void SplitNodes(List<Node> nodes, int index)
    {
        //do nothing
    }

    protected virtual void VisitNodeStart(Node node, ResultSink sink)
    {
        //do nothing
    }

    protected virtual void VisitNodeEnd(Node node, ResultSink sink)
    {
        //do nothing
    }

    /// <summary>
    /// Default accepts any node list.
    /// </summary>
    protected virtual bool CanProcess(List<Node> nodes)
    {
        return true;
    }

    /// <summary>
    /// Default returns the span unchanged.
    /// </summary>
    protected virtual Span AdjustSpan(Span span, int index, ResultSink sink)
    {
        return span;
    }
}
