/// <summary>
/// Reports whether a single flag is set.
/// </summary>
internal interface IHasFlag {
bool IsSet();
}
