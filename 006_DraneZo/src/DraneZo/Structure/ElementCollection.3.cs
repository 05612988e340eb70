/*
 * Holds the child elements of one structure element and lets callers count, index, enumerate and
 * remove them. The constructor fills the list once through LoadElements, from the entry under one
 * decoded key in the container's node dictionary. If that entry's GetRect gives a list, each item
 * with a non-null GetDefaultColorSpace becomes an Element through ElementFactory. Otherwise its
 * single GetParent dictionary is added, unless that dictionary is flagged by isChildOfMcr. Remove
 * keeps the list and the document in step: it drops the item from the list, unlinks it from the
 * container's node and hands it to MarkedContentFactory.RemoveObject.
 */
using System;
using System.Collections.Generic;

namespace DraneZo.Structure
{
    /// <summary>
    /// Structure element collection
    /// </summary>
    public class ElementCollection : IEnumerable<Element>
    {
        /// <summary>
        /// Element whose node dictionary supplies the children; Remove returns false at once when
        /// it is null.
        /// </summary>
        private readonly Element elementContainer;
        
        /// <summary>
        /// Filled once by LoadElements and never re-read from the node, so in the shown code only
        /// Remove changes it afterward.
        /// </summary>
        private readonly List<Element> elementElementContainerList;

        internal ElementCollection(Element element)
        {
            this.elementContainer = element;
            elementElementContainerList = new List<Element>();
            // Both fields must be set before this call, because LoadElements reads the container's
            // node and adds to the list.
            this.LoadElements();
        }

        /// <summary>
        /// Count of element into collection
        /// </summary>
        public int Count
        {
            get
            {
                return elementElementContainerList.Count;
            }
        }

        /// <summary>
        /// Remove element from tag structure
        /// </summary>
        /// <param name="item">Element</param>
        /// <returns>True if item success deleted</returns>
        public bool Remove(Element item)
        {
            if (this.elementContainer == null)
            {
                return false;
            }

            // The list removal runs first, so an item not in this collection, or one already
            // removed, returns false without touching the document.
            if (!elementElementContainerList.Remove(item))
            {
                return false;
            }
            
            // When the element has a cached object, that object is unlinked and removed instead of
            // the element's node dictionary.
            if (item.cachedObject != null)
            {
                RemoveChildReferenceFromParenTag(elementContainer.nodeDictionary, item.cachedObject);
                MarkedContentFactory.RemoveObject(item.cachedObject);
            }
            else
            {
                RemoveChildReferenceFromParenTag(elementContainer.nodeDictionary, item.nodeDictionary);
                MarkedContentFactory.RemoveObject(item.nodeDictionary);
            }
            return true;
        }

        /// <summary>
        /// If the entry under the decoded key is a list, the child's GetDefaultColorSpace value is
        /// removed from it when non-null, otherwise the child itself. If the entry is not a list
        /// but has a non-null GetDefaultColorSpace, the whole key is dropped from the node.
        /// </summary>
        private static void RemoveChildReferenceFromParenTag(IDictionaryNode node, IPdfObject child)
        {
            var lst = node[StringDecoder.Decode(-1297639595)].GetRect();
            if (lst != null)
            {
                if (child.GetDefaultColorSpace() != null)
                {
                    lst.Remove(child.GetDefaultColorSpace());
                }
                else
                {
                    lst.Remove(child);
                }
            }
            else
            {
                if (node[StringDecoder.Decode(-1297639595)].GetDefaultColorSpace() != null)
                {
                    node.Remove(StringDecoder.Decode(-1297639595));
                }
            }
        }

        /// <inheritdoc />
        public IEnumerator<Element> GetEnumerator()
        {
            // Enumerates the loaded list, so removing items inside a foreach over it makes List
            // throw InvalidOperationException.
            return this.elementElementContainerList.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Collection item
        /// </summary>
        /// <param name="index">Index</param>
        /// <returns>Element</returns>
        public Element this[int index] { get { return this.elementElementContainerList[index]; } }

        /// <summary>
        /// A missing key leaves the collection empty. Example: a list of three items where one has
        /// a null GetDefaultColorSpace yields two elements.
        /// </summary>
        private void LoadElements()
        {
            var node2 = this.elementContainer.nodeDictionary;
            if (!node2.ContainsKey(StringDecoder.Decode(-1297639595)))
            {
                return;
            }
            if (node2[StringDecoder.Decode(-1297639595)].GetRect() != null)
            {
                var lst = node2[StringDecoder.Decode(-1297639595)].GetRect();
                for (int i = 0; i < lst.GetCount(); i++)
                {
                    if (lst[i].GetDefaultColorSpace() != null)
                    {
                        this.elementElementContainerList.Add(ElementFactory.CreateElement(lst[i].GetDefaultColorSpace(), this.elementContainer));
                    }
                }
            }
            else
            {
                var mir = node2[StringDecoder.Decode(-1297639595)].GetParent();
                // The ContainsKey check keeps GetValue from running on an absent key; the
                // dictionary is skipped only when that value's string equals the third decoded
                // string.
                var isChildOfMcr = mir != null && mir.ContainsKey(StringDecoder.Decode(-1297759484)) && mir.GetValue(StringDecoder.Decode(-1297759484)).ToString() == StringDecoder.Decode(-1297133890);
                if (mir != null && !isChildOfMcr)
                {
                    this.elementElementContainerList.Add(ElementFactory.CreateElement(mir, this.elementContainer));
                }
            }
        }
    }
}
