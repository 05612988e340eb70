using System.Collections.Generic;

using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Common
{
    /// <summary>
    /// Represents a specific custom metadata package, allows you to add a custom data to a document in unusual format.
    /// </summary>
    public abstract class CustomPackage : MetadataPackage
    {
        private readonly IEqualityComparer<string> propertyNameComparer;

        private readonly Dictionary<string, MetadataProperty> properties;

        internal CustomPackage(MetadataType metadataType, IEqualityComparer<string> propertyNameComparer) : base(metadataType)
        {
            this.propertyNameComparer = propertyNameComparer;
            // The dictionary uses the same comparer that is reported for property names. With a
            // case-insensitive comparer, "Title" and "title" are one key.
            this.properties = new Dictionary<string, MetadataProperty>(propertyNameComparer);
        }

        internal override IDictionary<string, MetadataProperty> GetPropertyDictionary()
        {
            // This is the live dictionary, not a copy, so changes made through it change this
            // package.
            return this.properties;
        }

        internal override IEqualityComparer<string> GetPropertyNameComparer()
        {
            return this.propertyNameComparer;
        }
    }
}
