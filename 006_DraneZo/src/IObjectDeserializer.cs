/*
 * Tries to build an object of a given type from a source, with a fallback function passed in.
 */
using System;

internal interface IObjectDeserializer
{
	bool TryDeserialize(IContentSource2 source, Type type, Func<IContentSource2, Type, object> fallback, out object result);
}
