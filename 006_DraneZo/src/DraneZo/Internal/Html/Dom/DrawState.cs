/*
 * Struct holding position, size, flags, angle, mode, scale, offset and two matrices; assignment
 * copies every field, so edits to a copy stay local.
 */
using System;

namespace DraneZo.Internal.Html.Dom
{
	internal struct DrawState
	{
		internal float X;
		internal float Y;
		internal float Width;
		internal float Height;
		internal int Flags;
		internal float Angle;
		internal DraneZo.Matrix Transform;

		internal int Mode;
		internal float Scale;
		internal DraneZo.Matrix Inverse;
		internal float Offset;
	}
}
