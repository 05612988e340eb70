/// <summary>
/// Resolver whose resource name is the fixed string "VI".
/// </summary>
internal sealed class TitleNode : ValueResolver5
{
    protected override string GetResourceName()
    {
        return "VI";
    }
}
