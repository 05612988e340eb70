/*
 * Registers a jqd owner with two string-keyed wkp maps, bindings and defaults.
 */
using System.Collections.Generic;

internal interface IBindingRegistry
{
  [tuh(true)]
  void Register(jqd owner, IDictionary<string, wkp> bindings, IDictionary<string, wkp> defaults);
}
