/*
 * Node list contract with length, first-item and indexed access, enabled and visible flags,
 * clearing, cloning, and appending another list.
 */
using System.Collections.Generic;using System;
internal interface INodeList{int GetLength();bool IsEnabled();void SetEnabled(bool enabled);bool IsVisible();void SetVisible(bool visible);void Add(IResourceIndex item);IResourceIndex GetFirst();IResourceIndex GetAt(int index);void Clear();INodeList Clone();void Append(INodeList list);}
