/// <summary>
/// Adds and removes IValueSetter listeners.
/// </summary>
internal interface IListenerRegistry {
  void AddListener(IValueSetter listener);
  void RemoveListener(IValueSetter listener);
}
