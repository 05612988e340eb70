/// <summary>
/// Predicate deciding whether a given attribute node passes this filter.
/// </summary>
internal interface IAttributeFilter {
    bool Matches(AttributeNode node);
}
