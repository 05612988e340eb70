/*
 * Wraps one structure dictionary (nodeDictionary) and exposes its entries as strings. The getters
 * return an empty string or a fixed default when a key is absent, and the setters overwrite the
 * entry in place. Children and attributes are built on first request and cached on the instance.
 * Remove detaches the element by going through its parent's Children collection.
 */
using DraneZo;
using System.Collections.Generic;
using System.Text;

namespace DraneZo.Structure
{
    /// <summary>
    /// Structure element 
    /// </summary>
    public abstract class Element
    {
        /// <summary>
        /// Backing dictionary that every getter and setter reads and writes; readonly, so an
        /// element always refers to the same dictionary.
        /// </summary>
        internal readonly IDictionaryNode nodeDictionary;
        /// <summary>
        /// Set only by the list-node constructor; the dictionary constructor leaves it null.
        /// </summary>
        internal IListNode cachedObject;
        private Element parent;
        private ElementCollection _children;
        private AttributeMap<string, string> _attributes;

        internal Element(IDictionaryNode dict, Element parent)
        {
            this.parent = parent;
            this.nodeDictionary = dict;
        }

        /// <summary>
        /// Delegates to the dictionary constructor with dict.GetParent(), then also keeps the list
        /// node it came from.
        /// </summary>
        internal Element(IListNode dict, Element parent) 
            :this(dict.GetParent(), parent)
        {
            this.cachedObject = dict;
        }
        
        /// <summary>
        /// Collection of children.
        /// </summary>
        public ElementCollection Children
        {
            get
            {
                // Created on first access; later calls return the same instance, so changes made
                // through it are kept between calls.
                if (_children == null)
                {
                    _children = new ElementCollection(this);
                }
                return _children;
            }
        }

        internal string GetIdentifier()
        {
            // A missing ID yields the literal "eId" rather than null, so callers cannot tell this
            // default apart from a stored value "eId".
            if(!nodeDictionary.ContainsKey("ID"))
                return "eId";
            return nodeDictionary["ID"].ToString();
        }

        internal void SetIdentifier(string val)
        {
            // SetItem replaces any existing ID; the value is stored as a name object and read back
            // through ToString.
            nodeDictionary.SetItem("ID", new NameObject2(val));
        }

        internal string GetTitle()
        {
            if (!nodeDictionary.ContainsKey("Pg"))
                return "pageInfo";
            return nodeDictionary["Pg"].ToString();
        }

        internal Element GetParent()
        {
            return parent;
        }

        internal AttributeMap<string, string> GetAttributes()
        {
            // Once built, the map is returned as is, even if the "A" entry changes later; a null
            // result is not cached, so "A" is checked again on each call while it is absent.
            if (_attributes != null)
                return _attributes;

            if (!nodeDictionary.ContainsKey("A"))
                return null;
            _attributes = new AttributeMap<string, string>();
            var attrsDict = nodeDictionary["A"];
            // If "A" does not resolve to a dictionary, the map stays empty and is still cached.
            var dict = attrsDict.GetParent();
            if (dict != null)
            {
                foreach (var key in dict.GetKeys())
                {
                    _attributes.Add(key, getValue(dict[key]));
                }
            }

            return _attributes;
        }

        /// <summary>
        /// Arrays are joined with commas between items and none after the last, since the separator
        /// is added only while i &lt; count - 1; items a, b, c give "a,b,c".
        /// </summary>
        private string getValue(IPdfObject obj)
        {
            if (obj.IsArray())
            {
                var sb = new StringBuilder();
                IObjectList array = obj.GetRect();

                int i = 0;
                foreach (IPdfObject item in array)
                {
                    sb.Append(item.ToString());
                    if (i < array.GetCount() - 1)
                        sb.Append(',');
                    i++;
                }
                return sb.ToString();
            }
            else
            {
                return obj.ToString();
            }
        }

        /// <summary>
        /// Specifies the natural language for all text in the structure element.
        /// LanguageName = value of the Lang entry or the natural language for all text in the structure element, 
        /// empty string if Lang is not presents.
        /// </summary>
        public virtual string Lang
        {
            get 
            {
                // An absent key gives an empty string, so an empty result can mean either "not
                // set" or "set to empty".
                if (nodeDictionary.ContainsKey(StringDecoder.Decode(-1297347683)))
                    return nodeDictionary[StringDecoder.Decode(-1297347683)].ToString();
                return string.Empty;
            }
            set 
            {
            	// Always writes a string entry, even for an empty value; the entry is never
            	// removed.
            	nodeDictionary.SetItem(StringDecoder.Decode(-1297347683), new PdfString((INodeInfo)nodeDictionary, value));
            }
        }

        /// <summary>
        /// Represents the replacement text of structure element.
        /// </summary>
        public virtual string ActualText
        {
            get 
            {
                if (nodeDictionary.ContainsKey(StringDecoder.Decode(-1297349904)))
                    return nodeDictionary[StringDecoder.Decode(-1297349904)].GetString().GetUnicodeValue();
                return string.Empty;
            }
            set 
            {
                nodeDictionary.SetItem(StringDecoder.Decode(-1297349904), new PdfString((INodeInfo)nodeDictionary, value));
            }
        }

        /// <summary>
        /// Represents alternative text
        /// </summary>
        public virtual string Alt
        {
            get 
            {
                if (nodeDictionary.ContainsKey(StringDecoder.Decode(-1297759534)))
                    return nodeDictionary[StringDecoder.Decode(-1297759534)].GetString().GetUnicodeValue();
                return string.Empty;
            }
            set 
            {
                nodeDictionary.SetItem(StringDecoder.Decode(-1297759534), new PdfString((INodeInfo)nodeDictionary, value));
            }
        }
        
        /// <summary>
        /// Represents expanded form of an abbreviation.
        /// </summary>
        public virtual string Expansion
        {
            get 
            {
                if (nodeDictionary.ContainsKey(StringDecoder.Decode(-1297639571)))
                    return nodeDictionary[StringDecoder.Decode(-1297639571)].GetString().GetUnicodeValue();
                return string.Empty;
            }
            set 
            {
                nodeDictionary.SetItem(StringDecoder.Decode(-1297639571), new PdfString((INodeInfo)nodeDictionary, value));
            }
        }

        /// <summary>
        /// Removes the element from tagged content.
        /// </summary>
        public void Remove()
        {
            // An element without a parent, such as a root, is left unchanged.
            if (parent == null)
                return;
            // Removal happens only in the parent's collection; this element's own parent field is
            // not cleared here.
            parent.Children.Remove(this);
        }
    }
}
