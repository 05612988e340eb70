/*
 * Value struct bundling edge coordinates, flags, width, mode, opacity, weight and two Matrix
 * fields.
 */
using DraneZo;
internal struct RenderState{internal float Left,Top,Right,Bottom;internal int Flags;internal float Width;internal DraneZo.Matrix Transform;internal int Mode;internal float Opacity;internal DraneZo.Matrix InverseTransform;internal float Weight; }
