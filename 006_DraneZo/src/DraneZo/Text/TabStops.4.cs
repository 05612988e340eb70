namespace DraneZo.Text
{
    using System;
    using System.Collections.Generic;
    using System.Xml;

    /// <summary>
    /// List of tab stops that can be applied to TextFormatOptions.
    /// </summary>
    public class TabStops : ICloneable
    {
        private double leftMargin;
        private double rightMargin;
        private bool isReadOnly;
        private TabAlignmentType alignmentType;
        private TabLeaderType leaderType;
        private double hangingIndent;

        /// <summary>
        /// Stops are kept in insertion order. Count and the indexer read this list directly.
        /// </summary>
        List<TabStop> tabStops = new List<TabStop>();

        /// <summary>
        /// Initializes new instance of the <see cref="TabStops"/> class.
        /// </summary>
        public TabStops()
        {
        }

        internal double GetLeftMargin()
        {
            return leftMargin;
        }

        internal void SetLeftMargin(double value)
        {
            leftMargin = value;
        }

        internal double GetRightMargin()
        {
            return rightMargin;
        }

        internal void SetRightMargin(double value)
        {
            rightMargin = value;
        }

        internal TabAlignmentType GetAlignmentType()
        {
            return alignmentType;
        }

        internal void SetAlignmentType(TabAlignmentType value)
        {
            alignmentType = value;
        }

        internal TabLeaderType GetLeaderType()
        {
            return leaderType;
        }

        internal void SetLeaderType(TabLeaderType value)
        {
            leaderType = value;
        }

        internal double GetHangingIndent()
        {
            return hangingIndent;
        }

        internal void SetHangingIndent(double value)
        {
            hangingIndent = value;
        }

        /// <summary>
        /// Gets boolean value specifying whether the collection of tabstops was marked as read-only (e.g. reserved).
        /// </summary>
        public bool IsReadOnly
        {
            get { return isReadOnly; }
        }

        /// <summary>
        /// Once read-only, the collection cannot be made writable again. The flag reaches only the
        /// stops present now; Add does not check it, so later stops keep their own state.
        /// </summary>
        internal void SetReadOnly(bool readOnly)
        {
            if (isReadOnly)
                return;

            isReadOnly = readOnly;

            foreach (TabStop tabStop in tabStops)
            {
                tabStop.ApplyReadOnly(readOnly);
            }
        }

        /// <summary>
        /// Adds a new TabStop to the collection.
        /// </summary>
        public TabStop Add()
        {
            TabStop add = new TabStop();
            tabStops.Add(add);
            return add;
        }

        /// <summary>
        /// Adds a new TabStop to the collection.
        /// </summary>
        /// <param name="position">Initial position in points.</param>
        /// <returns></returns>
        public TabStop Add(float position)
        {
            // The position goes through the setter, which a new stop always accepts because it
            // starts writable.
            var added = Add();
            added.Position = position;
            return added;
        }

        /// <summary>
        /// Adds existing TabStop to the collection.
        /// </summary>
        /// <param name="tabStop"></param>
        public void Add(TabStop tabStop)
        {
            // The instance itself is stored, not a copy, so later edits to tabStop show in this
            // collection. Null and duplicates are not rejected.
            this.tabStops.Add(tabStop);
        }

        /// <summary>
        /// Gets the number of elements of the collection.
        /// </summary>
        public int Count
        {
            get { return tabStops.Count; }
        }

        /// <summary>
        /// Adds a new TabStop to the collection.
        /// </summary>
        /// <param name="position">Initial position in points.</param>
        /// <param name="leaderType">Leader type.</param>
        /// <returns></returns>
        public TabStop Add(float position, TabLeaderType leaderType)
        {
            TabStop added = Add(position);
            added.LeaderType = leaderType;
            return added;
        }

        /// <summary>
        /// Creates a clone of the TabStops object.
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // Only each stop's position, leader and alignment are copied. Margins, hanging indent,
            // the collection's alignment and leader, and read-only state are not, so the clone and
            // its stops are writable.
            TabStops clone = new TabStops();
            foreach (TabStop ts in tabStops)
            {
                TabStop newTs = clone.Add();
                newTs.Position = ts.Position;
                newTs.LeaderType = ts.LeaderType;
                newTs.AlignmentType = ts.AlignmentType;
            }
            return clone;
        }

        /// <summary>
        /// Gets/Set the TabStop at indicated position.
        /// </summary>
        public TabStop this[int index]
        {
            get { return tabStops[index]; }
            // The slot now holds the given instance. An out-of-range index throws
            // ArgumentOutOfRangeException.
            set { tabStops[index] = value; }
        }

        /// <summary>
        /// Reading moves forward from the current node and adds one TabStop per matching element.
        /// Any other element, text or end element ends the read. Other node types, such as
        /// whitespace or comments, are skipped.
        /// </summary>
        internal void ReadXml(XmlReader xmlReader)
        {
            while (xmlReader.Read())
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        if (xmlReader.Name == StringDecryptor.fnyf(-1480153385))
                        {
                            var tabStop = new TabStop();
                            // This moves the reader onto the attributes, and the next Read
                            // continues from there.
                            tabStop.ReadAttributes(xmlReader);

                            this.Add(tabStop);
                            break;
                        }
                        else
                            return;
                    case XmlNodeType.Text:
                        return;
                    case XmlNodeType.EndElement:
                        return;
                }
            }
        }
    }
}
