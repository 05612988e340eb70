/// <summary>
/// Protects records with a message code and no payload encryption. Sending uses the outer
/// MacCalculator and outerIv, and receiving checks the inner MacCalculator and innerIv. The
/// constructor derives key material whose length is the sum of the two channels' positions. It
/// writes the first part into the first channel and the rest into the second, then pairs the
/// channels with the inner and outer calculators according to adapter.IsVisible(). When a layer's
/// IV is non-empty, its records carry a trailing content-type byte: encryption adds it under record
/// type 25, and decryption strips trailing zeros and reads the type back.
/// </summary>
internal sealed class TwoLayerCipher : IRecordCipher, ICipherStatus
{
    protected readonly ViewAdapter keyMaterial;
    protected readonly MacCalculator innerCipher;
    protected readonly MacCalculator outerCipher;
    protected readonly byte[] innerIv;
    protected readonly byte[] outerIv;
    /// <summary>
    /// Each flag adds one byte to its layer's record length; it is true only when that layer's IV
    /// is non-empty.
    /// </summary>
    protected readonly bool innerPadded;
    protected readonly bool outerPadded;
    public TwoLayerCipher(ViewAdapter adapter, IExtendedChannel first, IExtendedChannel second) {
        CellBorder outline = adapter.GetOutline();
        // An outline fill carrying the archive flag is refused before anything is derived.
        if (SignatureVerifier.HasArchiveFlag(outline.GetFill())) {
            throw new ShortCodeException((short) 80);
        }

        innerIv = outline.GetInnerIv();
        outerIv = outline.GetOuterIv();
        innerPadded = !ArrayCopier.IsNullOrEmpty(innerIv);
        outerPadded = !ArrayCopier.IsNullOrEmpty(outerIv);
        keyMaterial = adapter;
        // For example, positions 20 and 32 request 52 derived bytes. The first channel receives
        // bytes 0–19 and the second bytes 20–51, and the offset check confirms all 52 were used.
        int total = ((IBufferedChannel) first).Position() + ((IBufferedChannel) second).Position();
        byte[] digest = SignatureVerifier.ComputeDigest(adapter, total);
        int offset = 0;
        ((IBufferedChannel) first).Write(digest, offset, ((IBufferedChannel) first).Position());
        offset += ((IBufferedChannel) first).Position();
        ((IBufferedChannel) second).Write(digest, offset, ((IBufferedChannel) second).Position());
        offset += ((IBufferedChannel) second).Position();
        if (offset != total) {
            throw new ShortCodeException((short) 80);
        }

        // When the adapter is visible, the second channel computes outgoing codes and the first
        // checks incoming ones; otherwise the roles are swapped.
        if (adapter.IsVisible()) {
            outerCipher = new MacCalculator(adapter, second);
            innerCipher = new MacCalculator(adapter, first);
            return;
        }

        outerCipher = new MacCalculator(adapter, first);
        innerCipher = new MacCalculator(adapter, second);
    }

    public int EncodedLength(int length) {
        // Uses the inner layer's sizes: length 100 with innerPadded and a 32-byte code gives 133.
        return length + (innerPadded ? 1 : 0) + innerCipher.GetSize();
    }

    public int EncodedLength(int length, int limit) {
        // The payload is first capped at the limit, so length 100 with limit 50 becomes 50 plus
        // the outer padding byte and code size.
        limit = System.Math.Min(length, limit);
        return limit + (outerPadded ? 1 : 0) + outerCipher.GetSize();
    }

    public int DecodedLength(int length) {
        return OuterDecodedLength(length);
    }

    public int InnerDecodedLength(int length) {
        return length - innerCipher.GetSize() - (innerPadded ? 1 : 0);
    }

    public int OuterDecodedLength(int length) {
        return length - outerCipher.GetSize() - (outerPadded ? 1 : 0);
    }

    /// <summary>
    /// Layout of the result is header space, payload, the optional content-type byte, then the
    /// code. The code covers the payload and that byte, and with padding the record type becomes 25
    /// while the real type travels inside.
    /// </summary>
    public ByteSegment EncryptBlock(long sequence, short contentType, CellFill fill, int headerLength, byte[] input, int inputOffset, int length) {
        byte[] output;
        int payloadLength;
        int macSize = outerCipher.GetSize();
        payloadLength = length + (outerPadded ? 1 : 0);
        output = new byte[headerLength + payloadLength + macSize];
        System.Array.Copy(input, inputOffset, output, headerLength, length);
        short recordType = contentType;
        if (outerPadded) {
            output[headerLength + length] = (byte) contentType;
            recordType = 25;
        }

        byte[] mac = outerCipher.Compute(sequence, recordType, outerIv, output, headerLength, payloadLength);
        System.Array.Copy(mac, 0, output, headerLength + payloadLength, mac.Length);
        return new ByteSegment(output, 0, output.Length, recordType);
    }

    public ByteRange DecryptBlock(long sequence, short contentType, CellFill fill, byte[] input, int inputOffset, int length) {
        int payloadLength;
        int macSize = innerCipher.GetSize();
        payloadLength = length - macSize;
        // The input must hold at least the code plus the one type byte when padded, or it is
        // rejected before any code is computed.
        if (payloadLength < (innerPadded ? 1 : 0)) {
            throw new ShortCodeException((short) 50);
        }

        short recordType;
        byte last;
        byte[] mac = innerCipher.Compute(sequence, contentType, innerIv, input, inputOffset, payloadLength);
        // The code is recomputed over the payload and compared with the trailing bytes; any
        // mismatch rejects the record before the padding is examined.
        if (!ArrayCopier.AreEqual(macSize, mac, 0, input, inputOffset + payloadLength)) {
            throw new ShortCodeException((short) 20);
        }

        recordType = contentType;
        int end = payloadLength;
        if (innerPadded) {
            // Scans backward past zero bytes to the last nonzero byte, which gives the record
            // type, and its index is the content length. A payload ending 41 00 00 yields type 65
            // with the content ending just before the 41. An all-zero payload throws.
            do {
                if ((end = end - 1) < 0) {
                    throw new ShortCodeException((short) 10);
                }

                last = input[inputOffset + end];
            } while (last == 0);

            recordType = (short) (last & 255);
        }

        return new ByteRange(input, inputOffset, end, recordType);
    }

    public void RejectEncryption() {
        throw new ShortCodeException((short) 80);
    }

    public void RejectDecryption() {
        throw new ShortCodeException((short) 80);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public bool IsStreaming() {
        return false;
    }
}
