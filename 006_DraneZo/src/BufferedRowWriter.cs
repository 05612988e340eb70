/// <summary>
/// Writes each row by handing the buffer and raw value to the buffer writer.
/// </summary>
internal sealed class BufferedRowWriter : BitWriter2
{
    protected override void WriteRow(int aRawData)
    {
        GetBufferWriter().Write(GetBuffer(), aRawData);
    }

    protected override void Prepare()
    {
    }
}
