/*
 * Reports an integer kind code and the System.Type of its value.
 */
using System;

internal interface ITypedValue
{
    int GetKind();
    Type GetValueType();
}
