using DraneZo;
using System;
using System.Collections.Generic;
/// <summary>
/// Pairs a value provider with a function mapping an object to string keys.
/// </summary>
internal interface IKeyProvider
{
  IValueProvider GetProvider();

  Func<object, IEnumerable<string>> GetKeysSelector();
}
