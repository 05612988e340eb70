/*
 * Reports a value, its runtime type, its declared type and its scalar style.
 */
using System;
internal interface ITypeInfoProvider {
    object GetValue();
    Type GetValueType();
    Type GetDeclaredType();
    ScalarStyle GetScalarStyle();
}
