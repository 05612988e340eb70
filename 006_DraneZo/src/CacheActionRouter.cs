/*
 * Routes four named attributes to the host's page-layout formatter. IsSupported checks a key
 * against a table built once in the static constructor. Set requires a CommandResult value, takes
 * the text of the first GlyphBox among its children, and passes it to the formatter's fill,
 * stroke, font or style method, whichever key matches.
 */
using System;

internal sealed class CacheActionRouter : IAttributeStore
{
    private static readonly string[] SupportedKeys;

    private CacheHost host;

    public CacheActionRouter(CacheHost host)
    {
        this.host = host;
    }

    static CacheActionRouter()
    {
        // The order here matches the branch order in Set. A key added only here would pass
        // IsSupported but make Set throw.
        string[] keys = new string[4];
        keys[0] = StringTable5.Lookup(-843776655);
        keys[1] = StringTable5.Lookup(-843776753);
        keys[2] = StringTable5.Lookup(-843776740);
        keys[3] = StringTable5.Lookup(-843776728);
        SupportedKeys = keys;
    }

    public bool IsSupported(string key)
    {
        foreach (string supported in SupportedKeys)
        {
            // Equals is called on the table entry, so a null key returns false instead of
            // throwing.
            if (supported.Equals(key))
            {
                return true;
            }
        }
        return false;
    }

    public void Set(string key, object value)
    {
        CommandResult result = value as CommandResult;
        if (result == null)
        {
            // Null and non-CommandResult values are rejected before the formatter is touched.
            throw new ArgumentException(StringTable5.Lookup(-843776786) + value);
        }

        GlyphBox box = (GlyphBox)TextUtils.FindFirstOfType(TextUtils.GetChildList(result), typeof(GlyphBox));
        IRangeFormatter formatter = host.pageLayout;
        string text = box.ffxl();

        if (key == StringTable5.Lookup(-843776655))
        {
            formatter.ApplyFill(new KeyProvider(text));
            return;
        }
        if (key == StringTable5.Lookup(-843776753))
        {
            formatter.ApplyStroke(new KeyProvider(text));
            return;
        }
        if (key == StringTable5.Lookup(-843776740))
        {
            formatter.ApplyFont(new KeyProvider(text));
            return;
        }
        if (key == StringTable5.Lookup(-843776728))
        {
            formatter.ApplyStyle(new KeyProvider(text));
            return;
        }

        // An unmatched key throws after the text is read but before any formatter call.
        throw new ArgumentException(StringTable5.Lookup(-843776690) + key);
    }

    private sealed class KeyProvider : ISerializableAsString
    {
        private readonly string value;

        public KeyProvider(string value)
        {
            this.value = value;
        }

        /// <summary>
        /// The context is ignored, so every caller gets the same captured text.
        /// </summary>
        public string Format(object context)
        {
            return value;
        }

        public FormatKind2 NumberingKind()
        {
            throw new InvalidOperationException(StringTable5.Lookup(-843779174));
        }
    }
}
