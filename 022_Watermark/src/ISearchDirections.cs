/// <summary>
/// Exposes two read-only search criteria, named Right and Left.
/// </summary>
internal interface ISearchDirections
{
    GalnoRas.Watermark.Search.SearchCriteria.SearchCriteria Right { get; }
    GalnoRas.Watermark.Search.SearchCriteria.SearchCriteria Left { get; }
}
