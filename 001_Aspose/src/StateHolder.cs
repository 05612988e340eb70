/// <summary>
/// Pairs a ColorRecordType kind, initially its default, with an untyped value.
/// </summary>
internal sealed class StateHolder
{
    internal ColorRecordType Kind;

    internal object Value;

    internal StateHolder()
    {
        Kind = default(ColorRecordType);
    }
}
