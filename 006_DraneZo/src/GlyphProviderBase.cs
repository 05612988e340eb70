/*
 * Font factory base that reads faces and fonts from stream sources through one reader and passes
 * each source to a subclass's ProcessItem. The three Create methods are left to subclasses.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal abstract class GlyphProviderBase : IFontFactory
{
    internal readonly IDictionary<string, FontVariants> Fonts;

    protected readonly object SyncRoot;

    private TrueTypeFontReader reader;

    /// <summary>
    /// Calls ProcessItem on each source in array order. Any exception from one source is discarded,
    /// so the remaining sources are still processed.
    /// </summary>
    protected void ProcessAll(StreamSourceBase[] sources)
    {
        foreach (var source in sources)
        {
            try
            {
                ProcessItem(source);
            }
            catch (Exception)
            {
            }
        }
    }

    protected SettingEntry[] GetLayouts(StreamSourceBase source)
    {
        return reader.LoadFaces(source);
    }

    protected ItemSettings GetFont(StreamSourceBase source, string version)
    {
        return reader.Read3(source, version);
    }

    protected abstract void ProcessItem(StreamSourceBase source);

    public abstract ItemSettings CreateFont(string name, FontStyle style, bool isEmbedded);

    public abstract ItemSettings CreateFontForStyle(FontStyle style);

    public abstract ItemSettings CreateDefaultFont();
}
