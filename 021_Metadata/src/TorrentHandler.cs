internal sealed class TorrentHandler : MetadataLoaderBase
{
    internal override GalnoRas.Metadata.Common.FileFormat GetFileFormat()
    {
        return GalnoRas.Metadata.Common.FileFormat.Torrent;
    }

    protected override GalnoRas.Metadata.Common.RootMetadataPackage LoadPackage(System.IO.Stream s, GalnoRas.Metadata.Options.LoadOptions l)
    {
        TorrentMetadataHandler handler = new TorrentMetadataHandler(s);
        // A stream that is not a torrent file yields null instead of an exception.
        if (handler.IsTorrentFile())
            return new GalnoRas.Metadata.Formats.Peer2Peer.TorrentRootPackage(handler);
        return null;
    }
}
