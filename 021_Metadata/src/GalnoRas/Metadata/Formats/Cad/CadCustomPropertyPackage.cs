/*
 * Holds CAD custom properties keyed by case-sensitive ordinal names and adds a descriptor for each
 * new name before storing its value.
 */
using System;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;

namespace GalnoRas.Metadata.Formats.Cad
{
    /// <summary>Represents the CAD custom properties.</summary>
    public class CadCustomPropertyPackage : CustomPackage
    {
        private readonly PropertyAccessLevels defaultAccess;

        internal CadCustomPropertyPackage(PropertyAccessLevels defaultAccess)
            : base(MetadataType.Cad, StringComparer.Ordinal)
        {
            this.defaultAccess = defaultAccess;
        }

        internal override MetadataProperty Set(string name, PropertyValue value)
        {
            // The first Set for a name fixes its descriptor, using that value's type and the
            // access level given at construction, and later Sets keep that descriptor.
            if (!this.GetDescriptorMap().ContainsKey(name))
            {
                this.GetDescriptorMap().Add(name, new PropertyDescriptor(name, value.Type, defaultAccess, Array.Empty<PropertyTag>()));
            }

            return base.Set(name, value);
        }
    }
}
