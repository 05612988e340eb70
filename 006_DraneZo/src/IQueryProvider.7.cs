internal abstract class IQueryProvider
{
    /// <summary>
    /// Declared as an abstract class, so implementers must inherit from it rather than implement
    /// it.
    /// </summary>
    public abstract ValueHolderBase<T> Query<T>(IComparableHolder<T> holder) where T : class;
}
