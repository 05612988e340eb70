/// <summary>
/// Single-query contract: IsDirty reports the implementer's dirty flag.
/// </summary>
internal interface IDirtyCheck
{
    bool IsDirty();
}
