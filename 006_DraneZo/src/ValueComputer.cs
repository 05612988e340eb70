/// <summary>
/// Base for int-to-int computations, with Compute defined by subclasses.
/// </summary>
internal abstract class ValueComputer {
    public abstract int Compute(int value);
}
