/*
 * Applies the text's filter pattern and queues the ExtractPrefix result with the same lookup
 * string on both sides. It then commits one numbered item to the object bhcl() returned first and
 * finishes the update; both string methods return null and Register adds nothing.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed class ContentTransformer : TextTransformBase
{
    internal override string __neff7f08fac17a0edf04e36b9(string text, string xmlString)
    {
        ApplyFilterPattern(text);
        AddJobs(StringTable5.Lookup(-844751169) + ExtractPrefix(text, xmlString) + StringTable5.Lookup(-844751169));
        var tempTjCode = bhcl();
        var tjCode = new List<CommandResult>();
        tjCode.Add(bhcl().CreateNumberedItem());
        tempTjCode.CommitItems(tjCode);
        FinishUpdate();
        return null;
    }

    internal override string Describe(string text)
    {
        return null;
    }

    internal override void Register(Dictionary<string, HandlerBase> arrayTrimSpaceToTextFragments)
    {
    }
}
