/// <summary>
/// Turns an arbitrary object into a WrappedObject through a single Wrap call.
/// </summary>
internal interface IObjectWrapper
{
    WrappedObject Wrap(object value);
}
