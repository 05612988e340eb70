using System;
using System.Collections.Generic;
using System.Xml;

namespace DraneZo.Text
{
    /// <summary>
    /// Represents a collection of tab position strings.
    /// </summary>
    public class TabStops : ICloneable
    {
        private List<TabStop> tabStops = new List<TabStop>();
        private bool readOnly;
        private double startOffset;
        private double endOffset;
        private TabAlignmentType defaultAlignmentType;
        private TabLeaderType defaultLeaderType;
        private double defaultPosition;

        /// <summary>
        /// Initializes a new instance of the <see cref="DraneZo.Text.TabStops"/> class.
        /// </summary>
        public TabStops()
        {
        }

        internal double GetStartOffset()
        {
            return startOffset;
        }

        internal void SetStartOffset(double value)
        {
            startOffset = value;
        }

        internal double GetEndOffset()
        {
            return endOffset;
        }

        internal void SetEndOffset(double value)
        {
            endOffset = value;
        }

        internal TabAlignmentType GetDefaultAlignmentType()
        {
            return defaultAlignmentType;
        }

        internal void SetDefaultAlignmentType(TabAlignmentType value)
        {
            defaultAlignmentType = value;
        }

        internal TabLeaderType GetDefaultLeaderType()
        {
            return defaultLeaderType;
        }

        internal void SetDefaultLeaderType(TabLeaderType value)
        {
            defaultLeaderType = value;
        }

        internal double GetDefaultPosition()
        {
            return defaultPosition;
        }

        internal void SetDefaultPosition(double value)
        {
            defaultPosition = value;
        }

        /// <summary>
        /// Gets a value indicating whether the list is read only.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return readOnly;
            }
        }

        /// <summary>
        /// Freezing is one-way and covers only the stops present now; stops added later are not
        /// frozen. Once frozen, the early return skips walking the list again.
        /// </summary>
        internal void SetReadOnly(bool readOnly)
        {
            if (this.readOnly)
            {
                return;
            }
            this.readOnly |= readOnly;
            foreach (TabStop tabStop in tabStops)
            {
                tabStop.SetReadOnly(readOnly);
            }
        }

        /// <summary>
        /// Adds a <see cref="DraneZo.Text.TabStop"/> instance to the list.
        /// </summary>
        public TabStop Add()
        {
            TabStop ts = new TabStop();
            tabStops.Add(ts);
            return ts;
        }

        /// <summary>
        /// Adds a <see cref="DraneZo.Text.TabStop"/> instance to the list.
        /// </summary>
        /// <param name="position">Tab position in points.</param>
        public TabStop Add(float position)
        {
            TabStop tabStop = Add();
            // Set through the stop's setter, which takes effect because a fresh stop is never
            // read-only.
            tabStop.Position = position;
            return tabStop;
        }

        /// <summary>
        /// Adds a <see cref="DraneZo.Text.TabStop"/> instance to the list.
        /// </summary>
        public void Add(TabStop tabStop)
        {
            // Stores the reference, not a copy, so later edits to the stop show through here. The
            // same stop can sit in the list twice.
            tabStops.Add(tabStop);
        }

        /// <summary>
        /// Gets the number of elements.
        /// </summary>
        public int Count
        {
            get
            {
                return tabStops.Count;
            }
        }

        /// <summary>
        /// Adds a <see cref="DraneZo.Text.TabStop"/> instance to the list.
        /// </summary>
        /// <param name="position">Tab position in points.</param>
        /// <param name="leaderType">Tab leader type.</param>
        public TabStop Add(float position, TabLeaderType leaderType)
        {
            TabStop tabStop = Add(position);
            tabStop.LeaderType = leaderType;
            return tabStop;
        }

        /// <summary>
        /// Creates a deep copy of the current <see cref="DraneZo.Text.TabStops">TabStops</see> instance.
        /// </summary>
        /// <returns>
        /// A copy of the <see cref="DraneZo.Text.TabStops">TabStops</see>
        /// with properties having the same values as the current instance.
        /// </returns>
        public object Clone()
        {
            // Copies only position, leader and alignment. The copy is writable, and its offsets
            // and default values start at zero or the enums' defaults rather than matching this
            // instance.
            TabStops tabStops = new TabStops();
            foreach (TabStop ts in this.tabStops)
            {
                // Add makes writable stops, so the setters below take effect even when the source
                // stops are frozen.
                TabStop tabStop = tabStops.Add();
                tabStop.Position = ts.Position;
                tabStop.LeaderType = ts.LeaderType;
                tabStop.AlignmentType = ts.AlignmentType;
            }
            return tabStops;
        }

        /// <summary>
        /// Takes a <see cref="DraneZo.Text.TabStop"/> instance by its index.
        /// </summary>
        public TabStop this[int index]
        {
            get
            {
                return tabStops[index];
            }
            set
            {
                // Replaces the entry; an index outside 0..Count-1 throws
                // ArgumentOutOfRangeException.
                tabStops[index] = value;
            }
        }

        /// <summary>
        /// Reads consecutive PdfTabStop elements and returns at the first text node, end element or
        /// element with another name, leaving the reader on that node for the caller. Comments and
        /// whitespace are passed over.
        /// </summary>
        internal void ReadXml(XmlReader reader)
        {
            while (reader.Read())
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        if (reader.Name == "PdfTabStop")
                        {
                            TabStop ts = new TabStop();
                            ts.ReadXmlAttributes(reader);
                            Add(ts);
                        }
                        else
                        {
                            return;
                        }
                        break;
                    case XmlNodeType.Text:
                        return;
                    case XmlNodeType.EndElement:
                        return;
                }
            }
        }
    }
}
