/// <summary>
/// Declares a single check for whether padding is present.
/// </summary>
internal interface TableCellBase {
    bool HasPadding();
}
