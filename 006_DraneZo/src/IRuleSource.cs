/// <summary>
/// Returns an array of rox rules for a drh.
/// </summary>
internal interface IRuleSource
{
    rox[] GetRules(drh p0);
}
