/*
 * Attribute type with no members, itself marked with ElementMarker.
 */
using System;

[ElementMarker]
internal sealed class ElementMarkerAttribute : Attribute
{
}
