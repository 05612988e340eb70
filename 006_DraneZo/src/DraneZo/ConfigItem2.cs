/*
 * Holds a configuration item's two object references, its kind, three strings, a list of reference
 * sets and an owner, each reached through a get/set pair. The list has only a getter, so callers
 * change it in place. Through IGlyphTables the item presents itself as two tables. GetTablesA
 * gives a single entry wrapping the owner. GetTablesB gives one node per field in a fixed order,
 * followed by one node per list item.
 */
using System.Collections.Generic;

namespace DraneZo
{
    internal sealed partial class ConfigItem2 : IGlyphTables
    {
        private ObjectReference2 primary;
        /// <summary>
        /// Starts at enum value 3 rather than the zero default, so a new item reports that kind
        /// until SetKind runs.
        /// </summary>
        private ItemKind kind = (ItemKind)3;
        private ObjectReference2 secondary;
        private string title;
        private string subtitle;
        private string caption;
        /// <summary>
        /// Created with the object, so GetTablesB can enumerate it without a null check even when
        /// nothing was ever added.
        /// </summary>
        private List<ReferenceSet> items = new List<ReferenceSet>();
        private CounterHolder owner;
        /// <summary>
        /// The cast to INameProvider throws InvalidCastException if the owner's runtime type lacks
        /// that interface. A null owner passes through as null.
        /// </summary>
        public PropertyEntry2[] GetTablesA()
        {
            return new PropertyEntry2[1]
            {
                new PropertyEntry2(StringDecoder2.GetString(1580718902), (INameProvider) this.owner)
            };
        }

        /// <summary>
        /// The order is fixed: primary, kind as text, secondary, title, subtitle, caption, then the
        /// items. An item with two reference sets yields eight nodes. Null references or strings
        /// are stored as null values rather than skipped.
        /// </summary>
        public ConfigNode2[] GetTablesB()
        {
            var nodeList = new List<ConfigNode2>();
            nodeList.Add(new ConfigNode2(StringDecoder2.GetString(1580719046), (IGlyphTables)this.primary));
            nodeList.Add(new ConfigNode2(StringDecoder2.GetString(1580719067), KindConverter7.ToText(this.kind)));
            nodeList.Add(new ConfigNode2(StringDecoder2.GetString(1580717720), (IGlyphTables)this.secondary));
            nodeList.Add(new ConfigNode2(StringDecoder2.GetString(1580696750), this.title));
            nodeList.Add(new ConfigNode2(StringDecoder2.GetString(1580717741), this.subtitle));
            nodeList.Add(new ConfigNode2(StringDecoder2.GetString(1580719085), this.caption));
            // Every list entry gets a node under the same label. Adding to or removing from the
            // list during this loop makes the enumerator throw InvalidOperationException.
            using (List<ReferenceSet>.Enumerator enumerator = this.items.GetEnumerator())
                while (enumerator.MoveNext())
                {
                    ReferenceSet current = enumerator.Current;
                    nodeList.Add(new ConfigNode2(StringDecoder2.GetString(1580716366), (IGlyphTables)current));
                }

            return nodeList.ToArray();
        }

        internal ObjectReference2 GetPrimary()
        {
            return this.primary;
        }

        internal void SetPrimary(ObjectReference2 value)
        {
            this.primary = value;
        }

        internal ItemKind GetKind()
        {
            return this.kind;
        }

        internal void SetKind(ItemKind value)
        {
            this.kind = value;
        }

        internal ObjectReference2 GetSecondary()
        {
            return this.secondary;
        }

        internal void SetSecondary(ObjectReference2 value)
        {
            this.secondary = value;
        }

        internal string GetTitle()
        {
            return this.title;
        }

        internal void SetTitle(string value)
        {
            this.title = value;
        }

        internal string GetSubtitle()
        {
            return this.subtitle;
        }

        internal void SetSubtitle(string value)
        {
            this.subtitle = value;
        }

        internal string GetCaption()
        {
            return this.caption;
        }

        internal void SetCaption(string value)
        {
            this.caption = value;
        }

        /// <summary>
        /// Returns the live list, not a copy, so changes made through it show up in the next
        /// GetTablesB call.
        /// </summary>
        internal List<ReferenceSet> GetItems()
        {
            return this.items;
        }

        internal CounterHolder GetOwner()
        {
            return this.owner;
        }

        internal void SetOwner(CounterHolder value)
        {
            this.owner = value;
        }
    }
}
