/// <summary>
/// Contract whose only member returns an ILogger2 instance.
/// </summary>
interface IContentSource
{
    ILogger2 GetLogger();
}
