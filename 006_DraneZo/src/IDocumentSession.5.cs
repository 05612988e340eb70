/// <summary>
/// Disposable session over one document. It opens from a file name or a stream, optionally with a
/// password and a custom security handler. It saves with no target, or to a named file or a stream,
/// and each form can take save options. It exposes the writer, the document tree, page lookup, the
/// info, objects, outlines, the trailer and the underlying stream, and it tracks a modified flag.
/// It also verifies or applies signatures, and it encrypts with user and owner passwords plus
/// permissions, or decrypts.
/// </summary>
internal interface IDocumentSession : System.IDisposable
{
	IDocumentWriter GetWriter();

	IDocumentNode4 GetDocument();

	ICssRuleList2 GetContentBox();

	IDocumentInfo2 GetInfo();

	bool IsModified();

	void SetModified(bool modified);

	double GetVersion();

	IObjectList GetObjects();

	oqp GetOutlines();

	void Open(string fileName);

	void Open(string fileName, string password, DraneZo.Security.ICustomSecurityHandler handler);

	void Save();

	void Save(DraneZo.SaveOptions options);

	void Save(string fileName);

	void Save(string fileName, DraneZo.SaveOptions options);

	void Save(System.IO.Stream stream);

	void Save(System.IO.Stream stream, DraneZo.SaveOptions options);

	bool Verify(ISignatureOptions signature, IObjectList certificates, DraneZo.Security.ValidationOptions options, out DraneZo.Security.ValidationResult result);

	bool Verify(ISignatureOptions signature, System.Security.Cryptography.X509Certificates.X509Certificate2 certificate, IObjectList certificates, DraneZo.Security.ValidationOptions options, out DraneZo.Security.ValidationResult result);

	void Sign(string fieldName, ISignatureOptions signature, SignatureRequest request, System.IO.Stream certificate, string password);

	void Sign(string fieldName, ISignatureOptions signature, SignatureRequest request, System.Security.Cryptography.X509Certificates.X509Certificate2 certificate);

	void Encrypt(string userPassword, string ownerPassword, string permissions);

	void Decrypt();

	void Open(System.IO.Stream stream);

	void Open(System.IO.Stream stream, string password, DraneZo.Security.ICustomSecurityHandler handler);

	void Close();

	System.IO.Stream GetStream();

	IDictionaryNode GetTrailer();
}
