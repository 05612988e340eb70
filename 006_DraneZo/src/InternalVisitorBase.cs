/// <summary>
/// Visitor base whose Visit for RecordEntry is internal abstract, so only types in the same
/// assembly can derive from it concretely.
/// </summary>
abstract class InternalVisitorBase : VisitorRoot
{
    abstract internal void Visit(RecordEntry entry);
}
