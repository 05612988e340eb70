/// <summary>
/// Integer value that can be read and set.
/// </summary>
internal interface ICounter {
  int GetValue();
  void SetValue(int value);
}
