namespace GalnoRas.Metadata.Formats.Audio
{
    using System;
    using Common;
    using Exceptions;
    using Standards.Lyrics;
#line 1 "Formats/Audio/LyricsTag.cs"
    /// <summary>
    /// Lyrics metadata package.
    /// </summary>
    public sealed class LyricsTag : CustomPackage
    {
        /// <summary>
        /// IDs are compared ordinally, so "ALB" and "alb" are different fields. A later field with
        /// a repeated ID replaces the earlier one, because Set writes into the store by name.
        /// </summary>
        internal LyricsTag(LyricsField[] fields)
            : base(MetadataType.Lyrics3, StringComparer.Ordinal)
        {
            foreach (var field in fields)
            {
                this.Set(field);
            }

            // Runs only after every field has gone through Set, which marks each one as changed.
            this.ResetStore();
        }

        /// <summary>
        /// Gets or sets the lyrics.
        /// </summary>
        public string Lyrics
        {
            get { return this.GetValue(Lyrics3v2Constants.LyricsText).ToClass<string>(); }
            set { this.SetValue(Lyrics3v2Constants.LyricsText, (object)value); }
        }

        /// <summary>
        /// Gets or sets the additional information.
        /// </summary>
        public string AdditionalInfo
        {
            get { return this.GetValue(Lyrics3v2Constants.AdditionalInfo).ToClass<string>(); }
            set { this.SetValue(Lyrics3v2Constants.AdditionalInfo, (object)value); }
        }

        /// <summary>
        /// Gets or sets the author.
        /// </summary>
        public string Author
        {
            get { return this.GetValue(Lyrics3v2Constants.Author).ToClass<string>(); }
            set { this.SetValue(Lyrics3v2Constants.Author, (object)value); }
        }

        /// <summary>
        /// Gets or sets the album.
        /// </summary>
        public string Album
        {
            get { return this.GetValue(Lyrics3v2Constants.Album).ToClass<string>(); }
            set { this.SetValue(Lyrics3v2Constants.Album, (object)value); }
        }

        /// <summary>
        /// Gets or sets the artist.
        /// </summary>
        public string Artist
        {
            get { return this.GetValue(Lyrics3v2Constants.Artist).ToClass<string>(); }
            set { this.SetValue(Lyrics3v2Constants.Artist, (object)value); }
        }

        /// <summary>
        /// Gets or sets the track.
        /// </summary>
        public string Track
        {
            get { return this.GetValue(Lyrics3v2Constants.Track).ToClass<string>(); }
            set { this.SetValue(Lyrics3v2Constants.Track, (object)value); }
        }

        /// <summary>
        /// Sets the metadata property.
        /// </summary>
        /// <param name="field">The field.</param>
        public void Set(LyricsField field)
        {
            ArgumentGuard.ThrowIfNull(field, nameof(field));
            // Overwrites any field already stored under this ID. The descriptor is created the
            // first time an ID is seen and then reused for later fields with that ID.
            this.GetPropertyStore()[field.Name] = field;

            if (!this.GetDescriptorMap().ContainsKey(field.Name))
            {
                this.GetDescriptorMap().Add(field.Name, new PropertyDescriptor(field.Name, field.Value.Type, PropertyAccessLevels.Full));
            }

            field.Descriptor = this.GetDescriptorMap()[field.Name];

            this.MarkPropertyChanged(field.Name);
        }

        /// <summary>
        /// Removes the metadata property by it's name.
        /// </summary>
        /// <param name="id">The identifier.</param>
        public void Remove(string id)
        {
            ArgumentGuard.ThrowIfNullOrEmpty(id, nameof(id));

            this.RemoveValue(id);
        }

        /// <summary>
        /// Returns the string value of metadata property by it's name.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns>The metadata property value.</returns>
        public string Get(string id)
        {
            ArgumentGuard.ThrowIfNullOrEmpty(id, nameof(id));

            return this.GetValue(id).ToClass<string>();
        }

        /// <summary>
        /// Converts this object to list.
        /// </summary>
        /// <returns>The list of metadata properties.</returns>
        public IReadOnlyList<LyricsField> ToList()
        {
            var result = new ReadOnlyList<LyricsField>();
            // The cast assumes every stored property is a LyricsField. Both Set and CreateProperty
            // store only LyricsField instances.
            foreach (MetadataProperty item in this)
            {
                result.AddItem((LyricsField)item);
            }

            return result;
        }

        #region CustomPackage

        /// <summary>
        /// Returns null when the value cannot form a Lyrics3 field: a non-string value, text over
        /// 99999 characters, or a name that is not exactly three characters. These checks mirror
        /// the LyricsField constructor, so it is only reached with input it accepts.
        /// </summary>
        internal override MetadataProperty CreateProperty(string name, PropertyValue value)
        {
            if (value.Type == MetadataPropertyType.String)
            {
                var val = value.ToClass<string>();
                if (val.Length <= 99999)
                {
                    if (name.Length == 3)
                    {
                        var field = new LyricsField(name, val);
                        if (!this.GetDescriptorMap().ContainsKey(name))
                        {
                            this.GetDescriptorMap().Add(name, new PropertyDescriptor(name, MetadataPropertyType.String, PropertyAccessLevels.Full));
                        }

                        field.Descriptor = this.GetDescriptorMap()[name];
                        return field;
                    }
                }
            }

            return null;
        }
        #endregion
    }
}
