/*
 * Turns numeric algorithm, digest, curve and mac codes into cipher, digest, MAC, secret and
 * key-agreement objects, and answers which of those codes it supports. Record ciphers are built in
 * layers: CreateBlockCipher picks a builder, the builder makes an encrypt side and a decrypt side,
 * and each side gets its engine or MAC from its own call to the lower Create methods. The random
 * source fixed in the constructor is the one read by CreateAead, CreateRandomSecret and the
 * agreement creators. The switch-based creators throw ShortCodeException(80) or ArgumentException
 * for unknown codes instead of returning null.
 */
using System;
using System.Collections.Generic;

internal sealed class CryptoFactory2 : CipherFactory2
{
    /// <summary>
    /// Set once in the constructor and read through the RandomSource property by CreateAead,
    /// CreateRandomSecret and the three agreement creators.
    /// </summary>
    private readonly RandomSource3 randomSource;

    /// <summary>
    /// Takes its random source from QueryFactory.Create() and chains to the checking constructor
    /// below.
    /// </summary>
    public CryptoFactory2() : this(QueryFactory.Create())
    {
    }

    public CryptoFactory2(RandomSource3 random)
    {
        // Rejecting null here means later RandomSource.NextBytes calls cannot hit a missing
        // source.
        if (random == null)
        {
            throw new ArgumentNullException(StringTable.xjd(-301607115));
        }
        this.randomSource = random;
    }

    /// <summary>
    /// Every Decoder this class returns is built here, wrapping the given byte array with this
    /// factory as its owner.
    /// </summary>
    internal EncryptedBlock CreateKeyMaterial(byte[] data)
    {
        return new EncryptedBlock(this, data);
    }

    public override RandomSource3 RandomSource
    {
        get
        {
            return this.randomSource;
        }
    }

    /// <summary>
    /// Only type codes 0 and 2 are accepted, each building a different certificate class from the
    /// same raw bytes.
    /// </summary>
    public override CertificateSource CreateMessage(short type, byte[] data)
    {
        switch (type)
        {
            case 0:
                return new CertificateWrapper3(this, data);
            case 2:
                return new CertificateBase(this, data);
            default:
                throw new ShortCodeException(80);
        }
    }

    /// <summary>
    /// The third argument to CreateBlockRecordCipher fills its keyLength: code 7 uses 24, codes 8,
    /// 12, 14, 22 and 28 use 16, and codes 9, 13 and 23 use 32. The two numbers given to the other
    /// builders fill keyLength and tagLength, so code 16 gives keyLength 16 with tagLength 8.
    /// macAlgorithm reaches only the block-mode and two-layer builders.
    /// </summary>
    public override tormenex CreateBlockCipher(ViewAdapter context, int algorithm, int macAlgorithm)
    {
        switch (algorithm)
        {
            case 7:
                return this.CreateBlockRecordCipher(context, algorithm, 24, macAlgorithm);
            case 8:
            case 12:
            case 14:
            case 22:
            case 28:
                return this.CreateBlockRecordCipher(context, algorithm, 16, macAlgorithm);
            case 9:
            case 13:
            case 23:
                return this.CreateBlockRecordCipher(context, algorithm, 32, macAlgorithm);
            case 10:
                return this.CreatePrimaryAdaptedCipher(context, 16, 16);
            case 11:
                return this.CreatePrimaryAdaptedCipher(context, 32, 16);
            case 15:
                return this.CreateGuardedRecordCipher(context, 16, 16);
            case 16:
                return this.CreateGuardedRecordCipher(context, 16, 8);
            case 17:
                return this.CreateGuardedRecordCipher(context, 32, 16);
            case 18:
                return this.CreateGuardedRecordCipher(context, 32, 8);
            case 19:
                return this.CreateAlternateAdaptedCipher(context, 16, 16);
            case 20:
                return this.CreateAlternateAdaptedCipher(context, 32, 16);
            case 21:
                return this.CreateStreamRecordCipher(context);
            case 24:
                return this.CreateLoaderAdaptedCipher(context, 16, 16);
            case 25:
                return this.CreateLoaderAdaptedCipher(context, 32, 16);
            case 26:
                return this.CreateEcbCipher(context);
            case 27:
                return this.CreateExtraAdaptedCipher(context);
            // Code 0 builds the two-layer cipher from the caller's mac code, while 32 and 33 pass
            // the fixed codes 3 and 4 instead of macAlgorithm.
            case 0:
                return this.CreateTwoLayerCipher(context, macAlgorithm);
            case 32:
                return this.CreatePlainRecordCipher(context, 3);
            case 33:
                return this.CreatePlainRecordCipher(context, 4);
            default:
                throw new ShortCodeException(80);
        }
    }

    /// <summary>
    /// The reference goes to dpn together with this factory.
    /// </summary>
    public override IHeaderSource CreateKeyAgreement(ObjectReference reference)
    {
        return new dpn(this, reference);
    }

    /// <summary>
    /// Ids 29 and 30 get their own classes; every other id, unknown ones included, falls through to
    /// PackageContentCodec, which receives the whole IdBox.
    /// </summary>
    public override IDefaultsProvider CreateDigest(IdBox id)
    {
        int digestId = id.GetId();
        if (digestId == 29)
        {
            return new iks(this);
        }
        if (digestId != 30)
        {
            return new PackageContentCodec(this, id);
        }
        return new fm(this);
    }

    /// <summary>
    /// The curve parameters go straight to EciesCipherHandler together with this factory.
    /// </summary>
    public override CipherBase2 CreateMac(CurveParameters3 parameters)
    {
        return new EciesCipherHandler(this, parameters);
    }

    /// <summary>
    /// Builds a seeded byte provider: an accumulator over a type-4 object from CreateCipher is fed
    /// the caller's seed first and then fresh random bytes, so the output depends on both the seed
    /// and this factory's random source.
    /// </summary>
    public override CellLink CreateAead(byte[] seed)
    {
        int digestType = 4;
        IByteStream digest = this.CreateCipher(digestType);
        // The random part is twice the length KeyLength.brkl reports for type 4.
        byte[] array = new byte[2 * KeyLength.brkl(digestType)];
        this.RandomSource.NextBytes(array);
        amw accumulator = new amw(digest);
        accumulator.uoz(seed);
        accumulator.uoz(array);
        return new RandomBytesProvider(accumulator);
    }

    /// <summary>
    /// Returns true at the first codec whose code is 2055 or 2056; an empty list returns false.
    /// </summary>
    public override bool ContainsCurveName(IList<Codec> codecs)
    {
        foreach (Codec current in codecs)
        {
            int code = CodecHelper.GetCode(current);
            int value = code;
            if (value == 2055 || value == 2056)
            {
                return true;
            }
        }
        return false;
    }

    public override bool lmm(short[] values)
    {
        return false;
    }

    /// <summary>
    /// Inclusive range 1 through 8; 0 and 9 are rejected.
    /// </summary>
    public override bool IsSupportedKeySize(int value)
    {
        return value >= 1 && value <= 8;
    }

    /// <summary>
    /// Inclusive range 1 through 11 plus the single extra value 200.
    /// </summary>
    public override bool IsSupportedCurveSize(int value)
    {
        return (value >= 1 && value <= 11) || value == 200;
    }

    public override bool lmm()
    {
        return true;
    }

    public override bool lmn()
    {
        return true;
    }

    /// <summary>
    /// Accepts the same codes CreateBlockCipher handles. Codes 32 and 33 are routed through
    /// IsSupportedTagSize with 3 and 4, which its 1 to 5 range always accepts in this sealed class.
    /// </summary>
    public override bool IsSupportedBlockSize(int value)
    {
        switch (value)
        {
            case 0:
            case 7:
            case 8:
            case 9:
            case 10:
            case 11:
            case 12:
            case 13:
            case 14:
            case 15:
            case 16:
            case 17:
            case 18:
            case 19:
            case 20:
            case 21:
            case 22:
            case 23:
            case 24:
            case 25:
            case 26:
            case 27:
            case 28:
                return true;
            default:
                switch (value)
                {
                    case 32:
                        return this.IsSupportedTagSize(3);
                    case 33:
                        return this.IsSupportedTagSize(4);
                    default:
                        return false;
                }
        }
    }

    /// <summary>
    /// Inclusive range 4 through 7.
    /// </summary>
    public override bool IsSupportedRounds(int value)
    {
        return value >= 4 && value <= 7;
    }

    public override bool lmo()
    {
        return true;
    }

    public override bool IsSupportedTagSize(int value)
    {
        return value >= 1 && value <= 5;
    }

    /// <summary>
    /// Supported when any of the three fap checks accepts the value.
    /// </summary>
    public override bool IsSupportedAlgorithm(int value)
    {
        return fap.avls(value) || fap.avlt(value) || fap.avlw(value);
    }

    public override bool lmp()
    {
        return true;
    }

    /// <summary>
    /// Inclusive ranges 1 to 11 and 26 to 28; IsSupportedNamedCurve and IsSupportedProtocol both
    /// fall back to this check.
    /// </summary>
    public override bool IsSupportedCipherSuite(short value)
    {
        return (value >= 1 && value <= 11) || (value >= 26 && value <= 28);
    }

    /// <summary>
    /// Range and group codes are judged on the full code by IsSupportedProtocol. Other codecs are
    /// judged by their cali() value, and when calh() is 1 only the value 1 passes.
    /// </summary>
    public override bool IsSupportedNamedCurve(Codec codec)
    {
        int code = CodecHelper.GetCode(codec);
        if (CodecHelper.IsRangeCode(code) || CodecHelper.IsGroupCode(code))
        {
            return this.IsSupportedProtocol(code);
        }
        short suite = codec.cali();
        if (codec.calh() == 1)
        {
            return 1 == suite && this.IsSupportedCipherSuite(suite);
        }
        return this.IsSupportedCipherSuite(suite);
    }

    public override bool IsSupportedProtocol(int value)
    {
        // Codes 1800, 2308 to 2310 and 2321 to 2332 are accepted outright. Otherwise the low byte
        // decides, and when GetRecordSize reports 1 only a low byte of 1 passes; a value with
        // record size 1 and low byte 3 is rejected although 3 is in the suite range.
        if (value == 1800 || (value >= 2308 && value <= 2310) || (value >= 2321 && value <= 2332))
        {
            return true;
        }
        short lowByte = CodecHelper.GetLowByte(value);
        if (CodecHelper.GetRecordSize(value) == 1)
        {
            return 1 == lowByte && this.IsSupportedCipherSuite(lowByte);
        }
        return this.IsSupportedCipherSuite(lowByte);
    }

    public override bool lmq()
    {
        return true;
    }

    public override Decoder CombineSecrets(Decoder first, Decoder second)
    {
        // The raw bytes of both secrets, first then second, are merged by ArrayCopier.acrt into
        // the array for one new secret.
        byte[] bytes = ArrayCopier.acrt(first.ahkj(), second.ahkj());
        return this.CreateKeyMaterial(bytes);
    }

    public override Decoder CreateSecretFromBytes(byte[] data)
    {
        // The caller's array goes through ArrayCopier.acrp before it is wrapped.
        return this.CreateKeyMaterial(ArrayCopier.acrp(data));
    }

    public override Decoder CreateRandomSecret(CellFill version)
    {
        // 48 random bytes are drawn first; the buffer then goes with the version and offset 0 to
        // BinaryHelper3.bhlu before it is wrapped.
        byte[] array = new byte[48];
        this.RandomSource.NextBytes(array);
        BinaryHelper3.bhlu(version, array, 0);
        return this.CreateKeyMaterial(array);
    }

    /// <summary>
    /// Builds a new object from an existing one of the same type code. source must be the concrete
    /// class for that code, or the cast throws InvalidCastException. Codes match CreateCipher.
    /// </summary>
    public IByteStream CreateCipherFromState(int type, IByteStream source)
    {
        switch (type)
        {
            case 1:
                return new CipherFour((CipherFour)source);
            case 2:
                return new CipherThree((CipherThree)source);
            case 3:
                return new Sha224Digest((Sha224Digest)source);
            case 4:
                return new CipherTwo((CipherTwo)source);
            case 5:
                return new gef((gef)source);
            case 6:
                return new CipherOne((CipherOne)source);
            case 7:
                return new SecureRandom((SecureRandom)source);
            case 8:
                return new ConstantKeyDerivation((ConstantKeyDerivation)source);
            default:
                throw new ArgumentException(StringTable.xjd(-301607134) + type.ToString());
        }
    }

    /// <summary>
    /// Codes 1 to 8 each build one new object; any other code throws ArgumentException with the
    /// code appended to the message. CreateKeyWrapper, CreateAead and the agreement creators depend
    /// on this numbering.
    /// </summary>
    public IByteStream CreateCipher(int type)
    {
        switch (type)
        {
            case 1:
                return new CipherFour();
            case 2:
                return new CipherThree();
            case 3:
                return new Sha224Digest();
            case 4:
                return new CipherTwo();
            case 5:
                return new gef();
            case 6:
                return new CipherOne();
            case 7:
                return new SecureRandom();
            case 8:
                return new ConstantKeyDerivation();
            default:
                throw new ArgumentException(StringTable.xjd(-301607134) + type.ToString());
        }
    }

    /// <summary>
    /// The type code is stored with this factory in a new BufferView.
    /// </summary>
    public override IBlockStream2 CreateHashContext(int type)
    {
        return new BufferView(this, type);
    }

    /// <summary>
    /// Returns the engine for the block-mode codes of CreateBlockCipher. Paired codes such as 8 and
    /// 9, 12 and 13 or 22 and 23 share an engine class and differ only in the keyLength chosen by
    /// the caller. Codes 10 and 11 break out of the switch and, like every unlisted code, end at
    /// the ShortCodeException(80) below.
    /// </summary>
    protected BlockCipher2 CreateBlockCipherForMode(int algorithm)
    {
        switch (algorithm)
        {
            case 7:
                return this.CreateLegacyEngine();
            case 8:
            case 9:
                return this.CreatePrimaryEngine();
            case 10:
            case 11:
                break;
            case 12:
            case 13:
                return this.CreateAlternateEngine();
            case 14:
                return this.CreateFallbackEngine();
            default:
                switch (algorithm)
                {
                    case 22:
                    case 23:
                        return this.CreateLoaderEngine();
                    default:
                        if (algorithm == 28)
                        {
                            return this.CreateExtraEngine();
                        }
                        break;
                }
                break;
        }
        throw new ShortCodeException(80);
    }

    /// <summary>
    /// Engines used by block record ciphers reach them only through this fjv wrapper.
    /// </summary>
    protected BlockCipher2 WrapBlockCipher(BlockCipher2 engine)
    {
        return new fjv(engine);
    }

    protected BlockCipher2 CreateWrappedCipher(int algorithm)
    {
        return this.WrapBlockCipher(this.CreateBlockCipherForMode(algorithm));
    }

    /// <summary>
    /// Code 21: the two hrd transforms differ only in their direction flag. The last
    /// AeadRecordCipher argument is 2 here, 1 in the guarded builders and 3 in the adapted
    /// builders.
    /// </summary>
    protected tormenex CreateStreamRecordCipher(ViewAdapter context)
    {
        hrd encryptTransform = new hrd(true);
        hrd decryptTransform = new hrd(false);
        return new AeadRecordCipher(context, encryptTransform, decryptTransform, 32, 16, 2);
    }

    /// <summary>
    /// Each direction calls CreatePrimaryDecompressor on its own, and the true flag marks the
    /// encrypt side.
    /// </summary>
    protected AeadRecordCipher CreateGuardedRecordCipher(ViewAdapter context, int keyLength, int tagLength)
    {
        GuardedTransform encryptTransform = new GuardedTransform(this.CreatePrimaryDecompressor(), true);
        GuardedTransform decryptTransform = new GuardedTransform(this.CreatePrimaryDecompressor(), false);
        return new AeadRecordCipher(context, encryptTransform, decryptTransform, keyLength, tagLength, 1);
    }

    /// <summary>
    /// Adapted builders wrap a compression channel per direction and pass 3 as the last argument;
    /// only the engine source differs among them.
    /// </summary>
    protected AeadRecordCipher CreatePrimaryAdaptedCipher(ViewAdapter context, int keyLength, int tagLength)
    {
        CryptoTransformAdapter encryptTransform = new CryptoTransformAdapter(this.CreatePrimaryChannel(), true);
        CryptoTransformAdapter decryptTransform = new CryptoTransformAdapter(this.CreatePrimaryChannel(), false);
        return new AeadRecordCipher(context, encryptTransform, decryptTransform, keyLength, tagLength, 3);
    }

    protected AeadRecordCipher CreateLoaderAdaptedCipher(ViewAdapter context, int keyLength, int tagLength)
    {
        CryptoTransformAdapter encryptTransform = new CryptoTransformAdapter(this.CreateLoaderChannel(), true);
        CryptoTransformAdapter decryptTransform = new CryptoTransformAdapter(this.CreateLoaderChannel(), false);
        return new AeadRecordCipher(context, encryptTransform, decryptTransform, keyLength, tagLength, 3);
    }

    protected AeadRecordCipher CreateAlternateAdaptedCipher(ViewAdapter context, int keyLength, int tagLength)
    {
        CryptoTransformAdapter encryptTransform = new CryptoTransformAdapter(this.CreateAlternateChannel(), true);
        CryptoTransformAdapter decryptTransform = new CryptoTransformAdapter(this.CreateAlternateChannel(), false);
        return new AeadRecordCipher(context, encryptTransform, decryptTransform, keyLength, tagLength, 3);
    }

    /// <summary>
    /// Both directions wrap their own engine for the algorithm, and both MACs come from
    /// CreateChannelFor, so the context's signature flag decides the MAC kind for reading and
    /// writing alike.
    /// </summary>
    protected tormenex CreateBlockRecordCipher(ViewAdapter context, int algorithm, int keyLength, int macAlgorithm)
    {
        uu encryptCipher = new uu(this.CreateWrappedCipher(algorithm), true);
        uu decryptCipher = new uu(this.CreateWrappedCipher(algorithm), false);
        IExtendedChannel writeMac = this.CreateChannelFor(context, macAlgorithm);
        IExtendedChannel readMac = this.CreateChannelFor(context, macAlgorithm);
        return new hix(context, encryptCipher, decryptCipher, writeMac, readMac, keyLength);
    }

    /// <summary>
    /// Code 26: the guarded layout over the extra engine, with keyLength and tagLength both fixed
    /// at 16.
    /// </summary>
    protected AeadRecordCipher CreateEcbCipher(ViewAdapter context)
    {
        GuardedTransform encryptTransform = new GuardedTransform(this.CreateExtraDecompressor(), true);
        GuardedTransform decryptTransform = new GuardedTransform(this.CreateExtraDecompressor(), false);
        return new AeadRecordCipher(context, encryptTransform, decryptTransform, 16, 16, 1);
    }

    /// <summary>
    /// Code 27: the adapted layout over the extra engine with fixed 16 and 16.
    /// </summary>
    protected AeadRecordCipher CreateExtraAdaptedCipher(ViewAdapter context)
    {
        CryptoTransformAdapter encryptTransform = new CryptoTransformAdapter(this.CreateExtraChannel(), true);
        CryptoTransformAdapter decryptTransform = new CryptoTransformAdapter(this.CreateExtraChannel(), false);
        return new AeadRecordCipher(context, encryptTransform, decryptTransform, 16, 16, 3);
    }

    /// <summary>
    /// Codes 32 and 33 arrive here with 3 and 4, which CreateEncodedPoint accepts since its range
    /// is 1 to 5.
    /// </summary>
    protected jhb CreatePlainRecordCipher(ViewAdapter context, int macAlgorithm)
    {
        return new jhb(context, this.CreateEncodedPoint(macAlgorithm), this.CreateEncodedPoint(macAlgorithm));
    }

    /// <summary>
    /// Both layers get MACs from CreateChannelFor, so the context's signature flag picks their
    /// kind.
    /// </summary>
    protected TwoLayerCipher CreateTwoLayerCipher(ViewAdapter context, int macAlgorithm)
    {
        return new TwoLayerCipher(context, this.CreateChannelFor(context, macAlgorithm), this.CreateChannelFor(context, macAlgorithm));
    }

    /// <summary>
    /// Unlike the other engine methods this one does not construct directly; the engine comes from
    /// ConfigSource.thz().
    /// </summary>
    protected BlockCipher2 CreatePrimaryEngine()
    {
        return ConfigSource.thz();
    }

    protected BlockCipher2 CreateLoaderEngine()
    {
        return new DefaultLoader();
    }

    protected BlockCipher2 CreateAlternateEngine()
    {
        return new cej();
    }

    protected BlockCipher2 CreateLegacyEngine()
    {
        return new afe();
    }

    protected BlockCipher2 CreateFallbackEngine()
    {
        return new ksp();
    }

    protected BlockCipher2 CreateExtraEngine()
    {
        return new izg();
    }

    protected IDecompressor CreateDecompressor(BlockCipher2 engine)
    {
        return new IDecompressor(engine);
    }

    protected ICompressionChannel CreateCompressionChannel(BlockCipher2 engine)
    {
        return new iil(engine);
    }

    protected IDecompressor CreatePrimaryDecompressor()
    {
        return this.CreateDecompressor(this.CreatePrimaryEngine());
    }

    protected ICompressionChannel CreatePrimaryChannel()
    {
        return this.CreateCompressionChannel(this.CreatePrimaryEngine());
    }

    protected ICompressionChannel CreateLoaderChannel()
    {
        return this.CreateCompressionChannel(this.CreateLoaderEngine());
    }

    protected ICompressionChannel CreateAlternateChannel()
    {
        return this.CreateCompressionChannel(this.CreateAlternateEngine());
    }

    protected IDecompressor CreateExtraDecompressor()
    {
        return this.CreateDecompressor(this.CreateExtraEngine());
    }

    protected ICompressionChannel CreateExtraChannel()
    {
        return this.CreateCompressionChannel(this.CreateExtraEngine());
    }

    public override IExtendedChannel CreateEncodedPoint(int macAlgorithm)
    {
        // Mac codes 1 to 5 are translated by KeyLength.brki into the type code
        // CreateEncodedPointFromKey expects; other codes throw ArgumentException with the code
        // appended.
        if (macAlgorithm >= 1 && macAlgorithm <= 5)
        {
            return this.CreateEncodedPointFromKey(KeyLength.brki(macAlgorithm));
        }
        throw new ArgumentException(StringTable.xjd(-301607162) + macAlgorithm.ToString());
    }

    public override IExtendedChannel CreateEncodedPointFromKey(int type)
    {
        // The type goes straight to CreateCipher, so codes outside 1 to 8 throw there.
        return new jsb(new StreamCodec(this.CreateCipher(type)));
    }

    /// <summary>
    /// Mac codes 1 to 5 map to CreateCipher types 1, 2, 4, 5 and 6, skipping type 3; mac code 3
    /// therefore builds on type 4.
    /// </summary>
    protected IExtendedChannel CreateKeyWrapper(int macAlgorithm)
    {
        switch (macAlgorithm)
        {
            case 1:
                return new ecf(this.CreateCipher(1));
            case 2:
                return new ecf(this.CreateCipher(2));
            case 3:
                return new ecf(this.CreateCipher(4));
            case 4:
                return new ecf(this.CreateCipher(5));
            case 5:
                return new ecf(this.CreateCipher(6));
            default:
                throw new ShortCodeException(80);
        }
    }

    /// <summary>
    /// Both branches accept mac codes 1 to 5 but fail differently on others: CreateKeyWrapper
    /// throws ShortCodeException, CreateEncodedPoint throws ArgumentException.
    /// </summary>
    protected IExtendedChannel CreateChannelFor(ViewAdapter context, int macAlgorithm)
    {
        if (SignatureVerifier.HasSignatureFlag(context))
        {
            return this.CreateKeyWrapper(macAlgorithm);
        }
        return this.CreateEncodedPoint(macAlgorithm);
    }

    public override IModularExponentiator CreateDsaSigner(DomainParameters2 parameters)
    {
        // bgcw() must return at least two values; the first two form the pair, and the agreement
        // gets a type-2 object from CreateCipher and this factory's random source.
        Org.BouncyCastle.Math.BigInteger[] values = parameters.bgcw();
        BigIntPair pubPoint = new BigIntPair(values[0], values[1]);
        MqvAgreement agreement = new MqvAgreement();
        agreement.InitializeFromKeyPair(pubPoint, this.CreateCipher(2), this.RandomSource);
        return new CipherAdapter(agreement);
    }

    public override IModulusHolder CreateDsaVerifier(DomainParameters2 parameters, Org.BouncyCastle.Math.BigInteger privateValue)
    {
        // Same pair construction as CreateDsaSigner, with the caller's private value added to the
        // initialization.
        Org.BouncyCastle.Math.BigInteger[] values = parameters.bgcw();
        BigIntPair pointQ = new BigIntPair(values[0], values[1]);
        KeyAgreementState state = new KeyAgreementState();
        state.InitializeFromKeyPair(pointQ, privateValue, this.CreateCipher(2), this.RandomSource);
        return new btg(state);
    }

    public override ISecretDeriver CreateEcdsaSigner(DomainParameters2 parameters)
    {
        // Only the first two bgcw() values are used, with a type-2 object from CreateCipher; no
        // random source is passed here.
        Org.BouncyCastle.Math.BigInteger[] values = parameters.bgcw();
        DiffieHellmanAgreement agreement = new DiffieHellmanAgreement();
        agreement.Initialize(values[0], values[1], this.CreateCipher(2));
        return new AgreementCalculator(agreement);
    }

    public override Decoder CreateRandomBytes(int type)
    {
        // The new array's length comes from KeyLength.brkl for the given type.
        return this.CreateKeyMaterial(new byte[KeyLength.brkl(type)]);
    }
}
