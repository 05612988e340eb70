/*
 * Mutable settings holder with a scale of 11.53, enabled by default, and Format set to value 0 on
 * construction. Its three collections stay null until their getter first runs.
 */
using System.Collections;
internal sealed class FormatStore
{
    internal double Scale = 11.53;

    internal string Label;

    internal bool Enabled = true;

    internal bool UseFirstPass;

    internal bool UseSecondPass;

    internal bool AllowEmpty;

    internal bool Verbose;

    internal string InputPath;

    internal string OutputPath;

    internal OutputFormat Format;

    internal bool Strict;

    internal ArrayList Entries;

    internal ArrayList Extras;

    internal ElementCollection Context;

    internal FormatStore()
    {
        Format = (OutputFormat)0;
    }

    /// <summary>
    /// Creates the list on first call, so later calls return the same instance. The field is
    /// internal and may still be null if read directly.
    /// </summary>
    internal ArrayList GetEntries()
    {
        if (Entries == null)
        {
            Entries = new ArrayList();
        }
        return Entries;
    }

    internal ArrayList GetExtras()
    {
        if (Extras == null)
        {
            Extras = new ArrayList();
        }
        return Extras;
    }

    internal ElementCollection GetContext()
    {
        if (Context == null)
        {
            Context = new ElementCollection();
        }
        return Context;
    }
}
