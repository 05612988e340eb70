/// <summary>
/// Value holder whose plain value is a string; Get&lt;T&gt; returns object, and IsNull tests for
/// null.
/// </summary>
internal interface IKeyedValue : IDynamicInvoker, IMarker
{
    object     Get<T>();
    bool     IsNull();
    string     GetValue();
}
