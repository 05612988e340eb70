/*
 * A StyleRule that is also a named, enumerable set of StyleRule items, with an array of
 * PropertyEntry values and removal by name.
 */
using System.Collections.Generic;


#nullable disable
#pragma warning disable CS1591
internal interface IPropertyCollection : StyleRule, IXmlNodeHolder, IMyqList, IEnumerable<StyleRule>, System.Collections.IEnumerable
{
  StyleRule this[string name] { get; }

  PropertyEntry[] GetItems();

  void Remove(string name);
}
