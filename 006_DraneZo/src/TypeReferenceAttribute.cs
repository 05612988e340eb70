/*
 * An attribute carrying one Type, fixed at construction and exposed as a readonly field.
 */
using System;

internal sealed class TypeReferenceAttribute(Type targetType) : System.Attribute
{
    public readonly Type TargetType = targetType;
}
