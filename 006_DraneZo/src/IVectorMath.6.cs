/// <summary>
/// Combines two ncc values, either returning the result or writing it into a third.
/// </summary>
internal interface IVectorMath
{
    ncc Combine(ncc p0, ncc p1);
    void CombineInto(ncc p0, ncc p1, ncc p2);
}
