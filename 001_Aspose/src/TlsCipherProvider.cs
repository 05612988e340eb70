/// <summary>
/// Base for a TLS component that picks a factory by the numeric code from uex.mud().afmv() and
/// filters a fixed cipher suite list. Subclasses override the four Create methods. Any method not
/// overridden, and any unknown code, throw ShortCodeException with code 80.
/// </summary>
internal abstract class TlsCipherProvider : alq
{
    public TlsCipherProvider(em context) : base(context)
    {}

    /// <summary>
    /// Fixed list of 23 suite ids that GetCipherSuites combines with adgz() through
    /// BinaryHelper3.bhlu.
    /// </summary>
    private static readonly int[] SupportedCipherSuites = new int[23] { 4866, 4865, 4867, 49200, 49199, 52392, 49192, 49191, 49172, 49171, 159, 158, 52394, 107, 103, 57, 51, 157, 156, 61, 60, 53, 47 };

    protected virtual ICipherStream CreateCertificateSuite()
    {
        throw new ShortCodeException((short)80);
    }

    protected virtual ICipherStream CreateKeyExchangeSuite()
    {
        throw new ShortCodeException((short)80);
    }

    protected virtual IMessageSigner CreateAlertSuite()
    {
        throw new ShortCodeException((short)80);
    }

    protected virtual ICipherStream CreateFinishedSuite()
    {
        throw new ShortCodeException((short)80);
    }

    protected override int[] GetCipherSuites()
    {
        return BinaryHelper3.bhlu(adgz(), SupportedCipherSuites);
    }

    public override ISourceAdapter CreateHandshakeMessage()
    {
        // Codes 5 and 19 share the finished factory. Each other listed code maps to exactly one
        // factory.
        switch (uex.mud().afmv())
        {
            case 3:
                return CreateCertificateSuite();
            case 17:
                return CreateKeyExchangeSuite();
            case 5:
            case 19:
                return CreateFinishedSuite();
            case 1:
                return CreateAlertSuite();
            default:
                throw new ShortCodeException((short)80);
        }
    }
}
