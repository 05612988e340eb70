/// <summary>
/// Supplies primary and secondary values, start and end tints and shades, row and column counts,
/// and left and right paddings.
/// </summary>
internal interface IStyleSource
{
    zxp GetPrimary();
    zxp GetSecondary();
    iub GetStartTint();
    iub GetEndTint();
    iub GetStartShade();
    iub GetEndShade();
    int GetRowCount();
    int GetColumnCount();
    int GetLeftPadding();
    int GetRightPadding();
}
