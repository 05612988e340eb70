/*
 * Layer with an int-keyed entry dictionary, an enabled flag and per-font visibility.
 */
using System.Collections.Generic;
internal interface IPageLayer
{
    bool HasEntries();
    void SetVisible(FontProgramRef font, bool visible);
    void Clear();
    Dictionary<int, pss> Entries();
    bool IsEnabled();
    void SetEnabled(bool enabled);
}
