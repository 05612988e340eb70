/// <summary>
/// Predicate that reports whether a given BaseBinder matches.
/// </summary>
internal interface IFilterPredicate {
    bool Matches(BaseBinder binder);
}
