/*
 * Outline tree with settable first and last items, a list of child controls, a linked list of
 * siblings, and a test for whether a title is present.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Attribute2((IAttributeValue2)1)]
internal interface IOutlineTree : IApplicationHost
{
    IOutlineItem GetFirst();
    void SetFirst(IOutlineItem item);
    IOutlineItem GetLast();
    void SetLast(IOutlineItem item);
    List<ControlBase> GetChildren();
    LinkedList<IOutlineItem> GetSiblings();
    bool HasTitle(string title);
}
