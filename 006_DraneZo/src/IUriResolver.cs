/*
 * Base URI that can be read and set, plus the CultureInfo in use.
 */
using System.Globalization;

internal interface IUriResolver
{
    string GetBaseUri();

    void SetBaseUri(string baseUri);

    CultureInfo GetCulture();
}
