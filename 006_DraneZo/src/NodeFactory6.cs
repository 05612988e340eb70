/// <summary>
/// Static helpers that build a Node7 from a value, from its parameterless constructor, or around
/// ExportException's unsupported-operation exception.
/// </summary>
internal abstract class NodeFactory6 : Node7<object>
{
    public static Node7<T> CreateDefault<T>() where T : class
    {
        return new Node7<T>(ExportException.CreateUnsupported());
    }

    public static Node7<T> Create<T>() where T : class
    {
        return new Node7<T>();
    }

    public static Node7<T> CreateFrom<T>(T value) where T : class
    {
        return new Node7<T>(value);
    }
}
