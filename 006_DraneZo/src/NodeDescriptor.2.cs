/// <summary>
/// An abstract base that requires a title, a summary, a keyword and an availability test.
/// </summary>
internal abstract class NodeDescriptor
{
    public abstract string GetTitle();

    public abstract string GetSummary();

    public abstract string GetKeyword();

    public abstract bool IsAvailable();
}
