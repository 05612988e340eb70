/*
 * Describes a value: the object itself, its type, its declaring type and a layout descriptor.
 */
using System;

internal interface IValueDescriptor
{
    object GetValue();

    Type GetValueType();

    Type GetDeclaringType();
    LayoutInfo GetDescriptor();
}
