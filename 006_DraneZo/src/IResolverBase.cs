/// <summary>
/// Abstract resolver producing a ResolvedValue of T from a keyed store of classes.
/// </summary>
internal abstract class IResolverBase {
    public abstract ResolvedValue<T> Resolve<T>(IKeyedStore<T> store) where T : class;
}
