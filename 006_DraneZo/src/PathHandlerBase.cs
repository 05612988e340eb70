/*
 * Helpers for route handlers that act on a path through the shared context. ApplyPathFilter marks
 * the context as included or not and enters a known-path state for five fixed paths. ResetState
 * leaves that state using the flag ApplyPathFilter stored, so it must follow it on the same
 * instance.
 */
using System.Collections.Generic;

internal abstract class PathHandlerBase : RouteHandlerBase
{
    private bool isKnownPath;

    protected void ApplyPathFilter(string path)
    {
        GetContext().SetIncluded(!path.Contains(StringTable.Decode(243326421)));
        isKnownPath = IsKnownPath(path);
        if (isKnownPath) 
        {
            GetContext().EnterKnownPath();
        }
    }

    protected void RegisterSources(string path)
    {
        List<SourceEntry> sources = new SourceScanner(GetContext()).Scan(path);
        GetContext().SetSources(sources);
        // Found sources are queued at once unless the context is in batch or deferred mode. In
        // those modes they become one pending task.
        if (sources.Count > 0) 
        {
            if (!GetContext().IsBatchMode() && !GetContext().IsDeferred()) 
            {
                ServiceLocator.GetInstance()
                    .GetQueue().Enqueue(sources.ToArray());
                
                return;
            }
            
            GetContext().GetPendingTasks().Add(SourceTask.Create(GetContext(), sources.ToArray()));
        }
    }

    protected void ResetState()
    {
        if (isKnownPath)
        {
            GetContext().LeaveKnownPath();
        }

        GetContext().SetActive(false);
    }

    protected string TrimAfterMarker(string name, string text)
    {
        // If the formatted marker is absent, IndexOf returns -1 and Substring throws
        // ArgumentOutOfRangeException.
        int index = text.IndexOf(
        string.Format(StringTable.Decode(244362446), name));
        
        return text.Substring(0, index);
    }

    private static bool IsKnownPath(string path)
    {
        return path == StringTable.Decode(244362460)
            || path == StringTable.Decode(244379080)
            || path == StringTable.Decode(244362333)
            || path == StringTable.Decode(244362348)
            || path == StringTable.Decode(243295856);
    }
}
