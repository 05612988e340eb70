/// <summary>
/// Record container that creates PackedHeader2 children and reports record type 2.
/// </summary>
internal sealed class DefaultHostFactory : RecordContainer
{
    protected override BinaryRecord10 CreateChild()
    {
        return new PackedHeader2();
    }

    protected override ushort GetRecordType()
    {
        return 2;
    }
}
