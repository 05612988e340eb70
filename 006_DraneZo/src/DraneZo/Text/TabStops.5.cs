using System;
using System.Collections.Generic;
using System.Text;
using DraneZo.Annotations;
using System.Xml;

namespace DraneZo.Text
{
    /// <summary>
    /// Represents a collection of tab stops with default settings for tab positioning and alignment within text paragraphs.
    /// </summary>
    public class TabStops : ICloneable
    {
        bool isReadOnly;
        /// <summary>
        /// The defaults below are reachable only through their accessors, and Clone does not copy
        /// them.
        /// </summary>
        double defaultPosition;
        double defaultSpacing;
        TabAlignmentType defaultAlignment;
        TabLeaderType defaultLeader;
        double defaultOffset;

        List<TabStop> stops = new List<TabStop>();

        /// <summary>
        /// Initializes a new empty instance of the TabStops collection.
        /// </summary>
        public TabStops()
        {

        }

        internal double GetDefaultPosition()
        {
            return defaultPosition;
        }
        internal void SetDefaultPosition(double arg)
        {
            defaultPosition = arg;
        }
        internal double GetDefaultSpacing()
        {
            return defaultSpacing;
        }
        internal void SetDefaultSpacing(double arg)
        {
            defaultSpacing = arg;
        }
        internal TabAlignmentType GetDefaultAlignment()
        {
            return defaultAlignment;
        }
        internal void SetDefaultAlignment(TabAlignmentType arg)
        {
            defaultAlignment = arg;
        }
        internal TabLeaderType GetDefaultLeader()
        {
            return defaultLeader;
        }
        internal void SetDefaultLeader(TabLeaderType arg)
        {
            defaultLeader = arg;
        }
        internal double GetDefaultOffset()
        {
            return defaultOffset;
        }
        internal void SetDefaultOffset(double arg)
        {
            defaultOffset = arg;
        }

        /// <summary>
        /// Gets a value indicating whether the tab stops collection is read-only.
        /// </summary>
        public bool IsReadOnly
        {
            get { return isReadOnly; }
        }

        /// <summary>
        /// Once the collection is read-only, later calls return immediately, so neither it nor its
        /// stops can be made writable again. Stops added after this call are not marked read-only.
        /// </summary>
        internal void SetReadOnly(bool isReadOnly)
        {
            if (this.isReadOnly)
                return;

            this.isReadOnly = isReadOnly;
            foreach (TabStop tabStop in stops)
            {
                tabStop.SetReadOnly(isReadOnly);
            }
        }

        /// <summary>
        /// Creates and adds a new tab stop to the collection.
        /// </summary>
        /// <returns>The newly created TabStop instance.</returns>
        public TabStop Add()
        {
            // Adds even when the collection is read-only. Only the setters of individual stops
            // check the flag.
            TabStop tabStop = new TabStop();
            stops.Add(tabStop);

            return tabStop;
        }

        /// <summary>
        /// Creates and adds a new tab stop to the collection at the specified position.
        /// </summary>
        /// <param name="position">The horizontal position of the tab stop in points.</param>
        /// <returns>The newly created TabStop instance with the specified position.</returns>
        public TabStop Add(float position)
        {
            // The new stop has Left alignment and a None leader before the position is assigned.
            TabStop tabStop = Add();
            tabStop.Position = position;

            return tabStop;
        }

        /// <summary>
        /// Adds an existing tab stop instance to the collection.
        /// </summary>
        /// <param name="tabStop">The TabStop instance to add to the collection.</param>
        public void Add(TabStop tabStop)
        {
            // Added by reference, so the same instance can appear twice or in several collections,
            // and it keeps its own read-only state.
            stops.Add(tabStop);
        }

        /// <summary>
        /// Gets the number of tab stops in the collection.
        /// </summary>
        public int Count
        {
            get { return stops.Count; }
        }

        /// <summary>
        /// Creates and adds a new tab stop to the collection at the specified position with a leader type.
        /// </summary>
        /// <param name="position">The horizontal position of the tab stop in points.</param>
        /// <param name="leaderType">The type of leader character to display before the tab stop.</param>
        /// <returns>The newly created TabStop instance with the specified position and leader type.</returns>
        public TabStop Add(float position, TabLeaderType leaderType)
        {
            TabStop tabStop = Add(position);
            tabStop.LeaderType = leaderType;

            return tabStop;
        }

        private void Remove(TabStop tabStop)
        {
            // Removes only the first occurrence when an instance was added more than once.
            bool result = stops.Remove(tabStop);
        }

        /// <summary>
        /// Creates a deep copy of the current TabStops collection.
        /// </summary>
        /// <returns>A cloned TabStops instance with copied tab stop properties.</returns>
        public object Clone()
        {
            // Only each stop's position, leader and alignment are copied into new instances. The
            // defaults and the read-only flag are not carried over, so the clone is writable and
            // its defaults are zero.
            TabStops tabStops = new TabStops();
            foreach (TabStop tabStopSrc in stops)
            {
                TabStop tab = tabStops.Add();
                tab.Position = tabStopSrc.Position;
                tab.LeaderType = tabStopSrc.LeaderType;
                tab.AlignmentType = tabStopSrc.AlignmentType;
            }

            return tabStops;
        }

        /// <summary>
        /// Gets or sets the tab stop at the specified index in the collection.
        /// </summary>
        public TabStop this[int index]
        {
            get { return stops[index]; }
            // Ignores the read-only flag and accepts null. An out-of-range index throws
            // ArgumentOutOfRangeException.
            set { stops[index] = value; }
        }

        /// <summary>
        /// Reads consecutive tab stop elements and stops at the first other element, text node or
        /// end element. Other node types, such as whitespace or comments, are skipped. Each stop is
        /// expected as an empty element, because an explicit closing tag yields an EndElement that
        /// ends reading after that stop.
        /// </summary>
        internal void ReadXml(XmlReader xmlReader)
        {
            while (xmlReader.Read())
            {
                var nodeType = xmlReader.NodeType;

                switch (nodeType)
                {
                    case XmlNodeType.Element:
                        {
                            if (xmlReader.Name == LocalizedStrings.GetString(-1500387633))
                            {
                                TabStop tabStop = new TabStop();
                                tabStop.ReadXml(xmlReader);
                                this.Add(tabStop);
                            }
                            else
                            {
                                // The reader is left on this element, which has already been
                                // consumed.
                                return;
                            }

                            break;
                        }

                    case XmlNodeType.Text:
                        return;

                    case XmlNodeType.EndElement:
                        return;
                }
            }
        }
    }
}
