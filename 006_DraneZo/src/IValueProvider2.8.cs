/*
 * Supplies a value with its value type, declared type and a ScalarStyle converter.
 */
using System;

internal interface IValueProvider2
{
	object GetValue();

	Type GetValueType();

	Type GetDeclaredType();

	ScalarStyle GetConverter();
}
