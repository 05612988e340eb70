/*
 * Keeps IPdfPage values under string names: set, test, get, find or take them by name, optionally
 * with Criteria, and list every entry as string-pair lists keyed by name.
 */
using System.Collections.Generic;
internal interface ICookieJar
{
    Dictionary2<string, List<KeyValuePair<string, string>>> GetCookies();
    void SetCookie(string name, IPdfPage page);
    bool HasCookie(string name, Criteria criteria);
    bool HasCookie(string name);
    IPdfPage GetCookie(string name, Criteria criteria);
    IPdfPage GetCookie(string name);
    IPdfPage FindCookie(string name);
    IPdfPage TakeCookie(string name);
    IPdfPage LookupCookie(Locator locator);
    IDocumentContext3 GetPolicy(string name);
}
