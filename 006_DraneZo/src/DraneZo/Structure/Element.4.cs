/*
 * Wraps a dictionary node and a parent Element, and exposes entries of that dictionary as strings.
 * Getters look keys up through StringTable and return a fixed string or an empty string when a key
 * is absent. Setters write new values back into the same dictionary. Children and attributes are
 * built on first access and cached in fields, and Remove detaches the element through its parent's
 * child collection.
 */
namespace DraneZo.Structure
{
    using System.Collections.Generic;

    public abstract class Element
    {
        #region FIELDS
        /// <summary>
        /// Every getter and setter in the class reads and writes this dictionary; it is assigned
        /// once, in the constructor.
        /// </summary>
        internal readonly IMutableDictionary nodeDictionary;
        /// <summary>
        /// Assigned only by the constructor that takes a node; it stays null when the element is
        /// built from a dictionary directly.
        /// </summary>
        internal IMutableNode sourceObject;
        private Element parentElement;
        private ElementCollection children;
        private AttributeMap<string, string> attributes;
        #endregion

        #region constructor
        internal Element(IMutableDictionary buffer, Element parent)
        {
            this.parentElement = parent;
            this.nodeDictionary = buffer;
        }

        /// <summary>
        /// Chains to the dictionary constructor with wrapper.GetRoot(), then keeps the wrapper
        /// itself as well.
        /// </summary>
        internal Element(IMutableNode wrapper, Element parent)
            : this(wrapper.GetRoot(), parent)
        {
            this.sourceObject = wrapper;
        }
        #endregion

        public ElementCollection Children
        {
            get
            {
                // The collection is created on first access and reused afterwards, so all callers
                // share one instance.
                if (this.children == null)
                {
                    this.children = new ElementCollection(this);
                }

                return this.children;
            }
        }

        #region internal
        /// <summary>
        /// A missing key yields a fixed string instead of null.
        /// </summary>
        internal string GetTypeValue()
        {
            if (!this.nodeDictionary.ContainsKey(StringTable.Get(1815064704)))
                return StringTable.Get(1814248472);
            return this.nodeDictionary[StringTable.Get(1815064704)].ToString();
        }

        internal void SetTypeValue(string value)
        {
            this.nodeDictionary.Set(StringTable.Get(
                1815064704), new PdfName(value));
        }

        internal string GetIdValue()
        {
            if (!this.nodeDictionary.ContainsKey(StringTable.Get(1814946958)))
                return StringTable.Get(1814248694);
            return this.nodeDictionary[StringTable.Get(1814946958)].ToString();
        }

        internal Element GetParent()
        {
            return this.parentElement;
        }

        internal AttributeMap<string, string> GetAttributes()
        {
            // A cached map is returned as is, so later changes to the dictionary entry do not show
            // up in it.
            if (this.attributes != null)
                return this.attributes;
            else
            {
                // When the key is absent, no map is created and the method returns null; it will
                // check the dictionary again on the next call.
                if (this.nodeDictionary.ContainsKey(StringTable.Get(1815062432)))
                {
                    this.attributes = new AttributeMap<string, string>();
                    IPdfNode v = this.nodeDictionary[StringTable.Get(1815062432)];
                    // The map is filled only when the entry has no border list and has a root
                    // dictionary; otherwise it stays empty but is still cached.
                    if (v.GetBorder() == null && v.GetRoot() != null)
                    {
                         foreach (var vm in v.GetRoot())
                         {
                             this.attributes.Add(vm.Key, FormatAttributeValue(vm.Value));
                         }
                    }
                }
            }
            return attributes;
        }

        private string FormatAttributeValue(IPdfNode vm)
        {
            // Nodes that are not enabled are rendered with ToString; enabled ones join their
            // border list items with commas, so three items a, b and c give "a,b,c".
            if (!vm.IsEnabled())
                return vm.ToString();
            var sb = new System.Text.StringBuilder();
            INodeList ab = vm.GetBorder();
            int i = 0;
            foreach (var item in ab)
            {
                sb.Append(item.ToString());
                // A comma follows every item except the last, which is found by comparing the
                // index with GetCount.
                if (i < ab.GetCount() - 1)
                    sb.Append(',');
                ++i;
            }
            return sb.ToString();
        }
        #endregion
        #region public
        public virtual string Lang
        {
            get
            {
                // A missing key yields an empty string rather than null.
                if (!nodeDictionary.ContainsKey(StringTable.Get(1814457600)))
                    return string.Empty;
                return nodeDictionary[StringTable.Get(1814457600)].ToString();
            }
            set
            {
                nodeDictionary.Set(StringTable.Get(1814457600), new ElementIdEntry(this.nodeDictionary, value));
            }
        }

        public virtual string ActualText
        {
            get
            {
                if (!nodeDictionary.ContainsKey(StringTable.Get(1814456223)))
                    return string.Empty;
                // Unlike Lang, the value is read through GetFilter().GetText() instead of
                // ToString.
                return nodeDictionary[StringTable.Get(1814456223)].GetFilter().GetText();
            }

            set
            {
                nodeDictionary.Set(StringTable.Get(1814456223), new ElementIdEntry(this.nodeDictionary, value));
            }
        }

        public virtual string Alt
        {
            get
            {
                if (!nodeDictionary.ContainsKey(StringTable.Get(1815064918)))
                    return string.Empty;
                return nodeDictionary[StringTable.Get(1815064918)].GetFilter().GetText();
            }

            set
            {
                nodeDictionary.Set(StringTable.Get(1815064918), new ElementIdEntry(this.nodeDictionary, value));
            }
        }

        public virtual string Expansion
        {
            get
            {
                if (!nodeDictionary.ContainsKey(StringTable.Get(1814947062)))
                    return string.Empty;
                return nodeDictionary[StringTable.Get(1814947062)].GetFilter().GetText();
            }

            set
            {
                nodeDictionary.Set(StringTable.Get(1814947062), new ElementIdEntry(this.nodeDictionary, value));
            }
        }
        #endregion

        public void Remove()
        {
            // An element without a parent has nothing to detach from, so the call does nothing.
            if (this.GetParent() == null)
                return;

            this.GetParent().Children.Remove(this);
        }
    }
}
