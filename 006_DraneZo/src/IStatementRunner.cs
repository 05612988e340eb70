/// <summary>
/// Matches, Resolve and Assign take the same target type, but nothing here requires Matches to be
/// checked before Resolve.
/// </summary>
internal interface IStatementRunner
{
    Brush2 Compute();

    void Assign(axw target, rrx value);

    bool Matches(axw target);

    rrx Resolve(axw target);
}
