/*
 * Describes reflection metadata for a member: its type name, declaring and reflected types,
 * priority, a ScalarStyle accessor, and generic attribute lookup. It also resolves and assigns
 * values on a given instance.
 */
using System;

internal interface IReflectionInfo
{
	string GetTypeName();

	bool IsEnabled();

	Type GetDeclaringType();

	Type GetReflectedType();

	void SetDeclaringType(Type type);

	int GetPriority();

	void SetPriority(int priority);

	ScalarStyle GetAccessor();

	void SetAccessor(ScalarStyle accessor);

	T GetAttribute<T>() where T : Attribute;

	ITypeMapper Resolve(object instance);

	void Assign(object instance, object value);
}
