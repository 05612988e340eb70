/*
 * Base class for nodes of a logical structure tree. Each node wraps a dictionary, reads and writes
 * its entries through fixed keys, and keeps a link to its parent element. Text properties return
 * an empty string when their key is absent, while GetId and GetStructureType fall back to fixed
 * default strings; setters overwrite the entry. Children is created lazily on first access, and
 * Remove detaches the element through its parent's collection.
 */
using DraneZo.Exceptions;
using DraneZo.Structure;
using DraneZo.Tagged;
using System.Collections.Generic;
using System.Text;

namespace DraneZo.Structure
{
    public abstract class Element
    {
        internal readonly INamedObjectCollection nodeDictionary;
        /// <summary>
        /// Set only by the constructor that takes the raw object; the dictionary constructor leaves
        /// it null.
        /// </summary>
        internal IContentStream2 initialLogicalStructureElement;
        private Element parent;
        private ElementCollection children;
        /// <summary>
        /// Parent may be null, and in that case Remove does nothing.
        /// </summary>
        internal Element(INamedObjectCollection node, Element parent)
        {
            this.parent = parent;
            this.nodeDictionary = node;
        }

        internal Element(IContentStream2 value, Element parent)
            : this(value.AsDictionary(), parent)
        {
            this.initialLogicalStructureElement = value;
        }

        public ElementCollection Children
        {
            get
            {
                // Built on first access, so elements whose children are never read create no
                // collection.
                if (this.children == null)
                {
                    this.children = new ElementCollection(this);
                }
                return this.children;
            }
        }

        internal string GetId()
        {
            return (this.nodeDictionary.ContainsKey(ResourceStrings.GetString(936656685)) ? this.nodeDictionary[ResourceStrings.GetString(936656685)].ToString() : ResourceStrings.GetString(936946633));
        }

        internal void SetId(string value)
        {
            // The id is stored as a name object, while Lang and the text properties are stored as
            // string objects.
            this.nodeDictionary.SetValue(ResourceStrings.GetString(936656685), new PdfName(value));
        }

        internal string GetStructureType()
        {
            return (this.nodeDictionary.ContainsKey(ResourceStrings.GetString(936799026)) ? this.nodeDictionary[ResourceStrings.GetString(936799026)].ToString() : ResourceStrings.GetString(936946655));
        }

        internal Element GetParent()
        {
            return this.parent;
        }

        public virtual string Lang
        {
            get
            {
                return (this.nodeDictionary.ContainsKey(ResourceStrings.GetString(937284590)) ? this.nodeDictionary[ResourceStrings.GetString(937284590)].ToString() : string.Empty);
            }
            set
            {
                this.nodeDictionary.SetValue(ResourceStrings.GetString(937284590), new PdfString((INodeBase)this.nodeDictionary, value));
            }
        }

        public virtual string ActualText
        {
            get
            {
                // Reads its text through the stored object's text extraction, whereas Lang uses
                // ToString.
                return (!this.nodeDictionary.ContainsKey(ResourceStrings.GetString(937286006)) ? string.Empty : this.nodeDictionary[ResourceStrings.GetString(937286006)].GetAction().ExtractText());
            }
            set
            {
                this.nodeDictionary.SetValue(ResourceStrings.GetString(937286006), new PdfString((INodeBase)this.nodeDictionary, value));
            }
        }

        public virtual string Alt
        {
            get
            {
                return (!this.nodeDictionary.ContainsKey(ResourceStrings.GetString(936656635)) ? string.Empty : this.nodeDictionary[ResourceStrings.GetString(936656635)].GetAction().ExtractText());
            }
            set
            {
                this.nodeDictionary.SetValue(ResourceStrings.GetString(936656635), new PdfString((INodeBase)this.nodeDictionary, value));
            }
        }

        public virtual string Expansion
        {
            get
            {
                return (!this.nodeDictionary.ContainsKey(ResourceStrings.GetString(936799082)) ? string.Empty : this.nodeDictionary[ResourceStrings.GetString(936799082)].GetAction().ExtractText());
            }
            set
            {
                this.nodeDictionary.SetValue(ResourceStrings.GetString(936799082), new PdfString((INodeBase)this.nodeDictionary, value));
            }
        }

        public void Remove()
        {
            if (this.GetParent() != null)
            {
                // Removal goes through the parent's Children collection, which owns the link from
                // parent to child.
                this.GetParent().Children.Remove(this);
            }
        }
    }
}
