/*
 * Writes a ZIP archive in one forward pass to a wrapped stream. A caller calls CreateEntry for
 * each entry, writes its bytes through Write, and then disposes or calls Finish; closing finishes
 * the last entry and writes the central directory. CreateEntry first finishes any open entry, then
 * copies the archive-wide settings (compression, password, encryption kind, encoding, timestamp
 * flags) into a new entry. The new entry's local header is held back until the first Write or
 * until the entry is finished, and needToWriteEntryHeader tracks this. Writing the header
 * registers the entry and builds the per-entry stream chain that Write feeds and
 * FinishCurrentEntry completes. Most checks set exceptionThrown before throwing, so that closing
 * does not try to complete a broken archive.
 */
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Diagnostics;

namespace Aspose.Diagram
{
    /// <summary>
    /// Provides a write-only stream that writes entries into a ZIP archive.
    /// </summary>
    internal sealed class ArchiveOutputStream : System.IO.Stream
    {
        #region ArchiveOutputStream Members.

        #region Private Members
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int entryCount;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ArchiveMode archiveMode;
        /// <summary>
        /// Copied into each new entry through SetCompressionLevel in CreateEntry. Initialize sets
        /// it to CompressionLevel2.Default.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private CompressionLevel2 archiveVersion;
        /// <summary>
        /// Copied into each new entry by CreateEntry. Initialize sets it to Deflate.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private CompressionMode3 compressionMethod;
        /// <summary>
        /// Encryption kind given to each entry created afterwards. SetPassword switches it between
        /// None and PkzipWeak, and SetWriteState sets it directly.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EncryptionKind writeState;
        /// <summary>
        /// Bit flags. The Windows and Unix bits decide whether each new entry emits those extra
        /// timestamps.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EntryTimestamp entryFlags;
        /// <summary>
        /// Passed to CentralDirectoryWriter when the archive is closed.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string archiveComment;
        /// <summary>
        /// Handed to every entry created after it is set. Changing it does not alter entries that
        /// already exist.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string password;
        /// <summary>
        /// The target of all header, data and directory writes. Initialize wraps it in a
        /// TrackingStream when the given stream cannot be read, and Dispose unwraps it again to
        /// release the base stream.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.IO.Stream outputStream;
        /// <summary>
        /// Entry that currently receives Write calls. It is null until the first CreateEntry, and
        /// Write throws while it is null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ContentSource currentEntry;
        /// <summary>
        /// Initialize sets it to Never. With Never, writing more than 65534 entry headers throws in
        /// InitiateCurrentEntry.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Zip64Option zip64Mode;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Collections.Generic.Dictionary<string, ContentSource> entries;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int entriesWritten;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EncodingUsage encodingMode;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool leaveOpen;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool disposed;
        /// <summary>
        /// Set just before every exception this class throws. Once true, Dispose and Finish skip
        /// the final entry and the central directory; Dispose still releases the underlying
        /// stream unless leaveOpen is set.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool exceptionThrown;
        /// <summary>
        /// ORed with each finished entry's result when that result is known. Read only by
        /// NeedsCentralDirectory.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool anyEntryUsedZip64;
        /// <summary>
        /// Result of CentralDirectoryWriter.Write, so it is only meaningful after closing.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool directoryUsedZip64;
        /// <summary>
        /// First stream of the per-entry chain built by PrepareOutputStream. FinishCurrentEntry
        /// hands it back and then clears it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private TrackingStream entryCounter;
        /// <summary>
        /// Per-entry compression stage. It is created by PrepareOutputStream and cleared after the
        /// entry finishes.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.IO.Stream compressor;
        /// <summary>
        /// Per-entry encryption stage. It stays null for directory entries because no chain is
        /// built for them.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.IO.Stream encryptor;
        /// <summary>
        /// Outermost per-entry stream, and the one Write sends data to. It is null until the entry
        /// header is written.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private LimitedStream outputCounter;
        /// <summary>
        /// True from CreateEntry until InitiateCurrentEntry runs. It marks that the local header
        /// has not yet been written.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool needToWriteEntryHeader;
        /// <summary>
        /// The file name given to the constructor, or a fixed string when a stream was given. Used
        /// by ToString and GetArchiveName.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string archiveName;
        /// <summary>
        /// Stored inverted. IsSeekable and SetSeekable read and write its negation.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool dontSeek;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal ArchiveContext archiveContext;
        /// <summary>
        /// Initialize sets it to -1 through SetSplitSize.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long splitSize;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Text.Encoding encoding = System.Text.Encoding.GetEncoding(StringTable.GetString2(-231380376));
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int blockSize = 16;
        #endregion

        #region Properties
        /// <summary>
        /// A null password sets the encryption kind to None. A non-null password raises None to
        /// PkzipWeak but keeps any other kind chosen earlier through SetWriteState. For example,
        /// with kind X set first, SetPassword("p") leaves X in place.
        /// </summary>
        public void SetPassword(string value) {
            if (disposed) {
                exceptionThrown = true;
                throw new System.InvalidOperationException(StringTable.GetString2(-231406324));
            }
            password = value;
            if (password == null) {
                writeState = EncryptionKind.None;
                return;
            }
            if (writeState == EncryptionKind.None)
                writeState = EncryptionKind.PkzipWeak;
        }

        public EncryptionKind GetWriteState() {
            return writeState;
        }

        /// <summary>
        /// Rejects Unsupported. Any other kind is stored as given, even when no password is set.
        /// </summary>
        public void SetWriteState(EncryptionKind value) {
            if (disposed) {
                exceptionThrown = true;
                throw new System.InvalidOperationException(StringTable.GetString2(-231406324));
            }
            if (value == EncryptionKind.Unsupported) {
                exceptionThrown = true;
                throw new System.InvalidOperationException(StringTable.GetString2(-231382217));
            }
            writeState = value;
        }

        public int GetEntryCount() {
            return entryCount;
        }

        public void SetEntryCount(int value) {
            entryCount = value;
        }

        public ArchiveMode GetArchiveMode() {
            return archiveMode;
        }

        public void SetArchiveMode(ArchiveMode value) {
            archiveMode = value;
        }

        public EntryTimestamp GetEntryFlags() {
            return entryFlags;
        }

        public void SetEntryFlags(EntryTimestamp value) {
            if (disposed) {
                exceptionThrown = true;
                throw new System.InvalidOperationException(StringTable.GetString2(-231406324));
            }
            entryFlags = value;
        }

        public CompressionLevel2 GetArchiveVersion() {
            return archiveVersion;
        }

        public void SetArchiveVersion(CompressionLevel2 value) {
            archiveVersion = value;
        }

        public CompressionMode3 GetCompressionMethod() {
            return compressionMethod;
        }

        public void SetCompressionMethod(CompressionMode3 value) {
            compressionMethod = value;
        }

        public string GetPassword() {
            return password;
        }

        public void SetArchiveComment(string value) {
            if (disposed) {
                exceptionThrown = true;
                throw new System.InvalidOperationException(StringTable.GetString2(-231406324));
            }
            archiveComment = value;
        }

        public Zip64Option GetZip64Mode() {
            return zip64Mode;
        }

        public void SetZip64Mode(Zip64Option value) {
            if (disposed) {
                exceptionThrown = true;
                throw new System.InvalidOperationException(StringTable.GetString2(-231406324));
            }
            zip64Mode = value;
        }

        /// <summary>
        /// True when a finished entry reported ZIP64 use, or when the central directory did. The
        /// directory result exists only after the archive has been closed.
        /// </summary>
        public bool NeedsCentralDirectory() {
            return anyEntryUsedZip64 || directoryUsedZip64;
        }

        public bool IsSeekable() {
            return !dontSeek;
        }

        public void SetSeekable(bool value) {
            dontSeek = !value;
        }

        /// <summary>Gets a value indicating whether the character encoding used in this instance represents UTF-8 encoding.
        /// </summary>
        public bool UsesUtf8Encoding() {
            // Needs both conditions. If UTF-8 is set through SetEncoding while the mode stays
            // Default, this returns false.
            return (encoding == System.Text.Encoding.UTF8 && (GetEncodingMode() == EncodingUsage.Explicit));
        }

        /// <summary>Sets a value indicating whether the character encoding used in this instance represents UTF-8 encoding.
        /// </summary>
        public void SetUtf8Encoding(bool value) {
            // true sets UTF-8 with Explicit mode. false restores the default encoding with Default
            // mode; it does not restore an earlier explicit choice.
            if (value)
            {
                encoding = System.Text.Encoding.UTF8;
                encodingMode = EncodingUsage.Explicit;
                return;
            }
            encoding = GetDefaultEncoding();
            encodingMode = EncodingUsage.Default;
        }

        /// <summary>
        /// Returns null in Default mode, even though an encoding is still in effect.
        /// </summary>
        public System.Text.Encoding GetExplicitEncoding() {
            if (encodingMode == EncodingUsage.Explicit) {
                return encoding;
            }
            return null;
        }

        /// <summary>
        /// Unlike SetEncoding, this also sets the mode to Explicit.
        /// </summary>
        public void SetExplicitEncoding(System.Text.Encoding value) {
            encoding = value;
            encodingMode = EncodingUsage.Explicit;
        }

        /// <summary>
        /// Returns the currently set character encoding.
        /// </summary>
        public System.Text.Encoding GetEncoding() {
            return encoding;
        }

        /// <summary>
        /// Changes only the encoding and leaves encodingMode as it is.
        /// </summary>
        public void SetEncoding(System.Text.Encoding value) {
            encoding = value;
        }

        public EncodingUsage GetEncodingMode() {
            return encodingMode;
        }

        public void SetEncodingMode(EncodingUsage value) {
            encodingMode = value;
        }

        /// <summary>Returns the default character encoding.</summary>
        public static System.Text.Encoding GetDefaultEncoding() {
            // Builds the encoding by name on each call. The name is the same one the encoding
            // field is initialised with.
            return System.Text.Encoding.GetEncoding(StringTable.GetString2(-231380376));
        }

        /// <summary>
        /// Accepts 0, -1 or any value of at least 65536. For example, 65535 throws and 65536 is
        /// stored. Unlike the other setters, this one checks neither disposed nor exceptionThrown.
        /// </summary>
        public void SetSplitSize(long value) {
            if (value != 0 && value != -1 && value < 65536)
                throw new System.ArgumentOutOfRangeException(StringTable.GetString2(-231406389));
            splitSize = value;
        }

        public long GetSplitSize() {
            return splitSize;
        }

        public int GetBlockSize() {
            return blockSize;
        }

        /// <summary>
        /// For example, 3 throws and 4 is stored. The default is 16.
        /// </summary>
        public void SetBlockSize(int value) {
            if (value < 4)
                throw new System.ArgumentOutOfRangeException(StringTable.GetString2(-231402972), StringTable.GetString2(-231380176));

            blockSize = value;
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        /// <param name="stream">The stream to write ZIP data to.</param>
        public ArchiveOutputStream(System.IO.Stream stream) : this(stream, false) { }

        /// <summary>
        /// Initializes a new instance of this class that creates the given file.
        /// </summary>
        /// <param name="fileName">The name of the file to write.</param>
        public ArchiveOutputStream(string fileName){
            // FileMode.Create truncates an existing file, and FileShare.None locks it while
            // writing. Because leaveOpen is false, closing releases the file.
            System.IO.Stream s = System.IO.File.Open(fileName, System.IO.FileMode.Create,System.IO.FileAccess.ReadWrite, System.IO.FileShare.None);
            Initialize(s, false, fileName);
        }

        /// <summary>
        /// Initializes a new instance of this class, and optionally leaves the
        /// output stream open.
        /// </summary>
        /// <param name="stream">The stream to write ZIP data to.</param>
        /// <param name="leaveOpen">true if the output stream should be left open.</param>
        public ArchiveOutputStream(System.IO.Stream stream, bool leaveOpen) {
            Initialize(stream, leaveOpen, null);
        }

        /// <summary>
        /// Shared by all constructors. It fixes the defaults before any entry exists: Default
        /// level, Deflate, no encryption, ZIP64 Never, Default mode and split size -1.
        /// </summary>
        private void Initialize(System.IO.Stream stream, bool leaveStreamOpen, string name) {
            // The wrapper is applied only to non-readable streams. Dispose checks for this wrapper
            // and releases its base stream.
            outputStream = stream.CanRead ? stream : new TrackingStream( stream );
            SetArchiveVersion( CompressionLevel2.Default );
            SetCompressionMethod( CompressionMode3.Deflate );
            writeState = EncryptionKind.None;
            // The ordinal comparer means names that differ only in case count as different
            // entries.
            entries = new System.Collections.Generic.Dictionary<string, ContentSource>(System.StringComparer.Ordinal );
            zip64Mode = Zip64Option.Never;
            leaveOpen = leaveStreamOpen;
            SetArchiveMode( ArchiveMode.Default );
            archiveName = name ?? StringTable.GetString2(-231402857);
            SetSplitSize(-1);
        }
        #endregion

        /// <summary>
        /// The name is normalized before lookup. The dictionary holds only entries whose header has
        /// been written, so an entry created but not yet written to or finished is not found.
        /// </summary>
        public bool ContainsEntry(string name) {
            return entries.ContainsKey(ZipHelper.NormalizeEntryName(name));
        }

        #region Public Methods

        /// <summary>
        /// Returns a string representation of this archive.
        /// </summary>
        /// <returns>A string representation of this archive.</returns>
        public override string ToString() {
            return string.Format(StringTable.GetString2(-231406569), archiveName, leaveOpen);
        }

        #endregion

        #region Overridden methods from Stream
        /// <summary>
        /// Writes a block of data to the current entry.
        /// </summary>
        /// <param name="buffer">The buffer containing the data.</param>
        /// <param name="offset">The offset at which to start reading from the <paramref name="buffer"/>.</param>
        /// <param name="count">The number of bytes to read from the <paramref name="buffer"/>.</param>
        public override void Write(byte[] buffer, int offset, int count)
        {
            // Checks run in this order: disposed, null buffer, no current entry, then a directory
            // entry. Each failure sets exceptionThrown first.
            if (disposed) {
                exceptionThrown = true;
                throw new System.InvalidOperationException(StringTable.GetString2(-231406324));
            } else if (buffer == null) {
                exceptionThrown = true;
                throw new System.ArgumentNullException(StringTable.GetString2(-231406722));
            } else if (currentEntry == null) {
                exceptionThrown = true;
                throw new System.InvalidOperationException(StringTable.GetString2(-231406735));
            } else {
                // Writing to a directory entry is refused, even with a count of zero.
                if (currentEntry.IsDirectory()) {
                    exceptionThrown = true;
                    throw new System.InvalidOperationException(StringTable.GetString2(-231406796));
                }
                // The first Write writes the deferred local header. Passing false gives the entry
                // an unknown data length (-1) in PrepareOutputStream.
                if (needToWriteEntryHeader) {
                    InitiateCurrentEntry(false);
                } if (count != 0) {
                    outputCounter.Write(buffer, offset, count);
                }
            }
        }

        /// <summary>
        /// Finishes the open entry, writes the central directory and closes the stream.
        /// Dispose(false) only marks the object as disposed; after an earlier exception the
        /// stream is released without completing the archive.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // A second Dispose, or a Dispose after Finish, returns at once. After Finish the
            // underlying stream is therefore not released by this object.
            if (disposed)
                return;
            // Normal close finishes the open entry, writes the central directory, then releases
            // the streams.
            if (disposing && !exceptionThrown) {
                FinishCurrentEntry();
                directoryUsedZip64 = CentralDirectoryWriter.Write(outputStream, entries.Values, 1u, zip64Mode, archiveComment, new TargetWrapper(this));
                System.IO.Stream v = null;
                // A TrackingStream wrapper created in Initialize is always disposed. The stream
                // beneath it is disposed only when leaveOpen is false.
                TrackingStream tracking = outputStream as TrackingStream;
                if (tracking != null) {
                    v = tracking.GetBaseStream();
                    tracking.Dispose();
                } else
                    v = outputStream;

                if (!leaveOpen) {
                    v.Dispose();
                }
                outputStream = null;
            } else if (disposing && !leaveOpen && outputStream != null) {
                TrackingStream t = outputStream as TrackingStream;
                (t != null ? t.GetBaseStream() : outputStream).Dispose();
                outputStream = null;
            }
            // Also reached by Dispose(false), which writes nothing and releases nothing.
            disposed = true;
        }

        /// <summary>
        /// Completes the archive like Dispose but neither releases nor clears outputStream. It
        /// still sets disposed, which blocks later writes.
        /// </summary>
        private void CloseArchive() {
            if (disposed)
                return;
            if (!exceptionThrown)
            {
                FinishCurrentEntry();
                directoryUsedZip64 = CentralDirectoryWriter.Write(outputStream, entries.Values, 1u, zip64Mode, archiveComment,
                                new TargetWrapper(this));
            }
            disposed = true;
        }
        public void Finish() {
            CloseArchive();
        }

        #region Non-implemented stream methods.
        /// <summary>
        /// Gets a value indicating whether the current stream supports reading.
        /// </summary>
        public override bool CanRead {
            get {
                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the current stream supports seeking.
        /// </summary>
        public override bool CanSeek {
            get {
                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the current stream supports writing.
        /// </summary>
        public override bool CanWrite {
            get {
                return true;
            }
        }

        /// <summary>
        /// Gets the length in bytes of the stream.
        /// </summary>
        public override long Length {
            get {
                throw new System.NotSupportedException();
            }
        }

        /// <summary>
        /// Gets or sets the current position within the current stream.
        /// </summary>
        public override long Position {
            get {
                // Reports the position of the stream being written to, or of its TrackingStream
                // wrapper. Setting the position is not supported.
                return outputStream.Position;
            }
            set {
                throw new System.NotSupportedException();
            }
        }

        /// <summary>
        /// Clears all buffers for this stream and causes any buffered data to be written to the underlying device.
        /// </summary>
        public override void Flush() {
        }

        public void ResetState() {
        }

        /// <summary>
        /// This method is not supported and should not be called.
        /// </summary>
        public override int Read(byte[] buffer, int offset, int count) {
            throw new System.NotSupportedException(StringTable.GetString2(-231417188));
        }

        /// <summary>
        /// This method is not supported and should not be called.
        /// </summary>
        public override long Seek(long offset, System.IO.SeekOrigin origin) {
            throw new System.NotSupportedException(StringTable.GetString2(-231406715));
        }

        /// <summary>
        /// This method is not supported and should not be called.
        /// </summary>
        public override void SetLength(long value) {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Looks only at entries already registered. This still covers every earlier entry, because
        /// CreateEntry's FinishCurrentEntry writes any pending header first.
        /// </summary>
        private void CheckDuplicateEntry(ContentSource entry) {
            if (entries.ContainsKey(entry.GetFileName())) {
                exceptionThrown = true;
                throw new System.ArgumentException(string.Format(StringTable.GetString2(-231406411), entry.GetFileName()));
            }
        }
        #endregion // implementation methods of Stream
        #endregion

        #region Data Access Wrappers
        internal System.IO.Stream GetBaseStream() {
            return outputStream;
        }

        internal string GetArchiveName() {
            return archiveName;
        }
        #endregion

        /// <summary>
        /// Does nothing when no entry was ever created.
        /// </summary>
        private void FinishCurrentEntry() {
            if (currentEntry != null) {
                // An entry that received no data gets its header now. Passing true means the
                // header gets 99 and the data length is 0.
                if (needToWriteEntryHeader) InitiateCurrentEntry(true);

                currentEntry.FinishOutputStream(outputStream, entryCounter, compressor, encryptor, outputCounter);
                currentEntry.PostProcessOutput(outputStream);
                // Update the status of the archive with the results from the entry:
                System.Nullable<bool> usedZip64 = currentEntry.OutputUsedZip64();
                // A null result leaves the flag untouched. Only a definite true sets it, and a
                // later false never clears it.
                if (usedZip64.HasValue)
                    anyEntryUsedZip64 |= currentEntry.OutputUsedZip64().Value;
                // Clearing the chain means the next entry builds its own streams in
                // InitiateCurrentEntry.
                entryCounter = null;
                compressor = encryptor = null;
                outputCounter = null;
            }
        }

        public ContentSource CreateEntry(string name)
        {
            // Unlike the other checks, this one throws without setting exceptionThrown.
            if (string.IsNullOrEmpty(name))
                throw new System.ArgumentNullException(StringTable.GetString2(-231406604));

            if (disposed) {
                exceptionThrown = true;
                throw new System.InvalidOperationException(StringTable.GetString2(-231406324));
            }

            // The previous entry is completed, and registered if it never got a header, before the
            // new one replaces it.
            FinishCurrentEntry();

            currentEntry = ContentSource.CreateForWriting(name);
            currentEntry.Container = new TargetWrapper(this);

            // Sets bit 3 of the ZIP general-purpose flags. This means the CRC and sizes follow the
            // data in a descriptor, because a non-seekable output cannot be patched afterwards.
            if (!outputStream.CanSeek)
                currentEntry.BitField |= 8;

            // Each timestamp comes from its own call to DateTime.Now, so the three values can
            // differ by a few ticks.
            currentEntry.SetEntryTimes(System.DateTime.Now, System.DateTime.Now, System.DateTime.Now);
            currentEntry.SetCompressionLevel(GetArchiveVersion());
            currentEntry.SetCompressionMethod(GetCompressionMethod());
            // The entry receives the value from SetPassword as its password, together with
            // the current encryption kind.
            currentEntry.SetPassword(password);
            currentEntry.SetEncryption(GetWriteState());
            currentEntry.SetAlternateEncoding(GetEncoding());
            currentEntry.SetEncodingUsage(GetEncodingMode());

            // A name ending in this fixed suffix makes a directory entry, which later rejects
            // Write and gets no data streams.
            if (name.EndsWith(StringTable.GetString2(-231419428)))
                currentEntry.MarkAsDirectory();

            currentEntry.SetEmitWindowsTimes( 0 != ( entryFlags & EntryTimestamp.Windows ) );
            currentEntry.SetEmitUnixTimes( 0 != ( entryFlags & EntryTimestamp.Unix ) );

            // Runs after currentEntry is replaced. On a duplicate, the rejected entry stays
            // current, but exceptionThrown stops Dispose from writing it.
            CheckDuplicateEntry(currentEntry);

            // The header is deferred so that an entry with no data can be written in one go with
            // finishing set.
            needToWriteEntryHeader = true;

            return currentEntry;
        }


        /// <summary>
        /// Order matters: register, count, check the limit, write the header, record the offset,
        /// then build the data streams.
        /// </summary>
        private void InitiateCurrentEntry(bool finishing) {

            // The entry is added before the limit check. If the check throws, the dictionary
            // already contains it.
            entries.Add(currentEntry.GetFileName(), currentEntry);

            entriesWritten++;

            // Example: with ZIP64 set to Never, the 65535th header throws, while the 65534th
            // succeeds.
            if (entriesWritten > 65534 && zip64Mode == Zip64Option.Never) {
                exceptionThrown = true;
                throw new System.InvalidOperationException(StringTable.GetString2(-231406641));
            }
            // Passes 99 when an entry is finished without any data, and 0 when data follows.
            currentEntry.WriteHeader( outputStream, finishing ? 99 : 0);

            currentEntry.StoreRelativeOffset();

            // Directory entries skip security metadata and the stream chain, so the chain fields
            // stay null for FinishCurrentEntry.
            if (!currentEntry.IsDirectory()) {
                currentEntry.WriteSecurityMetadata( outputStream );
                // The length hint is 0 when no data will follow and -1 when the size is not yet
                // known.
                currentEntry.PrepareOutputStream(outputStream, (long)(finishing ? 0 : -1),
                                        out entryCounter,
                                        out compressor,
                                        out encryptor,
                                        out outputCounter);
            }

            needToWriteEntryHeader = false;
        }

        #endregion
    }
}
