/*
 * Declares an empty marker attribute whose own declaration carries that same attribute.
 */
using System;

[ConverterMarker]
internal sealed class ConverterMarkerAttribute : Attribute
{
}
