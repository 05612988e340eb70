/*
 * Loads PDF streams using the options' format and name, then adds, changes or removes passwords.
 * Each result is written to a new memory stream. Every method calls ProcessDocument on the loaded
 * document before it is saved.
 */
using System.IO;
using DraneZo;
using DraneZo.Facades;

internal sealed class PdfSecurityProcessor : DocumentBase, ExporterBase
{
	public PdfSecurityProcessor()
	{
	}

	public Stream Encrypt(Stream stream, AddPasswordParameters options)
	{
		PdfDocumentLoader loader = new PdfDocumentLoader(options.GetFormat(), options.GetName());
		Document document = new PdfMergeSource(stream, loader).document;
		ProcessDocument(document);
		PdfFileSecurity security = new PdfFileSecurity();
		security.BindPdf(document);
		// The same name value serves as both user and owner password, with all privileges allowed
		// and 256-bit AES encryption.
		security.EncryptFile(options.GetName(), options.GetName(), DocumentPrivilege.AllowAll, KeySize.x256, Algorithm.AES);
		MemoryStream result = new MemoryStream();
		security.Save(result);
		return result;
	}

	public Stream ChangePassword(Stream stream, LabeledSource options)
	{
		PdfDocumentLoader loader = new PdfDocumentLoader(options.GetFormat(), options.GetName());
		using (Document document = new PdfMergeSource(stream, loader).document)
		{
			// GetName is passed as the current password, and Label becomes both the new user and
			// owner password.
			document.ChangePasswords(options.GetName(), options.Label(), options.Label());
			ProcessDocument(document);
			MemoryStream result = new MemoryStream();
			document.Save(result);
			return result;
		}
	}

	public Stream Decrypt(Stream stream, IDecryptOptions options)
	{
		PdfDocumentLoader loader = new PdfDocumentLoader(options.GetFormat(), options.GetName());
		Document document = new PdfMergeSource(stream, loader).document;
		ProcessDocument(document);
		PdfFileSecurity security = new PdfFileSecurity(document);
		// The name value is used as the password that unlocks the file.
		security.DecryptFile(options.GetName());
		MemoryStream result = new MemoryStream();
		security.Save(result);
		return result;
	}

	public bool IsEncrypted(Stream stream, FileFormat2 format)
	{
		// The encryption flag is read from the stream's PDF file info.
		return new PdfFileInfo(stream).IsEncrypted;
	}
}
