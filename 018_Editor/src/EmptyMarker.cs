/// <summary>
/// Class with no fields and an empty public constructor.
/// </summary>
internal sealed class EmptyMarker {
    public EmptyMarker() {
    }
}
