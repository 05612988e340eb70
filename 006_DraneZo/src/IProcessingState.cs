/*
 * Tracks running and pending status, loads a font with a flag, resets, and exposes an int-keyed
 * jdy table.
 */
using System.Collections.Generic;

internal interface IProcessingState
{
    bool IsRunning();
    void Load(IFontDescriptor3 font, bool flag);
    void Reset();
    System.Collections.Generic.Dictionary<int, jdy> GetTable();
    bool IsPending();
    void SetPending(bool pending);
}
