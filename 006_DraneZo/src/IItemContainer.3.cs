/*
 * Holds a list of annotation sources and adds more.
 */
using System.Collections.Generic;

internal interface IItemContainer
{
    List<IAnnotationSource> GetItems();
    void AddItem(IAnnotationSource item);
}
