/*
 * Reads and rewrites ZIP metadata on the inherited active stream. Detect compares the stream's
 * first bytes with ZipSignature. ReadPackage collects every entry from ZipReader into a
 * ZipPackage, along with the archive comment. WritePackage changes only the comment, in place:
 * GetMinimumSize finds the 22-byte end record to learn the current comment length, and
 * WriteComment then overwrites the length field and the comment text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GalnoRas.Metadata.Exceptions;
using GalnoRas.Metadata.Formats.Archive;

/// <summary>
/// Handles zip archive.
/// </summary>
internal class ZipArchiveHandler : BinaryStreamBase
{
    private readonly byte[] signature;

    public static readonly byte[] ZipSignature;

    public virtual bool Detect()
    {
        // Rewinds first, so detection does not depend on where earlier reads left the stream.
        this.ActiveStream().Seek(0, SeekOrigin.Begin);
        return Detect(ZipSignature);
    }

    /// <summary>
    /// Gets the <see cref="ZipPackage"/> object for the document.
    /// </summary>
    /// <returns>Returns created <see cref="ZipPackage"/> object.</returns>
    public ZipPackage ReadPackage()
    {
        try
        {
            List<ZipFile> files = new List<ZipFile>();

            ActiveStream().Seek(0, SeekOrigin.Begin);
            using (var reader = ZipReader.Read(ActiveStream()))
            {
                foreach (var entry in reader.GetEntries())
                {
                    // Keeps the raw name bytes next to the decoded name and casts the compression
                    // method through ushort to the enum.
                    var file = new ZipFile(BytesToString(entry.GetFileName()), entry.GetFileName(), (ZipCompressionMethod)(ushort)entry.GetCompressionMethod(), (ulong)entry.GetUncompressedSize(), (ulong)entry.GetCompressedSize(), entry.GetCrc(), entry.IsDirectory());
                    files.Add(file);
                }

                var archive = new ZipPackage(files.ToArray()) { Comment = BytesToString(reader.GetComment()) };

                archive.SetTotalEntries((ulong)files.Count);
                archive.ResetStore();
                return archive;
            }
        }
        catch
        {
            // Any failure while reading surfaces as InvalidFormatException, and the original
            // exception is dropped.
            throw new InvalidFormatException(StringTable.GetTagName(-510276148));
        }
    }

    /// <summary>
    /// Sets the <see cref="ZipPackage"/> object for the document.
    /// </summary>
    /// <param name="zipPackage">Target <see cref="ZipPackage"/> object.</param>
    public void WritePackage(ZipPackage zipPackage)
    {
        int minimumCommentSize = GetMinimumSize();

        this.WriteComment(minimumCommentSize, zipPackage);
    }

    private int GetMinimumSize()
    {
        // 65557 is the 22-byte end record plus the largest 16-bit comment length, 65535, so the
        // record must lie in this tail; shorter files are read whole.
        byte[] evenLastBytes = new byte[Math.Min(65557, ActiveStream().Length)];

        ActiveStream().Seek(-evenLastBytes.Length, SeekOrigin.End);
        ActiveStream().Read(evenLastBytes, 0, evenLastBytes.Length);

        // Scans backwards, and a match counts only if its little-endian length field equals the
        // bytes that follow the record. Example: a 1000-byte file with a 10-byte comment gives i =
        // 968, so commentSize = 1000 - 968 - 22 = 10, which matches the field at 988 and 989.
        for (int i = evenLastBytes.Length - 22; i >= 0; i--)
        {
            bool found = true;
            for (int j = 0; j < signature.Length; j++)
            {
                if (evenLastBytes[i + j] != signature[j])
                    found = false;
            }

            if (found)
            {
                int commentSize = (evenLastBytes.Length - i) - 22;

                int idxSize = i + 22 - 2;
                int bytesSize = (((evenLastBytes[idxSize + 1] << 8) & ~0xFF) | evenLastBytes[idxSize]);

                if (commentSize == bytesSize)
                    return bytesSize;
            }
        }
        // Also thrown for streams shorter than 22 bytes, since the loop never runs.
        throw new InvalidOperationException(StringTable.GetTagName(-510276165));
    }

    private void WriteComment(int minimumCommentSize, ZipPackage zipPackage)
    {
        string currentComment = zipPackage.Comment ?? string.Empty;
        int byteCount = GetEncoding().GetByteCount(currentComment);
        if (byteCount > 0x7fff)
            throw new InvalidOperationException(StringTable.GetTagName(-510276246));

        // Positions at the length field just before the old comment; fileLength below is where the
        // old comment starts and the new one is written.
        ActiveStream().Seek(-minimumCommentSize - 2, SeekOrigin.End);
        GetConverter().WriteUInt16(ActiveStream(), (ushort)byteCount);

        long fileLength = ActiveStream().Length - minimumCommentSize;

        GetConverter().ValidateRange(ActiveStream(), ActiveStream().Length, fileLength + byteCount);

        ActiveStream().Seek(fileLength, SeekOrigin.Begin);
        if (byteCount > 0)
            GetConverter().WriteString(ActiveStream(), currentComment);
    }

    private bool Detect(byte[] signature)
    {
        return ArrayHelper.BytesEqual(GetConverter().ReadBytes(this.ActiveStream(), signature.Length), signature);
    }

    private string BytesToString(byte[] bytes)
    {
        if (bytes == null)
            return string.Empty;

        return GetEncoding().GetString(bytes);
    }
}
