/*
 * Keeps an ordered list of TabStop objects along with indent, spacing, alignment and leader
 * settings for the collection. It can lock the stops read-only, clone them or fill them from XML.
 * The Add overloads build on the parameterless Add and then set properties on the new stop, which
 * is still writable.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace DraneZo.Text
{
    public class TabStops : ICloneable
    {
        private List<TabStop> tabStops = new List<TabStop>();

        private bool isReadOnly;

        private double defaultIndent;

        private double hangingIndent;

        private TabAlignmentType tabAlignment;

        private TabLeaderType tabLeader;

        private double spacing;

        public bool IsReadOnly => isReadOnly;

        internal double GetDefaultIndent()
        {
            return defaultIndent;
        }

        internal void SetDefaultIndent(double a)
        {
            defaultIndent = a;
        }

        internal double GetHangingIndent()
        {
            return hangingIndent;
        }

        internal void SetHangingIndent(double a)
        {
            hangingIndent = a;
        }

        internal TabAlignmentType GetTabAlignment()
        {
            return tabAlignment;
        }

        internal void SetTabAlignment(TabAlignmentType a)
        {
            tabAlignment = a;
        }

        internal TabLeaderType GetTabLeader()
        {
            return tabLeader;
        }

        internal void SetTabLeader(TabLeaderType a)
        {
            tabLeader = a;
        }

        internal double GetSpacing()
        {
            return spacing;
        }

        internal void SetSpacing(double a)
        {
            spacing = a;
        }

        internal void SetReadOnly(bool a)
        {
            // Once the collection is read-only, later calls return here, so the lock cannot be
            // lifted.
            if (isReadOnly)
            {
                return;
            }
            isReadOnly = a;
            // Only stops already in the list at this moment are locked, and stops added later keep
            // their own state.
            foreach (TabStop item in tabStops)
            {
                item.SetReadOnly(a);
            }
        }

        public TabStop Add()
        {
            TabStop tabStop = new TabStop();
            tabStops.Add(tabStop);
            return tabStop;
        }

        public TabStop Add(float position)
        {
            TabStop tabStop = Add();
            tabStop.Position = position;
            return tabStop;
        }

        public void Add(TabStop tabStop)
        {
            tabStops.Add(tabStop);
        }

        public int Count => tabStops.Count;

        public TabStop Add(float position, TabLeaderType leaderType)
        {
            TabStop tabStop = Add(position);
            tabStop.LeaderType = leaderType;
            return tabStop;
        }

        private void Remove(TabStop tabStop)
        {
            tabStops.Remove(tabStop);
        }

        public object Clone()
        {
            // This local shadows the field: inside the loop, this.tabStops is the source and
            // tabStops is the copy.
            TabStops tabStops = new TabStops();
            foreach (TabStop item in this.tabStops)
            {
                TabStop tabStop = item;
                TabStop tabStop2 = tabStops.Add();
                tabStop2.Position = tabStop.Position;
                tabStop2.LeaderType = tabStop.LeaderType;
                // Only these three per-stop properties are copied. The indents, spacing, and
                // collection-level alignment and leader stay at their defaults, and the clone and
                // its stops are writable.
                tabStop2.AlignmentType = tabStop.AlignmentType;
            }
            return tabStops;
        }

        public TabStop this[int index]
        {
            get
            {
                return tabStops[index];
            }
            set
            {
                // This replaces the entry directly without checking isReadOnly. An index outside 0
                // to Count-1 throws ArgumentOutOfRangeException.
                tabStops[index] = value;
            }
        }

        internal void ReadXml(XmlReader a)
        {
            while (a.Read())
            {
                switch (a.NodeType)
                {
                case XmlNodeType.Element:
                    // Each TabStop element is parsed from its attributes and appended, and then
                    // reading moves on to the next node.
                    if (a.Name == "TabStop")
                    {
                        TabStop tabStop = new TabStop();
                        tabStop.ReadAttributes(a);
                        Add(tabStop);
                        continue;
                    }
                    break;
                case XmlNodeType.Text:
                    break;
                case XmlNodeType.EndElement:
                    break;
                // Whitespace, comments and other node kinds are passed over without stopping the
                // loop.
                default:
                    continue;
                }
                // Execution reaches this point for any other element, any text node or any end
                // element, and the read ends. For example, after <TabStop Position="10"/><TabStop
                // Position="20"/></TabStops>, the end tag stops the loop with Count at 2. A
                // TabStop element with its own end tag ends the read after that one stop.
                break;
            }
        }
    }
}
