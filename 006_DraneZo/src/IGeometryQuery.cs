/// <summary>
/// Bounds lookup for an Element2, filling a ref IHolder2 or NodeMatch.
/// </summary>
internal interface IGeometryQuery
{
    bool TryGetBounds(Element2 element, ref IHolder2 holder);

    bool TryGetBounds(Element2 element, ref NodeMatch match);
}
