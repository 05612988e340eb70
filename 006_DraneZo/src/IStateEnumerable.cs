/// <summary>
/// State source that also yields a typed value provider as its enumerator.
/// </summary>
internal interface IStateEnumerable<T0> : IStateSource
{
  IValueProvider3<T0> GetEnumerator();
}
