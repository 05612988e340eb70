/*
 * Builds a metadata property for a name only when the descriptor map from GetDescriptorMap has an
 * entry for it; any other name gets null.
 */
using GalnoRas.Metadata.Common;
using System.Collections.Generic;

namespace GalnoRas.Metadata.Formats.Raw
{
    /// <summary>
    /// Represents the common ancestor for all raw packages.
    /// </summary>
    public abstract class RawPackage : CustomPackage
    {
        internal override MetadataProperty GetProperty(string name, PropertyValue value)
        {            
            IDictionary<string, PropertyDescriptor> descriptors = GetDescriptorMap();            
            return descriptors.ContainsKey(name) ? new MetadataProperty(name, value, descriptors[name]) : null;
        }
    }    
}
