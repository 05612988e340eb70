/// <summary>
/// Dynamic invoker whose generic GetValue returns an object for the given type argument.
/// </summary>
internal interface IObjectAccessor : IDynamicInvoker, IMarker
{
    object GetValue<T>();
}
