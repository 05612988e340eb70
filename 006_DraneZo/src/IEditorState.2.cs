/*
 * Reports editor flags such as enabled, locked, dirty and valid, builds a snapshot chosen by four
 * include flags, applies changes, resets, and fills a dictionary the caller supplies through
 * TryGetValues, which returns a bool.
 */
using System.Collections.Generic;

interface IEditorState
{
    EditorSnapshot Create(bool includeText, bool includeStyles, bool includeLayout, bool includeState);
    void Reset();
    bool IsEnabled();
    bool IsVisible();
    bool IsLocked();
    void Apply(EditorChange change);
    bool TryGetValues(Dictionary<string, TableBuilder> values);
    bool IsDirty();
    bool IsValid();
}
