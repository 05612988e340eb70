/// <summary>
/// Resolution attempts report success as a bool and hand back results through out or ref
/// parameters.
/// </summary>
internal interface ITryResolver {
    bool TryResolve(muc context, aacs reference, out abdt result);
    bool TryResolveRef(muc context, aacs reference, ref abdt result);
    bool TryResolveObject(muc context, object value, out abdt result);
    bool IsResolved(abdt result);
}
