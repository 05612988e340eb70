/// <summary>
/// Generic sink whose Connect accepts a qbu&lt;T&gt;, with T constrained to ykg.
/// </summary>
internal interface IComponentSink<T> where T : ykg
{
    void Connect(qbu<T> component);
}
