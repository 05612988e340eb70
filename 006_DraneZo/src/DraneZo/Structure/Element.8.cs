/*
 * Wraps a tagged-PDF structure element dictionary and exposes its type, identifier, parent,
 * children, layout attributes and text entries. Most members read and write straight through the
 * backing dictionary. Two are kept on the object instead: the child collection, created on first
 * access, and the Layout attribute map, cached after its first successful read. An element built
 * from a list node keeps that node in sourceObject alongside its data dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DraneZo.Engine.Data;
using DraneZo.Internal;
using DraneZo;

namespace DraneZo.Structure
{
    /// <summary>
    /// Base structure element (tagged PDF)
    /// </summary>
    public abstract class Element
    {
        /// <summary>
        /// The backing dictionary for every property read and write here. Changes made through it
        /// are visible to anyone else holding the same dictionary.
        /// </summary>
        internal readonly IAttributeMap3 dictionary;
        internal IListNode sourceObject;

        /// <summary>
        /// Null for a root element, in which case Remove does nothing.
        /// </summary>
        private Element parent;
        private ElementCollection children;
        /// <summary>
        /// Filled once by GetAttributes. Later changes to the Layout entry in the dictionary are
        /// not seen through it.
        /// </summary>
        private LookupMap<string, string> attributeCache;

        internal Element(IAttributeMap3 dictionary, Element parent)
        {
            this.parent = parent;
            this.dictionary = dictionary;
        }

        /// <summary>
        /// Delegates to the dictionary constructor using the node's data, then remembers the node
        /// itself.
        /// </summary>
        internal Element(IListNode sourceObject, Element parent)
            : this(sourceObject.GetStreamData(), parent)
        {
            this.sourceObject = sourceObject;
        }

        /// <summary>
        /// Child elements collection
        /// </summary>
        public ElementCollection Children
        {
            get
            {
                // Created on first access and then reused, so repeated calls return the same
                // collection.
                if (children == null)
                {
                    children = new ElementCollection(this);
                }

                return children;
            }
        }

        internal string GetStructureType()
        {
            // A missing type entry reads as PdfElement.NotClassified rather than null or empty.
            if (dictionary.Contains(Dictionary.KeyType.TYPE_STRUCT_ELEM))
            {
                return dictionary[Dictionary.KeyType.TYPE_STRUCT_ELEM].ToString();
            }
            else
            {
                return PdfElement.NotClassified;
            }
        }

        internal void SetStructureType(string value)
        {
            dictionary.Set(Dictionary.KeyType.TYPE_STRUCT_ELEM, new CosNameObject(value));
        }

        internal string GetIdentifier()
        {
            // Falls back to the same NotClassified value as the structure type when the entry is
            // missing.
            if (dictionary.Contains(Dictionary.KeyType.TAGSTRUCT))
            {
                return dictionary[Dictionary.KeyType.TAGSTRUCT].ToString();
            }

            return PdfElement.NotClassified;
        }

        internal Element GetParentElement()
        {
            return parent;
        }

        /// <summary>
        /// Returns null when there is no Layout entry. In that case nothing is cached and the
        /// dictionary is checked again on the next call.
        /// </summary>
        internal LookupMap<string, string> GetAttributes()
        {
            if (attributeCache != null)
            {
                return attributeCache;
            }

            if (dictionary.Contains(StructureAttributeOwner.Layout.ToString()))
            {
                LookupMap<string, string> map = new LookupMap<string, string>();

                IPdfObject attributes = dictionary[StructureAttributeOwner.Layout.ToString()];

                // Only the dictionary form of the Layout entry is converted. The number and array
                // forms throw NotSupportedException.
                if (attributes.GetNumber() != null)
                {
                    throw new NotSupportedException();
                }
                else if (attributes.GetStreamData() != null)
                {
                    foreach (KeyValuePair<string, IPdfObject> item in attributes.GetStreamData())
                    {
                        map.Add(item.Key, ConvertToString(item.Value));
                    }
                }
                else if (attributes.GetArray() != null)
                {
                    throw new NotSupportedException();
                }

                attributeCache = map;
            }

            return attributeCache;
        }
        
        private string ConvertToString(IPdfObject o)
        {
            // A list is joined with commas and no trailing separator; for example, items 1, 2 and
            // 3 give "1,2,3". Any other object uses its own ToString.
            if (o.IsList())
            {
                StringBuilder sb = new StringBuilder();
                INodeList3 poc = o.GetNumber();
                int i = 0;
                foreach (IPdfObject item in poc)
                {
                    sb.Append(item.ToString());
                    if (i < poc.GetCount() - 1)
                    {
                        sb.Append(',');
                    }
                    i++;
                }
                return sb.ToString();
            }
            else
            {
                return o.ToString();
            }
        }

        /// <summary>
        /// Element natural language
        /// </summary>
        public virtual string Lang
        {
            get
            {
                // An absent entry reads as an empty string, so "missing" and "set to empty" look
                // the same to callers. The other text properties follow the same rule.
                if (!dictionary.Contains(Dictionary.KeyType.LANG))
                {
                    return string.Empty;
                }

                return dictionary[Dictionary.KeyType.LANG].ToString();
            }
            set
            {
                dictionary.Set(Dictionary.KeyType.LANG, new CosStringObject(dictionary, value));
            }
        }

        /// <summary>
        /// Element text as if it were generated in a replacement text.<br />
        /// This entry shall be used, for example, to specify the equivalent of text enclosed in a span with an actual text attribute.<br />
        /// It shall completely replace the the text of the element and its descendants.
        /// </summary>
        public virtual string ActualText
        {
            get
            {
                if (!dictionary.Contains(Dictionary.KeyType.ACTUAL_TEXT))
                {
                    return string.Empty;
                }

                // Reads the stored string back as Unicode text; the setter stores the value as a
                // string object tied to this dictionary.
                return dictionary[Dictionary.KeyType.ACTUAL_TEXT].GetDictionary().getUnicode();
            }
            set
            {
                dictionary.Set(Dictionary.KeyType.ACTUAL_TEXT, new CosStringObject(dictionary, value));
            }
        }

        /// <summary>
        /// Element alternative description which can be used instead of the content.<br />
        /// This entry shall be used if content extraction is not possible.
        /// </summary>
        public virtual string Alt
        {
            get
            {
                if (!dictionary.Contains(Dictionary.KeyType.ALT))
                {
                    return string.Empty;
                }

                return dictionary[Dictionary.KeyType.ALT].GetDictionary().getUnicode();
            }
            set
            {
                dictionary.Set(Dictionary.KeyType.ALT, new CosStringObject(dictionary, value));
            }
        }

        /// <summary>
        /// Element abbreviation for tags with expanded structure elements mapped to their abbreviated form.
        /// </summary>
        public virtual string E
        {
            get
            {
                if (!dictionary.Contains(Dictionary.KeyType.EXPANSION))
                {
                    return string.Empty;
                }

                return dictionary[Dictionary.KeyType.EXPANSION].GetDictionary().getUnicode();
            }
            set
            {
                dictionary.Set(Dictionary.KeyType.EXPANSION, new CosStringObject(dictionary, value));
            }
        }

        /// <summary>
        /// Removes element from parent collection
        /// </summary>
        public void Remove()
        {
            // A root element has no parent collection to leave, so the call is a no-op.
            if (GetParentElement() == null)
            {
                return;
            }

            GetParentElement().Children.Remove(this);
        }
    }
}
