/// <summary>
/// Declares a factory that builds an AzoObject from string pairs, and a static table of shorts.
/// </summary>
internal interface IAzoFactory {
    AzoObject Create(System.Collections.Generic.Dictionary<string, string> values);
}
internal static class Tables2 {
    public static readonly short[] Table;
}
