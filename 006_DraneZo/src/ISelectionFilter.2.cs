/// <summary>
/// Select takes a Boolean and an ITransformer and returns an swx.
/// </summary>
internal interface ISelectionFilter
{
    swx Select(System.Boolean p0, ITransformer p1);
}
