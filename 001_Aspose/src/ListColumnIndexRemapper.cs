/*
 * Rewrites, in place in the formula token buffer, the column indices held by a token that refers
 * to a table, using the per-table column mapping in CopyOptions. RemapTableColumns returns false
 * on every path, whether or not it changed anything.
 */
using System;
using System.Collections;

using Aspose.Cells;
using Aspose.Cells.Tables;

internal sealed class ListColumnIndexRemapper : ReaderHandler
{
    private readonly CopyOptions _copyOptions;
    private readonly int _cellsWSIndex;

    internal ListColumnIndexRemapper(FormulaTokenReader reader, CopyOptions copyOptions, int cellsWSIndex) : base(reader)
    {
        _copyOptions = copyOptions;
        _cellsWSIndex = cellsWSIndex;
    }

    public override bool RemapTableColumns()
    {
        FormulaTokenReader reader = Reader;
        int offset = reader.GetTokenPos();
        byte[] buffer = reader.GetBuffer();
        // Only tokens whose second byte is 25 are handled. Any other token is stepped over by six
        // bytes and left unchanged.
        if (buffer[offset + 1] != 25)
        {
            reader.SkipSixBytes();
            return false;
        }
        Reader.SkipExtendedAttr();
        WorksheetCollection wsc = _copyOptions.SourceWorkbook.Worksheets;
        MergeAreaCollection sheetReferences = wsc.GetSheetReferences();
        int index = BitFieldHelper.GetSheetIndex(buffer, offset);
        if (index >= sheetReferences.Count)
        {
            return false;
        }
        ArrayCellInfo sheetReference = sheetReferences[index];
        index = this._cellsWSIndex;
        // The sheet reference must cover exactly the worksheet at _cellsWSIndex. A sheet range or
        // a different sheet leaves the token as it is.
        if (sheetReference.FirstSheetIndex != index || sheetReference.LastSheetIndex != index)
        {
            return false;
        }
        Worksheet worksheet = wsc[index];
        index = worksheet.ListObjects.GetListObjectIndex(BitFieldHelper.GetTableId(buffer, offset));
        if (index < 0)
        {
            return false;
        }
        // The mapping list is indexed by the table's position in ListObjects, not by its id. A
        // null entry means there is nothing to remap.
        Hashtable hashtable = _copyOptions.ListObjectFieldMapping[index];
        if (hashtable == null)
        {
            return false;
        }
        ListObject listObject = worksheet.ListObjects[index];
        int value1;

        // The low two bits set how many indices are checked: 0 none, 1 the one at offset+10, and 2
        // or 3 the one at offset+12 too. For example, with flags 3, a stored index of 2 and a
        // mapping of 2 to 5, the code writes 5 at offset+10.
        int flags = buffer[(offset + 4)] & 3;
        if (flags < 1)
        {
            return false;
        }
        int fieldIndex = BitConverter.ToUInt16(buffer, (offset + 10));
        if (fieldIndex >= listObject.ListColumns.Count)
        {
            return false;
        }
        object mapped = hashtable[fieldIndex];
        // An index with no mapping entry stays unchanged; a mapped value is written back as Int16.
        if (mapped != null)
        {
            value1 = (int)mapped;
            ValueConverter.WriteInt16(buffer, (offset + 10), (short)value1);
        }
        if (flags < 2)
        {
            return false;
        }
        flags = BitConverter.ToUInt16(buffer, (offset + 12));
        if (flags >= listObject.ListColumns.Count)
        {
            return false;
        }
        mapped = hashtable[flags];
        if (mapped != null)
        {
            value1 = (int)mapped;
            ValueConverter.WriteInt16(buffer, (offset + 12), (short)value1);
        }
        return false;
    }
}
