/// <summary>
/// With extended set this builds code 1055 with 12 bytes and writes at offset 4. Otherwise it
/// builds code 564 with 8 bytes and writes at offset 0.
/// </summary>
internal sealed class StyleRecord : RecordBase
{
    internal StyleRecord(CellColor2 color, Aspose.Cells.Workbook workbook, bool extended)
    {
        this.syh = (extended ? 1055 : 564);
        int offset = (extended ? 4 : 0);
        this.syg = new byte[8 + offset];
        RecordBase.syi(syg, offset, color, 0, workbook);
    }
}
