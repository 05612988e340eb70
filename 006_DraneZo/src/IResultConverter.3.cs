/// <summary>
/// Converts an nsy into a zeh, as IConverter does into a gal.
/// </summary>
internal interface IResultConverter
{
    zeh Convert(nsy source);
}
