/// <summary>
/// Holds encoded bytes, a hash, a validity flag, a certificate and a version. All five are fixed by
/// the constructor and read back through getters.
/// </summary>
internal sealed class EncodedSampleSet : ISecurityInfo
{
    public EncodedSampleSet(byte[] a, byte[] b, bool c, SecurityCertificate d, int e)
    {
        // The arrays are kept by reference, so the getters return the caller's own instances.
        encodedData = a;
        hash = b;
        // The flag is taken as given; nothing here compares the hash with the data.
        isValid = c;
        certificate = d;
        version = e;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public byte[] GetEncodedData()
    {
        return encodedData;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public byte[] GetHash()
    {
        return hash;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public bool IsValid()
    {
        return isValid;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public SecurityCertificate GetCertificate()
    {
        return certificate;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public int GetVersion()
    {
        return version;
    }

    private readonly byte[] encodedData;

    private readonly byte[] hash;

    private readonly bool isValid;

    private readonly SecurityCertificate certificate;

    private readonly int version;
}
