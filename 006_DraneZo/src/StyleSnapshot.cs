/*
 * Value snapshot pairing a matrix bundle with a scale and an integer index.
 */
using System;

internal struct StyleSnapshot
{
  internal MatrixBundle Matrices;
  internal float Scale;
  internal int Index;
}
