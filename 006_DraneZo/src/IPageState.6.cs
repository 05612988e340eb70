/// <summary>
/// Page state that reports dirty and loaded flags and returns a upb snapshot.
/// </summary>
internal interface IPageState
{
    bool IsDirty();
    bool IsLoaded();
    upb GetSnapshot();
}
