/// <summary>
/// Two TryResolve overloads fill a ref result and report success.
/// </summary>
internal interface IRefResolver {
    bool TryResolve(IElement element, ref wus result);
    bool TryResolve(IElement element, ref hfj result);
}
