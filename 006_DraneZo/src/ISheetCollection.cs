/*
 * Dispatch-visible action handler that gets and sets the current and default style sheet entries.
 * It lists all entries and read-only nodes, and checks whether a name is present.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Flags2(DispatchKind.Dispatch)]
internal interface ISheetCollection : IActionHandler
{
    StyleSheetEntry GetCurrent();
    void SetCurrent(StyleSheetEntry entry);
    StyleSheetEntry GetDefault();
    void SetDefault(StyleSheetEntry entry);
    List<ReadOnlyNode> GetReadOnlyNodes();
    LinkedList<StyleSheetEntry> GetEntries();
    bool Contains(string name);
}
