/// <summary>
/// Decides whether a cot item is accepted by returning true or false.
/// </summary>
internal interface INodeFilter
{
    bool Accept(cot item);
}
