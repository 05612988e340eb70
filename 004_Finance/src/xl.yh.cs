/// <summary>
/// A notification record built on NotificationArgs. Each factory fixes a different ConditionKind
/// and sets whichever of message, source, offset and length it takes. Only the first constructor
/// records an index and a sequence number.
/// </summary>
internal sealed class ValueRecord : NotificationArgs
{
    private int sequenceNumber;

    /// <summary>
    /// The flag picks kind 9 when true and kind 10 when false.
    /// </summary>
    internal ValueRecord(string message, bool flag, int index, int sequenceNumber, FileEntry source) : base(message, (ConditionKind)(flag ? 9 : 10))
    {
        this.SetIndex(index);
        this.SetSource(source);
        // Other constructors leave the sequence number at 0.
        this.sequenceNumber = sequenceNumber;
    }

    internal ValueRecord()
    {
    }

    internal ValueRecord(string message, ConditionKind kind) : base(message, kind)
    {
    }

    internal static ValueRecord Create(string message, FileEntry source, long offset, long length)
    {
        // Kind 16 records the source, offset and length. The message passed to the base
        // constructor is set again through SetMessage.
        ValueRecord record = new ValueRecord(message, (ConditionKind)16);
        record.SetMessage(message);
        record.SetSource(source);
        record.SetOffset(offset);
        record.SetLength(length);
        return record;
    }

    internal static ValueRecord Create(string message)
    {
        // Kind 8 carries only the message.
        ValueRecord record = new ValueRecord(message, (ConditionKind)8);
        return record;
    }

    internal static ValueRecord CreateMarker(string message)
    {
        // Kind 11 carries only the message.
        ValueRecord record = new ValueRecord(message, (ConditionKind)11);
        return record;
    }

    public int GetSequenceNumber()
    {
        return this.sequenceNumber;
    }
}
