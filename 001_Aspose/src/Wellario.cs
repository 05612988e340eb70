/*
 * Protects and unprotects block-cipher records with a MAC and padding, checks XML digital
 * signatures against their digests and certificate, builds fixed-size binary worksheet records,
 * and writes image and content parts into a package. RecordCipher3 derives its keys in its
 * constructor from one digest output, and Seal and Open then run mirror-image layouts, with the
 * size helpers predicting the lengths those two produce or accept. SignatureVerifierBase keeps one
 * digest algorithm field that TryLoadSignature updates and ReadDigestAlgorithm falls back to. The
 * remaining types are small holders, comparers, lookup tables and builders that stand on their
 * own.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

/// <summary>
/// Pairs two stream ciphers with two RecordWriter6 MAC writers to seal and open records; every
/// field is readonly and set in the constructor, so an instance's settings stay fixed after
/// construction.
/// </summary>
internal sealed class RecordCipher3: tormenex, hsc
{
    protected readonly ViewAdapter view;
    /// <summary>
    /// Filled by zms(256); ValidatePadding reads its indexes up to 255 and writes into its first
    /// byte, and Open passes it on to WriteRecordWithTail.
    /// </summary>
    protected readonly byte[] paddingMask;
    protected readonly bool encryptThenMac;
    protected readonly bool explicitIv;
    protected readonly bool useStrictPad;
    protected readonly bool randomPadding;
    protected readonly IStreamBuffer decryptCipher;
    protected readonly IStreamBuffer encryptCipher;
    protected readonly RecordWriter6 readMac;
    protected readonly RecordWriter6 writeMac;
    protected readonly byte[] readExtra;
    protected readonly byte[] writeExtra;
    /// <summary>
    /// When set, one extra byte carrying the real content type follows the plaintext and the record
    /// goes out labelled 25; Open strips trailing zeros to find that byte again.
    /// </summary>
    protected readonly bool hasReadExtra;
    protected readonly bool hasWriteExtra;
    /// <summary>
    /// Key material is consumed in this order: local MAC key, remote MAC key, cipher key for first,
    /// cipher key for second, then the IVs of first and second unless explicitIv is set. Example:
    /// keyLength 16, both channels' Position() 20 and both Available() 16 with no explicit IV gives
    /// total 2*16 + 20 + 20 + 16 + 16 = 104 bytes.
    /// </summary>
    public RecordCipher3(ViewAdapter adapter, IStreamBuffer writeCipher, IStreamBuffer readCipher, IExtendedChannel localChannel, IExtendedChannel remoteChannel, int keyLength) {
        int offset;
        CellBorder settings = adapter.GetOutline();
        IStreamBuffer first;
        IStreamBuffer second;
        byte[] material;
        CellFill flags = settings.GetDirectory();
        // A set archive flag stops construction with code 80 before any key work is done.
        if(SignatureVerifier.HasArchiveFlag(flags)) {
            throw new ShortCodeException((short)80);
        }
        readExtra = settings.GetExportBytes();
        writeExtra = settings.GetImportBytes();
        hasReadExtra = !ArrayCopier.acrt(readExtra);
        hasWriteExtra = !ArrayCopier.acrt(writeExtra);
        view = adapter;
        paddingMask = adapter.GetHyperlink().zms(256);
        encryptThenMac = settings.GetHasEntryPoint();
        explicitIv = SignatureVerifier.HasTimestampFlag(flags);
        useStrictPad = !flags.ardd();
        // Random padding needs GetHasRelocs, the arde check on flags, and either encrypt-then-MAC
        // or no debug info; when on, Seal may add whole extra blocks of padding.
        randomPadding = settings.GetHasRelocs() && CellFill.arch.arde(flags) && (encryptThenMac || !settings.GetHasDebugInfo());
        encryptCipher = writeCipher;
        decryptCipher = readCipher;
        // IsVisible picks which cipher receives the first cipher key and the first IV slice; the
        // same test later decides which channel feeds the write MAC and which the read MAC.
        if(adapter.IsVisible()) {
            first = readCipher;
            second = writeCipher;
        } else {
            first = writeCipher;
            second = readCipher;
        }
        // Each channel's Position() serves as the length of its MAC key slice; the IV lengths are
        // added only when the IVs come from the key material.
        int total = 2 * keyLength + ((IBufferedChannel)localChannel).Position() + ((IBufferedChannel)remoteChannel).Position();
        if(!explicitIv) {
            total += first.Available() + second.Available();
        }
        material = SignatureVerifier.ComputeDigest(adapter, total);
        offset = 0;
        ((IBufferedChannel)localChannel).Write(material, offset, ((IBufferedChannel)localChannel).Position());
        offset += ((IBufferedChannel)localChannel).Position();
        ((IBufferedChannel)remoteChannel).Write(material, offset, ((IBufferedChannel)remoteChannel).Position());
        offset += ((IBufferedChannel)remoteChannel).Position();
        // first.Read and second.Read each receive the next keyLength bytes of material as their
        // key.
        first.Read(material, offset, keyLength);
        offset += keyLength;
        second.Read(material, offset, keyLength);
        offset += keyLength;
        int firstIvLength = first.Available();
        int secondIvLength = second.Available();
        // With explicit IVs the ciphers get fresh arrays of IV length here instead of key
        // material, since each sealed record carries its own leading block.
        if(explicitIv) {
            first.Write(new byte[firstIvLength], 0, firstIvLength);
            second.Write(new byte[secondIvLength], 0, secondIvLength);
        } else {
            first.Write(material, offset, firstIvLength);
            offset += firstIvLength;
            second.Write(material, offset, secondIvLength);
            offset += secondIvLength;
        }
        // A consumed byte count other than total raises code 80.
        if(offset != total) {
            throw new ShortCodeException((short)80);
        }
        // Same IsVisible test as for the ciphers: when true, the write MAC uses remoteChannel and
        // the read MAC uses localChannel.
        if(adapter.IsVisible()) {
            writeMac = new RecordWriter6(adapter, remoteChannel);
            readMac = new RecordWriter6(adapter, localChannel);
        } else {
            writeMac = new RecordWriter6(adapter, localChannel);
            readMac = new RecordWriter6(adapter, remoteChannel);
        }
    }
    /// <summary>
    /// Upper bound on an incoming record's size for a plaintext limit, assuming the full 256 bytes
    /// of padding; the type byte counts when hasReadExtra is set.
    /// </summary>
    public int GetMaxEncryptedLength(int plaintextLimit) {
        int blockSize = decryptCipher.Available();
        int macSize = readMac.Size();
        int length = plaintextLimit + (hasReadExtra ? 1 : 0);
        return ComputeBlockLength(blockSize, macSize, 256, length);
    }
    /// <summary>
    /// Largest sealed record for min(plaintextLimit, length) bytes, allowing 256 bytes of padding
    /// with random padding and one block otherwise. Example: limit 100, length 40, block 16, MAC
    /// 20, MAC-then-encrypt, no extras: 40 + 16 + 20 = 76, less 76 % 16 = 12, gives 64, which is
    /// what Seal produces for 40 bytes.
    /// </summary>
    public int GetPlaintextLimit(int plaintextLimit, int length) {
        length = System.Math.Min(plaintextLimit, length);
        int blockSize = encryptCipher.Available();
        int macSize = writeMac.Size();
        int maxPadding = randomPadding?256:blockSize;
        int contentLength = length + (hasWriteExtra ? 1 : 0);
        return ComputeBlockLength(blockSize, macSize, maxPadding, contentLength);
    }
    /// <summary>
    /// Delegates to ComputeEncryptedSize, so it uses the write side's block and MAC sizes.
    /// </summary>
    public int GetEncryptedSize(int ciphertextLimit) {
        return ComputeEncryptedSize(ciphertextLimit);
    }
    /// <summary>
    /// Largest plaintext that a received ciphertext of ciphertextLimit bytes can hold, after
    /// removing the MAC, partial block, one padding byte, the IV block and the type byte when
    /// hasReadExtra. Example: 368 bytes, block 16, MAC 20, MAC-then-encrypt, no IV: 368 - 20 - 1 =
    /// 347.
    /// </summary>
    public int ComputeDecryptedSize(int ciphertextLimit) {
        int blockSize = decryptCipher.Available();
        int macSize = readMac.Size();
        return ComputeBlockPadding(blockSize, macSize, ciphertextLimit) - (hasReadExtra ? 1 : 0);
    }
    /// <summary>
    /// Same calculation as ComputeDecryptedSize, using the write cipher, write MAC and
    /// hasWriteExtra.
    /// </summary>
    public int ComputeEncryptedSize(int ciphertextLimit) {
        int blockSize = encryptCipher.Available();
        int macSize = writeMac.Size();
        return ComputeBlockPadding(blockSize, macSize, ciphertextLimit) - (hasWriteExtra ? 1 : 0);
    }
    /// <summary>
    /// Layout from headerAllocation onward: optional random IV block, plaintext, optional type
    /// byte, inner MAC for MAC-then-encrypt, padding, then the outer MAC for encrypt-then-MAC. The
    /// first headerAllocation bytes stay zero for the caller, and the returned segment spans the
    /// whole array.
    /// </summary>
    public ByteSegment Seal(long sequenceNumber, short contentType, CellFill version, int headerAllocation, byte[] plaintext, int offset, int length) {
        int position;
        byte[] output;
        int blockSize = encryptCipher.Available();
        int paddingLength;
        short recordType;
        int contentLength;
        int macInputLength;
        int totalSize;
        byte[] mac;
        int index;
        byte[] tailMac;
        int macSize = writeMac.Size();
        contentLength = length + (hasWriteExtra ? 1 : 0);
        macInputLength = contentLength;
        // With MAC-then-encrypt the MAC sits inside the encrypted span, so it counts toward block
        // alignment; with encrypt-then-MAC it is appended after encryption and does not.
        if(!encryptThenMac) {
            macInputLength += macSize;
        }
        // Before random padding this is 1 to blockSize bytes, never zero: content 20, MAC 20,
        // block 16 gives 40 % 16 = 8, so 8 bytes of value 7 and 48 bytes to encrypt.
        paddingLength = blockSize - (macInputLength % blockSize);
        // Extra blocks are bounded so total padding stays within 256; with 8 bytes already and
        // block 16 the cap is 15 more blocks, and ClampLength may choose fewer.
        if(randomPadding) {
            int maxExtraBlocks = (256 - paddingLength) / blockSize;
            int extraBlocks = ClampLength(maxExtraBlocks);
            paddingLength += extraBlocks * blockSize;
        }
        totalSize = contentLength + macSize + paddingLength;
        if(explicitIv) {
            totalSize += blockSize;
        }
        output = new byte[headerAllocation + totalSize];
        position = headerAllocation;
        if(explicitIv) {
            // A fresh block from the hyperlink source becomes this record's IV; it lies inside the
            // span that is transformed below.
            Array.Copy(view.GetHyperlink().zms(blockSize), 0, output, position, blockSize);
            position += blockSize;
        }
        int contentStart = position;
        Array.Copy(plaintext, offset, output, position, length);
        position += length;
        recordType = contentType;
        // The real content type is stored as the last content byte, and the record, including its
        // MAC, is labelled 25 instead.
        if(hasWriteExtra) {
            output[position++] = (byte)contentType;
            recordType = 25;
        }
        if(!encryptThenMac) {
            // The inner MAC covers the plaintext plus any type byte, keyed by sequence number,
            // record type and writeExtra.
            mac = writeMac.WriteRecord(sequenceNumber, recordType, writeExtra, output, contentStart, contentLength);
            Array.Copy(mac, 0, output, position, mac.Length);
            position += mac.Length;
        }
        // Every padding byte holds paddingLength - 1, which ValidatePadding reads back from the
        // last byte.
        byte padValue = (byte)(paddingLength - 1);
        for(index = 0; index < paddingLength; ++index) {
            output[position++] = padValue;
        }
        // Encrypts in place over everything after the header, IV block included.
        encryptCipher.Transform(output, headerAllocation, position - headerAllocation, output, headerAllocation);
        if(encryptThenMac) {
            // The outer MAC covers the ciphertext, IV included, and is appended unencrypted.
            tailMac = writeMac.WriteRecord(sequenceNumber, recordType, writeExtra, output, headerAllocation, position - headerAllocation);
            Array.Copy(tailMac, 0, output, position, tailMac.Length);
            position += tailMac.Length;
        }
        // Raises code 80 if the written bytes and the size arithmetic disagree.
        if(position != output.Length) {
            throw new ShortCodeException((short)80);
        }
        return new ByteSegment(output, 0, output.Length, recordType);
    }
    /// <summary>
    /// Checks and decrypts in place inside ciphertext and returns a view into that same array, so
    /// the caller's buffer ends up holding plaintext.
    /// </summary>
    public ByteRecord Open(long sequenceNumber, short contentType, CellFill version, byte[] ciphertext, int offset, int length) {
        int blockSize = decryptCipher.Available();
        int macSize = readMac.Size();
        // Minimum length: one block plus MAC for encrypt-then-MAC; otherwise at least one block
        // and at least MAC plus one padding byte; explicit IV adds a block. Block 16, MAC 20,
        // MAC-then-encrypt, explicit IV: max(16, 21) + 16 = 37.
        int minLength = blockSize;
        if(encryptThenMac) {
            minLength += macSize;
        } else {
            minLength = System.Math.Max(minLength, macSize + 1);
        }
        if(explicitIv) {
            minLength += blockSize;
        }
        if(length < minLength) {
            throw new ShortCodeException((short)50);
        }
        int encryptedLength = length;
        if(encryptThenMac) {
            encryptedLength -= macSize;
        }
        // The encrypted span must be whole blocks, else code 21.
        if(encryptedLength % blockSize != 0) {
            throw new ShortCodeException((short)21);
        }
        byte[] expectedMac;
        // With encrypt-then-MAC the MAC is checked over the ciphertext before any decryption, and
        // a mismatch ends with code 20.
        if(encryptThenMac) {
            expectedMac = readMac.WriteRecord(sequenceNumber, contentType, readExtra, ciphertext, offset, length - macSize);
            if(!ArrayCopier.acrp(macSize, expectedMac, 0, ciphertext, offset + length - macSize)) {
                throw new ShortCodeException((short)20);
            }
        }
        decryptCipher.Transform(ciphertext, offset, encryptedLength, ciphertext, offset);
        // The decrypted IV block is skipped and its value is not used.
        if(explicitIv) {
            offset += blockSize;
            encryptedLength -= blockSize;
        }
        // A zero return marks bad padding; it is kept in badMac rather than thrown, so the MAC is
        // still computed and both failures end in the same code 20.
        int paddingLength = ValidatePadding(ciphertext, offset, encryptedLength, blockSize, encryptThenMac ? 0 : macSize);
        bool badMac = paddingLength == 0;
        int contentLength = encryptedLength - paddingLength;
        byte[] computedMac;
        if(!encryptThenMac) {
            contentLength -= macSize;
            // The MAC is computed over contentLength bytes, with the span up to encryptedLength -
            // macSize and paddingMask also passed in.
            computedMac = readMac.WriteRecordWithTail(sequenceNumber, contentType, readExtra, ciphertext, offset, contentLength, encryptedLength - macSize, paddingMask);
            badMac |= !ArrayCopier.acrp(macSize, computedMac, 0, ciphertext, offset + contentLength);
        }
        if(badMac) {
            throw new ShortCodeException((short)20);
        }
        short recordType = contentType;
        int end = contentLength;
        // Trailing zero bytes are skipped and the last non-zero byte becomes the record type;
        // content AB 17 00 00 leaves length 1 and type 0x17. Content of only zeros gives code 10.
        if(hasReadExtra) {
            byte last;
            do {
                if((end = end - 1) < 0) {
                    throw new ShortCodeException((short)10);
                }
                last = ciphertext[offset + end];
            } while(last == 0);
            recordType = (short)(last & 0xFF);
        }
        return new ByteRecord(ciphertext, offset, end, recordType);
    }
    /// <summary>
    /// Rekey and Flush always raise code 80 in this class.
    /// </summary>
    public void Rekey() {
        throw new ShortCodeException((short)80);
    }
    public void Flush() {
        throw new ShortCodeException((short)80);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public bool IsBlockAligned() {
        return false;
    }
    /// <summary>
    /// Padding length is the last byte plus one and every padding byte must equal the last byte; 0
    /// means rejected. The cap is min(256 when useStrictPad else block size, length - macSize).
    /// Example: length 48, block 16, MAC 20, last byte 7: 8 is within min(16, 28), and bytes 40 to
    /// 47 must all be 7.
    /// </summary>
    protected int ValidatePadding(byte[] buffer, int offset, int length, int blockSize, int macSize) {
        int paddingLength;
        byte difference;
        int index;
        int end = offset + length;
        byte lastByte = buffer[end - 1];
        paddingLength = (lastByte & 0xFF) + 1;
        index = 0;
        difference = 0;
        int position;
        byte[] mask;
        int maxPadding = System.Math.Min(useStrictPad?256:blockSize, length - macSize);
        if(paddingLength > maxPadding) {
            paddingLength = 0;
        } else {
            position = end - paddingLength;
            do {
                difference |= (byte)(buffer[position++] ^ lastByte);
            } while(position < end);
            index = paddingLength;
            if(difference != 0) {
                paddingLength = 0;
            }
        }
        // The mask loop starts where the padding scan stopped, or at 0 when the length was
        // rejected, so 256 bytes are read in total on either branch; the folded result is XORed
        // into paddingMask[0], which changes the mask later passed to WriteRecordWithTail.
        mask = paddingMask;
        while(index < 256) {
            difference |= (byte)(mask[index++] ^ lastByte);
        }
        mask[0] ^= difference;
        return paddingLength;
    }
    /// <summary>
    /// Extra padding blocks are the trailing zero bits of a 4-byte value from the hyperlink source,
    /// capped at maxBlocks; a value with 3 trailing zeros and cap 15 gives 3, and a zero value
    /// gives 32 before the cap.
    /// </summary>
    protected int ClampLength(int maxBlocks) {
        return System.Math.Min(BitOperations.TrailingZeroCount((int)ByteConverter2.bujo(view.GetHyperlink().zms(4), 0)), maxBlocks);
    }
    /// <summary>
    /// Adds the IV block and maximum padding, then rounds down to a block multiple, adding the MAC
    /// after rounding for encrypt-then-MAC and before it otherwise, as in Seal. Plaintext 100,
    /// padding 256, block 16, MAC 20: MAC-then-encrypt gives 376, rounded to 368; encrypt-then-MAC
    /// gives 356, rounded to 352, plus 20 is 372.
    /// </summary>
    protected int ComputeBlockLength(int blockSize, int macSize, int maxPadding, int plaintextLength) {
        int length = plaintextLength;
        if(explicitIv) {
            length += blockSize;
        }
        length += maxPadding;
        if(encryptThenMac) {
            length -= length % blockSize;
            length += macSize;
        } else {
            length += macSize;
            length -= length % blockSize;
        }
        return length;
    }
    /// <summary>
    /// Reverses ComputeBlockLength: removes MAC and partial block in the matching order, then one
    /// byte of minimum padding and the IV block.
    /// </summary>
    protected int ComputeBlockPadding(int blockSize, int macSize, int ciphertextLength) {
        int length = ciphertextLength;
        if(encryptThenMac) {
            length -= macSize;
            length -= length % blockSize;
        } else {
            length -= length % blockSize;
            length -= macSize;
        }
        --length;
        if(explicitIv) {
            length -= blockSize;
        }
        return length;
    }
}
/// <summary>
/// Holds the signature collection and a digest algorithm field that starts as SHA1, leaving element
/// checks and required parts to subclasses.
/// </summary>
abstract internal class SignatureVerifierBase
{
    private HashAlgorithm digestAlgorithm = HashAlgorithm.SHA1;
    private Aspose.Cells.DigitalSignatures.DigitalSignatureCollection signatures = new Aspose.Cells.DigitalSignatures.DigitalSignatureCollection();
    protected SignatureVerifierBase() {
    }
    /// <summary>
    /// True when every signature in the collection reports IsValid, including when the collection
    /// is empty.
    /// </summary>
    public bool AllSignaturesValid() {
        foreach(System.Object item in signatures) {
            if(!((Aspose.Cells.DigitalSignatures.DigitalSignature)item).IsValid) {
                return false;
            }
        }
        return true;
    }
    public Aspose.Cells.DigitalSignatures.DigitalSignatureCollection GetSignatures() {
        return signatures;
    }
    /// <summary>
    /// Takes the first matching property's text under each child; a later child with a match
    /// replaces the earlier text, and the result is empty when none match.
    /// </summary>
    private string ReadPropertyText(Node element) {
        string text = string.Empty;
        foreach(Node child in element.bcpp()) {
            element.bcpq();
            foreach(Node property in child.bcpq().bcpp()) {
                if((property.bcpo() == (StringTable.xjd(-301377385)))) {
                    text = property.ajmv();
                    break;
                }
            }
        }
        return text;
    }
    /// <summary>
    /// Only children whose attribute matches a fixed name are read; one named property's text is
    /// parsed, and a parse failure leaves result unchanged, MinValue unless an earlier child
    /// parsed.
    /// </summary>
    private System.DateTime ReadSigningTime(Node element) {
        System.DateTime result = System.DateTime.MinValue;
        string text = string.Empty;
        foreach(Node child in element.bcpp()) {
            if((PackageUtil.annl(child, (StringTable.xjd(-301379807))) == (StringTable.xjd(-301377281))))
            {
                foreach(Node property in child.bcpq().bcpp()) {
                    if((property.bcpo() == (StringTable.xjd(-301377311)))) {
                        property.ajmv();
                    }
                    if((property.bcpo() == (StringTable.xjd(-301377322)))) {
                        text = property.ajmv();
                    }
                }
                try {
                    result = DateTimeHelper.ParseDateTimeText(text);
                } catch(System.Exception) {
                }
            }
        }
        return result;
    }
    /// <summary>
    /// For each reference, finds the object whose id equals the reference URI minus its first
    /// character, canonicalizes it, hashes it and compares with the stored base64 digest; an empty
    /// URI, a digest mismatch or a failed IsElementValid returns false. Comments, signing time and
    /// XAdES type are picked up along the way. Missing signed info throws CellsException with
    /// InvalidData before the out values are set.
    /// </summary>
    protected bool TryParseSignature(string xml, out string comments, out System.DateTime signTime, out Aspose.Cells.DigitalSignatures.XAdESType xadesType) {
        ChartSheetTree tree = new ChartSheetTree();
        tree.Save(xml, false, false);
        NamedValueNode root = tree.GetNode2();
        NamedValueNode signedInfo = (NamedValueNode)root[StringTable.xjd(-301377340)];
        if((signedInfo == null)) {
            throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.InvalidData, StringTable.xjd(-301377493));
        }
        comments = null;
        signTime = System.DateTime.MinValue;
        xadesType = Aspose.Cells.DigitalSignatures.XAdESType.None;
        NodeChain objects = root.bcpm(StringTable.xjd(-301379786));
        foreach(NamedValueNode reference in signedInfo.bcpm(StringTable.xjd(-301383134))) {
            string uri = reference.GetAttributeValue(StringTable.xjd(-301379897));
            if((string.IsNullOrEmpty(uri))) {
                return false;
            }
            string id = uri.Substring(1);
            if(id.Equals(StringTable.xjd(-301377521))) {
                xadesType = Aspose.Cells.DigitalSignatures.XAdESType.XAdES;
            }
            foreach(NamedValueNode item in objects) {
                if(id.Equals(item.GetAttributeValue(StringTable.xjd(-301379807)))) {
                    string canonical = string.Empty;
                    // Canonicalization runs under a lock on PackageUtil.annk, so concurrent
                    // callers pass through annl one at a time.
                    lock (PackageUtil.annk) {
                        PackageUtil.annl();
                        PackageUtil.annl(item.ajmu(), ref canonical);
                    }
                    HashAlgorithm algorithm = ReadDigestAlgorithm(reference);
                    byte[] actualDigest = HashService.bqtd(EscapeHelper.GetEncoding().GetBytes(canonical), algorithm);
                    byte[] expectedDigest = System.Convert.FromBase64String(reference[StringTable.xjd(-301380035)].ajmv());
                    if(!BytesEqual(actualDigest, expectedDigest)) {
                        return false;
                    }
                    foreach(Node child in item.bcpp()) {
                        if((child.bcpo() == (StringTable.xjd(-301377418)))) {
                            // The attribute prefix decides whether the child carries comments or a
                            // signing time; both tests run, so a prefix matching both calls both
                            // readers.
                            if(PackageUtil.annl(child[StringTable.xjd(-301377444)], StringTable.xjd(-301379807)).StartsWith(StringTable.xjd(-301377468))) {
                                comments = ReadPropertyText(child);
                            }
                            if(PackageUtil.annl(child[StringTable.xjd(-301377444)], StringTable.xjd(-301379807)).StartsWith(StringTable.xjd(-301377281))) {
                                signTime = ReadSigningTime(child);
                            }
                        } else if((child.bcpo() == (StringTable.xjd(-301380439))) && child.bcpn()) {
                            if(!IsElementValid(child)) {
                                return false;
                            }
                        }
                    }
                }
            }
        }
        return true;
    }
    /// <summary>
    /// Compares lengths first, then bytes in order, returning at the first difference.
    /// </summary>
    protected bool BytesEqual(byte[] first, byte[] second) {
        if((first.Length != second.Length)) {
            return false;
        }
        for(int index = 0; (index < first.Length); index++) {
            if((first[index] != second[index])) {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Reads a base64 certificate from a nested element path, builds a PkcsKeyPair from it,
    /// canonicalizes the signed info and verifies the base64 signature value over it. Any
    /// exception, such as a missing element or bad base64, yields false, and verifier may already
    /// be set by then.
    /// </summary>
    protected bool TryLoadSignature(string xml, out HashService verifier) {
        verifier = null;
        NamedValueNode root;
        bool valid;
        try {
            ChartSheetTree tree = new ChartSheetTree();
            tree.Save(xml, false, false);
            root = tree.GetNode2();
            byte[] certificate = System.Convert.FromBase64String(((NamedValueNode)((NamedValueNode)((NamedValueNode)root[StringTable.xjd(-301377108)])[StringTable.xjd(-301377122)])[StringTable.xjd(-301377137)]).ajmv());
            verifier = new PkcsKeyPair(certificate);
            // This call also writes the digestAlgorithm field, which later ReadDigestAlgorithm
            // calls use as their fallback.
            string signedInfo = PackageUtil.annl((NamedValueNode)root[StringTable.xjd(-301377340)], out digestAlgorithm);
            byte[] data = EscapeHelper.GetEncoding().GetBytes(signedInfo);
            valid = verifier.Verify(data, System.Convert.FromBase64String(root[StringTable.xjd(-301377039)].ajmv()), digestAlgorithm);
        } catch(System.Exception) {
            valid = false;
        }
        return valid;
    }
    /// <summary>
    /// Matches the lowercased algorithm attribute by suffix to SHA1 or SHA256; other values or any
    /// exception return the current digestAlgorithm field.
    /// </summary>
    protected HashAlgorithm ReadDigestAlgorithm(Node reference) {
        try {
            string algorithm = PackageUtil.annl(reference[StringTable.xjd(-301377010)], StringTable.xjd(-301382871)).ToLower();
            if((algorithm.EndsWith(StringTable.xjd(-301382388)))) {
                return HashAlgorithm.SHA1;
            } else if((algorithm.EndsWith(StringTable.xjd(-301382279)))) {
                return HashAlgorithm.SHA256;
            } else {
                return digestAlgorithm;
            }
        } catch {
            return digestAlgorithm;
        }
    }
    [BoolFlag(true)]
    protected abstract bool IsElementValid(Node element);
    [BoolFlag(true)]
    protected abstract bool HasRequiredParts();
}
/// <summary>
/// Record type 421 whose payload is built once in the constructor from the revision.
/// </summary>
internal sealed class RevisionAutoFormatRecord: RecordBase
{
    [FieldFlag]
    private Aspose.Cells.Revisions.RevisionAutoFormat autoFormat;
    [FieldFlag]
    private Aspose.Cells.Workbook workbook;
    internal RevisionAutoFormatRecord(Aspose.Cells.Revisions.RevisionAutoFormat revision, Aspose.Cells.Workbook book) {
        autoFormat = revision;
        workbook = book;
        syh = 421;
        BuildData();
    }
    /// <summary>
    /// The 38-byte payload holds the header written by RevisionRecord, then, at the offset it
    /// returns, chhp and chho as 4-byte values, then the cell area.
    /// </summary>
    private void BuildData() {
        syg = new byte[38];
        RevisionRecord header = new RevisionRecord(autoFormat);
        int offset = header.WriteTo(syg);
        Array.Copy(BitConverter.GetBytes(autoFormat.chhp), 0, syg, offset, 4);
        offset += 4;
        Array.Copy(BitConverter.GetBytes(autoFormat.chho), 0, syg, offset, 4);
        offset += 4;
        BinaryRecordCodec.WriteCellArea(autoFormat.chhq, syg, offset);
    }
}
/// <summary>
/// Holds a key with optional nonce and salt; arrays pass through ArrayCopier.acrp in the
/// constructor and in every array getter.
/// </summary>
internal sealed class ProtectedKeyMaterial: ByteSequenceBase
{
    private static readonly int UnknownKeySize = -1;
    private readonly byte[] key;
    private readonly byte[] nonce;
    private readonly bool keySized;
    private readonly int keySizeBits;
    private readonly byte[] salt;
    /// <summary>
    /// A null key throws ArgumentException; a null nonce or salt becomes an empty array.
    /// </summary>
    private ProtectedKeyMaterial(byte[] keyBytes, byte[] nonceBytes, byte[] saltBytes, int sizeBits, bool isKeySized) {
        if((keyBytes == null)) {
            throw new System.ArgumentException(StringTable.xjd(-301848905));
        }
        key = ArrayCopier.acrp(keyBytes);
        if((saltBytes == null)) {
            salt = new byte[0];
        } else {
            salt = ArrayCopier.acrp(saltBytes);
        }
        keySizeBits = sizeBits;
        if((nonceBytes == null)) {
            nonce = new byte[0];
        } else {
            nonce = ArrayCopier.acrp(nonceBytes);
        }
        keySized = isKeySized;
    }
    /// <summary>
    /// Only 8, 16, 24 or 32 are accepted for sizeBits; any other value throws ArgumentException.
    /// </summary>
    public static ProtectedKeyMaterial CreateFromKeySize(byte[] keyBytes, byte[] nonceBytes, byte[] saltBytes, int sizeBits) {
        switch (sizeBits) {
            case 8:
            case 16:
            case 24:
            case 32:
                return new ProtectedKeyMaterial(keyBytes, nonceBytes, saltBytes, sizeBits, true);
        }
        throw new System.ArgumentException(StringTable.xjd(-301848947));
    }
    /// <summary>
    /// Marks the size as unknown with -1 and IsKeySized false.
    /// </summary>
    public static ProtectedKeyMaterial CreateDefault(byte[] keyBytes, byte[] nonceBytes, byte[] saltBytes) {
        return new ProtectedKeyMaterial(keyBytes, nonceBytes, saltBytes, UnknownKeySize, false);
    }
    public byte[] GetKey() {
        return ArrayCopier.acrp(key);
    }
    public byte[] GetNonce() {
        return ArrayCopier.acrp(nonce);
    }
    public bool IsKeySized() {
        return keySized;
    }
    public int GetKeySizeBits() {
        return keySizeBits;
    }
    public byte[] GetSalt() {
        return ArrayCopier.acrp(salt);
    }
}
internal sealed class EmfRenderer: DocumentRenderer
{
    internal EmfRenderer(AbstractTextRenderer renderer) : base(renderer) {
    }
    private static float GetDpi() {
        return DpiHelper.GetDpi();
    }

    /// <summary>
    /// Records the element as an EMF-only metafile into stream, sized in pixels from its point size
    /// at the current DPI; the canvas is clipped and filled with Color.Empty, whose alpha is zero,
    /// before SetTarget draws the element.
    /// </summary>
    public void RenderToEmf(SizedElement element, MemoryStream stream) {
        MetafileRecorder recorder = new MetafileRecorder();
        try {
            recorder.bihx();

            RectangleF bounds = new RectangleF(0, 0, (float)UnitConverter2.PointsToPixelsAtDpi(element.GetWidth(), GetDpi()), (float)UnitConverter2.PointsToPixelsAtDpi(element.GetHeight(), GetDpi()));
            recorder.bihx(new RectangleF(0, 0, (float)UnitConverter2.PointsToPixelsAtDpi(element.GetWidth(), GetDpi()), (float)UnitConverter2.PointsToPixelsAtDpi(element.GetHeight(), GetDpi())), System.Drawing.Imaging.EmfType.EmfOnly, stream, true);
            recorder.bihw.PageUnit = GraphicsUnit.Pixel;
            recorder.bihw.SetClip(bounds);
            using(SolidBrush brush = new SolidBrush(Color.Empty)) {
                recorder.bihw.FillRectangle(brush, bounds);
            }
            this.SetTarget((IDrawable2)element, recorder.bihw);
        } finally {
            // Disposal is in finally, so the recorder closes even when drawing throws; header
            // scaling runs only afterwards, on the stream as the recorder left it.
            recorder.Dispose();
        }
        DrawingUtils.ScaleEmfHeaderBounds(stream, (int) GetDpi(), (int) GetDpi());
    }
}
/// <summary>
/// Variant of kind 11 referring to one element of an array through an index vector; reads and
/// writes go straight to that array.
/// </summary>
internal sealed class ArrayElementRef: ConverterBase2
{
    private System.Array values;
    private int[] indices;
    public ArrayElementRef(): base(11) {
    }
    public System.Array GetValues() {
        return values;
    }
    public void SetValues(System.Array array) {
        values = array;
    }
    public int[] GetIndices() {
        return indices;
    }
    public void SetIndices(int[] positions) {
        indices = positions;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override object GetValue2() {
        return GetValues().GetValue(GetIndices());
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override void SetValue2(object value) {
        GetValues().SetValue(value, GetIndices());
    }
    /// <summary>
    /// The copy gets the same array and index array references, so SetValue2 on either one writes
    /// into the same array.
    /// </summary>
    public override VariantBase Clone() {
        ArrayElementRef copy = new ArrayElementRef();
        copy.SetValues(GetValues());
        copy.SetIndices(GetIndices());
        copy.SetValueType(GetValueType());
        copy.agxb(agxa());
        return copy;
    }
    /// <summary>
    /// agxb takes the source's value before the kind check, so a source of another kind still
    /// changes this object before ArgumentOutOfRangeException is thrown.
    /// </summary>
    public override VariantBase AssignFrom(VariantBase source) {
        agxb(source.agxa());
        if((source.agwz() == 11)) {
            ArrayElementRef other = (ArrayElementRef)source;
            SetValues(other.GetValues());
            SetIndices(other.GetIndices());
            SetValueType(other.GetValueType());
        } else {
            throw new System.ArgumentOutOfRangeException();
        }
        return this;
    }
    /// <summary>
    /// Works as an equality test: same array instance and indices accepted by fdb.avyc; a source of
    /// another type throws InvalidCastException.
    /// </summary>
    public override bool AssignFrom(ConverterBase2 source) {
        ArrayElementRef other = (ArrayElementRef)source;
        return ((object)GetValues() == (object)other.GetValues()) && fdb.avyc(GetIndices(), other.GetIndices());
    }
}
internal sealed class ArrayElementRefType: BulletFormat
{
    public ArrayElementRefType() {
    }
    [System.Runtime.CompilerServices.SpecialName]
    internal override AutoNumberScheme GetPrimitiveKind() {
        return AutoNumberScheme.KIND_STOCK_FILL_STYLE;
    }
}
/// <summary>
/// Record type 485 with a 12-byte payload built from the worksheet's column and cell settings.
/// </summary>
internal sealed class SheetViewRecord2: RecordBase
{
    internal SheetViewRecord2(Aspose.Cells.Worksheet sheet) {
        syh = 485;
        syg = new byte[12];
        double width = sheet.Cells.Columns.ccwa();
        int padding = ColumnWidthConverter.PixelsToWidthUnits(sheet.cixw);
        int scaledWidth = 0;
        // Above 1, padding is added once; at or below 1, it scales with width. Width 8.43, padding
        // 5: floor(2158.08 + 5 + 0.5) = 2163; width 0.5: floor(0.5 * 261 + 0.5) = 131.
        if((width > 1)) {
            scaledWidth = (ushort)Math.Floor(width * 256 + padding + 0.5);
        } else {
            scaledWidth = (ushort)Math.Floor(width * (256 + padding) + 0.5);
        }
        // Bytes 0 to 3 hold the scaled width, 4 and 5 the first two bytes of the truncated width,
        // 6 and 7 the first two of cbnc(), 8 the options, 9 stays zero, 10 and 11 come from cbnt
        // and cbns.
        Array.Copy(BitConverter.GetBytes(scaledWidth), 0, syg, 0, 4);
        Array.Copy(BitConverter.GetBytes((int)width), 0, syg, 4, 2);
        Array.Copy(BitConverter.GetBytes(sheet.Cells.cbnc()), 0, syg, 6, 2);
        byte options = 0;
        // Option bit 2 is set when cbnc() is 0.
        if((sheet.Cells.cbnc() == 0)) {
            options |= 2;
        }
        syg[8] = options;
        syg[10] = sheet.Cells.cbnt();
        syg[11] = sheet.Cells.cbns();
    }
}
/// <summary>
/// Case-insensitive map of ten names to fixed integer indexes.
/// </summary>
internal sealed class NamedColorIndexes
{
    private static readonly IDictionary<string, int> indexes = CreateIndexes();
    private static IDictionary<string, int> CreateIndexes() {
        return new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase){{StringTable.xjd(-301764851), 13004},{StringTable.xjd(-301777284), 12748},{StringTable.xjd(-301426713), 13260},{StringTable.xjd(-301765538), 14540},{StringTable.xjd(-301426693), 13516},{StringTable.xjd(-301765560), 14028},{StringTable.xjd(-301426699), 13772},{StringTable.xjd(-301844545), 14796},{StringTable.xjd(-301844563), 16588},{StringTable.xjd(-301818678), 14284}};
    }
    /// <summary>
    /// Reads one text and returns its index, throwing InvalidOperationException for an unknown
    /// name; GetIndex and IsUnknown each call ReadText once, so using both on one stream reads
    /// twice.
    /// </summary>
    public static int GetIndex(IByteStream stream) {
        int index;
        if(indexes.TryGetValue(stream.ReadText(), out index)) {
            return index;
        }
        throw new InvalidOperationException(StringTable.xjd(-301855457));
    }
    public static bool IsUnknown(IByteStream stream) {
        return !indexes.ContainsKey(stream.ReadText());
    }
    public NamedColorIndexes() {
    }
}
/// <summary>
/// Collects filtered entries and images for writing into the package on flush, and tracks one open
/// content part at a time with its scale and transform stack.
/// </summary>
internal sealed class ImagePartWriter2: ResourceCacheBase
{
    private HolderContainer owner;
    private ArchiveSource package;
    private PackagePart2 currentPart;
    private float scaleX;
    private float scaleY;
    private System.Collections.Generic.List<string> partNames;
    private TransformGroup currentTransform;
    private System.Collections.Stack transformStack;
    internal ImagePartWriter2(ArchiveSource source, HolderContainer container)
        : base(StringTable.xjd(-301248773)) {
        owner = container;
        package = source;
        partNames = new List<string>();
    }
    /// <summary>
    /// Names the image by base64 of a digest of its bytes, so identical bytes always get the same
    /// name.
    /// </summary>
    internal dcv CreateImageEntry(byte[] data) {
        TransformFactory hasher = new TransformFactory(StringTable.xjd(-301380335));
        string name = System.Convert.ToBase64String(hasher.ProcessBytes(data));
        return GetImage(name, data);
    }
    /// <summary>
    /// Entries are added to the package before images; an image's content type follows its detected
    /// format, and unrecognised formats get the same type as JPEG.
    /// </summary>
    internal override void OnFlush() {
        byte[] data;
        PackagePart2 imagePart;
        foreach(object key in GetEntryTable().Keys) {
            PackagePart2 part;
            FilteredText entry = (FilteredText)GetEntryTable()[key];
            part = new PackagePart2(entry.GetSuffix(), (StringTable.xjd(-301248790)));
            entry.WriteFiltered(part.GetBuffer());
            package.bnvg().bawr(part);
        }
        foreach(object key in GetImageTable().Keys) {
            dcv image = (dcv)GetImageTable()[key];
            data = image.ajsj();
            string contentType = GetContentType(ImageLoader.DetectImageType(data));
            imagePart = new PackagePart2(image.ajsi(), contentType);
            imagePart.GetBuffer().Write(data, 0, data.Length);
            package.bnvg().bawr(imagePart);
        }
    }
    /// <summary>
    /// Opens a part named from index, records the name and resets scale and transform state;
    /// currentPart is overwritten, so only EndContentPart adds a part to the package.
    /// </summary>
    internal void BeginContentPart(int index, float horizontalScale, float verticalScale) {
        string name = StringTable.xjd(-301248805) + (NumberFormatter.FormatInt(index) + (StringTable.xjd(-301248823)));
        partNames.Add(name);
        PackagePart2 part = new PackagePart2(StringTable.xjd(-301248962) + name, StringTable.xjd(-301248984));
        currentPart = part;
        scaleX = horizontalScale;
        scaleY = verticalScale;
        currentTransform = new TransformGroup();
        transformStack = new System.Collections.Stack();
    }
    /// <summary>
    /// Adds the open part, then clears it; -1 scales mark that no part is open, and the call does
    /// nothing when none is.
    /// </summary>
    internal void EndContentPart() {
        if(currentPart != null) {
            package.bnvg().bawr(currentPart);
            currentPart = null;
            scaleX = -1;
            scaleY = -1;
            currentTransform = null;
            transformStack = null;
        }
    }
    private static System.String GetContentType(Aspose.Cells.Drawing.ImageType type) {
        switch (type) {
            case Aspose.Cells.Drawing.ImageType.Jpeg:
                return StringTable.xjd(-301380750);
            case Aspose.Cells.Drawing.ImageType.Png:
                return StringTable.xjd(-301427823);
            case Aspose.Cells.Drawing.ImageType.Tiff:
                return StringTable.xjd(-301249015);
            case Aspose.Cells.Drawing.ImageType.Gif:
                return StringTable.xjd(-301248904);
            case Aspose.Cells.Drawing.ImageType.Bmp:
                return StringTable.xjd(-301248920);
            default:
            return StringTable.xjd(-301380750);
        }
    }
    internal ArchiveSource GetPackage() {
        return package;
    }
    internal PackagePart2 GetCurrentPart() {
        return currentPart;
    }
    internal float GetScaleX() {
        return scaleX;
    }
    internal float GetScaleY() {
        return scaleY;
    }
    internal System.Collections.Generic.List<string> GetPartNames() {
        return partNames;
    }
    internal HolderContainer GetOwner() {
        return owner;
    }
    /// <summary>
    /// When nbd accepts the element, saves the current group and continues on a copy, multiplying
    /// in the element's matrix and adding its extra element as nbf and nbg allow; the stack exists
    /// only between BeginContentPart and EndContentPart.
    /// </summary>
    internal void PushTransform(Transformable element) {
        if(TransformRules.nbd(element)) {
            transformStack.Push(currentTransform);
            currentTransform = currentTransform.Copy();
            if(TransformRules.nbf(element)) {
                currentTransform.GetTransform().Multiply(element.qkn());
                currentTransform.TransformElements(element.qkn());
            }
            if(TransformRules.nbg(element)) {
                currentTransform.AddElement(element.qko());
            }
        }
    }
    /// <summary>
    /// Pops on the same nbd test as PushTransform, so pushes and pops for the same elements stay
    /// balanced.
    /// </summary>
    internal void PopTransform(Transformable element) {
        if(TransformRules.nbd(element)) {
            currentTransform = (TransformGroup)transformStack.Pop();
        }
    }
    internal TransformGroup GetCurrentMatrix() {
        return currentTransform;
    }
}
/// <summary>
/// Orders DataPoints ascending by aqgq, breaking ties by ascending GetIndex; arguments that are not
/// DataPoints throw InvalidCastException.
/// </summary>
internal sealed class SeriesComparer: System.Collections.IComparer
{
    public SeriesComparer() {
    }
    public int Compare(object x, object y) {
        DataPoint first = (DataPoint)x;
        DataPoint second = (DataPoint)y;
        if((first.aqgq() > second.aqgq())) {
            return 1;
        }
        if((first.aqgq() == second.aqgq())) {
            if((first.GetIndex() < second.GetIndex())) {
                return -1;
            }
            if((first.GetIndex() > second.GetIndex())) {
                return 1;
            }
            return 0;
        }
        return -1;
    }
}
/// <summary>
/// Fourteen identifiers aliased from ChartRecordKeys fields.
/// </summary>
internal abstract class StandardOidTable
{
    public static readonly ObjectIdentifier StandardOid01 = ChartRecordKeys.ChartKey120;
    public static readonly ObjectIdentifier StandardOid02 = ChartRecordKeys.ChartKey121;
    public static readonly ObjectIdentifier StandardOid03 = ChartRecordKeys.ChartKey122;
    public static readonly ObjectIdentifier StandardOid04 = ChartRecordKeys.ChartKey123;
    public static readonly ObjectIdentifier StandardOid05 = ChartRecordKeys.ChartKey124;
    public static readonly ObjectIdentifier StandardOid06 = ChartRecordKeys.ChartKey125;
    public static readonly ObjectIdentifier StandardOid07 = ChartRecordKeys.ChartKey126;
    public static readonly ObjectIdentifier StandardOid08 = ChartRecordKeys.ChartKey127;
    public static readonly ObjectIdentifier StandardOid09 = ChartRecordKeys.ChartKey128;
    public static readonly ObjectIdentifier StandardOid10 = ChartRecordKeys.ChartKey129;
    public static readonly ObjectIdentifier StandardOid11 = ChartRecordKeys.ChartKey130;
    public static readonly ObjectIdentifier StandardOid12 = ChartRecordKeys.ChartKey131;
    public static readonly ObjectIdentifier StandardOid13 = ChartRecordKeys.ChartKey132;
    public static readonly ObjectIdentifier StandardOid14 = ChartRecordKeys.ChartKey139;
    protected StandardOidTable() {
    }
}
/// <summary>
/// Gathers fields on a PipelineBuilder plus extensions, and Build signs the result; Build leaves
/// them in place, so Reset is what clears them between certificates.
/// </summary>
internal sealed class SignedAttributeBuilder
{
    private PipelineBuilder generator;
    private readonly PropertyCollection2 extensions = new PropertyCollection2();
    public SignedAttributeBuilder() {
        generator = new PipelineBuilder();
    }
    public void Reset() {
        generator = new PipelineBuilder();
        extensions.bjnc();
    }
    public void AddCertificateAttribute(CertificateHolder holder) {
        generator.SetGeometry(holder.Payload);
    }
    public void AddIssuerAttribute(CertificateCollection certificates) {
        generator.SetSource(CertificateWrapper.vie((object)certificates.aljr));
    }
    public void AddSerialNumber(Org.BouncyCastle.Math.BigInteger serialNumber) {
        generator.SetLayout(new Asn1Integer(serialNumber));
    }
    public void AddTimestamp(System.DateTime time) {
        generator.SetInputTransform(DateFactory.CreateCdaFromDate(time));
    }
    public void AddOptionalTimestamp(System.DateTime time) {
        generator.SetOutputTransform(DateFactory.CreateCdaFromDate(time));
    }
    public void AddSignerIdentifier(cqs signer) {
        generator.AddHandler(FilterFactory.FromObject(signer.kxk()));
    }
    public void AddKeyUsage(bool[] usage) {
        generator.SetTail(frv.ToBitString(usage));
    }
    public void AddExtension(string oid, bool critical, WritableContent value) {
        extensions.bjnc(new ObjectIdentifier(oid), critical, value);
    }
    public void AddExtensionRaw(string oid, bool critical, byte[] value) {
        extensions.bjnc(new ObjectIdentifier(oid), critical, value);
    }
    /// <summary>
    /// Takes the algorithm from signer.Value(), attaches extensions only when bjne() is false,
    /// builds the content, signs it through ConversionHelper2 and bundles content, algorithm and
    /// signature; a value that is not a FunctionWrapper throws InvalidCastException.
    /// </summary>
    public CertificateWrapper2 Build(IValueReader signer) {
        FunctionWrapper algorithm = (FunctionWrapper)signer.Value();
        generator.SetSink(algorithm);
        if(!extensions.bjne()) {
            generator.SetFinisher(extensions.bjnd());
        }
        FormulaOperand content = generator.Build();
        ByteBuffer4 signature = ConversionHelper2.CreateWriterForTarget(signer, (WritableContent)content);
        return new CertificateWrapper2(new TripleKeyHolder(content, algorithm, signature));
    }
    public System.Collections.Generic.IEnumerable<string> ListNames() {
        return ConversionHelper2.bqbh();
    }
}
internal sealed class RangeTokenInfo
{
    internal byte tokenType;
    internal ushort firstIndex;
    internal ushort lastIndex;
    internal bool isRelative;
    internal byte flags;
    internal string text;
    /// <summary>
    /// Token type 4 with lastIndex 65535 is unbounded, type 4 with any other lastIndex is bounded,
    /// and other types are neither.
    /// </summary>
    internal bool IsUnboundedRange() {
        return (((this.tokenType == 4) && (this.lastIndex == 65535)));
    }
    internal bool IsBoundedRange() {
        return (((this.tokenType == 4) && (this.lastIndex != 65535)));
    }
    public RangeTokenInfo() {
    }
}
/// <summary>
/// Record type 159, whose payload stays unset until WriteCountAndId runs.
/// </summary>
internal sealed class CountAndIdRecord: RecordBase
{
    internal CountAndIdRecord() {
        syh = 159;
    }
    /// <summary>
    /// Replaces the payload with 8 bytes: count in bytes 0 to 3 and id in bytes 4 to 7.
    /// </summary>
    internal void WriteCountAndId(uint count, int id) {
        syg = new byte[8];
        Array.Copy(BitConverter.GetBytes(count), 0, syg, 0, 4);
        Array.Copy(BitConverter.GetBytes(id), 0, syg, 4, 4);
    }
}
/// <summary>
/// Wraps the source once in the constructor; OpenStream returns that same stream on every call,
/// while Result builds a new adapter over its target each time.
/// </summary>
internal sealed class StreamEntryWrapper: IStreamProvider2<IByteReader>
{
    private readonly EncryptionLayerStream stream;
    public StreamEntryWrapper(IByteStream source) {
        stream = new EncryptionLayerStream(source);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public Stream OpenStream() {
        return stream;
    }
    public IByteReader Result() {
        return new BufferedStreamAdapter2(stream.GetTarget());
    }
}
