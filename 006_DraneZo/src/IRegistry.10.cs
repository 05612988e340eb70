/*
 * Registry of attribute sinks and registrations that resolves a type resolver for a given type.
 */
using System;

internal interface IRegistry
{
	void AddItem(IAttributeSink item);

	void RemoveItem(IAttributeSink item);

	bool HasItems();

	void Register(IRegistration registration);

	ITypeResolver Resolve(Type type);
}
