/*
 * Reads a property value together with its value type, declaring type and ScalarStyle.
 */
using System;

internal interface IPropertyAccessor {
    object GetValue();
    Type GetValueType();
    Type GetDeclaringType();
    ScalarStyle GetBinder();
}
