using System.Collections;
using System.Collections.Generic;

namespace DraneZo.Structure
{
    /// <summary>
    /// Represents a collection of <see cref="Element">elements</see> that corresponds to the children of
    /// the <see cref="Element"/>.
    /// </summary>
    public class ElementCollection : IEnumerable<Element>
    {
        /// <summary>
        /// Filled once by the constructor and changed afterwards only by Remove.
        /// </summary>
        private readonly List<Element> srcElementChildren;
        private readonly Element _owner;

        internal ElementCollection(Element owner)
        {
            this._owner = owner;
            this.srcElementChildren = new List<Element>();
            MapChildrenToElements();
        }

        /// <summary>
        /// Gets the number of child-<see cref="Element"/>s.
        /// </summary>
        public int Count => this.srcElementChildren.Count;

        /// <summary>
        /// Removes the first occurrence of a specific child-<see cref="Element"/> from the collection.
        /// </summary>
        /// <param name="item">The <see cref="Element"/> to remove from the collection.</param>
        /// <returns><see langword="true"/>, if <paramref name="item"/> was found and successfully removed from the collection;
        /// otherwise, <see langword="false"/>.</returns>
        public bool Remove(Element item)
        {
            if (_owner == null)
                return false;

            // The local list is updated first, and the dictionary is edited only for an item that
            // was really a child here, so an unknown or already removed element returns false and
            // leaves the dictionary alone.
            if (!srcElementChildren.Remove(item))
                return false;

            // When the element has a separate struct element, that object is the entry in the
            // owner's children; otherwise the element's own dictionary is.
            if (item.CorrespondingStructElement != null)
            {
                Remove(_owner.Dict, item.CorrespondingStructElement);
                TaggedContentHelper.DetachElement(item.CorrespondingStructElement);
            }
            else
            {
                Remove(_owner.Dict, item.Dict);
                TaggedContentHelper.DetachElement(item.Dict);
            }
            return true;
        }

        private static void Remove(INamedNodeCollection parent,
                                   PdfObject child)
        {
            // The children entry is either an array or a single value. A child that has a
            // reference is removed from the array by that reference, matching how
            // MapChildrenToElements only builds elements from referenced array items.
            IItemList3 kids = parent[StringTable5.Lookup(-844882003)].AsArray();
            if (kids != null)
            {
                if (child.AsReference() != null)
                {
                    kids.RemoveItem(child.AsReference());
                }
                else
                {
                    kids.RemoveItem(child);
                }

            }
            else
            {
                // A lone referenced child is removed by dropping the whole entry from the owner's
                // dictionary.
                if (parent[StringTable5.Lookup(-844882003)].AsReference() != null)
                {
                    parent.Remove(StringTable5.Lookup(-844882003));
                }
            }
        }

        #region Implementation of IEnumerable

        /// <summary>
        /// Returns an object for iterating through the collection.
        /// </summary>
        /// <returns>An object that can be used to iterate (<see cref="IEnumerator.MoveNext"/>),
        /// to read the current element (<see cref="IEnumerator{T}.Current"/>), and
        /// to reset the enumerator (<see cref="IEnumerator.Reset"/>)
        /// of the <see cref="Element"/>s.</returns>
        public IEnumerator<Element> GetEnumerator()
        {
            return srcElementChildren.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion


        /// <summary>
        /// Gets the element at the given index of <see cref="ElementCollection"/>
        /// </summary>
        public Element this[int index]
        {
            // Outside 0 to Count - 1 this throws, as List indexing does.
            get { return srcElementChildren[index]; }
        }

        /// <summary>
        /// A missing children entry leaves the collection empty. In an array, only referenced items
        /// become elements and direct items are skipped. A single dictionary becomes one element
        /// unless IsChildMCR holds for it.
        /// </summary>
        private void MapChildrenToElements()
        {
            INamedNodeCollection origChild = _owner.Dict;
            if (origChild.Contains(StringTable5.Lookup(-844882003)) == false)
                return;

            IItemList3 kids = origChild[StringTable5.Lookup(-844882003)].AsArray();
            if (kids != null)
            {
                for (int iChild = 0; iChild < kids.Count(); iChild++)
                {
                    if (kids[iChild].AsReference() != null)
                        srcElementChildren.Add(ElementFactory8.Create(kids[iChild].AsReference(), _owner));
                }
            }
            else
            {
                INamedNodeCollection child = origChild[StringTable5.Lookup(-844882003)].AsDictionary();
                bool IsChildMCR = child != null
                                 && child.Contains(StringTable5.Lookup(-844737472))
                                 && child.Get(StringTable5.Lookup(-844737472)).ToString() == StringTable5.Lookup(-844306698);
                if (child != null && !IsChildMCR)
                    srcElementChildren.Add(ElementFactory8.Create(child, _owner));
            }
        }
    }
}
