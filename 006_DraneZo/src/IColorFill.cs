/// <summary>
/// Fills the item at an index with a System.Drawing color and a float opacity.
/// </summary>
internal interface IColorFill
{
    void FillWithColor(int index, System.Drawing.Color color, float opacity);
}
