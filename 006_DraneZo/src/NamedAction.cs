/*
 * Pairs a resource name with an action; Apply and Reset are both empty, so the object only carries
 * the two stored values.
 */
#pragma warning disable CS8981
#pragma warning disable CS0169
#pragma warning disable CS0414
#pragma warning disable CS0649
#pragma warning disable CS1591

internal sealed class NamedAction : ResourceBase
{
    public NamedAction(string name, ActionBase3 range)
    {
        resourceName = name;
        resourceAction = range;
    }

    public override void Apply(ActionBase3 action)
    {
    }

    public override void Reset()
    {
    }
}
