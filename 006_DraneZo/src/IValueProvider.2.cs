/// <summary>
/// Cache entry and flushable source that returns a typed value through GetValue.
/// </summary>
internal interface IValueProvider<T> : ICacheEntry, IFlushable {
  [System.Runtime.CompilerServices.SpecialName]
  T GetValue();
}
