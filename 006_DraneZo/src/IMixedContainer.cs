/// <summary>
/// Combines dynamic invocation with IMarker and adds a generic GetValue that still returns object.
/// </summary>
internal interface IMixedContainer : IDynamicInvoker, IMarker
{
    object GetValue<T>();
}
