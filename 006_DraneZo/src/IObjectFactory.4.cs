/// <summary>
/// Creates DOM elements and wrappers from a context and properties, and keyed objects from a key
/// plus either a string or an object value.
/// </summary>
internal interface IObjectFactory
{
    DomElement CreateObject(DocumentContext context, ElementProperties properties);
    WrapperElement CreateWrapper(DocumentContext context, ElementProperties properties);
    KeyedObject CreateFromKey(ObjectKey key, string value);
    KeyedObject CreateFromKey(ObjectKey key, object value);
}
