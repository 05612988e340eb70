/*
 * Picks a name-list handler for a font by the font's type and keeps a per-thread suppression flag.
 * Each handler list and the usage meter are created the first time they are asked for, then reused
 * by this instance. IsSuppressed sets the flag once the settings or the usage tracker report
 * Optimized, and Resume clears it.
 */
using System;

internal sealed class FontHandlerFactory
{
    /// <summary>
    /// ThreadStatic gives each thread its own copy of this flag, shared by every factory on that
    /// thread. Suppress and Resume change only the calling thread's copy.
    /// </summary>
    [ThreadStatic]
    private static bool suppressed;

    private NameList nameList;

    private StandardNameList standardNameList;

    private KnownNameList knownNameList;

    private UsageMeter usageMeter;

    public void Suppress()
    {
        suppressed = true;
    }

    private NameList GetNameList()
    {
        if (nameList == null)
        {
            nameList = new NameList();
        }

        return nameList;
    }

    private StandardNameList GetStandardNameList()
    {
        if (standardNameList == null)
        {
            standardNameList = new StandardNameList();
        }

        return standardNameList;
    }

    private KnownNameList GetKnownNameList()
    {
        if (knownNameList == null)
        {
            knownNameList = new KnownNameList();
        }

        return knownNameList;
    }

    public bool IsSuppressed()
    {
        if (suppressed)
        {
            return true;
        }

        // Once this sets the flag, it stays true on this thread until Resume, even if these checks
        // would later return a different result.
        if (EmbeddedResources.LoadSettings() == LoadMode.Optimized || UsageTracker.CheckState() == ResultCode.Optimized)
        {
            suppressed = true;
            return true;
        }

        return false;
    }

    public void Resume()
    {
        suppressed = false;
    }

    public FontHandler2 GetHandler(Aspose.Font.Font font)
    {
        if (font is Aspose.Font.Ttf.TtfFont)
        {
            return GetNameList();
        }

        if (font is Aspose.Font.Type1.Type1Font)
        {
            return GetKnownNameList();
        }

        if (font is Aspose.Font.Cff.CffFont)
        {
            return GetStandardNameList();
        }

        // Any other font type is rejected here, and so is null, because every is-check fails for
        // null.
        throw new ArgumentException(StringDecoder.GetString(1905216810));
    }

    public IUsageMeter GetSource()
    {
        if (usageMeter == null)
        {
            usageMeter = new UsageMeter(this);
        }

        return usageMeter;
    }
}
