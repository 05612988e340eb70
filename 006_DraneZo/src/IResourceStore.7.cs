/*
 * COM-visible registry that extends IHandlerRegistry. It has outline and page-root get/set pairs,
 * a list of items, a linked-list queue and a Contains check by name.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComInterfaceType(ComponentPriority.InterfaceIsIUnknown)]
internal interface IResourceStore : IHandlerRegistry
{
    IHandlerAsync GetOutline();
    void SetOutline(IHandlerAsync outline);
    IHandlerAsync GetPageRoot();
    void SetPageRoot(IHandlerAsync pageRoot);
    List<IHandler2> GetItems();
    LinkedList<IHandlerAsync> GetQueue();
    bool Contains(string name);
}
