/// <summary>
/// Gets, updates, wraps and releases script objects for a host; each of these returns its success
/// as a bool.
/// </summary>
internal interface IScriptObjectBinder
{
    bool TryGet(Host host, BindingKey key, out IScriptObject result);
    
    bool TryUpdate(Host host, BindingKey key, ref IScriptObject result);
    
    bool TryWrap(Host host, object value, out IScriptObject result);
    
    bool Release(IScriptObject target);
}
