/// <summary>
/// Tries to resolve a Type in an arm context, given a fallback function; the Try pattern returns
/// false when nothing is resolved.
/// </summary>
internal interface ITypeResolver
{
    bool TryResolve(arm context, System.Type type, System.Func<arm, System.Type, object> fallback, out object result);
}
