/*
 * Exposes a ZIP archive's metadata as a package that is read from the content stream and written
 * back to a target stream. The ZipPackage property is registered with ReadMetadata as its source,
 * and Load passes that package to ZipArchiveHandler for writing.
 */
using GalnoRas.Metadata.Common;
using System.IO;

namespace GalnoRas.Metadata.Formats.Archive
{
    /// <summary>
    /// The ZIP root package.
    /// </summary>
    public class ZipRootPackage : RootMetadataPackage
    {
        internal ZipRootPackage(Stream stream) : base(stream)
        {
            RegisterProperty("ZipPackage", new Func<MetadataPackage>(ReadMetadata), true);
        }

        internal override FileTypePackage SupportsWriting() => new FileTypePackage(Common.FileFormat.Zip, "application/zip", GetFileExtension());

        /// <inheritdoc/>
        internal override void Load(Stream stream)
        {
            // Returns before creating a writer when the package is absent or has no properties, so
            // nothing is written to the stream.
            if (!GetPropertyMap().Contains("ZipPackage") || !ZipPackage.HasProperties())
                return;

            ZipArchiveHandler writer = new ZipArchiveHandler(stream);
            writer.WritePackage(ZipPackage);
        }

        /// <summary>
        /// Gets the ZIP package.
        /// </summary>
        /// <value>The ZIP package.</value>
        public ZipPackage ZipPackage => GetValue("ZipPackage").ToClass<ZipPackage>();

        /// <summary>
        /// Parses the root's content stream, not the stream given to Load.
        /// </summary>
        private ZipPackage ReadMetadata() => new ZipArchiveHandler(GetContentStream()).ReadPackage();
    }
}
