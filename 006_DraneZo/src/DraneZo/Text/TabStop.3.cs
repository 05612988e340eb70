using System;
using System.Xml;

namespace DraneZo.Text
{
    /// <summary>
    /// Represents the <see cref="DraneZo.Text.TextFragment">TextFragment</see> tab stops.
    /// </summary>
    public class TabStop
    {
        /// <summary>
        /// -1 marks a position never set; only the parameterless constructor leaves it at that
        /// value.
        /// </summary>
        private float _position = -1f;
        private bool _readOnly;
        private TabLeaderType _leaderType = TabLeaderType.None;
        private TabAlignmentType _alignmentType;

        /// <summary>
        /// Initializes a new instance of the <see cref="DraneZo.Text.TabStop"/> class.
        /// </summary>
        public TabStop()
        {
            _alignmentType = TabAlignmentType.Left;
            _leaderType = TabLeaderType.None;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DraneZo.Text.TabStop"/> class.
        /// </summary>
        /// <param name="position">Tab position in points.</param>
        public TabStop(float position)
        {
            // This constructor leaves alignment at the enum's default value instead of setting
            // Left. Leader stays None from the field initializer.
            _position = position;
        }

        /// <summary>
        /// Gets or sets the string position.
        /// </summary>
        public float Position
        {
            get
            {
                return _position;
            }
            set
            {
                // Writes to a read-only stop are silently dropped, and the same holds for
                // LeaderType and AlignmentType.
                if (!_readOnly)
                {
                    _position = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the tab leader type.
        /// </summary>
        public TabLeaderType LeaderType
        {
            get
            {
                return _leaderType;
            }
            set
            {
                if (!_readOnly)
                {
                    _leaderType = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the tab alignment type.
        /// </summary>
        public TabAlignmentType AlignmentType
        {
            get
            {
                return _alignmentType;
            }
            set
            {
                if (!_readOnly)
                {
                    _alignmentType = value;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the tab stop is read only.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return _readOnly;
            }
        }

        internal void SetReadOnly(bool readOnly)
        {
            // OR-ing makes freezing one-way: passing false never clears it.
            _readOnly |= readOnly;
        }

        internal void ReadXmlAttributes(XmlReader reader)
        {
            int attrCount = reader.AttributeCount;
            for (int i = 0; i < attrCount; i++)
            {
                reader.MoveToAttribute(i);
                // Unknown attribute names are ignored, and the reader is left on the last
                // attribute.
                switch (reader.Name)
                {
                    case "AlignmentType":
                        // Enum.Parse is case-sensitive here and throws ArgumentException for a
                        // name the enum lacks.
                        AlignmentType = (TabAlignmentType)Enum.Parse(AlignmentType.GetType(), reader.Value);
                        break;
                    case "LeaderType":
                        LeaderType = (TabLeaderType)Enum.Parse(LeaderType.GetType(), reader.Value);
                        break;
                    case "Position":
                        // Convert.ToInt32 accepts only whole numbers, so "12.5" throws
                        // FormatException and positions read from XML are integral.
                        this.Position = Convert.ToInt32(reader.Value);
                        break;
                }
            }
        }
    }
}
