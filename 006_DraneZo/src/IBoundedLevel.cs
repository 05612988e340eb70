/// <summary>
/// Adds an integer level and an active flag to ITimeoutHolder.
/// </summary>
internal interface IBoundedLevel : ITimeoutHolder
{
  int GetLevel();

  void SetLevel(int level);

  bool IsActive();

  void SetActive(bool active);
}
