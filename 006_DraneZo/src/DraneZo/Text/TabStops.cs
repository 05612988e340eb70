using System;
using System.Collections.Generic;
using System.Xml;

namespace DraneZo.Text
{
    /// <summary>
    ///     Represents a collection of <see cref="TabStop" /> objects.
    /// </summary>
    /// <seealso cref="TabStop">TabStop Class</seealso>
    public class TabStops : ICloneable
    {
        private bool isReadOnly;
        /// <summary>
        /// These defaults are held only for internal callers. Clone does not carry them over.
        /// </summary>
        private double defaultIndent;
        private double defaultSpacing;
        private TabAlignmentType defaultAlignment;
        private TabLeaderType defaultLeader;
        private double defaultWidth;
        private List<TabStop> tabStops = new List<TabStop>();

        /// <summary>
        ///     Initializes a new instance of the <see cref="TabStops" /> class.
        /// </summary>
        public TabStops()
        {
        }

        internal double GetDefaultIndent()
        {
            return defaultIndent;
        }

        internal void SetDefaultIndent(double value)
        {
            defaultIndent = value;
        }

        internal double GetDefaultSpacing()
        {
            return defaultSpacing;
        }

        internal void SetDefaultSpacing(double value)
        {
            defaultSpacing = value;
        }

        internal TabAlignmentType GetDefaultAlignment()
        {
            return defaultAlignment;
        }

        internal void SetDefaultAlignment(TabAlignmentType value)
        {
            defaultAlignment = value;
        }

        internal TabLeaderType GetDefaultLeader()
        {
            return defaultLeader;
        }

        internal void SetDefaultLeader(TabLeaderType value)
        {
            defaultLeader = value;
        }

        internal double GetDefaultWidth()
        {
            return defaultWidth;
        }

        internal void SetDefaultWidth(double value)
        {
            defaultWidth = value;
        }

        /// <summary>
        ///     Gets a value indicating whether this instance is read only.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance is read only; otherwise, <c>false</c>.
        /// </value>
        public bool IsReadOnly
        {
            get
            {
                return isReadOnly;
            }
        }

        /// <summary>
        /// Locking is one-way. After the first true call, later calls do nothing. Only stops
        /// present at that moment are locked, and stops added afterwards stay writable.
        /// </summary>
        internal void SetReadOnly(bool value)
        {
            if (!isReadOnly)
            {
                isReadOnly = value;
                foreach (var tabStop in tabStops)
                {
                    tabStop.SetReadOnly(value);
                }
            }
        }

        /// <summary>
        ///     Add a <see cref="TabStop">TabStop object</see> of type <see cref="TabAlignmentType" />
        ///     - <see cref="TabAlignmentType.Left">Left</see> and type <see cref="TabLeaderType" />
        ///     - <see cref="TabLeaderType.None">None</see> to the location of +0 in absolute terms.
        /// </summary>
        /// <returns>
        ///     The added tab stop.
        /// </returns>
        public TabStop Add()
        {
            var tabStop = new TabStop();
            tabStops.Add(tabStop);
            return tabStop;
        }

        /// <summary>
        ///     Add a <see cref="TabStop">TabStop object</see> of type <see cref="TabAlignmentType" />
        ///     - <see cref="TabAlignmentType.Left">Left</see> and type <see cref="TabLeaderType" />
        ///     - <see cref="TabLeaderType.None">None</see> to the specified position.
        /// </summary>
        /// <param name="position">The position, in twips, of the tab stop relative to the edge of the containing text story.</param>
        /// <returns>The added tab stop.</returns>
        public TabStop Add(float position)
        {
            // The new stop is still writable, so the setter always takes the value even if the
            // collection is read-only.
            var tabStop = Add();
            tabStop.Position = position;
            return tabStop;
        }

        /// <summary>
        ///     Add a <see cref="TabStop">TabStop object</see> of type <see cref="TabAlignmentType" />
        ///     - <see cref="TabAlignmentType.Left">Left</see> and provided type <see cref="TabLeaderType" />
        ///     to the specified position.
        /// </summary>
        /// <param name="position">The position, in twips, of the tab stop relative to the edge of the containing text story.</param>
        /// <param name="leaderType">The leader type of the tab stop.</param>
        /// <returns>
        ///     The added tab stop.
        /// </returns>
        public TabStop Add(float position, TabLeaderType leaderType)
        {
            var tabStop = Add(position);
            tabStop.LeaderType = leaderType;
            return tabStop;
        }

        /// <summary>
        ///     Adds the specified <see cref="TabStop">TabStop object</see> to this tab stops collection.
        /// </summary>
        /// <param name="tabStop">The <see cref="TabStop">TabStop object</see> to add. Cannot be <b>null</b>.</param>
        public void Add(TabStop tabStop)
        {
            tabStops.Add(tabStop);
        }

        /// <summary>
        ///     Gets the number of tab stops in the collection.
        /// </summary>
        public int Count
        {
            get
            {
                return tabStops.Count;
            }
        }

        /// <summary>
        ///     Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        ///     A new object that is a copy of this instance.
        /// </returns>
        /// <filterpriority>2</filterpriority>
        public object Clone()
        {
            var clone = new TabStops();
            foreach (var source in tabStops)
            {
                var copy = clone.Add();
                copy.Position = source.Position;
                copy.LeaderType = source.LeaderType;
                copy.AlignmentType = source.AlignmentType;
            }

            return clone;
        }

        /// <summary>
        ///     Gets or sets the <see cref="TabStop">TabStop object</see> at the specified index.
        ///     <para />
        ///     <note>This is the default indexer of this type.</note>
        ///     <para />
        /// </summary>
        /// <param name="index">The zero-based index of the <see cref="TabStop">TabStop object</see> to get or set.</param>
        public TabStop this[int index]
        {
            get
            {
                return tabStops[index];
            }

            // Replaces the stored reference as given.
            set
            {
                tabStops[index] = value;
            }
        }

        /// <summary>
        /// Appends to the existing stops without clearing them first. The first Read moves past the
        /// current node, then each consecutive Tab element adds one stop. Whitespace, comments and
        /// other node types are skipped.
        /// </summary>
        internal void ReadXml(XmlReader reader)
        {
            while (reader.Read())
            {
                switch (reader.NodeType)
                {
                    // A Tab with an end tag produces an EndElement, which ends the loop. Tabs
                    // after it are read only when each Tab is self-closing.
                    case XmlNodeType.Element:
                        if (reader.Name == "Tab")
                        {
                            var tabStop = new TabStop();
                            // This leaves the reader on an attribute. The next Read moves on to
                            // the following node.
                            tabStop.ReadXml(reader);
                            Add(tabStop);
                            break;
                        }

                        // The first non-Tab element stops loading, and the reader stays on that
                        // element.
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
