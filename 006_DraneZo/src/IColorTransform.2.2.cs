/// <summary>
/// Maps an Element3 to a kvc result through its single method, Map.
/// </summary>
internal interface IColorTransform
{
    kvc Map(Element3 element);
}
