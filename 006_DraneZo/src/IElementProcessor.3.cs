/// <summary>
/// Contract whose one Process method handles a ProcessedElement and returns nothing.
/// </summary>
internal interface IElementProcessor
{
    void Process(ProcessedElement element);
}
