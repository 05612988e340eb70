using Aspose.Diagram;

/// <summary>
/// Has no members.
/// </summary>
internal sealed class EmptyMarker3

{
    public EmptyMarker3()
    {
    }
}
