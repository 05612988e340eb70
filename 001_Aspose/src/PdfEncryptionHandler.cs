internal sealed partial class PdfEncryptionHandler : FontMetricsBase
{
    /// <summary>
    /// The handler registers itself with the writer before its options and key info are set. The
    /// key info is built from the document's file identifier.
    /// </summary>
    internal PdfEncryptionHandler(PdfWriter writer, Aspose.Cells.Rendering.PdfSecurity.PdfSecurityOptions options)
        : base(writer.GetContext())
    {
        this.writer = writer;
        writer.SetEncryption(this);
        this.options = options;
        this.keyInfo = this.CreateKeyInfo(writer.GetContext().GetDocumentInfo().GetFileId());
    }

    private readonly Aspose.Cells.Rendering.PdfSecurity.PdfSecurityOptions options;

    private readonly PdfWriter writer;

    private DigestState digest = new DigestState();

    /// <summary>
    /// documentId, encryptionKey, keyLength, revision and objectKey are left unset by the
    /// constructor.
    /// </summary>
    private byte[] documentId;

    private byte[] cipherState = new byte[256];

    private byte[] ownerKey = new byte[32];

    /// <summary>
    /// ownerKey and userKey are 32 bytes each, the same length as passwordPadding.
    /// </summary>
    private byte[] userKey = new byte[32];

    /// <summary>
    /// A static 32-byte table shared by all instances.
    /// </summary>
    private static byte[] passwordPadding = new byte[]
    {
        40,
        191,
        78,
        94,
        78,
        117,
        138,
        65,
        100,
        0,
        78,
        86,
        255,
        250,
        1,
        8,
        46,
        46,
        0,
        182,
        208,
        104,
        62,
        128,
        47,
        12,
        169,
        254,
        100,
        83,
        105,
        122
    };

    private byte[] encryptionKey;

    private int keyLength;

    private int revision;

    private PdfEncryptionHandler.KeyInfo keyInfo;

    private byte[] objectKey;
}
