/// <summary>
/// Holds a jagged array of byte tables, and each table may differ in length.
/// </summary>
internal sealed class ControlValueTables {
    internal byte[][] Tables;
}
