/*
 * Runs a signature through a keyed transform built from the stored modulus and exponent and builds
 * a padded digest block of matching length from the data. Both are then fed through block and
 * writer helpers that report into the shared context. Problems are recorded by setting the
 * context's Status rather than by throwing.
 */
using System;
using System.IO;

internal sealed class RsaPssSigner
{
    private SignatureContext context;
    
    private byte[] modulus;
    
    private byte[] exponent;
    
    internal RsaPssSigner(byte[] modulus, byte[] exponent, SignatureContext context) {
        this.modulus = modulus;
        this.exponent = exponent;
        this.context = context;
    }
    
    internal void ComputeSignature(byte[] data, byte[] signature) {
        this.ComputeSignature(this.modulus, this.exponent, data, signature);
    }
    
    private void ComputeSignature(byte[] modulus, byte[] exponent, byte[] data, byte[] signature) {
        // Status 1 marks a signature whose length differs from the modulus length; processing
        // still goes on.
        if (signature.Length != modulus.Length) {
            this.context.Status = 1;
        }
        byte[] trimmed = ByteArrayUtil2.TrimLeadingZeros(signature);
        KeyedTransform transform = new KeyedTransform(modulus, exponent);
        byte[] decoded = ByteArrayUtil2.Transform(transform, trimmed);
        // The transformed bytes are brought to the key's bit length divided by 8, e.g. 128 bytes
        // for a 1024-bit key, and the digest block is built to that same length.
        byte[] padded = ByteArrayUtil2.PadToLength(decoded, transform.GetFirstKey().GetBitLength() >> 3);
        byte[] expected = this.PadDigestInfo(data, padded.Length);
        PssBlock block = new PssBlock(decoded);
        block.Initialize(trimmed.Length, expected.Length, false);
        MemoryStream memoryStream = new MemoryStream();
        memoryStream.Write(decoded, 0, decoded.Length);
        block.WriteBlock(memoryStream, expected, trimmed.Length, this.context);
        if (block.IsShortForm()) {
            trimmed[0] = 0;
            trimmed[1] = 17;
        }
        PacketWriter2 writer = new PacketWriter2(block, padded, true, block.IsShortForm());
        int[] values = new int[decoded.Length];
        Array.Copy(decoded, 0, values, 0, decoded.Length);
        writer.ChooseKey(values, block);
        writer.ApplyTable(null, true, this.context);
        writer.Validate(true, this.context);
        block.SetComplete(true);
        writer.ApplyTable(StringTable.GetString(-301370005), false, this.context);
        writer.AppendText(decoded, StringTable.GetString(-301370020));
    }
    
    internal byte[] PadDigestInfo(byte[] data, int length) {
        HashEncoder encoder = new HashEncoder();
        byte[] hash = encoder.ComputeHash(data);
        MemoryStream memoryStream = new MemoryStream();
        byte[] prefix = { 48, 33, 48, 9, 6, 5, 43, 14, 3, 2, 26, 5, 0, 4, 20 };
        memoryStream.Write(prefix, 0, prefix.Length);
        memoryStream.Write(hash, 0, hash.Length);
        // Status 11 is set when the requested length leaves fewer than 11 bytes besides the prefix
        // and hash.
        if (length < memoryStream.Length + 11L) {
            this.context.Status = 11;
        }
        MemoryStream memoryStream2 = new MemoryStream();
        memoryStream2.WriteByte(0);
        memoryStream2.WriteByte(1);
        // Fill count = length - (prefix + hash) - 3, so the block is 00 01, a run of 0xFF, 00,
        // then prefix and hash, exactly length bytes; e.g. length 128 with 35 bytes of prefix and
        // hash gives 90 fill bytes.
        for (int count = length - (int)memoryStream.Length - 3, j = 0; j < count; ++j) {
            memoryStream2.WriteByte(byte.MaxValue);
        }
        memoryStream2.WriteByte(0);
        memoryStream.WriteTo(memoryStream2);
        return memoryStream2.ToArray();
    }
}
