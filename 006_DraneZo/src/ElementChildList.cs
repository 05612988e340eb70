/*
 * Keeps an element's ordered child list and, unless told not to, mirrors each change into one
 * entry of the parent's structure dictionary. That entry holds nothing, a single bare reference,
 * or a list of references, and adding turns a bare reference into a list once there are two
 * children. Count, Item and enumeration read only the local list. Callers that pass
 * updateStructure as false must keep the dictionary in step themselves.
 */
using System;
using System.Collections.Generic;
using DraneZo.LogicalStructure;

internal sealed class ElementChildList : ElementList
{
    private Element _parent;
    /// <summary>
    /// Local order of children, and the only thing that Count, Item and enumeration look at.
    /// </summary>
    private List<Element> _children = new List<Element>();

    internal ElementChildList(Element parent)
    {
        _parent = parent;
    }

    public override int Count
    {
        get
        {
            return _children.Count;
        }
    }

    public override Element Item(int index)
    {
        // An out-of-range index gives null rather than throwing.
        if (index < 0 || index >= _children.Count)
        {
            return null;
        }
        return _children[index];
    }

    public override IEnumerator<Element> GetEnumerator()
    {
        return _children.GetEnumerator();
    }

    internal override void AddElement(Element element, bool updateStructure = true)
    {
        _children.Add(element);
        if (updateStructure)
        {
            IStreamObject kids = _parent.GetStructureElement().GetDictionary().ContainsKey(StringDecoder2.GetString(1580565954)) ? _parent.GetStructureElement().GetDictionary()[StringDecoder2.GetString(1580565954)] : null;
            // With no entry yet, the first child is stored as a bare reference, not as a one-item
            // list. Example: adding A stores A, adding B stores a new list [A, B], and adding C
            // appends to that list, giving [A, B, C].
            if (kids == null)
            {
                kids = element.GetStructureElement().GetReference();
            }
            else if (kids is IMutableNodeList)
            {
                (kids as IMutableNodeList).Add(element.GetStructureElement().GetReference());
            }
            else
            {
                JsonArrayNode array = new JsonArrayNode(element.GetDocument());
                ((IMutableNodeList)array).Add(kids);
                ((IMutableNodeList)array).Add(element.GetStructureElement().GetReference());
                kids = array;
            }
            // The write-back is needed when the entry was missing or was replaced by a new list;
            // for an existing list it stores the same object again.
            _parent.GetStructureElement().GetDictionary().AddOrUpdate(StringDecoder2.GetString(1580565954), kids);
        }
    }

    internal override void InsertElement(Element element, int index, bool updateStructure = true)
    {
        // List.Insert throws for an index below 0 or above Count, before the dictionary is
        // touched.
        _children.Insert(index, element);
        if (updateStructure)
        {
            IStreamObject kids = _parent.GetStructureElement().GetDictionary().ContainsKey(StringDecoder2.GetString(1580565954)) ? _parent.GetStructureElement().GetDictionary()[StringDecoder2.GetString(1580565954)] : null;
            if (kids == null)
            {
                kids = element.GetStructureElement().GetReference();
            }
            else if (kids is IMutableNodeList)
            {
                (kids as IMutableNodeList).Insert(element.GetStructureElement().GetReference(), index);
            }
            else
            {
                // When the entry is a single reference, the new child is inserted at the index
                // beside it.
                JsonArrayNode array = new JsonArrayNode(element.GetDocument());
                ((IMutableNodeList)array).Add(kids);
                ((IMutableNodeList)array).Insert(element.GetStructureElement().GetReference(), index);
                kids = array;
            }
            _parent.GetStructureElement().GetDictionary().AddOrUpdate(StringDecoder2.GetString(1580565954), kids);
        }
    }

    internal override int RemoveElement(Element element, bool updateStructure = true)
    {
        int index = _children.IndexOf(element);
        // An element that is not a child throws, leaving both the list and the dictionary
        // unchanged.
        if (index == -1)
        {
            throw new ArgumentException(StringDecoder2.GetString(1580928943));
        }
        _children.RemoveAt(index);
        if (updateStructure)
        {
            IStreamObject kids = _parent.GetStructureElement().GetDictionary().ContainsKey(StringDecoder2.GetString(1580565954)) ? _parent.GetStructureElement().GetDictionary()[StringDecoder2.GetString(1580565954)] : null;
            // A list entry loses the reference; a bare single reference is cleared.
            if (kids is IMutableNodeList)
            {
                (kids as IMutableNodeList).Remove(element.GetStructureElement().GetReference());
            }
            else if (kids != null)
            {
                _parent.GetStructureElement().GetDictionary().AddOrUpdate(StringDecoder2.GetString(1580565954), null);
            }
        }
        // Returns the position the element held before it was removed.
        return index;
    }

    internal override void RemoveElementAt(int index, bool updateStructure = true)
    {
        // There is no check here, so an out-of-range index makes List.RemoveAt throw before the
        // dictionary is read.
        _children.RemoveAt(index);
        if (updateStructure)
        {
            IStreamObject kids = _parent.GetStructureElement().GetDictionary().ContainsKey(StringDecoder2.GetString(1580565954)) ? _parent.GetStructureElement().GetDictionary()[StringDecoder2.GetString(1580565954)] : null;
            // A list entry drops the reference at the same index, so local order and dictionary
            // order must already match; a bare reference is cleared.
            if (kids is IMutableNodeList)
            {
                (kids as IMutableNodeList).RemoveAt(index);
            }
            else if (kids != null)
            {
                _parent.GetStructureElement().GetDictionary().AddOrUpdate(StringDecoder2.GetString(1580565954), null);
            }
        }
    }
}
