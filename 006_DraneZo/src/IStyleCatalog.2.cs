/*
 * Lists style names and styles, looks up one style by name, creates a style, and finds every style
 * under a given name.
 */
using System.Collections.Generic;

internal interface IStyleCatalog
{
    string[] GetNames();

    IEnumerable<IFontTable> GetStyles();

    IFontTable GetStyle(string name);

    IPageInfoProvider CreateStyle();

    List<IPageInfoProvider> GetStylesByName(string name);
}
