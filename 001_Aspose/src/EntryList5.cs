using System.Collections.Generic;

/// <summary>
/// List of BorderInfo3 items whose GetEntry returns null for every index.
/// </summary>
internal sealed class EntryList5: List<BorderInfo3>
{
    internal BorderInfo3 GetEntry(int index)
    {
        return null;
    }
}
