using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;
using System.Collections.Generic;
using System.Linq;

namespace GalnoRas.Metadata.Formats.Document
{
    /// <summary>
    /// Represents the project management package found in the Project file formats.
    /// </summary>
    public sealed class ProjectManagementPackage : DocumentPackage
    {
        #region Document summary properties

        /// <summary>
        /// Gets or sets the author of the document.
        /// </summary>
        public string Author
        {
            // The getter and setter use the same DocumentProperties key. Every summary property
            // below follows this pattern, so changing the key in only one accessor would split
            // reads from writes.
            get { return GetValue(DocumentProperties.Author.Name).ToClass<string>(); }
            set { SetValue(DocumentProperties.Author.Name, value); }
        }

        /// <summary>
        /// Gets or sets the category of the document.
        /// </summary>
        public string Category
        {
            get { return GetValue(DocumentProperties.Category.Name).ToClass<string>(); }
            set { SetValue(DocumentProperties.Category.Name, value); }
        }

        /// <summary>
        /// Gets or sets the comments of the document.
        /// </summary>
        public string Comments
        {
            get { return GetValue(DocumentProperties.Comments.Name).ToClass<string>(); }
            set { SetValue(DocumentProperties.Comments.Name, value); }
        }

        /// <summary>
        /// Gets or sets the company that the document belongs to.
        /// </summary>
        public string Company
        {
            get { return GetValue(DocumentProperties.Company.Name).ToClass<string>(); }
            set { SetValue(DocumentProperties.Company.Name, value); }
        }

        /// <summary>
        /// Gets or sets the creation date of the document.
        /// </summary>
        public System.DateTime CreationDate
        {
            // DateTime.MinValue is passed as the default, so callers should treat MinValue as an
            // unset creation date.
            get { return GetValue(DocumentProperties.CreationDate.Name).ToStruct(System.DateTime.MinValue); }
            set { SetValue(DocumentProperties.CreationDate.Name, value); }
        }

        /// <summary>
        /// Gets or sets the hyperlink base of the document.
        /// </summary>
        public string HyperlinkBase
        {
            get { return GetValue(DocumentProperties.HyperlinkBase.Name).ToClass<string>(); }
            set { SetValue(DocumentProperties.HyperlinkBase.Name, value); }
        }

        /// <summary>
        /// Gets or sets the document keywords.
        /// </summary>
        public string Keywords
        {
            get { return GetValue(DocumentProperties.Keywords.Name).ToClass<string>(); }
            set { SetValue(DocumentProperties.Keywords.Name, value); }
        }

        /// <summary>
        /// Gets or sets the last author of the document.
        /// </summary>
        public string LastAuthor
        {
            get { return GetValue(DocumentProperties.LastAuthor.Name).ToClass<string>(); }
            set { SetValue(DocumentProperties.LastAuthor.Name, value); }
        }

        /// <summary>
        /// Gets or sets the revision number of the document.
        /// </summary>
        public int Revision
        {
            // The revision is read with default(int) as the default, so zero covers both an unset
            // revision and a real revision of zero.
            get { return GetValue(DocumentProperties.RevisionNumber.Name).ToStruct(default(int)); }
            set { SetValue(DocumentProperties.RevisionNumber.Name, value); }
        }

        /// <summary>
        /// Gets or sets the document subject.
        /// </summary>
        public string Subject
        {
            get { return GetValue(DocumentProperties.Subject.Name).ToClass<string>(); }
            set { SetValue(DocumentProperties.Subject.Name, value); }
        }

        /// <summary>
        /// Gets or sets the document title.
        /// </summary>
        public string Title
        {
            get { return GetValue(DocumentProperties.Title.Name).ToClass<string>(); }
            set { SetValue(DocumentProperties.Title.Name, value); }
        }

        /// <summary>
        /// Gets or sets the document file template name.
        /// </summary>
        public string Template
        {
            get { return GetValue(DocumentProperties.Template.Name).ToClass<string>(); }
            set { SetValue(DocumentProperties.Template.Name, value); }
        }

        /// <summary>
        /// Gets or sets the document manager name.
        /// </summary>
        public string Manager
        {
            get { return GetValue(DocumentProperties.Manager.Name).ToClass<string>(); }
            set { SetValue(DocumentProperties.Manager.Name, value); }
        }

        /// <summary>
        /// Gets or sets the date that the document was last saved.
        /// </summary>
        public System.DateTime LastSaved
        {
            // This uses the same MinValue default as CreationDate, and LastPrinted below does
            // likewise.
            get { return GetValue(DocumentProperties.LastSavedDate.Name).ToStruct(System.DateTime.MinValue); }
            set { SetValue(DocumentProperties.LastSavedDate.Name, value); }
        }

        /// <summary>
        /// Gets the version number of the Microsoft Office application used to last save the document.
        /// </summary>
        public int SaveVersion
        {
            // No setter is exposed, so this value cannot be changed through this property.
            get { return GetValue(DocumentProperties.SaveVersion.Name).ToStruct(default(int)); }
        }

        /// <summary>
        /// Gets or sets the last printed date of the document.
        /// </summary>
        public System.DateTime LastPrinted
        {
            get { return GetValue(DocumentProperties.LastPrintedDate.Name).ToStruct(System.DateTime.MinValue); }
            set { SetValue(DocumentProperties.LastPrintedDate.Name, value); }
        }

        /// <summary>
        /// Gets or sets the document file unique identifier.
        /// </summary>
        public System.Guid Guid
        {
            // Guid.Empty is the default, so an unset identifier cannot be told apart from one that
            // was set to Guid.Empty.
            get { return GetValue(DocumentProperties.Guid.Name).ToStruct(System.Guid.Empty); }
            set { SetValue(DocumentProperties.Guid.Name, value); }
        }
        #endregion

        #region Set custom members
        /// <summary>
        /// Sets the <see cref="MetadataProperty"/> with the specified <paramref name="propertyName"/> and string value.
        /// </summary>
        /// <param name="propertyName">The property name.</param>
        /// <param name="value">The property value.</param>
        public void Set(string propertyName, string value)
        {
            // The Set overloads go through TrySetValue, while the typed properties call SetValue.
            // The overload chosen decides the value type recorded for a new custom name in
            // NewMetadataPropertyForStorage.
            TrySetValue(propertyName, value);
        }

        /// <summary>
        /// Sets the <see cref="MetadataProperty"/> with the specified <paramref name="propertyName"/> and double value.
        /// </summary>
        /// <param name="propertyName">The property name.</param>
        /// <param name="value">The property value.</param>
        public void Set(string propertyName, double value)
        {
            TrySetValue(propertyName, value);
        }

        /// <summary>
        /// Sets the <see cref="MetadataProperty"/> with the specified <paramref name="propertyName"/> and boolean value.
        /// </summary>
        /// <param name="propertyName">The property name.</param>
        /// <param name="value">The property value.</param>
        public void Set(string propertyName, bool value)
        {
            TrySetValue(propertyName, value);
        }

        /// <summary>
        /// Sets the <see cref="MetadataProperty"/> with the specified <paramref name="propertyName"/> and DateTime value.
        /// </summary>
        /// <param name="propertyName">The property name.</param>
        /// <param name="value">The property value.</param>
        public void Set(string propertyName, System.DateTime value)
        {
            TrySetValue(propertyName, value);
        }

        /// <summary>
        /// Sets the <see cref="MetadataProperty"/> with the specified <paramref name="propertyName"/> and signed integer value.
        /// </summary>
        /// <param name="propertyName">The property name.</param>
        /// <param name="value">The property value.</param>
        public void Set(string propertyName, int value)
        {
            TrySetValue(propertyName, value);
        }
        #endregion

        /// <inheritdoc/>
        internal override MetadataProperty NewMetadataPropertyForStorage(string name, PropertyValue value)
        {
            // The descriptor is added to the map before the base call, so it is present when the
            // base implementation runs. A predefined name reuses its own descriptor. Any other
            // name gets a full-access descriptor tagged as built-in and typed from this first
            // value. An existing entry is never replaced, so the first type sticks: after
            // Set("Rev", 2) then Set("Rev", "two"), the descriptor still carries the integer type.
            if (!GetDescriptorMap().ContainsKey(name))
                GetDescriptorMap().Add(name, DocumentProperties.PredefinedOrNull(name)?.Descriptor ??
                    new PropertyDescriptor(name, value.Type, PropertyAccessLevels.Full, Tags.Document.BuiltIn));
            return base.NewMetadataPropertyForStorage(name, value);
        }
        
        /// <inheritdoc/>
        internal override IEnumerable<PropertyDescriptor> EnumerateKnownPropertiesDescriptors()
        {
            // Custom descriptors are left out, so the known set holds only the predefined summary
            // properties.
            return DocumentProperties.KnownProperties.Except(DocumentProperties.Custom);
        }
    }
}
