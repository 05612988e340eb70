/// <summary>
/// Supplies colors as an array of uint values through one method.
/// </summary>
internal interface IColorTable
{
    uint[] GetColors();
}
