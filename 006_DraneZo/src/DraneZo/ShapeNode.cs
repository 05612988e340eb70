#pragma warning disable 1591
namespace DraneZo
{
    internal sealed partial class ShapeNode : ShapeBase
    {
		internal ShapeNode(Document collector, System.Drawing.PointF position, ItemList<Item> content, bool enumerate = false) :
			base(collector)
		{
			this.axib = true;
			this.elwv = NodeMode.Container;
			this.axia = position;
			this.axhz = enumerate;
			// The supplied list is passed through cspk with this node, and only its result is
			// stored.
			this.axhy = content.cspk(this);
		}

        /// <summary>
        /// Chains to the document-only constructor first, so visibility, Container mode and an
        /// empty item list are set before position and the expanded flag.
        /// </summary>
        internal ShapeNode(Document collector, System.Drawing.PointF position, bool enumerate = false) : this(collector)
        {
            this.axia = position;
            this.axhz = enumerate;
        }

        internal ShapeNode(Document collector) : base(collector)
        {
            this.axib = true;
            this.elwv = NodeMode.Container;
            this.axhy = new ItemList<Item>(this);
        }

        internal override void ReadFromXml(System.Xml.XmlElement element)
        {
            // The "enumerate" attribute sets the expanded flag. Items and the selected flag are
            // not read here.
            this.axhz = XmlAttributes.fanw(element, "enumerate", false);
            this.axia = XmlAttributes.fany(element, "position", true);
            var type = XmlAttributes.fanu(element, "type", false);
            // Only a missing or empty "type" attribute, or exactly "closed", keeps the node
            // visible. Any other value, including "Closed", hides it.
            this.axib = string.IsNullOrEmpty(type) || type == "closed";
        }

        internal override void Accept(IVisitor visitor)
        {
            // If acbx returns false, neither the base traversal nor acby runs.
            if (visitor.acbx(this))
            {
                base.elys(visitor);
                visitor.acby(this);
            }
        }

        public ItemList<Item> GetItems()
        {
			return this.axhy;
        }

        public bool GetIsExpanded()
        {
            return this.axhz;
        }

        public void SetIsExpanded(bool value)
        {
            this.axhz = value;
        }

        internal bool GetIsSelected()
        {
            return this.axic;
        }

        internal void SetIsSelected(bool value)
        {
            this.axic = value;
        }
        /// <summary>
        /// Gets or sets a Location point. This property represents an [Abscissa - Coordinate] 
        /// </summary>
        public System.Drawing.PointF GetPosition()
        {
            return this.axia;
        }

        public void SetPosition(System.Drawing.PointF value)
        {
            this.axia = value;
        }
        /// <summary>
        /// Gets or sets a build Type.
        /// </summary>
        public bool GetIsVisible()
        {
            return this.axib;
        }

        public void SetIsVisible(bool value)
        {
            this.axib = value;
        }
        /// <summary>
        /// Method for adding items in the collection. 
        /// </summary>
        /// <param name="item">Collection item</param>
        /// <returns>Collection item</returns>
        public Item AddItem(Item item)
        {
            // bpvj is called before the add, with one more than cspr returns (3 gives 4). Removals
            // never call it.
            this.elww.bpvj(this.axhy.cspr() + 1);
            return this.axhy.cspm(item);
        }

        /// <summary>
        /// Method for adding items in the collection at position. 
        /// </summary>
        /// <param name="index">position</param>
        /// <param name="item">Collection item</param>
        /// <returns>Collection item</returns>
        public Item InsertItem(int index, Item item)
        {
            this.elww.bpvj(this.axhy.cspr() + 1);
            return this.axhy.cspn(index, item);
        }

        /// <summary>
        /// Method for deleting an item from the collection.
        /// </summary>
        /// <param name="item">Collection item</param>
        public Item RemoveItem(Item item)
        {
            return this.axhy.cspo(item);
        }

        /// <summary>
        /// Method for deleting an item from the collection.
        /// </summary>
        /// <param name="index">Item index</param>
        /// <returns>Deleted item</returns>
        public Item RemoveItemAt(int index)
        {
            return this.axhy.cspp(index);
        }
        /// <summary>
        /// Gets the item at the given index.
        /// </summary>
        /// <param name="index">Item index</param>
        [System.Runtime.CompilerServices.IndexerName("gpeh")]
        public Item this[int index] => this.GetItems()[index];

        internal void Attach()
        {
            this.axhy.cspl(this);
        }
        /// <summary>
        /// Method for creating a copy of the current object.
        /// </summary>
        public ShapeNode Clone()
        {
            // Makes a recursive copy in the same document with no parent and index -1, so the copy
            // is not inserted anywhere.
            return (ShapeNode)this.abxj(true, this.elww, null, -1);
        }

        internal override ShapeBase CloneInto(bool recursive, Document collector, ShapeBase parent, int index)
        {
            var clone = new ShapeNode(collector);
            // A null parent leaves the clone detached. A non-null parent receives it before any
            // content or flags are copied.
            if (parent != null)
            {
                // An index of -1 appends the clone through elxq. Any other index inserts it at
                // that position through elxu.
                if (index == -1)
                {
                    parent.elxq(clone);
                }
                else
                {
                    parent.elxu(index, clone);
                }
            }

            if (recursive)
            {
                clone.belw(this);

            }

            clone.CopyFrom(this);
            clone.elxx(this, true);
            // Attach runs last so that it sees the items and state copied in above.
            clone.Attach();
            
            return clone;
        }

        /// <summary>
        /// Copies only the expanded, position, visible and selected fields, not the mode or the
        /// items.
        /// </summary>
        private void CopyFrom(ShapeNode source)
        {
            this.axhz = source.axhz;
            this.axia = source.axia;
            this.axib = source.axib;
            this.axic = source.axic;
        }
    }
}
