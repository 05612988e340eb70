/// <summary>
/// A class with no state and only an empty public constructor.
/// </summary>
internal sealed class EmptyMarker2 {
    public EmptyMarker2() {
    }
}
