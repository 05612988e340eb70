/// <summary>
/// Abstract resolver that turns an IRepository of a reference type T into a ValueProvider of T.
/// </summary>
internal abstract class ResolverBase2
{
	public abstract ValueProvider<T> Resolve<T>(IRepository<T> repository) where T : class;
}
