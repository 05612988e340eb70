/// <summary>
/// Abstract generic pool of reference types with Current and Release members.
/// </summary>
internal abstract class ObjectPool<T> : iek<T> where T : class
{
    #region Contracted methods

    public abstract T Current();
    public abstract bool Release(T item);

    #endregion
}
