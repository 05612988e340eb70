/*
 * Script value accessor that adds a keyed generic getter and a getter for the default value.
 */
using System.Runtime.CompilerServices;

internal interface IKeyedAccessor : IScriptValueAccessor, fyg
{
  object GetKeyedValue<TKey, TValue>();

  object GetDefaultValue();
}
