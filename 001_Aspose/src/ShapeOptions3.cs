/// <summary>
/// Abstract base with a boolean flag, a set of names, and a hook that applies names from a
/// DataSource.
/// </summary>
internal abstract class ShapeOptions3 {
    public abstract void SetFlag(bool value);
    public abstract bool GetFlag();
    public abstract System.Collections.Generic.ISet<string> GetNames();
    public abstract void ApplyNames(DataSource source, System.Collections.Generic.ISet<string> names);
    protected ShapeOptions3() {
    }
    /// <summary>
    /// Makes a shallow copy through MemberwiseClone, so reference fields in subclasses point to the
    /// same objects in both copies.
    /// </summary>
    public virtual object Clone() {
        return MemberwiseClone();
    }
}
