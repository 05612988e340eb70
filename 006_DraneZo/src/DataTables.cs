/// <summary>
/// Holds one process-wide short array; readonly fixes the reference, not its elements.
/// </summary>
internal static class DataTables
{
    public static readonly short[] Values;
}
