/// <summary>
/// Predicate that decides whether a ryy is accepted.
/// </summary>
internal interface IFilter
{
    bool Accept(ryy p0);
}
