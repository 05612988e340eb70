/*
 * Holds one gradient stop as internal fields: its color data, a float offset and an int index.
 */
using System;

struct GradientStop
{
    internal TextStateData Color;
    internal float Offset;
    internal int Index;
}
