/// <summary>
/// Filter exposing a tag string and a predicate testing mzl items.
/// </summary>
internal interface IFilter2
{
    string GetTag();
    bool Matches(mzl item);
}
