/*
 * Claims any label starting with "CHARACTER_SET_" and registers itself under that prefix for
 * keyword dispatch.
 */
using System.Collections.Generic;

internal sealed class ExactPrefixHandler : ParserBase2
{
    public sealed override bool CanParse(string label)
    {
        return label.StartsWith("CHARACTER_SET_");
    }

    internal override void Load(Dictionary<string, ParserBase2> keywordDispatchers)
    {
        keywordDispatchers.Add("CHARACTER_SET_", (ParserBase2) this);
    }
}
