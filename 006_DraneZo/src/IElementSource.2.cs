/// <summary>
/// Exposes an element, a name and a fragment from one object.
/// </summary>
internal interface IElementSource : swz, IObject, IDisposableHost {
    lws GetElement();
    IPdfParent GetName();
    ISpfList GetFragment();
}
