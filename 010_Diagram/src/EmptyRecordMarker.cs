/// <summary>
/// Stateless class whose only member is an empty public constructor.
/// </summary>
internal sealed class EmptyRecordMarker
{
    public EmptyRecordMarker()
    {
    }
}
