/// <summary>
/// Empty class whose only member is an empty nested NestedMarker class.
/// </summary>
internal sealed class NestingContainer {

    public NestingContainer() {
    }

    internal sealed class NestedMarker {
    }
}
