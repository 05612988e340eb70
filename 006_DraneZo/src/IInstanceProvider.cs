/// <summary>
/// Creates instances and tracks integer index slots as valid, free or released, with generic Cast
/// and CastMap.
/// </summary>
internal interface IInstanceProvider : IInstanceBase, IInstanceSource
{
    object Cast<TItem>();
    object CastMap<TKey, TValue>();
    int GetIndex(int position);
    bool IsValid(int index);
    bool IsFree(int index);
    void Release(int index);
    object Create();
}
