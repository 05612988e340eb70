/// <summary>
/// Getter and setter pair for a single boolean active flag.
/// </summary>
internal interface IActivatable
{
  bool GetActive();

  void SetActive(bool value);
}
