/*
 * Holds one cell's data type, raw value kind, node type and value; Reset clears them to fixed
 * defaults.
 */
using System;namespace Aspose.Cells.OpenXML{
internal class XlsxCellData{
    internal XlsxCellDataType DataType;
    internal int VNodeType;
    internal CellsSs.RawCellValueType RawType;
    internal object Value;
    internal XlsxCellData()
    {
        // -1 marks no node type yet.
        VNodeType = -1;
    }

    internal void Reset()
    {
        DataType = XlsxCellDataType.NumberValue;
        RawType = CellsSs.RawCellValueType.Null;
        VNodeType = -1;
        Value = null;
    }

};
}
