using DraneZo;

internal interface IAutoTaggingProcessor
{
    /// <summary>
    /// Nothing is returned, so any outcome shows only in the document passed in or as an exception.
    /// </summary>
    void Process(Document document, AutoTaggingSettings settings);
}
