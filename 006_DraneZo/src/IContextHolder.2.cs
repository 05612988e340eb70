/// <summary>
/// Returns its context as a plain object but sets it from an IObjectSink, so the getter and setter
/// use different types.
/// </summary>
internal interface IContextHolder
{
    object GetContext();

    void SetContext(IObjectSink sink);
}
