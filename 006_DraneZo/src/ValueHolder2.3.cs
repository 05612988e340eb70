/// <summary>
/// An abstract getter and setter pair for a single reference-typed value of type T.
/// </summary>
internal abstract class ValueHolder2<T> where T : class {
    public abstract T GetValue();
    public abstract void SetValue(T value);
}
