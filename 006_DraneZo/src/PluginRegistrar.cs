/*
 * Text transform handler. The main override applies the pattern as a filter and adds one job built
 * from the prefix ExtractPrefix returns, placed between two looked-up strings. It then calls
 * FinishUpdate and returns null. TryResolve always returns null.
 */
using System.Collections.Generic;

internal sealed class PluginRegistrar : TextTransformBase
{
    internal override string __neff7f08fac17a0edf04e36b9(string pattern, string source)
    {
        ApplyFilterPattern(pattern);
        AddJobs(StringTable5.Lookup(-843775450) + ExtractPrefix(pattern, source) + StringTable5.Lookup(-843775385));
        FinishUpdate();
        return null;
    }

    internal override string TryResolve(string name)
    {
        return null;
    }

    internal override void RegisterEntries(System.Collections.Generic.Dictionary<string, HandlerBase> entries)
    {
        // Dictionary.Add throws on a duplicate key, so calling this twice on the same dictionary
        // fails.
        entries.Add(StringTable5.Lookup(-843775428), this);
        entries.Add(StringTable5.Lookup(-843775283), this);
    }
}
