using System.Linq;
using System.IO;
using GalnoRas.Metadata.Internal;
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Peer2Peer
{
    /// <summary>
    /// Provides a root package for Peer-to-peer Torrent files.
    /// Represents a root package that stores metadata packages from various metadata standards used in Torrent files.
    /// </summary>
    public class TorrentRootPackage : RootMetadataPackage
    {
        readonly TorrentMetadataHandler dataAccess;

        /// <summary>
        /// One handler both reads the package on first access and writes it back on save.
        /// </summary>
        internal TorrentRootPackage(TorrentMetadataHandler service)
            : base(service)
        {
            this.dataAccess = service;

            // The package is built by ReadTorrent through this factory when its key is first read.
            RegisterProperty(TorrentServiceExtension.TorrentPackageKey, new Func<MetadataPackage>(InitializeTorrentPackage), true);
        }

        /// <summary>
        /// Gets metadata information stored in Torrent file.
        /// </summary>
        public TorrentPackage TorrentPackage
        {
            get { return GetValue(TorrentServiceExtension.TorrentPackageKey).ToClass<TorrentPackage>(); }
        }

        internal override bool SupportsReading
        {
            get { return false; }
        }

        /// <summary>
        /// Writes nothing when there is no package or RetrieveProperties returns false. Otherwise
        /// the handler writes the whole package to the given stream.
        /// </summary>
        internal override void Load(Stream stream)
        {
            if (this.TorrentPackage == null || !this.TorrentPackage.RetrieveProperties())
                return;

            this.dataAccess.WriteTorrent(this.TorrentPackage, stream);
        }

        internal override FileTypePackage GetPackageFormat()
        {
            // Always reports the Torrent format and "torrent" type, whatever the actual extension
            // is.
            return new FileTypePackage(FileFormat.Torrent, @"torrent", GetFileExtension());
        }

        TorrentPackage InitializeTorrentPackage()
        {
            return this.dataAccess.ReadTorrent();
        }

    }
}
