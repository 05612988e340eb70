/// <summary>
/// Symbols's nested Symbol enumeration offers two shared read-only instances, Open and Close, each
/// made from a clm.aull string.
/// </summary>
internal sealed class Symbols : ElementBase, IDescribable, IAnnotatable, IMarkable
{
    public sealed class Symbol : EnumerationBase
    {
        public static readonly Symbol Open = new Symbol(
            clm.aull(-530983673));

        public static readonly Symbol Close = new Symbol(
            clm.aull(-530987316));
    }
}
