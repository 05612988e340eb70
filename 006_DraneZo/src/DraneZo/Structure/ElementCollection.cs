using System.Collections;
using System.Collections.Generic;

namespace DraneZo.Structure
{
    /// <summary>
    /// Represents the collection of logical structure elements.
    /// </summary>
    public class ElementCollection : IEnumerable<Element>, System.Collections.IEnumerable
    {
        #region fields

        /// <summary>
        /// The parent element for this context.
        /// </summary>
        private readonly Element _parent;

        /// <summary>
        /// Internal list
        /// </summary>
        private readonly List<Element> _list;

        #endregion

        #region constructors

        /// <summary>
        /// Constructs the collection of the child elements of the parent element.
        /// </summary>
        /// <param name="parent">Parent element.</param>
        internal ElementCollection(Element parent)
        {
            // The parent must be non-null here, since Init reads its context dictionary without a
            // check; the null test in Remove only covers later changes.
            _parent = parent;
            _list = new List<Element>();
            Init();
        }

        #endregion

        #region properties

        /// <summary>
        /// Gets number of elements in colleciton.
        /// </summary>
        public int Count => _list.Count;

        #endregion

        #region members

        /// <summary>
        /// Removes an element from collection and from the logical tree.
        /// </summary>
        /// <param name="item">Element to remove.</param>
        /// <returns>True if element successfully removed, otherwise false.</returns>
        public bool Remove(Element item)
        {
            if (_parent == null)
                return false;
            // Removing from the list first means an element that is not a child leaves the logical
            // tree untouched and returns false.
            if (!_list.Remove(item))
                return false;
            var contextDict = _parent._contextTag;
            // When the element is reached through a reference entry, that entry is what the parent
            // holds, so it is the one removed from the parent and from the tree.
            if (item._contextReferenceTag != null)
            {
                RemoveElementFromContextDict(contextDict, item._contextReferenceTag);
                LogicalStructureHelpers.RemoveElementTree(item._contextReferenceTag);
            }
            else
            {
                RemoveElementFromContextDict(contextDict, item._contextTag);
                LogicalStructureHelpers.RemoveElementTree(item._contextTag);
            }
            return true;
        }

        /// <summary>
        /// Removes element from context dictionary.
        /// </summary>
        /// <param name="contextDict">Context dictionary.</param>
        /// <param name="elem">Element to remove.</param>
        private static void RemoveElementFromContextDict(INamedValueMap contextDict, IStreamObject elem)
        {
            // The kids entry may be an array or a single value; the array case removes only the
            // matching item and keeps the other children.
            var kidsArray = contextDict[StringDecoder2.GetString(1580565954)].GetSdl();
            if (kidsArray != null)
            {
                // Array items may be references to elements, so the referenced form is removed
                // when present and the object itself otherwise.
                if (elem.GetWav() != null)
                    kidsArray.Remove(elem.GetWav());
                else
                    kidsArray.Remove(elem);
            }
            else
            {
                // With a single child the whole entry is dropped from the parent, leaving no empty
                // kids value behind.
                if (contextDict[StringDecoder2.GetString(1580565954)].GetWav() != null)
                    contextDict.RemoveChild(StringDecoder2.GetString(1580565954));
            }
        }

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>Enumerator.</returns>
        public IEnumerator<Element> GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>An System.Collections.IEnumerator object that can be used to iterate
        /// through the collection</returns>
        IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        #region indexers

        /// <summary>
        /// Gets element of the collection at specified position.
        /// </summary>
        public Element this[int index] => _list[index];

        #endregion

        #region private methods

        /// <summary>
        /// Called by constructor.
        /// </summary>
        private void Init()
        {
            var contextDict = _parent._contextTag;
            // An element with no kids entry yields an empty collection, not an error.
            if (!contextDict.ContainsKey(StringDecoder2.GetString(1580565954)))
            {
                return;
            }

            if (contextDict[StringDecoder2.GetString(1580565954)].GetSdl() != null)
            {
                var kids = contextDict[StringDecoder2.GetString(1580565954)].GetSdl();
                for (var i = 0; i < kids.GetCount(); i++)
                {
                    // Only kids that resolve to an object become elements; other entries in the
                    // array are skipped, so Count can be lower than the array length.
                    if (kids[i].GetWav() != null)
                    {
                        _list.Add(StructureElementFactory.CreateElement(kids[i].GetWav(), _parent));
                    }
                }

                return;
            }

            var dict = contextDict[StringDecoder2.GetString(1580565954)].GetDictionary();
            // A single kid whose type entry matches the marked-content reference value is content,
            // not a structure element, and is left out of the collection.
            var isMcr = dict != null && dict.ContainsKey(StringDecoder2.GetString(1580725613)) && dict.GetChild(StringDecoder2.GetString(1580725613)).ToString() == StringDecoder2.GetString(1581031773);
            if (dict != null && !isMcr)
            {
                _list.Add(StructureElementFactory.CreateElement(dict, _parent));
            }
        }

        #endregion
    }
}
