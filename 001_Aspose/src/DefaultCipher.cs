/// <summary>
/// Checks and converts big integers against a prime group set by Configure, which must run before
/// any other member. The encrypt flag swaps the two block sizes and chooses between fixed-width and
/// minimal serialization. Compute uses one two-argument cjla call, unless the parameters are a
/// DomainParameterSet, which takes a longer recombination path ending in a consistency check.
/// </summary>
internal sealed class DefaultCipher : IBigIntegerCodec
{
    private PrimeGroupParameters parameters;
    private bool forEncryption;
    private int bitLength;

    public DefaultCipher()
    {
    }

    /// <summary>
    /// Parameters pass through KeyConverter2.akhe first; anything that is not a
    /// PrimeGroupParameters after that throws CustomException.
    /// </summary>
    public void Configure(bool encrypting, CipherParameters cipherParameters)
    {
        cipherParameters = KeyConverter2.akhe(cipherParameters);
        parameters = cipherParameters as PrimeGroupParameters ?? throw new CustomException(StringTable.xjd(-301800419));
        forEncryption = encrypting;
        this.bitLength = parameters.GetPrime().cjlc();
    }

    /// <summary>
    /// With a cjlc value of 1024, encrypting gives 127 here and 128 from Length; decrypting gives
    /// the reverse.
    /// </summary>
    public int Size()
    {
        this.EnsureInitialized();
        if (forEncryption)
        {
            return (bitLength - 1) / 8;
        }
        return (bitLength + 7) / 8;
    }

    public int Length()
    {
        this.EnsureInitialized();
        if (forEncryption)
        {
            return (bitLength + 7) / 8;
        }
        return (bitLength - 1) / 8;
    }

    public Org.BouncyCastle.Math.BigInteger Decode(byte[] data, int offset, int count)
    {
        EnsureInitialized();
        // Input longer than the byte count of the prime's cjlc value is rejected before parsing;
        // the bytes are read as an unsigned big-endian magnitude.
        if (count > (bitLength + 7) / 8)
        {
            throw new ProcessingBaseException(StringTable.xjd(-301800448));
        }
        Org.BouncyCastle.Math.BigInteger bigInteger = new Org.BouncyCastle.Math.BigInteger(1, data, offset, count);
        // Values not above cjkc throw, and so do values not below the prime combined with cjkc
        // through cjlp.
        if (bigInteger.CompareTo(Org.BouncyCastle.Math.BigInteger.cjkc) <= 0)
        {
            throw new ProcessingBaseException(StringTable.xjd(-301800358));
        }
        if (bigInteger.CompareTo(parameters.GetPrime().cjlp(Org.BouncyCastle.Math.BigInteger.cjkc)) >= 0)
        {
            throw new ProcessingBaseException(StringTable.xjd(-301800448));
        }
        return bigInteger;
    }

    public byte[] Serialize(Org.BouncyCastle.Math.BigInteger value)
    {
        EnsureInitialized();
        if (forEncryption)
        {
            // Encrypting pads to exactly Length() bytes, so the output width does not vary with
            // the size of the value.
            return BigIntegerGenerator.ToFixedLengthBytes(Length(), value);
        }
        return BigIntegerGenerator.ToByteArray(value);
    }


    public Org.BouncyCastle.Math.BigInteger Compute(Org.BouncyCastle.Math.BigInteger input)
    {
        EnsureInitialized();
        if (!(parameters is DomainParameterSet))
        {
            return input.cjla(parameters.GetModulus(), parameters.GetPrime());
        }
        DomainParameterSet set = (DomainParameterSet)parameters;
        Org.BouncyCastle.Math.BigInteger j = set.GetJ();
        Org.BouncyCastle.Math.BigInteger seed = set.GetSeed();
        Org.BouncyCastle.Math.BigInteger cofactor = set.GetCofactor();
        Org.BouncyCastle.Math.BigInteger validationBits = set.GetValidationBits();
        Org.BouncyCastle.Math.BigInteger order = set.GetOrder();
        Org.BouncyCastle.Math.BigInteger partJ = input.cjlo(j).cjla(cofactor, j);
        Org.BouncyCastle.Math.BigInteger partSeed = input.cjlo(seed).cjla(validationBits, seed);
        Org.BouncyCastle.Math.BigInteger result = partJ.cjlp(partSeed).cjln(order).cjlc(j).cjln(seed).cjky(partSeed);
        // The recombined result must map back to input under Q and the prime; otherwise
        // InvalidOperationException is thrown instead of returning it.
        if (!result.cjla(set.GetQ(), set.GetPrime()).Equals(input))
        {
            throw new System.InvalidOperationException(StringTable.xjd(-301800004));
        }
        return result;
    }
    
    private void EnsureInitialized()
    {
        if (parameters == null)
        {
            throw new System.InvalidOperationException(StringTable.xjd(-301800386));
        }
    }
}
