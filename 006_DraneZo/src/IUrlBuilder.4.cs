/*
 * Builds a URL from scheme, host, path, query and fragment strings.
 */
using DraneZo;

internal interface IUrlBuilder
{
    IUrl BuildUrl(string scheme, string host, string path, string query, string fragment);
}
