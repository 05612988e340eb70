/*
 * Wraps one dictionary of the logical structure tree and exposes its entries as .NET values. Text
 * properties return an entry's text or an empty string when it is absent, and their setters add an
 * encoded text value. Class name and identifier fall back to fixed strings when missing. Children
 * and attributes are created lazily and cached on the instance, and each element keeps its parent
 * so Remove can delegate to the parent's Children collection.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace DraneZo.Structure
{
    public abstract class Element
    {
        /// <summary>
        /// Every getter and setter here reads and writes this map directly.
        /// </summary>
        internal readonly INamedValueMap dictionary;
        /// <summary>
        /// Set only by the constructor that takes an IChannelState; it stays null when the element
        /// is built straight from a map.
        /// </summary>
        internal IChannelState wrapper;
        /// <summary>
        /// Null for the root, which Remove uses to refuse removal.
        /// </summary>
        private Element _parent;

        /// <summary>
        /// Created on first access to Children and reused afterwards.
        /// </summary>
        private ElementCollection _children;
        /// <summary>
        /// Filled once by GetAttributes and then returned as is, so later edits to the underlying
        /// entry are not reflected.
        /// </summary>
        private DefaultValueDictionary<string, string> attributesDictionary;

        /// <summary>
        /// Chains to the map constructor with the source's dictionary form, then keeps the source
        /// object itself.
        /// </summary>
        internal Element(IChannelState source, Element parent)
    : this(source.__na9da9eac0c02df734c1add76(), parent)
    {
        this.wrapper = source;
    }
        internal Element(INamedValueMap source, Element parent)
        {
            this._parent = parent;
            dictionary = source;
        }

        /// <summary>
        /// Gets the children.
        /// </summary>
        /// <value>The children.</value>
        public ElementCollection Children
        {
            get
            {
                if (this._children == null)
                {
                    this._children = new ElementCollection(this);
                }

                return this._children;
            }
        }


        internal string GetClassName()
        {
            // A missing entry yields a fixed fallback name instead of null; GetIdentifier does the
            // same with its own fallback.
            if (!this.dictionary.ContainsKey(StringDecoder2.GetString(1580725613)))
                return StringDecoder2.GetString(1580948065);
            return this.dictionary[StringDecoder2.GetString(1580725613)].ToString();
        }

        internal void SetClassName(string value)
        {
            this.dictionary.AddChild(StringDecoder2.GetString(1580725613), (IStreamObject)new PathReference(value));
        }

        internal string GetIdentifier()
        {
            if (!this.dictionary.ContainsKey(StringDecoder2.GetString(1580566002)))
                return StringDecoder2.GetString(1580948083);
            return this.dictionary[StringDecoder2.GetString(1580566002)].ToString();
        }

        internal Element GetParent()
        {
            return this._parent;
        }

        internal DefaultValueDictionary<string, string> GetAttributes()
        {
               // When the entry is absent the cache stays null, null is returned, and the lookup
               // is retried on the next call.
               if (attributesDictionary == null)
                {
                    if (this.dictionary.ContainsKey(StringDecoder2.GetString(1580727373)))
                    {
                        this.attributesDictionary = new DefaultValueDictionary<string, string>();
                        IStreamObject attributes = this.dictionary[StringDecoder2.GetString(1580727373)];
                    // Entries are copied only when the value is a dictionary and not a collection.
                    // In any other case the cached result is an empty dictionary.
                    if (attributes.GetSdl() == null && attributes.__na9da9eac0c02df734c1add76() != null)
                    {
                        foreach(KeyValuePair<string, IStreamObject> entry in attributes.__na9da9eac0c02df734c1add76())
                            this.attributesDictionary.Add(entry.Key, this.ConvertValueToString(entry.Value));
                    }
                    }
                }

                return this.attributesDictionary;
        }
        private string ConvertValueToString(IStreamObject value)
        {
            // Single values use ToString. Collections are joined with commas and no trailing
            // comma, so three items a, b, c give "a,b,c".
            if (!value.HasSdl())
                return value.ToString();
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            var ScCollection = value.GetSdl();
            var index = 0;
            foreach (IStreamObject sc in ScCollection)
            {
                stringBuilder.Append(sc.ToString());
                if (index < ScCollection.GetCount() - 1)
                    stringBuilder.Append(',');
                index++;
            }
            return stringBuilder.ToString();
                        
        }

        public virtual string Lang { 
            get{
                if (!this.dictionary.ContainsKey(StringDecoder2.GetString(1581149288)))
                    return string.Empty;
                // Lang returns the entry's ToString, while ActualText, Alt and Expansion decode
                // their entry through GetEpg().ReadToken().
                return this.dictionary[StringDecoder2.GetString(1581149288)].ToString();
            
            }
            set {
                this.dictionary.AddChild(StringDecoder2.GetString(1581149288), (IStreamObject)new EncodedText2((DocumentContext)this.dictionary, value));
            }
        }
        public virtual string ActualText{ 
            get{
                if (!this.dictionary.ContainsKey(StringDecoder2.GetString(1581148912)))
                    return string.Empty;
                return this.dictionary[StringDecoder2.GetString(1581148912)].GetEpg().ReadToken();
            }
            set{
                this.dictionary.AddChild(StringDecoder2.GetString(1581148912), (IStreamObject)new EncodedText2((DocumentContext)this.dictionary, value));
            }
        }
        public virtual string Alt { 
            get{
                if (!this.dictionary.ContainsKey(StringDecoder2.GetString(1580722983)))
                    return string.Empty;
                return this.dictionary[StringDecoder2.GetString(1580722983)].GetEpg().ReadToken();
            }
            set{
                this.dictionary.AddChild(StringDecoder2.GetString(1580722983), (IStreamObject)new EncodedText2((DocumentContext)this.dictionary, value));
            }
        }

        public virtual string Expansion { 
            get{
                if (!this.dictionary.ContainsKey(StringDecoder2.GetString(1580565802)))
                    return string.Empty;
                return this.dictionary[StringDecoder2.GetString(1580565802)].GetEpg().ReadToken();
            }
            set{
                this.dictionary.AddChild(StringDecoder2.GetString(1580565802), (IStreamObject)new EncodedText2((DocumentContext)this.dictionary, value));
            }
        }

        /// <summary>
        /// Removes this element from the logical structure tree.
        /// </summary>
        public void Remove()
        {
            // Root element could not be removed.
            if (this._parent == null)
                return;

            // The parent's collection performs the detachment; this instance's _parent field is
            // not cleared here.
            this._parent.Children.Remove(this);
        }
    }
}
