/// <summary>
/// Resolves an object from aahu, a Type and aarr, and also takes another IValueResolver.
/// </summary>
interface IValueResolver
{
    object Resolve(aahu bundle, System.Type type, aarr data, IValueResolver snapshot);
}
