/// <summary>
/// Resolver that wraps any object into a WrappedValue through its single Wrap call.
/// </summary>
internal interface IWrapper :
    IResolver
{
    WrappedValue Wrap(object p0);
}
