/// <summary>
/// Handles items either typed as T or passed as plain objects.
/// </summary>
internal interface IHandler<T> {
  void Handle(T item);
  void HandleObject(object item);
}
