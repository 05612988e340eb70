using System;
using System.Text;
using DraneZo.Operators;
using System.Xml;

namespace DraneZo.Text
{
    /// <summary>
    /// Represents a single tab stop with position, alignment, and leader settings.
    /// </summary>
    /// <remarks>
    /// A tab stop defines how text is positioned when a tab character is encountered,
    /// controlling both where the tab aligns and what leading characters fill the space.
    /// Each tab stop can have a specific alignment type, position, and leader type,
    /// allowing fine-grained control over text layout and tabular alignment.
    /// </remarks>
    public class TabStop
    {
        bool isReadOnly;
        TabAlignmentType alignmentType;
        /// <summary>
        /// The parameterless constructor leaves the position at -1 until it is assigned.
        /// </summary>
        double position = -1;
        TabLeaderType leaderType = TabLeaderType.None;

        /// <summary>
        /// Initializes a new instance of the TabStop class with default values.
        /// </summary>
        public TabStop()
        {
            alignmentType = TabAlignmentType.Left;
            leaderType = TabLeaderType.None;
        }

        /// <summary>
        /// Initializes a new instance of the TabStop class with a specified position.
        /// </summary>
        /// <param name="position">The horizontal position of the tab stop in points.</param>
        public TabStop(float position)
        {
            // This constructor does not set alignment, so alignment keeps the enum's default value
            // rather than being set to Left explicitly. The leader stays None from the field
            // initializer.
            this.position = position;
        }

        /// <summary>
        /// Gets or sets the horizontal position of the tab stop.
        /// </summary>
        public float Position
        {
            // Stored as a double but exposed as a float, so precision beyond float is lost on
            // read.
            get { return (float)position; }
            // Once the stop is read-only, writes are silently ignored and no exception is thrown.
            set { if (!isReadOnly) position = value; }
        }

        /// <summary>
        /// Gets or sets the leader type displayed in the space before the tab stop.
        /// </summary>
        public TabLeaderType LeaderType
        {
            get { return leaderType; }
            set { if (!isReadOnly) leaderType = value; }
        }

        /// <summary>
        /// Gets or sets the alignment type of text at this tab stop.
        /// </summary>
        public TabAlignmentType AlignmentType
        {
            get { return alignmentType; }
            set { if (!isReadOnly) alignmentType = value; }
        }

        /// <summary>
        /// Gets a value indicating whether this tab stop is read-only.
        /// </summary>
        public bool IsReadOnly
        {
            get { return isReadOnly; }
        }

        internal void SetReadOnly(bool isReadOnly)
        {
            // The OR makes read-only one-way, because passing false never clears it.
            this.isReadOnly = this.isReadOnly || isReadOnly;
        }

        internal void ReadXml(XmlReader xmlReader)
        {
            // Walks the attributes by index and leaves the reader positioned on the last one.
            // Attributes with unrecognised names are ignored.
            var count = xmlReader.AttributeCount;

            for (int looper = 0; looper < count; looper++)
            {
                xmlReader.MoveToAttribute(looper);
                var name = xmlReader.Name;

                if (name == LocalizedStrings.GetString(-1500387544))
                {
                    // Enum.Parse is case-sensitive and throws ArgumentException for an unknown
                    // name. These go through the property setters, so reading into a read-only
                    // stop changes nothing.
                    AlignmentType = (TabAlignmentType)Enum.Parse(AlignmentType.GetType(), xmlReader.Value);
                }
                else if (name == LocalizedStrings.GetString(-1500387620))
                {
                    LeaderType = (TabLeaderType)Enum.Parse(LeaderType.GetType(), xmlReader.Value);
                }
                else if (name == LocalizedStrings.GetString(-1500500354))
                {
                    // Parsed as an integer, so a fractional value such as "12.5" throws
                    // FormatException.
                    Position = Convert.ToInt32(xmlReader.Value);
                }
            }
        }
    }
}
