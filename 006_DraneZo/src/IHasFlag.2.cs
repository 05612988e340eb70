/// <summary>
/// Reports whether the object is flagged.
/// </summary>
interface IHasFlag {
  bool IsFlagged();
}
