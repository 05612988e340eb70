/// <summary>
/// Single-method contract that converts an nsy into a gal.
/// </summary>
internal interface IConverter
{
    gal Convert(nsy source);
}
