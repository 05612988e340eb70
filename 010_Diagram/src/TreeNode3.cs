/*
 * Holds a value with a format, title, note and set of flags, and links nodes in two ways: a parent
 * with an ordered children list, and previous and next neighbor pointers with a siblings list.
 * When only AddChild, RemoveChildAt and Detach change children, a child's parent pointer and its
 * parent's list stay in step and a node sits in at most one children list. In the neighbor methods
 * the childTop flag picks the side: true means the previous pointer, false the next. Clone4 copies
 * the node member by member and clones only its value.
 */
using System;
using System.Collections.Generic;

internal sealed class TreeNode3
{
    private object nodeValue;
    private ShapeFrame format;
    private string title;
    private string note;
    private bool isEnabled;
    private bool isVisible;
    private bool isLocked;
    private bool isSelected;
    private bool isExpanded;
    private TreeNode3 parentNode;
    private TreeNode3 previousNode;
    private TreeNode3 nextNode;
    /// <summary>
    /// Null until the first AddChild; ChildCount and GetChild treat null as empty.
    /// </summary>
    private List<TreeNode3> children;
    private List<TreeNode3> siblings;
    private bool isReadOnly;
    private bool isHidden;

    public TreeNode3()
        : this(null)
    {
        Reset();
    }

    public TreeNode3(object parentObject)
        : this(parentObject, (ShapeFrame)null, null)
    {
        Reset();
    }

    public TreeNode3(object parent, ShapeFrame itemName, string itemNameU)
    {
        SetValue(parent);
        SetFormat(itemName);
        SetTitle(itemNameU);
        Reset();
    }

    /// <summary>
    /// Defaults applied by every constructor: locked and selected start true, every other flag
    /// false, and the note, all links and both lists null; value, format and title are left as set.
    /// </summary>
    private void Reset()
    {
        SetNote(null);
        SetIsEnabled(false);
        SetIsVisible(false);
        SetIsLocked(true);
        SetIsSelected(true);
        SetIsExpanded(false);
        SetParentNode(null);
        SetPreviousNode(null);
        SetNextNode(null);
        SetChildren(null);
        SetSiblings(null);
        SetIsReadOnly(false);
        SetIsHidden(false);
    }

    public object GetValue()
    {
        return nodeValue;
    }

    public void SetValue(object value)
    {
        nodeValue = value;
    }

    public ShapeFrame GetFormat()
    {
        return format;
    }

    public void SetFormat(ShapeFrame value)
    {
        format = value;
    }

    public string GetTitle()
    {
        return title;
    }

    public void SetTitle(string value)
    {
        title = value;
    }

    public string GetNote()
    {
        return note;
    }

    public void SetNote(string value)
    {
        note = value;
    }

    public bool GetIsEnabled()
    {
        return isEnabled;
    }

    public void SetIsEnabled(bool value)
    {
        isEnabled = value;
    }

    public bool GetIsVisible()
    {
        return isVisible;
    }

    public void SetIsVisible(bool value)
    {
        isVisible = value;
    }

    public bool GetIsLocked()
    {
        return isLocked;
    }

    public void SetIsLocked(bool value)
    {
        isLocked = value;
    }

    public bool GetIsSelected()
    {
        return isSelected;
    }

    public void SetIsSelected(bool value)
    {
        isSelected = value;
    }

    public bool GetIsExpanded()
    {
        return isExpanded;
    }

    public void SetIsExpanded(bool value)
    {
        isExpanded = value;
    }

    public TreeNode3 GetParentNode()
    {
        return parentNode;
    }

    public void SetParentNode(TreeNode3 value)
    {
        parentNode = value;
    }

    public TreeNode3 GetPreviousNode()
    {
        return previousNode;
    }

    public void SetPreviousNode(TreeNode3 value)
    {
        previousNode = value;
    }

    public TreeNode3 GetNextNode()
    {
        return nextNode;
    }

    public void SetNextNode(TreeNode3 value)
    {
        nextNode = value;
    }

    public List<TreeNode3> GetChildren()
    {
        return children;
    }

    public void SetChildren(List<TreeNode3> value)
    {
        children = value;
    }

    public List<TreeNode3> GetSiblings()
    {
        return siblings;
    }

    public void SetSiblings(List<TreeNode3> value)
    {
        siblings = value;
    }

    public bool GetIsReadOnly()
    {
        return isReadOnly;
    }

    public void SetIsReadOnly(bool value)
    {
        isReadOnly = value;
    }

    public bool GetIsHidden()
    {
        return isHidden;
    }

    public void SetIsHidden(bool value)
    {
        isHidden = value;
    }

    public object SwapValue(object objOrValue)
    {
        object oldObj = GetValue();
        SetValue(objOrValue);
        return oldObj;
    }

    public TreeNode3 GetNeighbor(bool childTop)
    {
        if (!childTop)
        {
            return GetNextNode();
        }
        return GetPreviousNode();
    }

    /// <summary>
    /// Sets only this node's pointer on that side; the other node and both siblings lists are not
    /// touched.
    /// </summary>
    public TreeNode3 AttachTo(TreeNode3 arrEntry, bool childTop)
    {
        if (childTop)
        {
            SetPreviousNode(arrEntry);
        }
        else
        {
            SetNextNode(arrEntry);
        }
        return arrEntry;
    }

    public int ChildCount()
    {
        if (GetChildren() != null)
        {
            return GetChildren().Count;
        }
        return 0;
    }

    public TreeNode3 GetChild(int index)
    {
        if (GetChildren() == null)
        {
            return null;
        }
        return GetChildren()[index];
    }

    /// <summary>
    /// A negative index appends. If the item is already a child here, that end index drops by one
    /// because Detach removes the item first and shortens the list: with three children it goes
    /// back in at 2, the new end. Any index counts against the list after that removal, indexes
    /// past the end are clamped, and the cast truncates, so 1.7 inserts at 1. The first child
    /// creates the list and ignores the index; a null item is ignored and null returned.
    /// </summary>
    public TreeNode3 AddChild(TreeNode3 item, double index)
    {
        if (item != null)
        {
            if (index < 0.0)
            {
                index = ChildCount();
                if (item.GetParentNode() == this)
                {
                    index -= 1.0;
                }
            }
            item.Detach();
            item.SetParentNode(this);
            if (GetChildren() == null)
            {
                SetChildren(new List<TreeNode3>());
                GetChildren().Add(item);
            }
            else
            {
                if (index > GetChildren().Count)
                {
                    index = GetChildren().Count;
                }
                GetChildren().Insert((int)index, item);
            }
        }
        return item;
    }

    /// <summary>
    /// Clears the removed node's parent pointer and returns it; a negative index or a missing list
    /// returns null.
    /// </summary>
    public TreeNode3 RemoveChildAt(int index)
    {
        TreeNode3 item = null;
        if (GetChildren() != null && index >= 0)
        {
            item = GetChild(index);
            if (item != null)
            {
                GetChildren().RemoveAt(index);
                item.SetParentNode(null);
            }
        }
        return item;
    }

    /// <summary>
    /// Goes through the parent's RemoveChildAt, which also clears this node's parent pointer; a
    /// node without a parent is left as is.
    /// </summary>
    public void Detach()
    {
        if (GetParentNode() != null)
        {
            int value = GetParentNode().IndexOfChild(this);
            GetParentNode().RemoveChildAt(value);
        }
    }

    public int IndexOfChild(TreeNode3 item)
    {
        return GetChildren().IndexOf(item);
    }

    public int SiblingCount()
    {
        if (GetSiblings() != null)
        {
            return GetSiblings().Count;
        }
        return 0;
    }

    public int IndexOfSibling(TreeNode3 item)
    {
        if (GetSiblings() != null)
        {
            return GetSiblings().IndexOf(item);
        }
        return -1;
    }

    public TreeNode3 GetSibling(int index)
    {
        if (GetSiblings() == null)
        {
            return null;
        }
        return GetSiblings()[index];
    }

    /// <summary>
    /// The item first leaves the neighbor it had on the chosen side, then points that side at this
    /// node. It is appended to this node's siblings list, which is created on first use, unless the
    /// list already holds it and its opposite-side pointer is also this node.
    /// </summary>
    public TreeNode3 AddSibling(TreeNode3 item, bool childTop)
    {
        if (item != null)
        {
            item.UnlinkNeighbor(childTop);
            item.AttachTo(this, childTop);
            if (GetSiblings() == null || item.GetNeighbor(!childTop) != this || IndexOfSibling(item) < 0)
            {
                if (GetSiblings() == null)
                {
                    SetSiblings(new List<TreeNode3>());
                }
                GetSiblings().Add(item);
            }
        }
        return item;
    }

    /// <summary>
    /// The list entry is removed only when the item's opposite-side pointer is not this node; the
    /// item's pointer on the chosen side is cleared in every case.
    /// </summary>
    public TreeNode3 RemoveSibling(TreeNode3 item, bool childTop)
    {
        if (item != null && item.GetNeighbor(!childTop) != this && GetSiblings() != null)
        {
            int index = IndexOfSibling(item);
            if (index >= 0)
            {
                GetSiblings().RemoveAt(index);
            }
        }
        if (item != null)
        {
            item.AttachTo(null, childTop);
        }
        return item;
    }

    /// <summary>
    /// Asks the neighbor on that side to drop this node, which also clears this node's pointer to
    /// it.
    /// </summary>
    public void UnlinkNeighbor(bool childTop)
    {
        TreeNode3 neighbor = GetNeighbor(childTop);
        if (neighbor != null)
        {
            neighbor.RemoveSibling(this, childTop);
        }
    }

    /// <summary>
    /// MemberwiseClone copies references, so the clone shares both lists and the parent and
    /// neighbor links with this node; only the value is replaced, by CloneValue's copy.
    /// </summary>
    [ConditionalWrite(true)]
    public TreeNode3 Clone4()
    {
        TreeNode3 clone = (TreeNode3)base.MemberwiseClone();
        clone.SetValue(CloneValue(null));
        return clone;
    }

    /// <summary>
    /// With null the node's own value is used. ICloneable values are cloned, TreeNode2 values go
    /// through CloneNode(true), and any other value is returned as is and stays shared.
    /// </summary>
    [ConditionalWrite(true)]
    public object CloneValue(object oldVal)
    {
        if (oldVal == null)
        {
            oldVal = GetValue();
        }
        if (oldVal != null)
        {
            if (oldVal is ICloneable)
            {
                oldVal = ((ICloneable)oldVal).Clone();
            }
            else if (oldVal is TreeNode2)
            {
                oldVal = ((TreeNode2)oldVal).CloneNode(true);
            }
        }
        return oldVal;
    }
}
