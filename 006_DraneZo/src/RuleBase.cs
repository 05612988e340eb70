/// <summary>
/// Base for named rules that test whether a DOM element matches, given a document writer.
/// </summary>
internal abstract class RuleBase
{
    public abstract string GetName();
    public abstract bool Matches(IDomCollection element, IDocumentWriter writer);
}
