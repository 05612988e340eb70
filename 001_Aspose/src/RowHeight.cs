/// <summary>
/// Holds a Start and End pair and an IsCustom flag as plain fields.
/// </summary>
internal sealed class RowHeight {
    internal int Start;
    internal int End;
    internal bool IsCustom;
    internal RowHeight() {
    }
}
