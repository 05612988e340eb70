/*
 * Represents a single tab stop whose position, leader and alignment can be changed until it is
 * locked read-only. It can also be filled from the attributes of an XML element.
 */
using System;
using System.Xml;

namespace DraneZo.Text
{
    public class TabStop
    {
        private float position = -1f;

        private bool isReadOnly;

        private TabLeaderType leaderType = TabLeaderType.None;

        private TabAlignmentType alignmentType;

        public float Position
        {
            get
            {
                return position;
            }
            set
            {
                // A write to a read-only stop is ignored without an error, and the other two
                // setters behave the same way.
                if (!isReadOnly)
                {
                    position = value;
                }
            }
        }

        public TabLeaderType LeaderType
        {
            get
            {
                return leaderType;
            }
            set
            {
                if (!isReadOnly)
                {
                    leaderType = value;
                }
            }
        }

        public TabAlignmentType AlignmentType
        {
            get
            {
                return alignmentType;
            }
            set
            {
                if (!isReadOnly)
                {
                    alignmentType = value;
                }
            }
        }

        public bool IsReadOnly => isReadOnly;

        public TabStop()
        {
            alignmentType = TabAlignmentType.Left;
            leaderType = TabLeaderType.None;
        }

        public TabStop(float position)
        {
            // Unlike the parameterless constructor, this one leaves alignmentType at the enum's
            // default value.
            this.position = position;
        }

        internal void SetReadOnly(bool a)
        {
            // OR-ing makes the lock one-way, so passing false never clears it.
            isReadOnly |= a;
        }

        internal void ReadAttributes(XmlReader a)
        {
            int attributeCount = a.AttributeCount;
            for (int i = 0; i < attributeCount; i++)
            {
                a.MoveToAttribute(i);
                // Attributes are matched by exact, case-sensitive name, and unknown names are
                // skipped. Values go through the property setters, so nothing changes on a
                // read-only stop.
                switch (a.Name)
                {
                case "AlignmentType":
                    AlignmentType = (TabAlignmentType)Enum.Parse(AlignmentType.GetType(), a.Value);
                    break;
                case "LeaderType":
                    LeaderType = (TabLeaderType)Enum.Parse(LeaderType.GetType(), a.Value);
                    break;
                case "Position":
                    // Convert.ToInt32 accepts only whole numbers, so a value such as "12.5" throws
                    // FormatException.
                    Position = Convert.ToInt32(a.Value);
                    break;
                }
            }
        }
    }
}
