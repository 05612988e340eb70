/// <summary>
/// Exposes a uxu state and a wsi storage.
/// </summary>
internal interface IStateHost
{
    uxu GetState();

    wsi GetStorage();
}
