/// <summary>
/// Empty type with only a public parameterless constructor.
/// </summary>
internal sealed class ReservedMarker {
    public ReservedMarker() {
    }
}
