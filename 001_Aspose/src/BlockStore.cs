/// <summary>
/// Hands out increasing integer ids and passes requests for writer-level services on to the
/// PdfWriter given at construction. It also keeps an owner slot that is set separately. Each Get
/// method returns whatever the host writer's matching accessor returns at call time, so results
/// follow the writer's current state rather than a snapshot.
/// </summary>
internal sealed class BlockStore {
    private int counter;
    [FieldFlag]
    private PdfWriter writer;
    private PdfGraphicsWriter owner;
    public BlockStore(PdfWriter host) {
        writer = host;
    }
    /// <summary>
    /// Returns 1 on the first call and one more on each later call, so this instance never repeats
    /// an id.
    /// </summary>
    internal int NextId() {
        BlockStore self = this;
        int next = counter + 1;
        self.counter = next;
        return next;
    }
    internal PdfOptions GetKeyStore() {
        return writer.GetOptions();
    }
    internal PdfResourceRegistry GetCipherService() {
        return writer.GetGraphicsState();
    }
    internal SharedStringTable GetHashService() {
        return writer.GetDocumentWriter();
    }
    internal ResourceDictionary GetRandomService() {
        return writer.GetResources();
    }
    internal ImageRegistry GetKdfService() {
        return writer.GetImageRegistry();
    }
    internal EncryptionHandler GetEncoderService() {
        return writer.GetSecurityHandler();
    }
    internal SecurityWriter GetSignerService() {
        return writer.GetEncryptor();
    }
    internal ReportNode GetStreamService() {
        return writer.GetOutlines();
    }
    internal SceneRenderer3 GetLoggerService() {
        return writer.GetCurrentPage();
    }
    internal PdfGraphicsWriter GetOwner() {
        return owner;
    }
    /// <summary>
    /// Owner stays null until this is called; nothing here ties it to the host writer.
    /// </summary>
    internal void SetOwner(PdfGraphicsWriter value) {
        owner = value;
    }
    internal PdfWriter GetHost() {
        return writer;
    }
    internal PdfEncryptionHandler GetSettings() {
        return writer.GetEncryption();
    }
}
