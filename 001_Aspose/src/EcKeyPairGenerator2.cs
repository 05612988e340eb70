/*
 * Generates elliptic-curve key pairs. SetScope must run first: it fixes the curve domain, either
 * taken from key parameters or looked up by strength, and sets the random source. Scope then draws
 * a private scalar by rejection sampling. It multiplies the curve generator by that scalar to get
 * the public point and returns both keys as a pair tagged with the algorithm name.
 */
using System;
using Org.BouncyCastle.Math;

internal sealed class EcKeyPairGenerator2 : IScopeHolder
{
    private readonly string algorithm;
    
    private EcDomain2 parameters;
    
    private RandomSource3 random;
    
    public EcKeyPairGenerator2() : this(StringTable.GetString(-301454110)) {
    }
    
    /// <summary>
    /// A null name throws; otherwise the name is stored as returned by the shared algorithm-name
    /// check.
    /// </summary>
    public EcKeyPairGenerator2(string algorithm) {
        if (algorithm == null) {
            throw new ArgumentNullException(StringTable.GetString(-301795603));
        }
        this.algorithm = NamedItemBase.VerifyAlgorithmName(algorithm);
    }
    
    public void SetScope(RecordBase3 settings) {
        if (settings is EcKeyParameters) {
            this.parameters = ((EcKeyParameters)settings).GetParameters();
        }
        else {
            // Only the strengths 192, 224, 239, 256, 384 and 521 map to a curve; any other value
            // throws.
            int strength = settings.GetStrength();
            ObjectIdentifier oid;
            switch (strength) {
                case 192: {
                    oid = AttributeKeyProvider.Curve192Oid;
                    break;
                }
                case 224: {
                    oid = OidRegistry.RegistryOid25;
                    break;
                }
                case 239: {
                    oid = AttributeKeyProvider.Curve239Oid;
                    break;
                }
                case 256: {
                    oid = AttributeKeyProvider.Curve256Oid;
                    break;
                }
                case 384: {
                    oid = OidRegistry.RegistryOid26;
                    break;
                }
                case 521: {
                    oid = OidRegistry.RegistryOid27;
                    break;
                }
                default: {
                    throw new InvalidDepthException(StringTable.GetString(-301795622));
                }
            }
            this.parameters = KeyParameters2.FromParameters(oid);
        }
        this.random = QueryFactory.Create(settings.GetRandom());
    }
    
    public OperandPair Scope() {
        // Before SetScope has run, parameters is still null and this call throws.
        BigInteger privateValue = GeneratePrivateValue(this.parameters.GetOrder(), this.random);
        EcDomain privateKey = new EcDomain(this.algorithm, privateValue, this.parameters);
        return new OperandPair(CreateKeyPair(privateKey, this.CreateRandomSource()), privateKey);
    }
    
    protected IMultiplier CreateRandomSource() {
        return new SecureRandomSource();
    }
    
    private static BigInteger GeneratePrivateValue(BigInteger order, RandomSource3 random) {
        // Candidates need a NAF weight of at least a quarter of the order's bit length, e.g. 64
        // for a 256-bit order.
        int minWeight = order.GetBitLength() >> 2;
        BigInteger value;
        do {
            value = new BigInteger(order.GetBitLength(), random);
        } while (value.CompareTo(BigInteger.One) < 0 || value.CompareTo(order) >= 0 || BigIntegerUtil.GetNafWeight(value) < minWeight);
        return value;
    }
    
    internal static NamedReference CreateKeyPair(EcDomain privateKey) {
        return CreateKeyPair(privateKey, new SecureRandomSource());
    }
    
    /// <summary>
    /// Public point = generator × private value, computed by the given multiplier; the result keeps
    /// the private key's algorithm name and domain.
    /// </summary>
    private static NamedReference CreateKeyPair(EcDomain privateKey, IMultiplier multiplier) {
        EcDomain2 domain = privateKey.GetParameters();
        IPoint point = multiplier.Multiply(domain.GetGenerator(), privateKey.GetPrivateValue());
        return new NamedReference(privateKey.GetAlgorithmName(), point, domain);
    }
}
