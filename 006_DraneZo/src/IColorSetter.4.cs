/// <summary>
/// Sets a System.Drawing color under an int key together with a float value.
/// </summary>
internal interface IColorSetter
{
  void SetColor(
    int p0,
    System.Drawing.Color p1,
    float p2);
}
