/// <summary>
/// Creates a puc from a string.
/// </summary>
internal interface IPageFactory
{
    puc Create(string p0);
}
