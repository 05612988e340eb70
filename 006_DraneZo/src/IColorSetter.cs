/// <summary>
/// Sets a color and an opacity at an integer index.
/// </summary>
internal interface IColorSetter
{
void SetColor(int index, System.Drawing.Color color, float opacity);
}
