/*
 * Runs one key agreement exchange. GetBlob creates a fresh key pair and returns its encoded public
 * key. SetBlob decodes the peer's key. Encoder combines the right element of the pair with the
 * peer's key.
 */
using System.Text;

internal class DataBlobAdapter : Content
{
    protected readonly KeyAgreementProvider Source;

    protected OperandPair Descriptor;

    protected DhPublicKey2 BlobHandle;

    public DataBlobAdapter(KeyAgreementProvider source)
    {
        this.Source = source;
    }

    public byte[] GetBlob()
    {
        this.Descriptor = this.Source.GenerateKeyPair();
        return this.Source.EncodePublicKey((DhPublicKey2)this.Descriptor.GetLeft());
    }

    public void SetBlob(byte[] data)
    {
        this.BlobHandle = this.Source.DecodePublicKey(data);
    }

    /// <summary>
    /// Until GetBlob has run, Descriptor is null and this call throws a NullReferenceException.
    /// </summary>
    public Decoder Encoder()
    {
        return this.Source.CalculateAgreement((BigIntKeyParameters)this.Descriptor.GetRight(), this.BlobHandle);
    }
}
