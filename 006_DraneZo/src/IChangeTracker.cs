/*
 * Attaches to a revision log, adds or removes lists of channel changes, and gets or sets an
 * integer version.
 */
using System.Collections.Generic;

internal interface IChangeTracker
{
    void Attach(RevisionLog log);
    void AddChanges(List<IChannel> changes);
    void RemoveChanges(List<IChannel> changes);
    int GetVersion();
    void SetVersion(int version);
}
