/*
 * Reports an integer size together with a CLR Type.
 */
using System;

internal interface ITypeInfo {
    int Size();
    Type ClrType();
}
