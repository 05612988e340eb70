/// <summary>
/// Holds one static lookup key, read from StringTable when the type initializes.
/// </summary>
internal sealed class Constants
{
    public Constants()
    {
    }

    internal static readonly string LookupKey = StringTable.GetString(-301339269);
}
