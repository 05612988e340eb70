using System;
using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;

namespace GalnoRas.Metadata.Formats.Document
{
    /// <summary>
    /// Represents a note.
    /// </summary>
    public class NotePage : CustomPackage
    {
        #region Public

        /// <summary>
        /// Gets the note author.
        /// </summary>
        public string Author => GetValue(nameof(Author)).ToClass<string>();

        internal void SetAuthor(string value) => SetValue(nameof(Author), (object)value);

        /// <summary>
        /// Gets the note title.
        /// </summary>
        public string Title => GetValue(nameof(Title)).ToClass<string>();

        internal void SetTitle(string value) => SetValue(nameof(Title), (object)value);

        /// <summary>
        /// Gets the date and time the note was created.
        /// </summary>
        public DateTime CreationTime => GetValue(nameof(CreationTime)).ToStruct<DateTime>(DateTime.MinValue);

        /// <summary>
        /// The getter falls back to DateTime.MinValue when no value has been stored.
        /// </summary>
        internal void SetCreationTime(DateTime value) => SetValue(nameof(CreationTime), (object)value);

        /// <summary>
        /// Gets the date and time of the last note modification.
        /// </summary>
        public DateTime LastModificationTime => GetValue(nameof(LastModificationTime)).ToStruct<DateTime>(DateTime.MinValue);

        internal void SetLastModificationTime(DateTime value) => SetValue(nameof(LastModificationTime), (object)value);

        #endregion

        #region Internal

        /// <summary>
        /// This is an iterator, so each enumeration yields new descriptor instances. Unlike the
        /// statistics, these carry no built-in tag. Each name must match the nameof key used by its
        /// getter and setter.
        /// </summary>
        internal override IEnumerable<PropertyDescriptor> GetPredefinedProperties()
        {
            yield return new PropertyDescriptor(nameof(Author), PropertyType.String, PropertyAccessLevels.Read);
            yield return new PropertyDescriptor(nameof(Title), PropertyType.String, PropertyAccessLevels.Read);
            yield return new PropertyDescriptor(nameof(CreationTime), PropertyType.DateTime, PropertyAccessLevels.Read);
            yield return new PropertyDescriptor(nameof(LastModificationTime), PropertyType.DateTime, PropertyAccessLevels.Read);
        }

        #endregion
    }
}
