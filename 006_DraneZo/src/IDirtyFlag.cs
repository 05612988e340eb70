/// <summary>
/// Single query reporting whether the implementing object is marked dirty.
/// </summary>
internal interface IDirtyFlag
{
    bool IsDirty();
}
