namespace GalnoRas.Metadata.Formats.Audio
{
    using System;
    using Common;
    using Exceptions;
#line 1 "Formats/Audio/LyricsField.cs"
    /// <summary>
    /// Lyrics metadata field.
    /// </summary>
    public sealed class LyricsField : MetadataProperty
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LyricsField"/> class.
        /// </summary>
        /// <param name="id">The ID.</param>
        /// <param name="data">The data.</param>
        public LyricsField(string id, string data)
            : base(id, new PropertyValue(data))
        {
            // The ID must be exactly three characters, the fixed ID width of a Lyrics3 v2 field.
            ArgumentGuard.ThrowIfNullOrEmpty(id, nameof(id));
            if (id.Length != 3)
            {
                throw new ArgumentOutOfRangeException(nameof(id), string.Format("ID size must be equal to {0}", 3));
            }

            ArgumentGuard.ThrowIfNull(data, nameof(data));
            // Data is capped at 99999 characters because Size writes the length as five decimal
            // digits.
            if (data.Length > 99999)
            {
                throw new ArgumentOutOfRangeException(nameof(data), string.Format("Data size must be equal or less than {0}", 99999));
            }
        }

        /// <summary>
        /// Gets the ID.
        /// </summary>
        public string ID
        {
            get { return this.Name; }
        }

        /// <summary>
        /// Gets the size.
        /// </summary>
        public string Size
        {
            // Zero-padded to five digits, so 42 characters of data gives "00042".
            get { return this.Data.Length.ToString(string.Format("D{0}", 5)); }
        }

        /// <summary>
        /// Gets the data.
        /// </summary>
        public string Data
        {
            get { return this.Value.ToString(); }
        }

        internal int GetTotalLength()
        {
            // The 3-character ID plus the 5-digit size plus the data. For example, 42 characters
            // of data gives 50.
            return 8 + this.Data.Length;
        }
    }
}
