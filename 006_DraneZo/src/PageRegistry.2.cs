/*
 * Owns one set of Credentials, created empty by the constructor; GetPages returns that same set by
 * reference, so callers can change it.
 */
using System.Collections.Generic;

internal sealed class PageRegistry
{
    public PageRegistry()
    {
        this.SetPages(new HashSet<Credentials>());
    }
    internal HashSet<Credentials> GetPages() {
        return this.pages;
    }
    private void SetPages(HashSet<Credentials> value)
    {
        this.pages = value;
    }
    private HashSet<Credentials> pages;
}
