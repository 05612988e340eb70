/// <summary>
/// Applies an ncx item, an erd rule, or a nested nqe entry.
/// </summary>
internal interface IRuleApplier
{
    void Apply(global::ncx item);
    void ApplyRule(global::erd rule);
    void ApplyEntry(global::nqd.nqe entry);
}
