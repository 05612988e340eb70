/// <summary>
/// Abstract predicate whose subclasses decide whether a given ColorOptions value matches.
/// </summary>
internal abstract class ConditionBase
{
    public abstract bool Matches(ColorOptions options);
}
