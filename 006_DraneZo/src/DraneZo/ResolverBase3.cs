/*
 * Abstract base that turns a typed value source into a provider, for reference types only.
 */
namespace DraneZo;

internal abstract class ResolverBase3
{
    public abstract ProviderBase<T> Resolve<T>(IValueSource3<T> source) where T : class;
}
