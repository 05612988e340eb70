/// <summary>
/// Binary record with an empty payload that carries a read string and reports a header four bytes
/// larger than its base.
/// </summary>
internal class FormattedRecord : BinaryRecord
{
    public FormattedRecord(long offset, string readValue, uint count)
        : base(offset, "DocumentName", count, new byte[0])
    {
        Description = readValue;
    }

    public string Description { get; }

    public override long GetHeaderSize { get { return base.GetHeaderSize + sizeof(int); } }
}
