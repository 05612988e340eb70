/// <summary>
/// Returns an IImageFitter for an IDomName and an int index.
/// </summary>
internal interface IRowProvider
{
    IImageFitter GetRow(IDomName name, int index);
}
