/*
 * Holds the fields of an archive header and moves them to and from a stream in one fixed order:
 * file header, 32 salt bytes, nonce, optional tag, an array of 16-bit offsets closed by a single
 * zero 16-bit word, then optional extras. ReadFrom parses that layout, optionally through a
 * CipherStream built from a decryptor, and turns any IOException into ShortCodeException code 50.
 * WriteTo emits the same order but refuses a negative revision, so a header produced by ReadFrom,
 * which records revision -1, cannot be written back as is.
 */
using Aspose.Cells;
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class ArchiveHeader {
    private readonly CellFill header;
    private readonly byte[] salt;
    private readonly byte[] nonce;
    private readonly byte[] tag;
    private readonly int[] offsets;
    private readonly IDictionary<int, byte[]> extras;
    private readonly int revision;

    public ArchiveHeader(CellFill header, byte[] salt, byte[] nonce, byte[] tag, int[] offsets, IDictionary<int, byte[]> extras, int revision) {
        this.header = header;
        this.salt = salt;
        this.nonce = nonce;
        this.tag = tag;
        this.offsets = offsets;
        this.extras = extras;
        this.revision = revision;
    }

    public int GetRevision() {
        return revision;
    }

    public int[] GetOffsets() {
        return offsets;
    }

    public byte[] GetTag() {
        return tag;
    }

    public IDictionary<int, byte[]> GetExtras() {
        return extras;
    }

    public byte[] GetSalt() {
        return salt;
    }

    public byte[] GetNonce() {
        return nonce;
    }

    public CellFill GetHeader() {
        return header;
    }

    public void WriteTo(ReadContext context, Stream output) {
        if (revision < 0) {
            throw new ShortCodeException(80);
        }

        BinaryHelper3.WriteHeader(header, output);
        // The salt goes out with no length prefix and ReadCore reads exactly 32 bytes back, so
        // only a 32-byte salt round-trips.
        output.Write(salt, 0, salt.Length);
        BinaryHelper3.WriteBytes(nonce, output);
        if (tag != null) {
            BinaryHelper3.WriteBytes(tag, output);
        }
        BinaryHelper3.WriteUInt16Array(offsets, output);
        // One zero 16-bit word ends the offset list; ReadCore rejects the header with code 40 when
        // this word is not zero.
        BinaryHelper3.WriteUInt16Array(new short[1], output);
        StreamUtil2.WriteExtras(output, extras, revision);
    }

    public static ArchiveHeader ReadFrom(MemoryStream source, Stream decryptor) {
        try {
            return ReadCore(source, decryptor);
        }
        catch (ShortCodeException) {
            throw;
        }
        catch (IOException ex) {
            throw new ShortCodeException(50, ex);
        }
    }

    private static ArchiveHeader ReadCore(MemoryStream source, Stream decryptor) {
        Stream arch = source;
        if (decryptor != null) {
            arch = new CipherStream(arch, decryptor);
        }

        CellFill fileHeader = BinaryHelper3.ReadHeader(arch);
        byte[] saltBytes = BinaryHelper3.ReadFixedBytes(32, arch);
        {
            byte[] key = BinaryHelper3.ReadBytes(arch, 0, 32);
            byte[] bytes = null;
            if (decryptor != null) {
                // With a decryptor the tag is read from the raw source, not the deciphering
                // stream: 255 bytes for the extended header format, otherwise 32.
                int length = (CellFill.ExtendedFormat.Matches(fileHeader) ? 255 : 32);
                bytes = BinaryHelper3.ReadBytes(source, 0, length);
            }

            int offsetsLength = BinaryHelper3.ReadUInt16(arch);
            // The offset byte count must be even, at least 2 and no larger than what is left in
            // source; for example 6 gives three offsets.
            if (offsetsLength < 2 || (offsetsLength & 1) != 0 || Convert.ToInt32(source.Length - source.Position) < offsetsLength) {
                throw new ShortCodeException(50);
            }
            int[] offsetValues = BinaryHelper3.ReadUInt16Array(offsetsLength / 2, arch);
            if (!ArrayCopier.AllEqual(BinaryHelper3.ReadInt16Array(arch, 1), (short)0)) {
                throw new ShortCodeException(40);
            }
            IDictionary<int, byte[]> dictionary = null;
            if (source.Position < source.Length) {
                byte[] input = BinaryHelper3.ReadBlock(arch);
                StreamUtil2.SkipPadding(source);
                dictionary = StreamUtil2.ParseExtras(input);
            }

            return new ArchiveHeader(fileHeader, saltBytes, key, bytes, offsetValues, dictionary, -1);
        }
    }
}
