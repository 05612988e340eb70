/// <summary>
/// Contract reporting whether a single flag on the object is set.
/// </summary>
internal interface IFlagged {
  bool IsFlagSet();
}
