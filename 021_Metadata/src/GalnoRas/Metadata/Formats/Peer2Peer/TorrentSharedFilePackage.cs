using GalnoRas.Metadata.Internal;
using GalnoRas.Metadata.Core;
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Peer2Peer
{
    /// <summary>
    /// Represents a file shared in Torrent package.
    /// </summary>
    public class TorrentSharedFilePackage : CustomPackage
    {
        /// <summary>
        /// The name and length are fixed here. Neither has a setter outside this class.
        /// </summary>
        internal TorrentSharedFilePackage(string name, long length)
            : base(MetadataType.Torrent)
        {
            SetName(name);
            SetLength(length);
        }

        /// <summary>
        /// Gets the name of the file.
        /// </summary>
        public string Name
        {
            get { return GetValue(KeyBindings.Key08.ToKey()).ToClass<string>(); }
        }

        private void SetName(string value)
        {
            SetValue(KeyBindings.Key08.ToKey(), value);
        }

        /// <summary>
        /// Gets the size of the file.
        /// </summary>
        public long Length
        {
            // An unset length reads as 0, so a zero-length file and a missing length look the
            // same.
            get { return GetValue(KeyBindings.Key09.ToKey()).ToStruct<long>(0); }
        }

        private void SetLength(long value)
        {
            SetValue(KeyBindings.Key09.ToKey(), value);
        }
    }
}
