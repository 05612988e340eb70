/// <summary>
/// Has no fields or behavior beyond those inherited from object.
/// </summary>
internal sealed class EmptyMarker {
    public EmptyMarker() {
    }
}
