/// <summary>
/// Holds one shared, read-only key name resolved through StringLookup.
/// </summary>
internal sealed class FieldKeys
{
    internal static class Names
    {
        public static readonly KeyName Value = new KeyName(StringLookup.Get(-1126612269));
    }
}
