using System.Collections;
using System.Collections.Generic;
/// <summary>
/// Enumerable sequence of T0 that can append an item and pop one.
/// </summary>
internal interface ICollectionList<T0> : IEnumerable<T0>, IEnumerable
{
  void Append(T0 value);

  T0 Pop();
}
