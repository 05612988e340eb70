/*
 * Mutable layout struct with corner coordinates, mode, width, index, depth, offset and two Matrix
 * fields.
 */
using System;

using DraneZo;

internal struct PageLayoutInfo {
  internal float X0;
  internal float Y0;
  internal float X1;
  internal float Y1;

  internal int Mode;
  internal float Width;
  internal Matrix Matrix;

  internal int Index;

  internal float Depth;
  internal Matrix InverseMatrix;
  internal float Offset;
}
