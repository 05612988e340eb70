/// <summary>
/// Class handle with getter and setter pairs for the enabled, visible and locked states.
/// </summary>
interface IToggleable2<T> : IClassHandle<T> where T : class {
  bool IsEnabled();
  void IsEnabled(bool value);
  bool IsVisible();
  void IsVisible(bool value);
  bool IsLocked();
  void IsLocked(bool value);
}
