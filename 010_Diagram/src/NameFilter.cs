using System;

/// <summary>
/// FileNameBase that passes "ZIP" to its base and rejects null or empty names after the base
/// constructor has run. The name "-" locks the filter, and CreateDefault builds that locked filter.
/// </summary>
internal sealed class NameFilter : FileNameBase
{
    public NameFilter(string name)
        : this(name, copyAttributes: true)
    {
    }

    internal NameFilter(string name, bool copyAttributes)
        : base(name, "ZIP", copyAttributes)
    {
        if (string.IsNullOrEmpty(name))
        {
            throw new ArgumentNullException(string.Empty, string.Empty);
        }

        SetLocked(name.Equals("-"));
    }

    public static NameFilter CreateDefault()
    {
        return new NameFilter("-");
    }
}
