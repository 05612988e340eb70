/*
 * Script value accessor that adds a generic GetValue<T>, which still returns object.
 */
using System.Runtime.CompilerServices;

internal interface IGenericAccessor : IScriptValueAccessor, fyg
{
  object GetValue<T>();
}
