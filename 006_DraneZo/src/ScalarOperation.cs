/// <summary>
/// An abstract integer operation in which each subclass maps one int to another through Apply.
/// </summary>
internal abstract class ScalarOperation {
    public abstract int Apply(int value);
}
