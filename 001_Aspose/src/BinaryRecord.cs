/// <summary>
/// Wraps a copy of a formula record's raw bytes under record code 585 in syg, using an empty array
/// when the source has none.
/// </summary>
internal sealed class BinaryRecord : RecordBase
{
    internal BinaryRecord(CellFormulaRecord source)
        : base()
    {
        this.syh = 585;
        if (source.GetRawBytes() != null)
        {
            int length = source.GetRawBytes().Length;
            this.syg = new byte[length];
            System.Array.Copy(source.GetRawBytes(), 0, this.syg, 0, length);
        }
        else
        {
            this.syg = new byte[0];
        }
    }
}
