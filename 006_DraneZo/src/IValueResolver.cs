/*
 * Resolves an object of a given type during deserialization and receives the next resolver in the
 * chain.
 */
using System;

internal interface IValueResolver
{
	object Resolve(DeserializeContext context, Type type, ServiceContainer services, IValueResolver next);
}
