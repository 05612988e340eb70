/// <summary>
/// Supplies one DeflateSource value to callers through a single GetBody getter.
/// </summary>
internal interface IBodyProvider
{
    DeflateSource GetBody();
}
