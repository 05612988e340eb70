/// <summary>
/// Single Open method that returns an ljv.
/// </summary>
internal interface IDocumentSource2
{
    ljv Open();
}
