/*
 * Holds a seed, domain, secret value and salt; seed and salt pass through ArrayCopier.Clone on
 * construction, while the getters return the stored references directly.
 */
using Org.BouncyCastle.Math;

internal sealed class KeyMaterial2
{
    protected byte[] Seed;
    
    protected DomainParameters2 Domain;
    
    protected BigInteger SecretValue;
    
    protected byte[] Salt;
    
    /// <summary>
    /// Domain and secret value are stored exactly as given.
    /// </summary>
    public KeyMaterial2(byte[] seed, DomainParameters2 domain, BigInteger secretValue, byte[] salt) {
        this.Seed = ArrayCopier.Clone(seed);
        this.Domain = domain;
        this.SecretValue = secretValue;
        this.Salt = ArrayCopier.Clone(salt);
    }
    
    public DomainParameters2 GetDomain() {
        return this.Domain;
    }
    
    public byte[] GetSeed() {
        return this.Seed;
    }
    
    public byte[] GetSalt() {
        return this.Salt;
    }
    
    public BigInteger GetSecretValue() {
        return this.SecretValue;
    }
}
