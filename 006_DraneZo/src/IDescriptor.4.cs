/*
 * Describes a value: the value itself, its base and declared types, and a ScalarStyle.
 */
using System;

internal interface IDescriptor
{
	object GetValue();

	Type GetBaseType();

	Type GetDeclaredType();

	ScalarStyle GetInfo();
}
