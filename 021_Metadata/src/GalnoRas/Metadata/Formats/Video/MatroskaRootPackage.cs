/*
 * Builds the MKV root package around a single MatroskaPackage, registered under one key with a
 * loader. The MIME type reported by SupportsWriting is derived from the loaded package. It depends
 * on the package's content type and on whether its EBML DocType matches a fixed value.
 */
using System;
using System.IO;
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Video
{
    /// <summary>
    /// Represents MKV root <see cref="T:GalnoRas.Metadata.Common.MetadataPackage"/> implementation.
    /// </summary>
    public class MatroskaRootPackage : RootMetadataPackage
    {
        internal MatroskaRootPackage(Stream stream) : base(stream)
        {
            RegisterProperty(StringTable.GetTagName(-510356450), LoadMatroskaPackage, true);
        }

        /// <summary>
        /// Gets the MKV package.
        /// </summary>
        public MatroskaPackage MatroskaPackage => GetValue(StringTable.GetTagName(-510356450)).ToClass<MatroskaPackage>();

        /// <summary>
        /// Computes the MIME type through MatroskaPackage and its EbmlHeader, so both must be
        /// available when this is called.
        /// </summary>
        internal override FileTypePackage SupportsWriting() => new FileTypePackage(
            FileFormat.Matroska, GetMimeType(), GetFileExtension());

        private MatroskaPackage LoadMatroskaPackage()
        {
            var decoder = new MatroskaPackageLoader(GetContentStream());
            // The loader receives the current IsLoaded() state.
            var package = decoder.LoadPackage(IsLoaded());
            return package;
        }

        private string GetMimeType()
        {
            // Video and the fallback branch, which covers Audio and Undefined, each pick one of
            // two strings depending on the DocType match. Video3D returns one string whatever the
            // DocType is.
            switch (MatroskaPackage.ContentType)
            {
                case MatroskaContentType.Video:
                    return MatchesDocType() ? StringTable.GetTagName(-510354496) : StringTable.GetTagName(-510354449);

                case MatroskaContentType.Video3D:
                    return StringTable.GetTagName(-510354473);

                default:
                    return MatchesDocType() ? StringTable.GetTagName(-510354554) : StringTable.GetTagName(-510354515);
            }
        }

        /// <summary>
        /// Compares the DocType using ordinal rules and ignoring case.
        /// </summary>
        private bool MatchesDocType() => string.Equals(MatroskaPackage.EbmlHeader.DocType, StringTable.GetTagName(-510354539), StringComparison.OrdinalIgnoreCase);
    }
}
