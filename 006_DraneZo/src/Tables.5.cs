/// <summary>
/// Holds four fixed bmm defaults, each built from a looked-up string during type initialization of
/// Defaults.
/// </summary>
internal sealed class Tables
{
    internal static class Defaults
    {
        public static readonly bmm Primary = new bmm(ResourceLookup.etmo(487079646));

        public static readonly bmm Secondary = new bmm(ResourceLookup.etmo(487189498));

        public static readonly bmm Tertiary = new bmm(ResourceLookup.etmo(487189397));

        public static readonly bmm Quaternary = new bmm(ResourceLookup.etmo(487189425));
    }
}
