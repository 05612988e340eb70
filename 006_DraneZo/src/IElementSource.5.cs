/// <summary>
/// Binder that can also look up an mci element from any object key.
/// </summary>
internal interface IElementSource: IBinder2 {
  mci GetElement(object key);
}
