/// <summary>
/// Handler registered under a looked-up key. Its transform applies the filter pattern, adds one job
/// made from ExtractPrefix of the pattern and text placed between two looked-up strings, and
/// finishes the update. It returns null, as FindEntry also does.
/// </summary>
internal sealed class SectionRenderer : TextTransformBase
{
    internal override string __neff7f08fac17a0edf04e36b9(string pattern, string text)
    {
        ApplyFilterPattern(pattern);
        AddJobs(StringTable5.Lookup(-843775424) + ExtractPrefix(pattern, text) + StringTable5.Lookup(-843775385));
        FinishUpdate();
        return null;
    }

    internal override string FindEntry(string key)
    {
        return null;
    }

    internal override void RegisterSelf(System.Collections.Generic.Dictionary<string, HandlerBase> handlers)
    {
        handlers.Add(StringTable5.Lookup(-845002977), this);
    }
}
