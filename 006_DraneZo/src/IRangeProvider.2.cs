/// <summary>
/// Reports the integer minimum and maximum of a range.
/// </summary>
internal interface IRangeProvider {
    int GetMinimum();
    int GetMaximum();
}
