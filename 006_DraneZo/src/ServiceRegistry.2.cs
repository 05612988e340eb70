/*
 * Records font rendering states keyed by their depth and marks itself dirty on any SetProperty
 * call. Only the first state for a given depth is kept; a later one with the same depth, together
 * with its flag, is ignored. Clear empties the map and resets the dirty mark. The read-only flag
 * is only stored and returned.
 */
using System.Collections.Generic;

internal sealed class ServiceRegistry : IPropertyStore
{
    private bool isDirty;

    private bool isReadOnly;
    
    private Dictionary<int, FontResource2> entries = new Dictionary<int, FontResource2>();

    public ServiceRegistry()
    {
    }

    public bool IsDirty() => isDirty;

    public void SetProperty(ITextRenderingState state, bool flag)
    {
        if (!isDirty)
        {
            isDirty = true;
        }

        if (!entries.ContainsKey(state.GetDepth()))
        {
            entries.Add(state.GetDepth(), new FontResource2(state, flag));
        }
    }

    public void Clear()
    {
        this.entries.Clear();
        this.isDirty = false;
    }
    
    public Dictionary<int, FontResource2> GetEntries() => entries;

    public bool IsReadOnly()
    {
        return this.isReadOnly;
    }

    public void SetReadOnly(bool value)
    {
        this.isReadOnly = value;
    }
}
