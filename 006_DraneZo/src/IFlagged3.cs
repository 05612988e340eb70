/// <summary>
/// Holds three independent boolean flags, each with its own getter and setter.
/// </summary>
internal interface IFlagged3
{
  bool IsFlagOne();
  void SetFlagOne(bool value);
  bool IsFlagTwo();
  void SetFlagTwo(bool value);
  bool IsFlagThree();
  void SetFlagThree(bool value);
}
