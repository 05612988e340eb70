/*
 * XmpMetadataContainer is an abstract base for XMP containers. Subclasses receive properties
 * through the Add methods by value kind: plain string, XmpArray or XmpComplexType. Resetting the
 * store and detecting changes both reach past this package into each child package, so a change
 * anywhere in the tree counts.
 */
using System.Globalization;
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Standards.Xmp
{
    /// <summary>
    /// Represents the structure that contains Xmp metadata data.
    /// </summary>
    public abstract class XmpMetadataContainer : CustomPackage, IXmpType
    {
        /// <inheritdoc/>
        public abstract string GetXmpRepresentation();

        /// <summary>
        /// Each Add method gets the property's prefix and namespace URI along with its name and
        /// value.
        /// </summary>
        internal abstract void AddSimpleProperty(string prefix, string namespaceUri, string name, string value);

        internal abstract void AddArrayProperty(string prefix, string namespaceUri, string name, XmpArray value);

        internal abstract void AddStructProperty(string prefix, string namespaceUri, string name, XmpComplexType value);

        internal abstract XmpComplexType CreateComplexProperty(string prefix, string namespaceUri);

        internal string FormatPath(string attribute, string value)
        {
            return string.Format(CultureInfo.InvariantCulture, StringTable.GetTagName(-510361534), attribute, value);
        }

        internal override void ResetStore()
        {
            // Resets this package's own store first, then the store of each child.
            base.ResetStore();

            foreach (MetadataPackage pack in this.GetChildPackages())
                pack.ResetStore();
        }

        internal override bool HasChanges()
        {
            // Returns true as soon as this package or any child reports changes; with no changes
            // and no children the result is false.
            if (base.HasChanges())
                return true;

            foreach (MetadataPackage pack in this.GetChildPackages())
            {
                if (pack.HasChanges())
                {
                    return true;
                }
            }

            return false;
        }

        internal void ResetPackages(PropertyValue value)
        {
            // Does nothing unless this container's store is dirty; otherwise it resets every
            // package held in value, skipping null entries.
            if (!this.IsStoreDirty())
                return;

            foreach (MetadataPackage package in value.ToMetadataArray())
            {
                if (package != null)
                    package.ResetStore();
            }
        }
    }
}
