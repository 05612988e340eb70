/*
 * Disposable source of a tile buffer with its row and column counts and its left and top position.
 */
using System;

interface ITileSource : IDisposable {
  TileBuffer Source();
  int Rows();
  int Columns();
  float Left();
  float Top();
}
