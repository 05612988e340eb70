/// <summary>
/// Exposes an href, a host name and a FontInfo location.
/// </summary>
internal interface IUriSource
{
    string GetHref();

    string GetHostName();

    FontInfo GetLocation();
}
