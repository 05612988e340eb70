/// <summary>
/// Base applier of style to a target, applied recursively when requested.
/// </summary>
internal abstract class StyleApplierBase
{
    internal abstract void Apply(StyleTarget target, bool recursive);
}
