/*
 * Wraps a certificate structure (BoundRangeWrapper) and answers each CertificateBase query by
 * reading from it. The byte-array constructor converts the bytes with aatf first. Wrap either
 * reuses an existing wrapper or rebuilds one from the source's encoded bytes.
 */
using Org.BouncyCastle.Math;

internal sealed class CertificateWrapper3 : CertificateBase {
    protected readonly BoundRangeWrapper certificate;

    public CertificateWrapper3(CryptoFactory2 factory, byte[] array):this(factory, aatf(array)) {
    }

    public CertificateWrapper3(CryptoFactory2 factory, BoundRangeWrapper source) : base(factory, source.GetColor()) {
        this.certificate = source;
    }

    /// <summary>
    /// Returns the same object when the source already is a CertificateWrapper3, so no re-encoding
    /// happens in that case.
    /// </summary>
    public static CertificateWrapper3 Wrap(CryptoFactory2 factory, CertificateSource source) {
        return (source is CertificateWrapper3) ? ((CertificateWrapper3) source) : new CertificateWrapper3(factory, source.GetEncoded());
    }

    public BoundRangeWrapper GetSource() {
        return this.certificate;
    }

    public override byte[] GetEncoded() {
        return this.certificate.ToBytesOf(StringTable.xjd(-301979465));
    }

    public override byte[] GetEncoded(ObjectIdentifier oid) {
        OrderedKeyMap extensions = this.certificate.GetProtection();
        if (extensions != null) {
            // Returns null when the certificate has no extension map or the map has no record for
            // oid.
            CertificateRecord record = extensions.xxp(oid);
            if (record != null) {
                return ArrayCopier.acrp(record.arlg().annh());
            }
        }
        return null;
    }

    public override BigInteger SerialNumber() {
        return this.certificate.GetFormat().axfv();
    }

    public override string Issuer() {
        return this.certificate.GetOptions().audc().ausi();
    }

    public override WritableContent GetPublicKeyInfo() {
        return this.certificate.GetOptions().audd();
    }

    protected override bool CheckKeyUsage(int usage) {
        OrderedKeyMap extensions = this.certificate.GetProtection();
        if (extensions != null) {
            KeyUsageExtension keyUsage = KeyUsageExtension.txj(extensions);
            // Only the first byte of the key-usage bits is checked, and every bit in usage must be
            // set there. For example, first byte 0xA0 with usage 0x80 gives 0x80, so the check
            // passes; usage 0x40 gives 0, so it fails. With no extensions or no key-usage
            // extension, the check passes.
            if (keyUsage != null && ((keyUsage.atmq()[0] & 0xFF) & usage) != usage) {
                return false;
            }
        }
        return true;
    }
}
