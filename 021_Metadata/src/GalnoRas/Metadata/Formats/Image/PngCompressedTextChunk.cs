/*
 * Extends the PNG text chunk with a compression method, kept as an int under a tag key looked up
 * from the string table and read back as the enum. Its descriptor list is the base chunk's, passed
 * through unchanged.
 */
using GalnoRas.Metadata.Common;
using System.Collections.Generic;

namespace GalnoRas.Metadata.Formats.Image
{
    public partial class PngCompressedTextChunk : PngTextChunk
    {
        // CompressionMethod                   
        /// <summary>
        /// Gets compression method.
        /// </summary>
        /// <value>Compression method.</value>
        public PngCompressionMethod CompressionMethod { get { return (PngCompressionMethod)GetValue(StringTable.GetTagName(-510276276)).ToStruct<int>(0); } }
        /// <summary>
        /// Stores the enum as a boxed int under the same tag key the getter reads, so both must
        /// keep using the same table number to stay in step.
        /// </summary>
        internal void SetCompressionMethod(PngCompressionMethod value) { SetValue(StringTable.GetTagName(-510276276), (object)(int)value); }

        // Descriptors
        internal override IEnumerable<PropertyDescriptor> GetDescriptors()
        {
            // Re-yields the base descriptors lazily and adds none of its own.
            foreach (var descriptor in base.GetDescriptors())
                yield return descriptor;
        }
    }
}
