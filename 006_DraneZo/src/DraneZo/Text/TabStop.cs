using System;
using System.Xml;
using static DraneZo.Text.TabAlignmentType;
using static DraneZo.Text.TabLeaderType;

namespace DraneZo.Text
{
    /// <summary>
    ///     Represents an individual tab stop for use with the <see cref="TabStops" /> collection.
    /// </summary>
    public class TabStop
    {
        private bool isReadOnly;
        private TabAlignmentType alignmentType;
        /// <summary>
        /// A stop made by the parameterless constructor, or by TabStops.Add(), keeps -1 until
        /// Position is assigned.
        /// </summary>
        private float position = -1;
        private TabLeaderType leaderType = None;

        /// <summary>
        ///     Initializes a new instance of the <see cref="TabStop" /> class.
        /// </summary>
        public TabStop()
        {
            alignmentType = Left;
            leaderType = None;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="TabStop" /> class with the specified position.
        /// </summary>
        /// <param name="position">
        ///     The position, in twips, of this tab stop, relative to the left margin indent of the paragraph.
        /// </param>
        public TabStop(float position)
        {
            // Only the position is set here. Alignment keeps the zero value of TabAlignmentType,
            // and leader comes from the field initializer.
            this.position = position;
        }

        /// <summary>
        ///     Gets or sets the position, in twips, of this tab stop, relative to the left margin indent of the paragraph.
        /// </summary>
        /// <value>
        ///     The position.
        /// </value>
        public float Position
        {
            get
            {
                return position;
            }

            // On a read-only stop the assignment is silently dropped and nothing is thrown. The
            // same holds for the other setters.
            set
            {
                if (!isReadOnly)
                {
                    position = value;
                }
            }
        }

        /// <summary>
        ///     Gets or sets the <see cref="TabLeaderType">leader type</see> for this tab stop.
        /// </summary>
        /// <value>
        ///     The type of the leader.
        /// </value>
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

        /// <summary>
        ///     Gets or sets the <see cref="TabAlignmentType">alignment type</see> for this tab stop.
        /// </summary>
        /// <value>
        ///     The type of the alignment.
        /// </value>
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
        /// The flag is OR-ed, so once read-only a stop stays read-only. Passing false never unlocks
        /// it.
        /// </summary>
        internal void SetReadOnly(bool value)
        {
            isReadOnly |= value;
        }

        /// <summary>
        /// Reads only the attributes of the current element and ignores unknown names. Values go
        /// through the setters, so a read-only stop ignores them. The reader is left on the last
        /// attribute.
        /// </summary>
        internal void ReadXml(XmlReader reader)
        {
            for (int count = reader.AttributeCount, index = 0; index < count; index++)
            {
                reader.MoveToAttribute(index);
                var name = reader.Name;
                if (name != null)
                {
                    if (name == "alignmentType")
                    {
                        // Enum.Parse is case-sensitive here and throws ArgumentException for a
                        // name that is not defined. It also accepts numeric text.
                        AlignmentType = (TabAlignmentType)Enum.Parse(AlignmentType.GetType(), reader.Value);
                    }
                    else if (name == "leaderType")
                    {
                        LeaderType = (TabLeaderType)Enum.Parse(LeaderType.GetType(), reader.Value);
                    }
                    else if (name == "position")
                    {
                        // The text must be an integer, e.g. "720". Text such as "720.5" throws
                        // FormatException, even though Position is a float.
                        Position = Convert.ToInt32(reader.Value);
                    }
                }
            }
        }
    }
}
