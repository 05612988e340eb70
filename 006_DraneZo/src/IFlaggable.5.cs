/// <summary>
/// Reports whether the object is flagged.
/// </summary>
internal interface IFlaggable {
  bool IsFlagged();
}
