/// <summary>
/// Abstract integer-to-integer mapping that subclasses implement through Transform.
/// </summary>
internal abstract class Transformer3 {
    public abstract int Transform(int value);
}
