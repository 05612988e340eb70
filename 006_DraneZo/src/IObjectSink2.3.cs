/// <summary>
/// Single-method sink that accepts an arbitrary object.
/// </summary>
internal interface IObjectSink2
{
    void Accept(object value);
}
