using System.Collections.Generic;
using System.Text;
using DraneZo;

namespace DraneZo.Structure
{
    /// <summary>
    /// Element in logic structure tree.
    /// </summary>
    public abstract class Element
	{
        /// <summary>
        /// Base dictionary object value. 
        /// </summary>
        internal readonly IAttributeMap4 dictionary;

        /// <summary>
        /// Base dictionary object itself. 
        /// Not null only for indirect object.
        /// </summary>
        internal IContentNode dictionaryObject;

        /// <summary>
        /// Direct parent as declared in "P" entry. 
        /// May be any kind of Element or null for <see cref="TaggedContent"/> root tree element.
        /// </summary>
        private Element parent;

        /// <summary>
        /// Children collection.
        /// </summary>
        private ElementCollection children;

        /// <summary>
        /// Attributes collection. Declared partialy for supported types only.
        /// </summary>
        private AttributeMap<string, string> attributes;

        /// <summary>
        /// Creates detailed element
        /// </summary>
        /// <param name="obj">Base object from structure tree.</param>
        /// <param name="parent">Direct parent.</param>
        internal Element(IAttributeMap4 obj, Element parent)
        {
            this.parent = parent;
            this.dictionary = obj;
        }

        /// <summary>
        /// Creates detailed element
        /// </summary>
        /// <param name="obj">Base indirect object from structure tree.</param>
        /// <param name="parent">Direct parent.</param>
        internal Element(IContentNode obj, Element parent)
            : this(obj.__n6dbbe2eebf78226b9dd674f4(), parent)        
        {
            // Only this constructor keeps the indirect object; elements built from a bare
            // dictionary leave it null.
            this.dictionaryObject = obj;
        }

        /// <summary>
        /// Gets children collection stored in "K" entry.
        /// </summary>
        public ElementCollection Children
        {
            get
            {
                // Created lazily on first access, and the same instance is returned afterwards.
                if (children == null)
                    children = new ElementCollection(this);
                return children;
            }
        }

        /// <summary>
        /// Gets the value of type attribute from S entry in StructElem.
        /// </summary>
        internal string GetStructType()
        {
            // A missing S entry yields an empty string rather than null.
            if (!this.dictionary.ContainsKey("S"))
                return string.Empty;
            return this.dictionary["S"].ToString();
        }

        /// <summary>
        /// Sets the value of type attribute in S entry in StructElem.
        /// </summary>
        internal void SetStructType(string structType)
        {
            // Written as a name object, overwriting any existing type.
            this.dictionary.Put("S", new NameObject(structType));
        }

        /// <summary>
        /// Gets the value of Type entry from dictionary in current type of StructElem. Required.
        /// </summary>
        internal string GetId()
        {
            // Reads the Type entry, not an identifier entry, and returns an empty string when it
            // is absent.
            if (!this.dictionary.ContainsKey("Type"))
                return string.Empty;
            return this.dictionary["Type"].ToString();
        }

        /// <summary>
        /// Current Element direct parent as declared in "P" entry. 
        /// May be any kind of Element or null for <see cref="TaggedContent"/> root tree element.
        /// </summary>
        internal Element GetParent() => this.parent;

        /// <summary>
        /// Declared atributes for current Element.
        /// </summary>
        internal AttributeMap<string, string> GetAttributes()
        {
            // Cached after the first successful read, so later changes to the A entry are not
            // reflected. When there is no A entry the result is null and not cached, so the lookup
            // repeats on the next call.
            if (this.attributes != null)
                return this.attributes;
            if (this.dictionary.ContainsKey("A"))
            {
                AttributeMap<string, string> map = new AttributeMap<string, string>();
                PdfObject attrs = this.dictionary["A"];
                if (attrs.__nb2626e084c5cac5433aad661() != null)
                {
                    throw new System.NotImplementedException();
                }

                if (attrs.__n6dbbe2eebf78226b9dd674f4() != null)
                {
                    // Each value is flattened to a string; see FormatAttributeValue.
                    foreach (var kv in attrs.__n6dbbe2eebf78226b9dd674f4())
                    {
                        map.Add(kv.Key, FormatAttributeValue(kv.Value));
                    }
                }
                else if (attrs.__n9341910811851e1f3803af4c() != null)
                {
                    throw new System.NotImplementedException();
                }

                this.attributes = map;
            }

            return this.attributes;
        }

        /// <summary>
        /// Array values are joined with commas and no spaces, so [1 2 3] becomes "1,2,3" and an
        /// empty array becomes an empty string. Other values use ToString.
        /// </summary>
        private string FormatAttributeValue(PdfObject value)
        {
            if (!value.__ncd874e12b3bb30c500dcf871())
                return value.ToString();
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            IItemList ca = value.__nb2626e084c5cac5433aad661();
            int i = 0;
            foreach (var pr in ca)
            {
                sb.Append(pr.ToString());
                if (i < ca.__nf5bf97615a94ce9ecaf5950d() - 1)
                    sb.Append(',');
                i++;
            }

            return sb.ToString();
        }

        /// <summary>
        /// Gets or sets language for all element content.
        /// </summary>
        public virtual string Lang 
        {
            get
            {
                if (!this.dictionary.ContainsKey("Lang"))
                    return string.Empty;
                return this.dictionary["Lang"].ToString();
            }
            set
            {
                // Replaces any existing value. The dictionary must also implement IDocumentNode3,
                // or the cast throws.
                this.dictionary.Put("Lang", new PdfTextString((IDocumentNode3)this.dictionary, value));
            }
        }

        /// <summary>
        /// Gets or sets ActualText - text equvalent of element content.
        /// </summary>
        public virtual string ActualText
        {
            get
            {
                if (!this.dictionary.ContainsKey("ActualText"))
                    return string.Empty;
                return this.dictionary["ActualText"].__na5d60cbe99529d7df520656d().__n0b40f1ee7b7d1de0c3f9f0f6();
            }
            set
            {
                this.dictionary.Put("ActualText", new PdfTextString((IDocumentNode3)this.dictionary, value));
            }
        }

        /// <summary>
        /// Gets or sets Alt - alternate description of content.
        /// </summary>
        public virtual string Alt
        {
            get
            {
                if (!this.dictionary.ContainsKey("Alt"))
                    return string.Empty;
                return this.dictionary["Alt"].__na5d60cbe99529d7df520656d().__n0b40f1ee7b7d1de0c3f9f0f6();
            }
            set
            {
                this.dictionary.Put("Alt", new PdfTextString((IDocumentNode3)this.dictionary, value));
            }
        }

        /// <summary>
        /// Geta or sets E - Expansion of abbrevation.
        /// </summary>
       public virtual string Expansion
        {
            get
            {
                if (!this.dictionary.ContainsKey("E"))
                    return string.Empty;
                return this.dictionary["E"].__na5d60cbe99529d7df520656d().__n0b40f1ee7b7d1de0c3f9f0f6();
            }
            set
            {
                this.dictionary.Put("E", new PdfTextString((IDocumentNode3)this.dictionary, value));
            }
        }

        /// <summary>
        /// Remove current Element from collection.
        /// </summary>
        public void Remove()
        {
            // The root element has no parent, so Remove does nothing for it.
            if (GetParent() == null)
                return;
            this.GetParent().Children.Remove(this);
        }
    }
}
