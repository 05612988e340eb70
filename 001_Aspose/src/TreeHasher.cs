/*
 * Runs chains of parameters.Encrypt steps, keyed by a public seed and by an address that records
 * the chain index and step number. Encode derives a start value for each of afck chains from the
 * secret seed, runs every chain the full modulus - 1 steps, and compresses the ends into output.
 * Decode splits a message into base-modulus digits plus a checksum and runs each chain only as
 * many steps as its digit. DecodeInto continues given chain values from those digits to the end
 * and compresses them the way Encode does.
 */
using System;

internal sealed class TreeHasher
{
    private BlockCipherParams parameters;
    private uint modulus;
    internal TreeHasher(BlockCipherParams cipherParams) { parameters = cipherParams; modulus = parameters.modulus; }
    internal void Encode(byte[] secretSeed, byte[] publicSeed, FixedRecordBuffer address, byte[] output)
    {
        // Encode works on copies, so the caller's address is left unchanged.
        FixedRecordBuffer chainAddress; uint index; FixedRecordBuffer leafAddress = new FixedRecordBuffer(address);
        var chains = new byte[parameters.afck][]; var start = new byte[parameters.afch];
        for (index = 0; index < parameters.afck; index++)
        {
            chainAddress = new FixedRecordBuffer(address);
            // Each chain first uses field 16 set to 5 to derive its start from the secret seed,
            // then field 16 set to 0 for its steps. Both settings carry the same field-20 value
            // and chain index.
            chainAddress.SetUIntAt16AndClear(5);
            chainAddress.SetUIntAt20(address.GetUIntAt20());
            chainAddress.WriteUIntAt24(index);
            chainAddress.WriteUIntAt28(0);
            parameters.DecryptBlock(publicSeed, secretSeed, chainAddress, start, 0);
            chainAddress.SetUIntAt16AndClear(0);
            chainAddress.SetUIntAt20(address.GetUIntAt20());
            chainAddress.WriteUIntAt24(index);
            chainAddress.WriteUIntAt28(0);
            // A full run from step 0; with modulus 16 that is 15 applications of Encrypt.
            chains[index] = this.Chain(start, 0u, this.modulus - 1u, publicSeed, chainAddress);
        }
        leafAddress.SetUIntAt16AndClear(1);
        leafAddress.SetUIntAt20(address.GetUIntAt20());
        parameters.Decrypt(publicSeed, (leafAddress), ArrayCopier.acro(chains), output);
    }
    private byte[] Chain(byte[] input, uint startStep, uint steps, byte[] publicSeed, FixedRecordBuffer address)
    {
        // Zero steps hands the input to ArrayCopier.acrp without running the loop; this happens
        // for digit 0 in Decode or digit modulus - 1 in DecodeInto.
        if (steps == 0u)
            return ArrayCopier.acrp(input);
        // Returns null when the run would pass step modulus - 2; for example, with modulus 16,
        // start 10 and 6 steps, 16 > 15.
        if (startStep + steps > modulus - 1u)
            return null;
        byte[] result = input;
        for (uint step = 0; step < steps; step++)
        {
            // Each step writes its absolute index into field 28, so a chain resumed at startStep
            // sees the same addresses as one run from 0.
            address.WriteUIntAt28(startStep + step);
            result = parameters.Encrypt(publicSeed, address, result);
        }
        return result;
    }
    internal byte[] Decode(byte[] message, byte[] secretSeed, byte[] publicSeed, FixedRecordBuffer address)
    {
        var chainAddress = new FixedRecordBuffer(address);
        int index; uint checksum; uint[] digits = new uint[parameters.afck];
        this.UnpackBits(message, 0, modulus, digits, 0, parameters.headerLength);
        checksum = 0;
        int position;
        // Checksum adds the remaining steps of each digit. With modulus 16, digits 3 and 15 give
        // 12 + 0 = 12.
        for (position = 0; position < parameters.headerLength; position++)
            checksum += modulus - 1u - digits[position];
        // Because % binds tighter than -, the shift is 8 minus (prefixLength * wordSize mod 8).
        // With prefixLength 3 and wordSize 4 the checksum covers 12 bits, is shifted 4, and fills
        // 2 bytes.
        if (parameters.wordSize % 8 != 0)
            checksum <<= 8 - parameters.prefixLength * parameters.wordSize % 8;
        int checksumLength = (parameters.prefixLength * parameters.wordSize + 7) / 8;
        byte[] checksumBytes = ByteConverter2.bujj(checksum);
        // Reads the checksum digits from the last checksumLength of the four bytes and stores them
        // right after the message digits.
        this.UnpackBits(checksumBytes, 4 - checksumLength, modulus, digits, parameters.headerLength, parameters.prefixLength);
        var chains = new byte[parameters.afck][];
        var start = new byte[parameters.afch];
        for (index = 0; index < parameters.afck; index++)
        {
            chainAddress.SetUIntAt16AndClear(5);
            chainAddress.SetUIntAt20(address.GetUIntAt20());
            chainAddress.WriteUIntAt24((uint)index);
            chainAddress.WriteUIntAt28(0);
            parameters.DecryptBlock(publicSeed, secretSeed, chainAddress, start, 0);
            chainAddress.SetUIntAt16AndClear(0);
            chainAddress.SetUIntAt20(address.GetUIntAt20());
            chainAddress.WriteUIntAt24((uint)index);
            chainAddress.WriteUIntAt28(0);
            chains[index] = this.Chain(start, 0u, (uint)digits[index], publicSeed, chainAddress);
        }
        return ArrayCopier.acro(chains);
    }
    internal void UnpackBits(byte[] input, int offset, uint numberBase, uint[] output, int outputOffset, int count)
    {
        int current = 0; int bits = 0;
        for (int position = 0; position < count; position++)
        {
            if (bits == 0)
            {
                current = input[offset++];
                bits += 8;
            }
            // Digits are taken from the high bits of each byte first. The modulus - 1 mask yields
            // whole digits only when modulus is 2 to the power wordSize; with wordSize 4, byte
            // 0xA7 gives 10, then 7.
            bits -= parameters.wordSize;
            output[outputOffset++] = (uint)(current >> bits & numberBase - 1u);
        }
    }
    internal void DecodeInto(byte[] signature, byte[] message, byte[] publicSeed, FixedRecordBuffer address, byte[] output)
    {
        int index; uint[] digits; uint checksum; FixedRecordBuffer leafAddress = new FixedRecordBuffer(address);
        digits = new uint[parameters.afck];
        this.UnpackBits(message, 0, modulus, digits, 0, parameters.headerLength);
        checksum = 0;
        int position;
        for (position = 0; position < parameters.headerLength; position++)
            checksum += modulus - 1u - digits[position];
        checksum <<= 8 - parameters.prefixLength * parameters.wordSize % 8;
        byte[] start; byte[][] chains; int checksumLength = (parameters.prefixLength * parameters.wordSize + 7) / 8;
        byte[] checksumBytes = ByteConverter2.bujj(checksum);
        this.UnpackBits(checksumBytes, 4 - checksumLength, modulus, digits, parameters.headerLength, parameters.prefixLength);
        start = new byte[parameters.afch];
        chains = new byte[parameters.afck][];
        for (index = 0; index < parameters.afck; index++)
        {
            // Writes the chain index into the caller's own address, not a copy, and Chain then
            // writes step numbers into it as well.
            address.WriteUIntAt24((uint)index);
            int sourceOffset = parameters.afch * index;
            System.Array.Copy(signature, sourceOffset, start, 0, parameters.afch);
            // Each chain starts from its afch-byte slice of signature and runs the remaining
            // modulus - 1 - digit steps, so every chain ends at step modulus - 1, as in Encode.
            chains[index] = this.Chain(start, digits[index], modulus - 1u - digits[index], publicSeed, address);
        }
        leafAddress.SetUIntAt16AndClear(1);
        leafAddress.SetUIntAt20(address.GetUIntAt20());
        parameters.Decrypt(publicSeed, leafAddress, ArrayCopier.acro(chains), output);
    }
}
