/// <summary>
/// Exposes one boolean query, IsDirty, for the implementer's dirty state.
/// </summary>
internal interface IDirtyState
{
    bool IsDirty();
}
