namespace DraneZo.Text
{
    using System;
    using System.Xml;

    /// <summary>
    /// Represents a tab stop in the TabStops collection.
    /// </summary>
    public class TabStop
    {
        /// <summary>
        /// -1 marks a position that has not been set. The parameterless constructor keeps it.
        /// </summary>
        private float position = -1.0f;
        private TabLeaderType leaderType = TabLeaderType.None;
        private TabAlignmentType alignmentType;
        private bool isReadOnly;

        /// <summary>
        /// Initializes new instance of the <see cref="TabStop"/> class.
        /// </summary>
        public TabStop()
        {
            alignmentType = TabAlignmentType.Left;
            this.leaderType = TabLeaderType.None;
        }

        /// <summary>
        /// Initializes new instance of the <see cref="TabStop"/> class.
        /// </summary>
        /// <param name="position">Float to indicate the position of tabstop.</param>
        public TabStop(float position)
        {
            // Alignment is not assigned here, so it keeps the field's default value rather than
            // being set to Left explicitly as in the parameterless constructor.
            this.position = position;
        }

        /// <summary>
        /// Gets or sets the position in points.
        /// </summary>
        public float Position
        {
            get { return position; }
            // Once the stop is read-only, writes are silently ignored and no exception is raised.
            set
            {
                if (!isReadOnly)
                    position = value;
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="TabLeaderType"/>.
        /// </summary>
        public TabLeaderType LeaderType
        {
            get { return leaderType; }
            set
            {
                if (!isReadOnly)
                    leaderType = value;
            }
        }

        /// <summary>
        /// Gets or sets the alignment type.
        /// </summary>
        public TabAlignmentType AlignmentType
        {
            get { return alignmentType; }
            set
            {
                if (!isReadOnly)
                    alignmentType = value;
            }
        }

        /// <summary>
        /// Gets boolean value specifying whether the tabstop was marked as read-only (e.g. reserved).
        /// </summary>
        public bool IsReadOnly
        {
            get { return isReadOnly; }
        }

        /// <summary>
        /// Because of the OR, read-only is sticky: passing false never clears it.
        /// </summary>
        internal void ApplyReadOnly(bool readOnly)
        {
            isReadOnly |= readOnly;
        }

        /// <summary>
        /// Values go through the public setters, so a read-only stop ignores them. Enum values must
        /// be a member name or number, or Enum.Parse throws. The position must parse as a whole
        /// number for Convert.ToInt32. The reader is left on the last attribute.
        /// </summary>
        internal void ReadAttributes(XmlReader xmlReader)
        {
            int attrCount = xmlReader.AttributeCount;

            for (int i = 0; i < attrCount; i++)
            {
                xmlReader.MoveToAttribute(i);

                string name = xmlReader.Name;
                if (name == StringDecryptor.fnyf(-1480153552))
                    AlignmentType = (TabAlignmentType) Enum.Parse(this.AlignmentType.GetType(), xmlReader.Value);
                else if (name == StringDecryptor.fnyf(-1480153564))
                    LeaderType = (TabLeaderType) Enum.Parse(this.LeaderType.GetType(), xmlReader.Value);
                else if (name == StringDecryptor.fnyf(-1480138686))
                    this.Position = Convert.ToInt32(xmlReader.Value);
            }
        }
    }
}
