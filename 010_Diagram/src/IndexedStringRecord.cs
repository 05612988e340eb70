/*
 * Record that points to a font entry by index in a CellFormulaBinder. FormatText shows the
 * binder's name for that index. SerializeBytes writes the marker byte 117 followed by the index,
 * and WriteTo applies the indexed value only when the target is visible.
 */
using System;

/// <summary>
/// A header font property value 
/// </summary>
internal sealed class IndexedStringRecord : RecordBase
{
    private CellFormulaBinder binder;
    private int index;
    public IndexedStringRecord(CellFormulaBinder fonts, int index) : base(5)
    {
        this.binder = fonts;
        this.index = index;
    }
    override public String FormatText(params String[] args)
    {
        return String.Format("OPCBuilding 3: (blank) ‹font id=\"{0}\"/›", binder.GetCellName(index));
    }
    override public byte[] SerializeBytes()
    {
        byte[] rf = new byte[GetLength()];
        rf[0] = 117;
        // Bytes 1 to 4 hold the BitConverter output, so their byte order follows the machine's
        // endianness.
        Array.Copy(BitConverter.GetBytes(index), 0, rf, 1, 4);
        return rf;
    }

    override public void WriteTo(LayoutMetrics2 cxc)
    {
        if (!cxc.GetIsVisible())
        {
            return;
        }

        // The -1 is passed through unchanged as the second argument of ApplyCellValue.
        binder.ApplyCellValue(index, -1, cxc);
    }

}
