/*
 * Describes a value by its value type, its declared type and a ScalarStyle converter.
 */
using System;

internal interface ITypeDescriptor
{
    object GetValue();
    Type GetValueType();
    Type GetDeclaredType();
    ScalarStyle GetConverter();
}
