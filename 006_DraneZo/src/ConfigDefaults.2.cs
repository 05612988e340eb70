/*
 * Sets up a fixed ImportOptions2 preset: Values gets four looked-up strings, Author gets the same
 * key as the first entry, and the object is marked loaded and read-only.
 */
using System.Collections.Generic;

internal sealed class ConfigDefaults : ImportOptions2
{
    public ConfigDefaults()
    {
        Values = new List<string>(new string[]
        {
            StringTable5.Lookup(-844740210),
            StringTable5.Lookup(-844987594),
            StringTable5.Lookup(-844987454),
            StringTable5.Lookup(-844740205)
        });
        Author = StringTable5.Lookup(-844740210);
        IsLoaded = true;
        IsReadOnly = true;
    }
}
