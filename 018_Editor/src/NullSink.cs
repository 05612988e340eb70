/// <summary>
/// An empty class whose only member is a public parameterless constructor.
/// </summary>
internal sealed class NullSink
{
    public NullSink() { }
}
