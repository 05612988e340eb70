using System.Collections.Generic;

internal sealed class RevisionHistory
{
    internal List<int> revisionIds;
    internal Dictionary<string, List<int>> namedRevisions;
    internal List<List<string>> pathHistory;

    /// <summary>
    /// The history always starts with revision 0 and one empty path list, so neither list is empty
    /// initially.
    /// </summary>
    public RevisionHistory()
    {
        revisionIds = new List<int>();
        revisionIds.Add(0);
        namedRevisions = new Dictionary<string, List<int>>();
        pathHistory = new List<List<string>>();
        pathHistory.Add(new List<string>());
    }

    public RevisionHistory Clone()
    {
        // The new instance already holds the default 0 and an empty path. revisionIds is replaced
        // outright, and the default path is cleared before the paths are appended.
        RevisionHistory copy = new RevisionHistory();
        copy.revisionIds = new List<int>(revisionIds);
        foreach (KeyValuePair<string, List<int>> entry in namedRevisions)
        {
            copy.namedRevisions[entry.Key] = new List<int>(entry.Value);
        }
        copy.pathHistory.Clear();
        foreach (List<string> path in pathHistory)
        {
            copy.pathHistory.Add(new List<string>(path));
        }
        return copy;
    }
}
