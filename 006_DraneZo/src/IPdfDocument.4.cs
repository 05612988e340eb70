/// <summary>
/// Disposable PDF document contract covering loading, saving, signing, validation, encryption and
/// structure access; since it is IDisposable, holders should dispose it when done. Load reads from
/// a path or a Stream, optionally with a password and a custom security handler. Save has a
/// parameterless form and path and Stream forms, each with or without SaveOptions, and SaveAsync
/// mirrors them with a cancellation token, returning a Task. Sign fills a named field with a
/// digital signature, either with an image stream and text or with an X509Certificate2. Validate
/// checks a signature over a page list, optionally against a certificate, returning a bool and a
/// ValidationResult through an out parameter.
/// </summary>
internal interface IPdfDocument : System.IDisposable
{
	IDocumentSaver GetSaver();
	IPageElement GetPageElement();
	IPageLookup GetPageLookup();
	IDocumentMetadata GetMetadata();
	bool IsModified();
	void SetModified(bool modified);
	double GetVersion();
	IPageList GetPages();
	IDocumentInfo GetInfo();
	void Load(string path);
	void Load(string path, string password, DraneZo.Security.ICustomSecurityHandler handler);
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
	bool Validate(IDigitalSignature signature, IPageList pages, DraneZo.Security.ValidationOptions options, out DraneZo.Security.ValidationResult result);
	bool Validate(IDigitalSignature signature, System.Security.Cryptography.X509Certificates.X509Certificate2 certificate, IPageList pages, DraneZo.Security.ValidationOptions options, out DraneZo.Security.ValidationResult result);
	void Sign(string fieldName, IDigitalSignature signature, ISignatureSettings settings, System.IO.Stream image, string text);
	void Sign(string fieldName, IDigitalSignature signature, ISignatureSettings settings, System.Security.Cryptography.X509Certificates.X509Certificate2 certificate);
	void ChangePasswords(string ownerPassword, string newUserPassword, string newOwnerPassword);
	void Decrypt();
	void Load(System.IO.Stream stream);
	void Load(System.IO.Stream stream, string password, DraneZo.Security.ICustomSecurityHandler handler);
	void Flush();
	System.IO.Stream GetStream();
	IPdfDictionary GetCatalog();
}
