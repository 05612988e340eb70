/// <summary>
/// Reports hidden and locked states and accepts a title and a description.
/// </summary>
internal interface IVisibilityControl
{
  bool IsHidden();

  bool IsLocked();

  void SetTitle(string title);

  void SetDescription(string description);
}
