/*
 * Generic permission contract keyed by value descriptors and a subject of type T. Two queries
 * check one descriptor or a source and target pair, the pair also taking a PermissionTarget as
 * source; the other members assign, reassign between types, remove, register and unregister.
 */
using System;

internal interface IPermissionChecker<T>
{
	bool IsAllowed(IValueDescriptor descriptor, T subject);

	bool IsAllowedBetween(IValueDescriptor source, IValueDescriptor target, T subject);

	bool IsAllowedBetween(PermissionTarget source, IValueDescriptor target, T subject);

	void Assign(IValueDescriptor descriptor, T subject);

	void Reassign(IValueDescriptor descriptor, Type fromType, Type toType, T subject);

	void Remove(IValueDescriptor descriptor, T subject);

	void Register(IValueDescriptor descriptor, Type type, T subject);

	void Unregister(IValueDescriptor descriptor, T subject);
}
