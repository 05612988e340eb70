/// <summary>
/// Exposes a single static instance, created when the type initializes, through GetShared.
/// </summary>
internal sealed class EfbSingletonHolder : SingletonBase<EmptyMarker>
{
    private static readonly EfbSingletonHolder shared = new EfbSingletonHolder();

    public static EfbSingletonHolder GetShared()
    {
        return shared;
    }
}
