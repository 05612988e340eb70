/// <summary>
/// Single setter for a float line width, with no matching getter.
/// </summary>
internal interface ILineWidthSettable
{
  void SetLineWidth(float value);
}
