/// <summary>
/// Returns a paint target, either with no arguments or for a given target.
/// </summary>
internal interface IPropertyAccessor
{
    IPaintTarget GetTarget();
    IPaintTarget GetTarget(IPaintTarget target);
}
