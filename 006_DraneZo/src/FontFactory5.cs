using System;
using System.Collections.Generic;
using System.Drawing;

/// <summary>
/// One shared font factory for the whole process.
/// </summary>
internal sealed class FontFactory5 : FontConfiguration
{
    private static volatile FontFactory5 instance;

    private static readonly object syncRoot = new object();

    /// <summary>
    /// Double-checked locking on a volatile field: the second check stops two threads from both
    /// creating an instance.
    /// </summary>
    public static FontFactory5 GetInstance2()
    {
        FontFactory5 factory = instance;
        if (factory == null)
        {
            lock (syncRoot)
            {
                if (instance == null)
                {
                    instance = new FontFactory5();
                }
            }
            factory = instance;
            return factory;
        }

        return factory;
    }

    protected override IFontFactory CreateEngine(StreamSourceBase[] sources)
    {
        FontRegistry4 result = new FontRegistry4(sources);
        return result;
    }

    /// <summary>
    /// Every overload goes through the shared instance rather than this, so all of them use a
    /// single registry.
    /// </summary>
    public FontReference CreateFont(string name, float size, FontStyle style)
    {
        TextFont font = instance.CreateFormat(name, size, style);
        FontReference result = new FontReference(font, false);
        return result;
    }

    public FontReference CreateFont(string name, FontStyle style)
    {
        // With no size given, 1 is used.
        TextFont font = instance.CreateFormat(name, 1f, style);
        FontReference result = new FontReference(font, false);
        return result;
    }

    public FontReference CreateFont(string name)
    {
        TextFont font = instance.CreateFormat(name, 1f, FontStyle.Regular);
        FontReference result = new FontReference(font, false);
        return result;
    }

    public override TextFont CreateTypeface(string name, float size, FontStyle style, string path)
    {
        ItemSettings settings = instance.ResolveFont(name, style, path);
        TextFont result = new TextFont(size, settings.GetStyle(), settings);
        return result;
    }

    public ConfigTable GetPrivateFonts()
    {
        // These casts assume the engine is a FontRegistry4, which CreateEngine always makes.
        ConfigTable table = ((FontRegistry4)instance.GetFontCollection()).GetEntries();
        return table;
    }

    internal NavigableDictionary<string, CompositeKey7> GetEntries()
    {
        NavigableDictionary<string, CompositeKey7> result = ((FontRegistry4)instance.GetFontCollection()).GetFamilies();
        return result;
    }

    internal FontRegistry4 GetEngine()
    {
        FontRegistry4 result = (FontRegistry4)instance.GetFontCollection();
        return result;
    }

    /// <summary>
    /// Sets the search paths first, then the error options on the registry in use.
    /// </summary>
    internal void Configure(string[] paths, bool recursive, bool collectErrors, IList<System.Exception> errors)
    {
        SetFontPaths(paths, recursive);
        (instance.GetFontCollection() as FontRegistry4).CollectErrors = collectErrors;
        (instance.GetFontCollection() as FontRegistry4).Errors = errors;
    }
}
