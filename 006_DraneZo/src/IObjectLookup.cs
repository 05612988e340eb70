/// <summary>
/// Try-pattern lookup of an ArrayDimension by Page3 and object key; the out result must be assigned
/// even when nothing is found.
/// </summary>
internal interface IObjectLookup
{
    bool TryFind(Page3 page, object key, out ArrayDimension result);
}
