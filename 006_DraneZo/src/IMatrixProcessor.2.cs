/*
 * Float-based processor that fills, transforms and interpolates value arrays, returns weights and
 * takes a System.Drawing color. HasData reports whether it holds data.
 */
using System.Drawing;

internal interface IMatrixProcessor
{
  bool HasData();

  void Fill(float x, float y, float z, float[] target);

  float[][][] Transform(float x, float y, float width, float height, int columns, int rows, float[][][] values);

  float[][] Interpolate(float x, float y, float width, int count, float[][] source, float[][] target);

  float[] GetWeights(bool normalized);

  void SetColor(Color color);
}
