/// <summary>
/// Holds a single shared path pattern as a static read-only field.
/// </summary>
internal sealed class ConstantsHolder
{
    internal static class Constants
    {
        public static readonly PathPattern Tag =
            new PathPattern("Handle_legacy_tables");
    }
}
