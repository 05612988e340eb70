/*
 * Yields the descriptors for the pdf-prefixed properties in the order written, and the body runs
 * again on each enumeration of the getter. All four get Full access; three map to content or tool
 * tags, while pdf:Trapped is typed XmpBoolean and passed no tag.
 */
using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;

namespace GalnoRas.Metadata.Standards.Xmp.Schemes
{
    /// <summary>
    /// Represents the Xmp PDF package.
    /// </summary>
    public sealed class XmpPdfPackage : XmpPackage
    {
        /// <summary>
        /// Gets the descriptors.
        /// </summary>
        public override IEnumerable<PropertyDescriptor> Descriptors
        {
            get
            {
                yield return Simple<XmpText>("pdf:Keywords", PropertyAccessLevels.Full, Tags.Content.Keywords);
                yield return Simple<XmpText>("pdf:PDFVersion", PropertyAccessLevels.Full, Tags.Content.FileFormat);
                yield return Simple<XmpText>("pdf:Producer", PropertyAccessLevels.Full, Tags.Tool.Software);
                yield return Simple<XmpBoolean>("pdf:Trapped", PropertyAccessLevels.Full);
            }
        }
    }
}
