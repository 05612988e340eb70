/// <summary>
/// Wraps a three-part certificate structure and answers questions about its contents. The structure
/// is parsed from a stream or byte array, or passed in directly. The constructor reads both
/// validity bounds once from the first part and caches them, so every later validity check compares
/// against those cached times. A signature check first requires the second part to equal the
/// identifier held in the first part. It then verifies the first part against the third part using
/// a verifier built from the second part and a caller's key. Equality and hashing defer entirely to
/// the wrapped structure.
/// </summary>
internal sealed class CertificateWrapper2 : KeyedSetProvider {
    private readonly TripleKeyHolder certificate;

    private readonly System.DateTime notBefore;

    private readonly System.DateTime notAfter;

    public CertificateWrapper2(System.IO.Stream encoded)
        : this(ReadStructure(encoded)) {
    }

    /// <summary>
    /// The array is wrapped in a read-only MemoryStream and then goes through the same parse path
    /// as a stream.
    /// </summary>
    public CertificateWrapper2(byte[] encoded)
        : this((System.IO.Stream)new System.IO.MemoryStream(encoded, false)) {
    }

    public CertificateWrapper2(TripleKeyHolder x509CertStructure) {
        this.certificate = x509CertStructure;
        try {
            // A failure reading either bound is rethrown as an IOException that keeps the original
            // as its inner exception.
            this.notAfter = x509CertStructure.GetFirstPart().aygl().bhry().qjn();
            this.notBefore = x509CertStructure.GetFirstPart().aygl().bhrx().qjn();
        } catch (System.Exception e) {
            throw new System.IO.IOException(StringTable.xjd(-301636781), e);
        }
    }

    /// <summary>
    /// An IOException passes through unchanged, and any other failure is wrapped, so callers only
    /// ever see IOException from parsing.
    /// </summary>
    private static TripleKeyHolder ReadStructure(System.IO.Stream data) {
        try {
            return TripleKeyHolder.FromObject(BinaryObject.ReadFrom(data));
        } catch (System.IO.IOException) {
            throw;
        } catch (System.Exception e) {
            throw new System.IO.IOException(StringTable.xjd(-301637458), e);
        }
    }

    public TripleKeyHolder GetHolder() {
        return this.certificate;
    }

    public int GetVersion() {
        // The stored value is one less than the reported version, so a stored 2 is returned as 3.
        return this.certificate.GetFirstPart().aygg().axfx() + 1;
    }

    public Org.BouncyCastle.Math.BigInteger GetSerialNumber() {
        return this.certificate.GetFirstPart().aygh().axfv();
    }

    public CertificateHolder GetIssuer() {
        return new CertificateHolder((Asn1Collection)this.certificate.GetFirstPart().aygi().Open());
    }

    public dhn GetSubject() {
        return new dhn(this.certificate.GetFirstPart().aygj());
    }

    public System.DateTime GetNotBefore() {
        return this.notBefore;
    }

    public System.DateTime GetNotAfter() {
        return this.notAfter;
    }

    public bool[] GetKeyUsage() {
        var keyUsage = this.certificate.GetFirstPart().aygn();
        if (keyUsage != null) {
            var array = keyUsage.atmq();
            // The flag count is eight per byte, less the value from aqvs; two bytes with aqvs 7
            // give 9 flags.
            var array2 = new bool[array.Length * 8 - keyUsage.aqvs()];
            for (var i = 0; i != array2.Length; i++) {
                // Bits are read most significant first, so flag 0 is mask 0x80 of byte 0 and flag
                // 9 is mask 0x40 of byte 1.
                array2[i] = (array[i / 8] & (128 >> (i % 8))) != 0;
            }

            return array2;
        }

        return null;
    }

    public bool IsValidNow() {
        return this.IsValidAt(System.DateTime.UtcNow);
    }

    public bool IsValidAt(System.DateTime time) {
        // Both bounds are inclusive: a time equal to notAfter or to notBefore counts as valid.
        return time.CompareTo(this.GetNotBefore()) >= 0 && !(time.CompareTo(this.GetNotAfter()) > 0);
    }

    public void CheckValidityNow() {
        this.CheckValidityAt(System.DateTime.UtcNow);
    }

    public void CheckValidityAt(System.DateTime time) {
        // This uses the same inclusive bounds as IsValidAt, and the exception message ends with
        // the bound that was crossed.
        if (time.CompareTo(this.GetNotAfter()) > 0) {
            throw new DateRangeException(StringTable.xjd(-301635218) + this.GetNotAfter());
        }

        if (time.CompareTo(this.GetNotBefore()) < 0) {
            throw new PatchException(StringTable.xjd(-301635256) + this.GetNotBefore());
        }
    }

    public FunctionWrapper GetPublicKey() {
        return this.certificate.GetSecondPart();
    }

    public byte[] GetDerEncoding() {
        return this.certificate.GetThirdPartBytes();
    }

    public bool IsSignatureValid(FlagOperand publicKey) {
        return this.VerifySignature(new SourceReader(this.certificate.GetSecondPart(), publicKey));
    }

    public bool IsSignatureValid(cvw key) {
        return this.VerifySignature(key.aidc(this.certificate.GetSecondPart()));
    }

    public void CheckSignature(FlagOperand publicKey) {
        this.CheckSignatureCore(new SourceReader(this.certificate.GetSecondPart(), publicKey));
    }

    public void CheckSignature(cvw key) {
        this.CheckSignatureCore(key.aidc(this.certificate.GetSecondPart()));
    }

    protected void CheckSignatureCore(gev signature) {
        if (!this.VerifySignature(signature)) {
            throw new CustomException(StringTable.xjd(-301634411));
        }
    }

    protected bool VerifySignature(gev signature) {
        var info = this.certificate.GetFirstPart();
        // A mismatch throws ParseException instead of returning false, so both IsSignatureValid
        // and CheckSignature can throw.
        if (!this.certificate.GetSecondPart().Equals(info.aygk())) {
            throw new ParseException(StringTable.xjd(-301637377));
        }

        // The first part is the signed content and the third part supplies the signature bytes.
        var result = ConversionHelper2.bqbh(signature, (WritableContent)info, this.certificate.GetThirdPart());
        return result;
    }

    public byte[] GetEncoding() {
        return this.certificate.ToBytes();
    }

    protected override OrderedKeyMap GetNameSource() {
        return this.certificate.GetFirstPart().aygo();
    }

    /// <summary>
    /// Every matching extension is kept in order, including duplicates, and null rather than an
    /// empty array means none matched.
    /// </summary>
    public cqs[] GetExtensionsByOid(string oid) {
        var extensions = this.certificate.GetFirstPart().aygm();
        var list = new System.Collections.Generic.List<cqs>();
        for (var i = 0; i != extensions.Count; i++) {
            var x509Extension = new cqs(extensions[i]);
            if (x509Extension.ahao().Equals(oid)) {
                list.Add(x509Extension);
            }
        }

        if (list.Count < 1) {
            return null;
        }

        return list.ToArray();
    }

    public override bool Equals(object obj) {
        if (obj == (object)this) {
            return true;
        }

        if (!(obj is CertificateWrapper2)) {
            return false;
        }

        var anotherCert = (CertificateWrapper2)obj;
        return this.certificate.Equals((object)anotherCert.certificate);
    }

    public override int GetHashCode() {
        return this.certificate.GetHashCode();
    }
}
