/// <summary>
/// A record that holds another record in its inner field.
/// </summary>
internal sealed class RecordWrapper : RecordBase
{
    internal RecordBase inner;
}
