/// <summary>
/// Wraps one inner record, which the factory reads two bytes past the given offset, and formats it
/// as "*" followed by the inner record's text, or as an empty string when no record was read.
/// </summary>
internal sealed class ExpressionRecord : RecordBase
{
    private RecordBase inner;

    private RecordFactory2 factory;

    public ExpressionRecord(byte[] sgl, int offset, RecordFactory2 queue)
        : base(8)
    {
        factory = queue;
        inner = factory.ReadRecord(sgl, offset + 3 - 1);
    }

    public override string FormatText(params string[] invertedListIndexes)
    {
        if (inner == null)
        {
            return string.Empty;
        }

        return string.Format("{0}{1}", "*", inner.FormatText());
    }
}
