/// <summary>
/// Base class whose subclasses map one int to another.
/// </summary>
internal abstract class Resolver {
    public abstract int Resolve(int value);
}
