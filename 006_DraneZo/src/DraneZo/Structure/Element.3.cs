/*
 * Wraps one structure element dictionary, StructElem, and exposes its entries as strings: each
 * getter reads a fixed key and falls back to a default when the key is missing, and each setter
 * writes that key. The parent link is fixed at construction. The child collection is created
 * lazily, and parsed attributes are cached after the first read. Remove detaches the element
 * through its parent's Children collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace DraneZo.Structure
{
    /// <summary>
    /// Represents base class for logical structure element.
    /// </summary>
    public abstract class Element
    {
        /// <summary>
        /// Every getter and setter in this class reads or writes entries of this dictionary, and it
        /// cannot be swapped after construction.
        /// </summary>
        internal readonly INamedNodeCollection StructElem;
        /// <summary>
        /// Set only by the reference-taking constructor; stays null when an element is built
        /// straight from a dictionary.
        /// </summary>
        internal IGraphicsNode baseObject;

        private Element structParent;
        private ElementCollection children;
        private AttributeMap<string, string> attributes;

        /// <summary>
        /// A null parent marks a root element, which Remove then leaves in place.
        /// </summary>
        internal Element(INamedNodeCollection structElem, Element parent)
        {
            this.structParent = parent;
            this.StructElem = structElem;
        }

        /// <summary>
        /// Resolves the reference to its dictionary through GetOwner2 and also keeps the reference
        /// itself in baseObject.
        /// </summary>
        internal Element(IGraphicsNode structElemRef, Element parent) : this(structElemRef.GetOwner2(), parent)
        {
            this.baseObject = structElemRef;
        }

        /// <summary>
        /// Gets collection of child elements.
        /// </summary>
        public ElementCollection Children
        {
            get
            {
                // Built once on first access, so later calls return the same collection and
                // changes made through it are kept.
                if (children == null)
                    children = new ElementCollection(this);
                return children;
            }
        }

        internal string GetTagName()
        {
            // Returns a fallback string from the table, never null, when the entry is absent.
            return
                !this.StructElem.Contains(StringTable.GetString(516014273)) ? StringTable.GetString(516773800)
                : this.StructElem[StringTable.GetString(516014273)].ToString();
        }

        internal void SetTagName(string tagName)
        {
            StructElem.Set(StringTable.GetString(516014273), new PdfName(tagName));
        }

        internal string GetIdentifier()
        {
            return
                !this.StructElem.Contains(StringTable.GetString(516134080)) ? StringTable.GetString(516773766)
                : this.StructElem[StringTable.GetString(516134080)].ToString();
        }

        internal Element GetParent()
        {
            return structParent;
        }

        /// <summary>
        /// A parsed map is cached, but when the key is absent attributes stays null, so the
        /// dictionary is checked again on every call.
        /// </summary>
        internal AttributeMap<string, string> GetAttributes()
        {
            if (attributes != null)
                return attributes;

            if (StructElem.Contains(StringTable.GetString(516020193)))
            {
                AttributeMap<string, string> map = new AttributeMap<string, string>();

                IDocumentNode attribute = StructElem[StringTable.GetString(516020193)];
                // A value that carries array metadata is rejected outright rather than parsed.
                if (attribute.GetMetadata() != null)
                    throw new NotSupportedException();

                // Each key of the attribute dictionary is copied into the map, with its value
                // flattened to a string by GetAttributeValue.
                if (attribute.GetOwner2() != null)
                {
                    foreach (KeyValuePair<string, IDocumentNode> kvp in attribute.GetOwner2())
                        map.Add(kvp.Key, GetAttributeValue(kvp.Value));
                }
                else if (attribute.GetState() != null)
                {
                    // A value in the GetState form is also rejected; a value with neither form
                    // yields an empty map that is still cached.
                    throw new NotSupportedException();
                }
                attributes = map;
            }
            return attributes;
        }

        private string GetAttributeValue(IDocumentNode value)
        {
            // Non-empty nodes are converted directly; the rest are treated as arrays and joined.
            if (!value.IsEmpty())
                return value.ToString();

            // Handle specific value that is stored as a set of values, e.g. Table ColSpan can be [1, 2]
            StringBuilder sb = new StringBuilder();
            IPdfArray localArray = value.GetMetadata();
            int index = 0;
            foreach (IDocumentNode valueItem in localArray)
            {
                sb.Append(valueItem.ToString());
                // The comma goes only between items: for items 1 and 2, index 0 is below Count() -
                // 1 = 1 and gets a comma, index 1 does not, giving "1,2".
                if (index < localArray.Count() - 1)
                    sb.Append(',');
                
                index++;
            }

            return sb.ToString();
        }

        /// <summary>
        /// Gets a language that can be used to identify the language for the element content.
        /// </summary>
        public virtual string Lang
        {
            get
            {
                // Read with plain ToString, unlike ActualText, Alt and Expansion, which decode
                // through GetSpecString().ConvertString().
                return
                    !this.StructElem.Contains(StringTable.GetString(516435377)) ? string.Empty
                    : this.StructElem[StringTable.GetString(516435377)].ToString();
            }
            set
            {
                // Set replaces any existing entry, and the new value is wrapped in a
                // ContentStream2 tied to this dictionary.
                this.StructElem.Set(StringTable.GetString(516435377), new ContentStream2((INodeBase)this.StructElem, value));
            }
        }

        /// <summary>
        /// Gets an exact replacement for this element.
        /// </summary>
        public virtual string ActualText
        {
            get
            {
                return
                    !this.StructElem.Contains(StringTable.GetString(516433439)) ? string.Empty
                    : this.StructElem[StringTable.GetString(516433439)].GetSpecString().ConvertString();
            }
            set
            {
                this.StructElem.Set(StringTable.GetString(516433439), new ContentStream2((INodeBase)this.StructElem, value));
            }
        }

        /// <summary>
        /// Gets an alternative description of this element.
        /// </summary>
        public virtual string Alt
        {
            get
            {
                return
                    !this.StructElem.Contains(StringTable.GetString(516014359)) ? string.Empty
                    : this.StructElem[StringTable.GetString(516014359)].GetSpecString().ConvertString();
            }
            set
            {
                this.StructElem.Set(StringTable.GetString(516014359), new ContentStream2((INodeBase)this.StructElem, value));
            }
        }

        /// <summary>
        /// Gets an expansion of element content.
        /// </summary>
        public virtual string Expansion
        {
            get
            {
                return
                    !this.StructElem.Contains(StringTable.GetString(516134056)) ? string.Empty
                    : this.StructElem[StringTable.GetString(516134056)].GetSpecString().ConvertString();
            }
            set
            {
                this.StructElem.Set(StringTable.GetString(516134056), new ContentStream2((INodeBase)this.StructElem, value));
            }
        }

        /// <summary>
        /// Removes current element from structure tree.
        /// If the element is a root element then it cannot be removed.
        /// </summary>
        public void Remove()
        {
            // A root element has no parent, so the call is silently ignored rather than throwing.
            if (this.GetParent() == null)
                return;

            // Only the parent's collection changes here; structParent on this object is left as it
            // was.
            this.GetParent().Children.Remove(this);
        }
    }
}
