/// <summary>
/// Disposable PDF document contract. Load reads from a path or a stream, each with an optional
/// password. Save has a no-argument form and forms taking a path or a stream, each with or without
/// SaveOptions; SaveAsync mirrors these, except that its no-target form requires options, and every
/// async form takes a CancellationToken. Encrypt takes a field name, signature options and context,
/// plus a certificate given either as a stream with a password or as an X509Certificate2. Validate
/// checks against options and a list, and Close, GetStream and GetContents give access to the
/// underlying data.
/// </summary>
internal interface IPdfDocument : System.IDisposable
{
    IDocumentSaver2 GetPages();

    IFormField GetOutlines();

    ICollectionAccessor GetForms();

    IFileMetadata GetSecurity();

    bool IsEncrypted();

    void SetModified(bool modified);

    double GetScale();

    IOwnedList GetSettings();

    DocumentInfo2 GetInfo();

    void Load(string path);

    void Load(string path, string password);

    void Save();

    void Save(DraneZo.SaveOptions options);

    void Save(string path);

    void Save(string path, DraneZo.SaveOptions options);

    void Save(System.IO.Stream stream);

    void Save(System.IO.Stream stream, DraneZo.SaveOptions options);

    System.Threading.Tasks.Task SaveAsync(DraneZo.SaveOptions options, System.Threading.CancellationToken cancellationToken);

    System.Threading.Tasks.Task SaveAsync(string path, System.Threading.CancellationToken cancellationToken);

    System.Threading.Tasks.Task SaveAsync(string path, DraneZo.SaveOptions options, System.Threading.CancellationToken cancellationToken);

    System.Threading.Tasks.Task SaveAsync(System.IO.Stream stream, System.Threading.CancellationToken cancellationToken);

    System.Threading.Tasks.Task SaveAsync(System.IO.Stream stream, DraneZo.SaveOptions options, System.Threading.CancellationToken cancellationToken);

    bool Validate(SignatureOptions options, IOwnedList items);

    void Encrypt(string fieldName, SignatureOptions options, SignatureContext context, System.IO.Stream certificate, string password);

    void Encrypt(string fieldName, SignatureOptions options, SignatureContext context, System.Security.Cryptography.X509Certificates.X509Certificate2 certificate);

    void ExportImages(string source, string target, string format);

    void Optimize();

    void Load(System.IO.Stream stream);

    void Load(System.IO.Stream stream, string password);

    void Close();

    System.IO.Stream GetStream();

    PdfDictionary GetContents();
}
