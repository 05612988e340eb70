/*
 * A cloneable text change that reads and replaces its children as a list.
 */
using System.Collections.Generic;

internal interface IChildrenHolder : ITextChange, System.ICloneable
{
    List<ITextChange> GetChildren();

    void SetChildren(List<ITextChange> children);
}
