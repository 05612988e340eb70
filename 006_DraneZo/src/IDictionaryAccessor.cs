/*
 * Injectable, configurable accessor. Its generic GetItem over TKey and TValue takes no arguments
 * and returns object, and GetObject returns a plain object.
 */
using System.Runtime.CompilerServices;

internal interface IDictionaryAccessor : IInjectable, IConfigurable2
{
	object GetItem<TKey, TValue>();

	object GetObject();
}
