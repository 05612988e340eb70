/// <summary>
/// Abstract base that leaves GetCount, Copy and typed Equals to subclasses. Clone returns Copy.
/// Object Equals is true for the same reference and false for a non-T object. Any other argument,
/// null included, goes to the typed Equals.
/// </summary>
internal abstract class EquatableBase<T> : OptionBaseRecord, IOptionComparer<T>, ICounterSet, IItemCounter, ICloneableSource<T>, System.ICloneable, System.IEquatable<T>
{
    public abstract int GetCount();

    public abstract T Copy();

    public abstract bool Equals(T other);

    object System.ICloneable.Clone()
    {
        return Copy();
    }

    public override bool Equals(object obj)
    {
        if ((object)this == obj) {
            return true;
        }

        if (obj != null && !(obj is T)) {
            return false;
        }

        return Equals((T)obj);
    }
}
