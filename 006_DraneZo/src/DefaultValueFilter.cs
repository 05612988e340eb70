/// <summary>
/// Rejects a relation when the target's value equals the default for its source type, built by
/// Activator.CreateInstance, or null when byap fails; otherwise the base rule decides.
/// </summary>
internal sealed class DefaultValueFilter : ForwardingRule {
    private static object CreateDefault(System.Type type) {
        if (!BaseTypeProvider.byap(type)) {
            return null;
        }
        return System.Activator.CreateInstance(type);
    }
    public override bool AreRelated(IBindingInfo source, IBindingInfo target, IVisitorHost host) {
        if (object.Equals(target.GetValue(), CreateDefault(target.GetSourceType()))) {
            return false;
        }
        return base.AreRelated(source, target, host);
    }
}
