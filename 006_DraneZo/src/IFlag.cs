/// <summary>
/// Single boolean state, reported by IsSet.
/// </summary>
internal interface IFlag {
  bool IsSet();
}
