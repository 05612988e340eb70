/// <summary>
/// Writes a fixed header through the owning writer.
/// </summary>
internal sealed class PrinterCommands : DocumentWrapper
{
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="writer">The writer that receives the bytes.</param>
    public PrinterCommands(PageWriter2 writer) : base(writer)
    {
    }

    /// <summary>
    /// Writes the fixed header bytes.
    /// </summary>
    /// <param name="compressed">Selects the first signature byte.</param>
    public void WriteDeviceCommands(bool compressed)
    {
        // The first byte depends on the flag, and the two after it never change. The order and
        // sizes of these writes make up the header layout.
        GetOwner().WriteByte(compressed ? 67 : 70);
        GetOwner().WriteByte(87);
        GetOwner().WriteByte(83);
        GetOwner().WriteByte(11);
        // This field is written as zero.
        GetOwner().WriteUInt32(0);
        // The rectangle is written with fixed bounds of 0 to 20000 and 0 to 12000.
        GetOwner().WriteRect(0, 20000, 0, 12000);
        GetOwner().WriteByte(0);
        GetOwner().WriteByte(24);
        GetOwner().WriteUInt16(1);
    }
}
