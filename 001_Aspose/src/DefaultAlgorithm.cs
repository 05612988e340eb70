/// <summary>
/// Keeps a private key set by Assign and uses it in Derive to combine a peer DhPublicKey2 with it
/// through cjla modulo the prime. Assign must run first, because Derive throws
/// InvalidOperationException while privateKey is null. Derive throws ArgumentException when the
/// peer's parameters differ from the stored ones, or when its public value is null or outside the
/// open range from cjkc to prime.cjlp(cjkc). It throws InvalidOperationException when the result
/// equals cjkc.
/// </summary>
internal sealed class DefaultAlgorithm : IBigValueStore {
    private BigIntKeyParameters privateKey;
    private DsaParameters parameters;
    public DefaultAlgorithm() : base() {
    }
    public void Assign(CipherParameters c) {
        BigIntKeyParameters e = KeyConverter2.akhe(c) as BigIntKeyParameters;
        if (e == null) {
            throw new System.ArgumentException(StringTable.xjd(-301761081));
        }
        privateKey = e;
        parameters = privateKey.GetSource();
    }
    public int Version() {
        // Rounds cjlc of the prime up to whole bytes; for example, 1025 gives 129.
        return (privateKey.GetSource().GetPrime().cjlc() + 7) / 8;
    }
    public Org.BouncyCastle.Math.BigInteger Derive(CipherParameters c) {
        if (privateKey == null) {
            throw new System.InvalidOperationException(StringTable.xjd(-301761271));
        }
        DhPublicKey2 i = (DhPublicKey2)c;
        if (!i.GetSource().Equals((object)parameters)) {
            throw new System.ArgumentException(StringTable.xjd(-301761135));
        }
        Org.BouncyCastle.Math.BigInteger e = parameters.GetPrime();
        Org.BouncyCastle.Math.BigInteger g = i.GetPublicValue();
        if (g == null || g.CompareTo(Org.BouncyCastle.Math.BigInteger.cjkc) <= 0 || g.CompareTo(e.cjlp(Org.BouncyCastle.Math.BigInteger.cjkc)) >= 0) {
            throw new System.ArgumentException(StringTable.xjd(-301761177));
        }
        Org.BouncyCastle.Math.BigInteger o = g.cjla(privateKey.GetValue(), e);
        if (o.Equals(Org.BouncyCastle.Math.BigInteger.cjkc)) {
            throw new System.InvalidOperationException(StringTable.xjd(-301761061));
        }
        return o;
    }
}
