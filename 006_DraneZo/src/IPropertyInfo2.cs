/*
 * Reflection-style property descriptor giving the name, a read-only flag, types, an index and an
 * accessor. It also provides attribute lookup and getting and setting the value on a target
 * object.
 */
using System;

internal interface IPropertyInfo2
{
	string GetName();
	bool IsReadOnly();
	Type GetPropertyType();
	Type GetDeclaringType();
	void SetPropertyType(Type type);
	int GetIndex();
	void SetIndex(int index);
	ScalarStyle GetAccessor();
	void SetAccessor(ScalarStyle accessor);
	/// <summary>
	/// Generic lookup limited to subclasses of Attribute.
	/// </summary>
	T GetAttribute<T>() where T : Attribute;
	IValueHolder2 GetValue(object target);
	void SetValue(object target, object value);
}
