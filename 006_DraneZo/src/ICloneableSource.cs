/// <summary>
/// Adds a typed GetClone returning T alongside ICloneable's untyped Clone, so callers can skip the
/// cast.
/// </summary>
internal interface ICloneableSource<T> : global::System.ICloneable
{

    T GetClone();
}
