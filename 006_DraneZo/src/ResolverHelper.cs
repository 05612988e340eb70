/// <summary>
/// Returns null for a null provider, else the provider's CreateMap result for TKey and TValue.
/// </summary>
internal sealed class ResolverHelper
{
    public static object Resolve<TKey, TValue>(IMapProvider map)
    {
        if (map == null)
        {
            return null;
        }

        return map.CreateMap<TKey, TValue>();
    }
}
