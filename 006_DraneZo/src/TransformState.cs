/*
 * Mutable value type that groups edges, flags, scale, rotation, opacity, spacing and two matrices,
 * Transform and InverseTransform. Assigning it copies every field.
 */
using DraneZo;

internal struct TransformState
{
    internal float Left;

    internal float Top;

    internal float Right;

    internal float Bottom;

    internal int Flags;

    internal float Scale;

    internal Matrix Transform;

    internal int Rotation;

    internal float Opacity;

    internal Matrix InverseTransform;

    internal float Spacing;
}
