using GalnoRas.Metadata.Common;
using System;

namespace GalnoRas.Metadata.Formats.Document
{
    /// <summary>
    /// Represents the content type properties for the spreadsheet file formats.
    /// </summary>
    public class SpreadsheetContentTypePackage : CustomPackage
    {
        #region Constructors
        /// <summary>
        /// The comparer given to the base is OrdinalIgnoreCase, so "Status" and "status" name the
        /// same property.
        /// </summary>
        internal SpreadsheetContentTypePackage(SpreadsheetContentTypeProperty[] properties) :
            base(MetadataType.Spreadsheet, StringComparer.OrdinalIgnoreCase)
        {
            // Loaded properties also go through StoreProperty, so each one starts out marked as
            // changed.
            foreach (var property in properties)
                StoreProperty(property);
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Sets the <see cref="SpreadsheetPackage.ContentTypeProperties"/> with the specified <paramref name="propertyName" /> and string <paramref name="propertyValue" />.
        /// </summary>
        /// <param name="propertyName">The property name.</param>
        /// <param name="propertyValue">The property value.</param>
        public void Set(string propertyName, string propertyValue)
        {
            // The property is stored with a null type.
            Set(propertyName, propertyValue, null);
        }

        /// <summary>
        /// Sets the <see cref="SpreadsheetPackage.ContentTypeProperties"/> with the specified <paramref name="propertyName" />, string <paramref name="propertyValue" />, and string <paramref name="propertyType" />.
        /// </summary>
        /// <param name="propertyName">The property name.</param>
        /// <param name="propertyValue">The property value.</param>
        /// <param name="propertyType">The property type name.</param>
        public void Set(string propertyName, string propertyValue, string propertyType)
        {
            // Both name and value must be non-empty, so an empty value cannot be used to blank a
            // property; call Remove instead. The type may be null.
            ArgumentGuard.ThrowIfNullOrEmpty(propertyName, nameof(propertyName));
            ArgumentGuard.ThrowIfNullOrEmpty(propertyValue, nameof(propertyValue));

            StoreProperty(new SpreadsheetContentTypeProperty(propertyName, propertyValue, propertyType));
        }

        /// <summary>
        /// Removes the content type property with the specified <paramref name="propertyName" />.
        /// </summary>
        /// <param name="propertyName">The property name.</param>
        /// <returns>True if the property was removed; otherwise, false.</returns>
        public bool Remove(string propertyName)
        {
            return TryRemoveValue(propertyName);
        }

        /// <summary>
        /// Removes all content type properties.
        /// </summary>
        public void Clear()
        {
            RemoveAllValues();
        }

        #endregion

        /// <inheritdoc/>
        internal override MetadataProperty NewMetadataPropertyForStorage(string name, PropertyValue value)
        {
            // The property is built from value.ToString() with no type, so any spreadsheet type
            // name is not carried over. A descriptor already in the map is reused.
            var property = new SpreadsheetContentTypeProperty(name, value.ToString());
            if (GetDescriptorMap().ContainsKey(name))
                property.Descriptor = GetDescriptorMap()[name];

            return property;
        }

        private void StoreProperty(SpreadsheetContentTypeProperty value)
        {
            // Storing by name replaces any property already held under that name.
            StoredProperties[value.Name] = value;

            // The descriptor is always String with full access, whatever propertyType says. That
            // type name lives only on the property itself.
            GetDescriptorMap()[value.Name] = new PropertyDescriptor(value.Name,
                MetadataPropertyType.String, PropertyAccessLevels.Full);

            value.Descriptor = GetDescriptorMap()[value.Name];

            MarkPropertyChanged(value.Name);
        }
    }
}
