/// <summary>
/// Accepts a single object through one Accept method.
/// </summary>
internal interface IObjectSink
{
    void Accept(object p0);
}
