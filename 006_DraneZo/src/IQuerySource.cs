/// <summary>
/// Query source contract that exposes a qwm query and a HasQuery check.
/// </summary>
internal interface IQuerySource
{
    qwm GetQuery();
    bool HasQuery();
}
