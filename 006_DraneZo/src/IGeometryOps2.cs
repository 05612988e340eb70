/// <summary>
/// Intersects two ncc values, either returning the result or writing it into a third ncc that is
/// passed in.
/// </summary>
internal interface IGeometryOps2
{
    ncc Intersect(ncc first, ncc second);
    void IntersectInto(ncc first, ncc second, ncc result);
}
