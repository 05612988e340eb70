/*
 * Tracks state flags; Configure sets enabled, visible, locked and closed together, and Validate
 * checks a keyed entry map.
 */
using System.Collections.Generic;

internal interface IDocumentState
{
    yjl Configure(bool enabled, bool visible, bool locked, bool closed);
    void Reset();
    bool IsEnabled();
    bool IsVisible();
    bool IsLocked();
    void Attach(ckr target);
    bool Validate(Dictionary<string, wyz> entries);
    bool IsDirty();
    bool IsClosed();
}
