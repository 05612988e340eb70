/// <summary>
/// A single Convert method that turns an hcb into a gkf.
/// </summary>
internal interface IConverter
{
    gkf Convert(hcb p0);
}
