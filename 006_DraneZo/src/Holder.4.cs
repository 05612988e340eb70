/// <summary>
/// Sealed ngu subtype that adds one mutable Parent reference, which is itself an ngu.
/// </summary>
internal sealed class Holder : ngu
{
    internal ngu Parent;
}
