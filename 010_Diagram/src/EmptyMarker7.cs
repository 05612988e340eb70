/// <summary>
/// Sealed class with only an empty public constructor and no state.
/// </summary>
internal sealed class EmptyMarker7
{

    public EmptyMarker7()
    {
    }
}
