/*
 * Decodes one input block into a big integer with the codec, transforms it, and serializes the
 * result back to bytes. Initialize must run first: it converts the parameters, configures the
 * codec and stores the key, and a random source is prepared only when the key is a
 * DomainParameterSet. With such a key the input is combined with a freshly drawn random value
 * before codec.Compute and with the value from BigIntegerGenerator.ModInverse afterwards, both
 * reduced modulo the key's prime; any other key goes straight to codec.Compute.
 */
using System;

internal sealed class AesEngine : CipherBase5
{
    private readonly IBigIntegerCodec codec;

    private PrimeGroupParameters key;

    private RandomSource3 random;

    public AesEngine()
        : this(new DefaultCipher())
    {
    }

    public AesEngine(IBigIntegerCodec codec)
    {
        this.codec = codec;
    }

    public string AlgorithmName
    {
        get
        {
            return StringTable.xjd(-301978963);
        }
    }

    public void Initialize(bool forEncryption, CipherParameters parameters)
    {
        RandomSource3 providedRandom;
        // KeyConverter2.akhe may hand back a random source through the out argument; the
        // parameters it returns, not the ones passed in, go to the codec and the key cast.
        parameters = KeyConverter2.akhe(parameters, out providedRandom);
        codec.Configure(forEncryption, parameters);
        // The codec is already configured when this cast runs, so parameters that are not
        // PrimeGroupParameters throw InvalidCastException after Configure has taken effect.
        key = (PrimeGroupParameters)parameters;
        random = PrepareRandom(key is DomainParameterSet, providedRandom);
    }

    public int Offset()
    {
        return codec.Size();
    }

    public int Length()
    {
        return codec.Length();
    }

    public byte[] ProcessBlock(byte[] input, int offset, int length)
    {
        if (key == null)
        {
            // The key is null until Initialize runs, so this guards calls made before it.
            throw new InvalidOperationException(StringTable.xjd(-301800386));
        }
        Org.BouncyCastle.Math.BigInteger value = codec.Decode(input, offset, length);
        Org.BouncyCastle.Math.BigInteger result = ProcessWithBlinding(value);
        return codec.Serialize(result);
    }

    protected RandomSource3 PrepareRandom(bool needed, RandomSource3 providedRandom)
    {
        if (!needed)
        {
            return null;
        }
        // The provided random is passed on as given, even when akhe yielded none.
        return QueryFactory.Create(providedRandom);
    }

    private Org.BouncyCastle.Math.BigInteger ProcessWithBlinding(Org.BouncyCastle.Math.BigInteger input)
    {
        DomainParameterSet privateKey = key as DomainParameterSet;
        if (privateKey == null)
        {
            return codec.Compute(input);
        }
        Org.BouncyCastle.Math.BigInteger exponent = privateKey.GetQ();
        Org.BouncyCastle.Math.BigInteger modulus = privateKey.GetPrime();
        // The random value is drawn between two bounds built from the prime, so each call uses a
        // different value and the later inverse is taken modulo the same prime.
        Org.BouncyCastle.Math.BigInteger blind = BigIntegerGenerator.RandomBelow(Org.BouncyCastle.Math.BigInteger.cjkc, modulus.cjlp(Org.BouncyCastle.Math.BigInteger.cjkc), random);
        Org.BouncyCastle.Math.BigInteger blindPower = blind.cjla(exponent, modulus);
        Org.BouncyCastle.Math.BigInteger blindInverse = BigIntegerGenerator.ModInverse(modulus, blind);
        Org.BouncyCastle.Math.BigInteger blinded = blindPower.cjln(input).cjlc(modulus);
        Org.BouncyCastle.Math.BigInteger processed = codec.Compute(blinded);
        // The random factor is taken back out of the computed value modulo the prime, so the
        // caller sees only the reduced result.
        return blindInverse.cjln(processed).cjlc(modulus);
    }
}
