/// <summary>
/// Packs coefficients two at a time into three bytes, twelve bits each, and unpacks them again.
/// Pack masks each value to its low 16 bits and reduces it by the parameter modulus before
/// splitting it. Unpack rebuilds the pairs and then zeroes the coefficient at GetDegree() - 1.
/// </summary>
internal sealed class BiffWriter : ElevenBitPacker {
    internal BiffWriter(BitPackerContext context) : base(context) {
    }
    public override byte[] Pack(int length) {
        byte[] data = new byte[length];
        uint modulus = (uint)Parameters.GetModulus();
        // Each pass handles one pair, so the array needs at least 3 * (GetPackDegree() / 2) bytes,
        // and an odd pack degree leaves the last coefficient out. Example: 0xABC and 0x123 give
        // the bytes 0xBC, 0x3A, 0x12.
        for (int i = 0; i < Parameters.GetPackDegree() / 2; i++) {
            data[3 * i] = (byte)BitPackerBase.ModUnsigned(Coefficients[2 * i] & 65535u, modulus);
            data[3 * i + 1] = (byte)(BitPackerBase.ModUnsigned(Coefficients[2 * i] & 65535u, modulus) >> 8 | (BitPackerBase.ModUnsigned(Coefficients[2 * i + 1] & 65535u, modulus) & 15u) << 4);
            data[3 * i + 2] = (byte)(BitPackerBase.ModUnsigned(Coefficients[2 * i + 1] & 65535u, modulus) >> 4);
        }
        return data;
    }
    public override void Unpack(byte[] data) {
        for (int i = 0; i < Parameters.GetPackDegree() / 2; i++) {
            Coefficients[2 * i] = (ushort)(data[3 * i] & 255 | ((ushort)(data[3 * i + 1] & 255) & 15) << 8);
            Coefficients[2 * i + 1] = (ushort)((data[3 * i + 1] & 255) >> 4 | ((ushort)(data[3 * i + 2] & 255) & 255) << 4);
        }
        // This is set after the loop, so it replaces whatever the unpacked bytes put at that
        // index.
        Coefficients[Parameters.GetDegree() - 1] = 0;
    }
}
