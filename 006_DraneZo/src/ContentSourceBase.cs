/// <summary>
/// Abstract base whose subclasses must supply their content as an item sequence of binary values.
/// </summary>
internal abstract class ContentSourceBase
{
    internal abstract ItemSequence<IBinaryValue> GetItems();
}
