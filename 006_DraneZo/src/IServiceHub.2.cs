/// <summary>
/// Central access point for fonts, logging, a cache, headers, a registry and a session.
/// </summary>
internal interface IServiceHub
{
    wio GetFontSet();
    ldq GetLogger();
    abgl GetCache();
    uvv GetHeaders();
    qkv<wlz> GetRegistry();
    kbv GetSession();
}
