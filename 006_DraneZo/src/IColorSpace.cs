/// <summary>
/// Color-space contract that reports support, converts three components into a caller-supplied
/// result array, converts whole rows or grids, gives default values and accepts a
/// System.Drawing.Color.
/// </summary>
internal interface IColorSpace {
  bool IsSupported();
  void Convert(float c1, float c2, float c3, float[] result);
  float[][][] ConvertRows(float c1, float c2, float c3, float c4, int width, int height, float[][][] result);
  float[][] ConvertRow(float c1, float c2, float c3, int length, float[][] source, float[][] result);
  float[] GetDefault(bool normalized);
  void SetColor(System.Drawing.Color color);
}
