/// <summary>
/// Supplies cipher suites, signature algorithms and a certificate handle to the alq handshake base.
/// SetExtensions stores key bytes taken from the extensions, and ReadCertificateKey later loads
/// them through the injected key factory. The handle is therefore set only if SetExtensions ran
/// first with a key present.
/// </summary>
internal sealed class HandshakeState : alq
{
    protected readonly gnu keyFactory;
    protected byte[] certificateKey;
    protected KeyMaterial2 certificateHandle;

    public HandshakeState(em settings, gnu keyFactory)
        : base(settings)
    {
        this.keyFactory = keyFactory;
    }

    private static readonly int[] supportedCipherSuites = new int[] { 49186, 49183, 49185, 49182, 49184, 49181 };

    protected ICipherStream BuildSignatureStep()
    {
        throw new ShortCodeException((short)80);
    }

    protected ICipherStream BuildFinishedStep()
    {
        throw new ShortCodeException((short)80);
    }

    protected override CellFill[] GetSignatureAlgorithms()
    {
        return CellFill.arcj.ardi();
    }

    protected override int[] GetCipherSuites()
    {
        // Passes adgz() and the fixed six-value list to bhlu.
        return BinaryHelper3.bhlu(this.adgz(), HandshakeState.supportedCipherSuites);
    }

    public override void SetExtensions(System.Collections.Generic.IDictionary<int, byte[]> extensions)
    {
        base.SetExtensions(extensions);
        this.certificateKey = KeyConverter.LoadValue(extensions);
    }

    public override int ReadCertificateKey()
    {
        int result = base.ReadCertificateKey();
        // Only a result accepted by IsValidCode needs a handle. A stored key is loaded first, and
        // if no handle exists from this load or an earlier one, code 115 is thrown. Other results
        // pass through unchanged.
        if (KeyConverter.IsValidCode(result))
        {
            if (this.certificateKey != null)
            {
                this.certificateHandle = this.keyFactory.Load(this.certificateKey);
            }
            if (this.certificateHandle == null)
            {
                throw new ShortCodeException((short)115);
            }
        }
        return result;
    }

    public override ISourceAdapter CreateKeyExchange()
    {
        // 21 yields null, 22 and 23 go to the two builders, and any other value throws code 80.
        switch (uex.mud().afmv())
        {
            case 21:
                return null;
            case 22:
                return this.BuildSignatureStep();
            case 23:
                return this.BuildFinishedStep();
            default:
                throw new ShortCodeException((short)80);
        }
    }

    public override KeyMaterial2 GetCertificateHandle()
    {
        return this.certificateHandle;
    }
}
