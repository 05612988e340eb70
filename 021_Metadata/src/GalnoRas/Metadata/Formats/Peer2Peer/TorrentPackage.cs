/*
 * Holds torrent metadata as entries in the package's key-value store, with each property reading
 * and writing one KeyBindings key. Announce, Comment, CreationDate and CreatedBy are publicly
 * settable. Shared files are fixed at construction, and piece length and piece bytes are set only
 * through internal setters.
 */
using System;
using System.Linq;
using GalnoRas.Metadata.Internal;
using GalnoRas.Metadata.Core;
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Peer2Peer
{
    /// <summary>
    /// Represents a metadata package used in Peer-to-peer Torrent files.
    /// Provides access to metadata properties stored in Torrent files.
    /// </summary>
    public sealed class TorrentPackage : CustomPackage
    {
        internal TorrentPackage(TorrentSharedFilePackage[] files)
            : base(MetadataType.Torrent)
        {
            // The file list is stored once here and has no public setter, so SharedFiles keeps
            // what the creator passed in.
            SetSharedFiles(files);
        }

        /// <exclude/>
        public String Announce
        {
            get { return GetValue(KeyBindings.Key01.ToKey()).ToClass<String>(); }
            set { SetValue(KeyBindings.Key01.ToKey(), value); }
        }

        /// <exclude/>
        public String Comment
        {
            get { return GetValue(KeyBindings.Key03.ToKey()).ToClass<String>(); }
            set { SetValue(KeyBindings.Key03.ToKey(), value); }
        }

        /// <exclude/>
        public DateTime? CreationDate
        {
            // CreationDate is nullable: the getter calls ToStruct without a default, and the
            // setter stores the nullable value as given.
            get { return GetValue(KeyBindings.Key04.ToKey()).ToStruct<DateTime>(); }
            set { SetValue(KeyBindings.Key04.ToKey(), value); }
        }

        /// <exclude/>
        public String CreatedBy
        {
            get { return GetValue(KeyBindings.Key05.ToKey()).ToClass<String>(); }
            set { SetValue(KeyBindings.Key05.ToKey(), value); }
        }

        /// <exclude/>
        public TorrentSharedFilePackage[] SharedFiles
        {
            get { return GetValue(KeyBindings.Key11.ToKey()).ToArray<TorrentSharedFilePackage>(); }
        }

        private void SetSharedFiles(TorrentSharedFilePackage[] value)
        {
            SetValue(KeyBindings.Key11.ToKey(), value);
        }

        /// <exclude/>
        public Int64 PieceLength
        {
            // PieceLength falls back to 0, unlike the nullable CreationDate.
            get { return GetValue(KeyBindings.Key06.ToKey()).ToStruct<Int64>(0); }
        }

        internal void SetPieceLength(Int64 value)
        {
            SetValue(KeyBindings.Key06.ToKey(), value);
        }

        /// <exclude/>
        public Byte[] Pieces
        {
            // Pieces is read back through ToArray<Byte>, the same way SharedFiles reads its array.
            get { return GetValue(KeyBindings.Key07.ToKey()).ToArray<Byte>(); }
        }

        internal void SetPieces(Byte[] value)
        {
            SetValue(KeyBindings.Key07.ToKey(), value);
        }
    }
}
