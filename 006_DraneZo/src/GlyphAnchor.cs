/*
 * Mutable struct with three internal fields; assigning it copies all three, so changes made to a
 * copy do not reach the original.
 */
using System;

internal struct GlyphAnchor
{
    internal RenderState State;
    internal float Offset;
    internal int Index;
}
