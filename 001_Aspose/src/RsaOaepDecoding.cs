/*
 * Recovers a fixed-length message from a block produced by modular exponentiation with a private
 * key, checking the block's padding layout without branching on it. DecodeOaepCore validates its
 * arguments, converts the input to a number and raises it with the key, using blinding and CRT
 * recombination when the key is a DomainParameterSet. It then uses a bit mask to copy either the
 * decoded bytes or a random fill into the result. A padding failure or any exception inside the
 * try returns the random bytes instead of an error.
 */
using System;
using Org.BouncyCastle.Math;

internal static class RsaOaepDecoding
{
    internal delegate int MaskFunction(byte[] buffer, int offset, int length);

    internal static byte[] DecodeOaep(int length, byte[] input, int offset, int count, PrimeGroupParameters key, RandomSource3 random)
    {
        return DecodeOaepCore(length, input, offset, count, key, random, NoMask);
    }

    internal static byte[] DecodeOaepCore(int length, byte[] input, int offset, int count, PrimeGroupParameters key, RandomSource3 random, MaskFunction mask)
    {
        if (input == null || count < 1 || count > GetBlockSize(key) || offset < 0 || offset > input.Length - count)
        {
            throw new ArgumentException(StringTable.Get(-301857455));
        }
        if (!key.IsPrivate())
        {
            throw new ArgumentException(StringTable.Get(-301851978), StringTable.Get(-301852011));
        }
        BigInteger modulus = key.GetPrime();
        int bitLength = modulus.GetBitLength();
        // The key must leave room for at least ten padding bytes beyond the message. For example,
        // a message length of 48 needs (10 + 48) * 8 = 464, so the modulus must be longer than 464
        // bits.
        if ((10 + length) * 8 >= bitLength)
        {
            throw new ArgumentException(string.Format(StringTable.Get(-301852030), (10 + length) * 8), StringTable.Get(-301851935));
        }
        random = QueryFactory.Create(random);
        // The result is filled with random bytes before decoding, so on any later failure it
        // already holds the substitute value.
        byte[] result = new byte[length];
        random.NextBytes(result);
        try
        {
            BigInteger value = ConvertInput(modulus, input, offset, count);
            byte[] block = Decrypt(key, value, random);
            // blockLength is the number of whole bytes below the modulus bit length, so 2048 bits
            // gives 255. The mask callback sees the last length bytes. Where select bits are set,
            // the random bits stay; elsewhere the block bits are copied, and a bad padding sets
            // every bit. The block is zeroed afterwards.
            int blockLength = (bitLength - 1) / 8;
            int start = block.Length - length;
            int badPadding = CheckPadding(block, blockLength, length);
            int badMask = ~(int)BinaryArrayEncoder.ToMask((uint)mask(block, start, length));
            int select = badPadding | badMask;
            for (int index = 0; index < length; index++)
            {
                result[index] = (byte)(result[index] & select | (block[start + index] & ~select));
            }
            ArrayCopier.Fill(block, 0);
        }
        catch (Exception)
        {
        }
        return result;
    }

    internal static int GetBlockSize(PrimeGroupParameters key)
    {
        return BigIntegerGenerator.GetBitCount(key.GetPrime());
    }

    private static int NoMask(byte[] buffer, int offset, int length)
    {
        return 0;
    }

    /// <summary>
    /// Adds addend, masked by mask, into target from the last byte backward with carry. A mask of
    /// -1 adds the whole addend and a mask of 0 adds nothing.
    /// </summary>
    private static int AddMasked(int length, int mask, byte[] addend, byte[] target)
    {
        int carry = 0;
        for (int index = length - 1; index >= 0; index--)
        {
            carry += target[index] + (addend[index] & mask);
            target[index] = (byte)carry;
            carry >>= 8;
        }
        return carry;
    }

    /// <summary>
    /// Accumulates failures into bad without branching: -b is negative for any nonzero b, and b - 1
    /// is negative only for a zero byte. Bytes before headerEnd must be zero, block[headerEnd] must
    /// be 2, every byte between it and separator must be nonzero, and separator must be zero. A
    /// message too long for the block makes the starting value negative. The arithmetic shift
    /// returns -1 on any failure and 0 otherwise.
    /// </summary>
    private static int CheckPadding(byte[] block, int blockLength, int length)
    {
        int bad = blockLength - length - 10;
        int headerEnd = block.Length - blockLength;
        int separator = block.Length - 1 - length;
        for (int i = 0; i < headerEnd; i++)
        {
            bad |= -block[i];
        }
        bad |= -(block[headerEnd] ^ 2);
        for (int j = headerEnd + 1; j < separator; j++)
        {
            bad |= block[j] - 1;
        }
        bad |= -block[separator];
        return bad >> 31;
    }

    /// <summary>
    /// Rejects values of one or less and values of modulus minus one or more.
    /// </summary>
    private static BigInteger ConvertInput(BigInteger modulus, byte[] input, int offset, int count)
    {
        BigInteger value = BigIntegerGenerator.FromUnsignedRange(input, offset, count);
        if (value.CompareTo(BigInteger.One) <= 0)
        {
            throw new ProcessingBaseException(StringTable.Get(-301800358));
        }
        if (value.CompareTo(modulus.Subtract(BigInteger.One)) >= 0)
        {
            throw new ProcessingBaseException(StringTable.Get(-301800448));
        }
        return value;
    }

    /// <summary>
    /// Raises the value to GetModulus modulo GetPrime, using the names as the key defines them.
    /// </summary>
    private static BigInteger RawDecrypt(PrimeGroupParameters key, BigInteger value)
    {
        return value.ModPow(key.GetModulus(), key.GetPrime());
    }

    /// <summary>
    /// Without CRT parts, the raw power is returned. Otherwise the input is multiplied by a random
    /// blinding value raised to GetQ, decrypted with CrtDecrypt, and multiplied back by the
    /// ModInverse result. That product is formed as (inverse + 1) * decrypted mod modulus.
    /// decrypted is then subtracted bytewise and the modulus added back when the subtraction
    /// borrows, leaving inverse * decrypted mod modulus.
    /// </summary>
    private static byte[] Decrypt(PrimeGroupParameters key, BigInteger value, RandomSource3 random)
    {
        BigInteger modulus = key.GetPrime();
        int byteLength = BigIntegerGenerator.GetBitCount(modulus);
        if (!(key is DomainParameterSet crtKey))
        {
            return BigIntegerGenerator.ToFixedLengthBytes(byteLength, RawDecrypt(key, value));
        }
        BigInteger exponent = crtKey.GetQ();
        BigInteger blinding = BigIntegerGenerator.RandomBelow(BigInteger.One, modulus.Subtract(BigInteger.One), random);
        BigInteger blindingFactor = blinding.ModPow(exponent, modulus);
        BigInteger blindingInverse = BigIntegerGenerator.ModInverse(modulus, blinding);
        BigInteger blinded = blindingFactor.ModMultiply(value, modulus);
        BigInteger decrypted = CrtDecrypt(crtKey, blinded);
        BigInteger number = blindingInverse.Add(BigInteger.One).ModMultiply(decrypted, modulus);
        byte[] decryptedBytes = BigIntegerGenerator.ToFixedLengthBytes(byteLength, decrypted);
        byte[] modulusBytes = BigIntegerGenerator.ToFixedLengthBytes(byteLength, modulus);
        byte[] resultBytes = BigIntegerGenerator.ToFixedLengthBytes(byteLength, number);
        int borrow = SubtractInPlace(byteLength, decryptedBytes, resultBytes);
        AddMasked(byteLength, borrow, modulusBytes, resultBytes);
        return resultBytes;
    }

    /// <summary>
    /// Recombines the two partial powers as ((partP - partQ) * coefficient mod primeP) * primeQ +
    /// partQ. It then raises the result to GetQ modulo GetPrime and throws unless that reproduces
    /// the input.
    /// </summary>
    private static BigInteger CrtDecrypt(DomainParameterSet key, BigInteger value)
    {
        BigInteger exponent = key.GetQ();
        BigInteger primeP = key.GetJ();
        BigInteger primeQ = key.GetSeed();
        BigInteger exponentP = key.GetCofactor();
        BigInteger exponentQ = key.GetValidationBits();
        BigInteger coefficient = key.GetOrder();
        BigInteger partP = value.Remainder(primeP).ModPow(exponentP, primeP);
        BigInteger partQ = value.Remainder(primeQ).ModPow(exponentQ, primeQ);
        BigInteger result = partP.Subtract(partQ).ModMultiply(coefficient, primeP).Multiply(primeQ).Add(partQ);
        if (!result.ModPow(exponent, key.GetPrime()).Equals(value))
        {
            throw new InvalidOperationException(StringTable.Get(-301800004));
        }
        return result;
    }

    /// <summary>
    /// Subtracts from the last byte backward. The arithmetic shift leaves borrow at -1 after an
    /// underflow, so the final value is -1 when target was the smaller number and 0 otherwise.
    /// </summary>
    private static int SubtractInPlace(int length, byte[] subtrahend, byte[] target)
    {
        int borrow = 0;
        for (int index = length - 1; index >= 0; index--)
        {
            borrow += target[index] - subtrahend[index];
            target[index] = (byte)borrow;
            borrow >>= 8;
        }
        return borrow;
    }
}
