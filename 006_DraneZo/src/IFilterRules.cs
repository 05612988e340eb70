/// <summary>
/// Collects include and exclude patterns given as strings.
/// </summary>
internal interface IFilterRules
{
    void AddInclude(string pattern);

    void AddExclude(string pattern);
}
