/*
 * Declares an empty attribute type that carries no data and is applied to itself.
 */
using System;

[MarkerAttribute]
internal sealed class MarkerAttribute : Attribute
{
    public MarkerAttribute() { }
}
