/*
 * Raises big integers to the exponent modulo the modulus held in the parameters given to
 * Configure, and sizes byte blocks from the modulus bit length. Configure must run first, because
 * the sizes and ReadRow depend on what it stores.
 */
using System;

internal sealed class ScanlineCodec
{
    private CipherParameters parameters;
    private int bitLength;
    private int inputSize;
    private int outputSize;

    public void Configure(bool forward, CipherParameters parameters)
    {
        this.parameters = parameters;
        bitLength = this.parameters.GetModulus().GetBitLength();
        SetInputSize(ComputeInputSize(bitLength, forward));
        SetOutputSize(ComputeOutputSize(bitLength, forward));
    }

    public int GetInputSize() =>
        inputSize;

    private void SetInputSize(int value) =>
        inputSize = value;

    public int GetByteCount() =>
        outputSize;

    private void SetOutputSize(int value) =>
        outputSize = value;

    /// <summary>
    /// Forward input blocks are one byte shorter than output blocks, and the reverse direction
    /// swaps them. For a 1024-bit modulus, (1023)/8 gives 127 input bytes and (1031)/8 gives 128
    /// output bytes.
    /// </summary>
    private static int ComputeInputSize(int bits, bool forward) =>
        forward ? (bits - 1) / 8 : (bits + 7) / 8;

    private static int ComputeOutputSize(int bits, bool forward) =>
        forward ? (bits + 7) / 8 : (bits - 1) / 8;

    public BigInteger CreateBuffer(byte[] data, int offset, int length) =>
        new BigInteger(1, data, offset, length);

    public int FillRow(BigInteger value, byte[] buffer, int offset)
    {
        // Leading zero bytes pad the value up to GetByteCount, so a 126-byte value in a 128-byte
        // block gets 2 zeros, and the full block length is returned.
        int padding = GetByteCount() - value.GetUnsignedByteLength();
        Array.Clear(buffer, offset, padding);
        offset += padding;
        value.WriteUnsignedBytes(buffer, offset);
        return GetByteCount();
    }

    public BigInteger ReadRow(BigInteger value) =>
        value.ModPow(parameters.GetExponent(), parameters.GetModulus());
}
