/*
 * Holds ASF metadata descriptors in the package's store, keyed by descriptor name, and copies them
 * back out as an array. The constructor adds them in input order, and a later descriptor with the
 * same name is assigned to the same key.
 */
using System;

using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Video
{
    /// <summary>
    /// Represents a collection of ASF metadata descriptors.
    /// </summary>
    public class AsfMetadataDescriptorCollection : CustomPackage
    {
        internal AsfMetadataDescriptorCollection(AsfBaseDescriptor[] mds): base(MetadataType.Asf, StringComparer.Ordinal)
        {
            foreach (var md in mds)
            {
                AddDescriptor(md);
            }
        }

        internal AsfBaseDescriptor[] ToArray()
        {
            // Sized from Count, which must equal the number of stored values enumerated below.
            var mds = new AsfBaseDescriptor [Count];

            var i = 0;
            foreach (var p in ((MetadataPackage) this).__n9e4696763c2bebe0ffe8493c().Values)
            {
                mds[i] = (AsfBaseDescriptor) p;
                i++;
            }

            return mds;
        }

        /// <summary>
        /// Assigns by name, so this both adds and replaces.
        /// </summary>
        private void AddDescriptor(AsfBaseDescriptor property)
        {
            ((MetadataPackage) this).__n9e4696763c2bebe0ffe8493c()[property.Name] = property;
        }
    }
}
