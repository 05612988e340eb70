/// <summary>
/// ParseDouble turns a string into a double.
/// </summary>
internal interface IFloatParser
{
    double ParseDouble(string p0);
}
