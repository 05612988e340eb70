/*
 * KindConverter8 maps mode kinds to their lowercase option names and parses names back, either
 * case-sensitively or after lowercasing. ResourceSource supplies one configuration node describing
 * these output options, linked to whatever source was last set.
 */
using System;

internal static class KindConverter8
{
    public static string KindToString(ConfigurationOptions.ModeKind kind)
    {
        switch (kind)
        {
            case ConfigurationOptions.ModeKind.Wmf:
                return "wmf";
            case ConfigurationOptions.ModeKind.PclXl:
                return "pclxl";
            case ConfigurationOptions.ModeKind.WmfPlus:
                return "wmf-plus";
            case ConfigurationOptions.ModeKind.WmfApm:
                return "wmf-apm";
            // None has no name and maps to null; any value outside the listed members throws
            // ArgumentException.
            case ConfigurationOptions.ModeKind.None:
                return null;
            default:
                throw new ArgumentException("wmfStyle");
        }
    }

    public static bool TryParseKind(string text, out ConfigurationOptions.ModeKind kind)
    {
        if (text == "wmf")
        {
            kind = ConfigurationOptions.ModeKind.Wmf;
            return true;
        }
        if (text == "pclxl")
        {
            kind = ConfigurationOptions.ModeKind.PclXl;
            return true;
        }
        if (text == "wmf-plus")
        {
            kind = ConfigurationOptions.ModeKind.WmfPlus;
            return true;
        }
        if (text == "wmf-apm")
        {
            kind = ConfigurationOptions.ModeKind.WmfApm;
            return true;
        }
        if (text == StringDecoder2.GetString(1580666726))
        {
            kind = ConfigurationOptions.ModeKind.None;
            return true;
        }
        // On failure kind is still set to Wmf, so callers must check the return value rather than
        // the out value.
        kind = ConfigurationOptions.ModeKind.Wmf;
        return false;
    }

    public static bool TryParseKindIgnoreCase(string text, out ConfigurationOptions.ModeKind kind)
    {
        // ToLower uses the current culture, and a null text throws NullReferenceException before
        // any comparison.
        string lower = text.ToLower();
        if (lower == "wmf")
        {
            kind = ConfigurationOptions.ModeKind.Wmf;
            return true;
        }
        if (lower == "pclxl")
        {
            kind = ConfigurationOptions.ModeKind.PclXl;
            return true;
        }
        if (lower == "wmf-plus")
        {
            kind = ConfigurationOptions.ModeKind.WmfPlus;
            return true;
        }
        if (lower == "wmf-apm")
        {
            kind = ConfigurationOptions.ModeKind.WmfApm;
            return true;
        }
        if (lower == StringDecoder2.GetString(1580666726))
        {
            kind = ConfigurationOptions.ModeKind.None;
            return true;
        }
        kind = ConfigurationOptions.ModeKind.Wmf;
        return false;
    }
}

internal sealed class ResourceSource : IGlyphTables
{
    /// <summary>
    /// Stays null until SetSource is called; until then the node built by GetTablesB gets a null
    /// provider.
    /// </summary>
    private PageTitleHolder source;

    internal PageTitleHolder GetSource()
    {
        return source;
    }

    internal void SetSource(PageTitleHolder value)
    {
        source = value;
    }

    public PropertyEntry2[] GetTablesA()
    {
        // Supplies no entries of this kind.
        return new PropertyEntry2[0];
    }

    public ConfigNode2[] GetTablesB()
    {
        // The single node carries a label, a description, the current source as its table
        // provider, and a category string.
        ConfigNode2[] array = new ConfigNode2[1];
        string infoFilePath = "WMF, WMF+, WMF-APM";
        string infoText = "WMF Output options.";
        array[0] = new ConfigNode2(infoFilePath, infoText, (IGlyphTables)GetSource(), "Windows");
        return array;
    }
}
