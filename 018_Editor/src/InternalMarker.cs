/// <summary>
/// A BaseMarker subclass whose only member is an internal parameterless constructor, limiting
/// creation to this assembly.
/// </summary>
internal sealed class InternalMarker : BaseMarker
{
    internal InternalMarker()
    {
    }
}
