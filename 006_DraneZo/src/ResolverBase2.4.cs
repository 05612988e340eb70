/// <summary>
/// An abstract IValueSource3 for reference types that produces a T and tests whether it accepts a
/// given T.
/// </summary>
internal abstract class ResolverBase2<T> : IValueSource3<T> where T : class {
    public abstract T Produce();
    public abstract bool Accepts(T value);
}
