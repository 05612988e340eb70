/*
 * Wraps a PDF-family input stream as a merge source. The main constructor opens the stream into
 * the inherited document, turns dynamic or static forms into standard ones, and, when the document
 * has a collection, stores the result of EmbeddedFileReport.ExportEmbeddedFiles in a second field.
 * Load and Dispose2 read that second field only when a collection exists, so the two documents
 * must be kept apart.
 */
using System;
using System.IO;

/// <summary>
/// PDF document source
/// </summary>
internal sealed class PdfMergeSource : DocumentSourceBase<DraneZo.Document, PdfDocumentLoader>
{
	private bool disposed;
	private DraneZo.Document attDocument;

	/// <summary>
	/// Method __construct
	/// </summary>
	internal PdfMergeSource(Stream streamIn, PdfDocumentLoader settings)
		: base(settings.outputName, streamIn, settings)
	{
		if (settings == null)
		{
			throw new ArgumentNullException("settings");
		}

		// RetrieveDocument must run first, because the form fix-up and HasCollection both read
		// this.document.
		this.RetrieveDocument();
		this.SetAcroformFieldsToDefaultType();
		if (this.HasCollection())
		{
			this.SetDocument(EmbeddedFileReport.ExportEmbeddedFiles(this.document));
		}
	}

	/// <summary>
	/// Passes the license check result to the bool constructor, which names the source with a
	/// generated token plus ".pdf" and creates a document through DocumentLoader.
	/// </summary>
	internal PdfMergeSource()
		: this(GalnoRas.Merger.License.CheckLicense())
	{ }

	/// <summary>
	/// Internal license
	/// </summary>
	/// <param name="lic">License flag</param>
	internal PdfMergeSource(bool lic)
		: base(string.Format("{0}{1}", TokenGenerator.GenerateToken(), PdfMergeSource.GetSourceName()))
	{
		this.document = DocumentLoader.CreateDocument(lic);
	}

	/// <summary>
	/// Method GetSettings
	/// </summary>
	private PdfDocumentLoader GetSettings()
	{
		return this.source as PdfDocumentLoader;
	}

	/// <summary>
	/// Method GetDocument
	/// </summary>
	internal DraneZo.Document GetDocument()
	{
		return this.attDocument;
	}

	/// <summary>
	/// Method SetDocument
	/// </summary>
	private void SetDocument(DraneZo.Document doc)
	{
		this.attDocument = doc;
	}

	/// <summary>
	/// Method GetSourceName
	/// </summary>
	internal static string GetSourceName()
	{
		return ".pdf";
	}

	/// <summary>
	/// Method RetrieveDocument
	/// </summary>
	private void RetrieveDocument()
	{
		try
		{
			// The settings' inputName is passed as the password argument.
			this.document = GetDocument(this.stream, this.GetSettings().inputName, this.GetSettings().format);
		}
		catch (DraneZo.InvalidPasswordException)
		{
			// A non-null inputName means a password was given but rejected; null means one was
			// needed and none was supplied.
			if (this.GetSettings().inputName != null)
			{
				throw new GalnoRas.Merger.Exceptions.IncorrectPasswordException(this.path);
			}
			else
			{
				throw new GalnoRas.Merger.Exceptions.PasswordRequiredException(this.path);
			}
		}
		catch (System.NullReferenceException)
		{
			throw new GalnoRas.Merger.Exceptions.FileCorruptedException(this.path);
		}
		catch (DraneZo.PdfException)
		{
			throw new GalnoRas.Merger.Exceptions.FileCorruptedException(this.path);
		}
		catch (System.InvalidOperationException)
		{
			throw new GalnoRas.Merger.Exceptions.FileCorruptedException(this.path);
		}
		catch (System.ArgumentException ex)
		{
			// Only this exact message becomes a merger exception; any other ArgumentException is
			// rethrown unchanged.
			if (ex.Message.Equals(
					"Reader contains error:\r\nCross-reference table is not found, corrupted PDF document."))
			{
				throw new GalnoRas.Merger.Exceptions.GalnoRasMergerException(
					string.Format(@"Unable to repair the file '{0}'! Unable to open and process the file, most likely it is damaged.", this.path));
			}

			throw;
		}
	}

	/// <summary>
	/// Method GetDocument
	/// </summary>
	private DraneZo.Document GetDocument(Stream fileStream, string password, FileFormat2 format)
	{
		PdfDocumentLoader loader = new PdfDocumentLoader(format, password);
		DraneZo.Document doc;

		// When this combined check is true, the stream is opened directly with the loader options
		// and the per-format branches below are skipped.
		if (DeferredValue.TertiaryInstance.Validate() && (((150 << 18 | 14) ^ 5) & ReflectionInvoker.InvokeNamed(typeof(GalnoRas.Merger.Metered).FullName)) << 2 != 4194340)
		{
			doc = new DraneZo.Document(fileStream, loader.Options);
			return doc;
		}
		else
		{
			// Ps, Xps and Epub load with the loader options, Tex loads with LaTeX options, and
			// every other format is treated as PDF and checked for a password first.
			switch (format)
			{
				case FileFormat2.Ps:
				case FileFormat2.Xps:
				case FileFormat2.Epub:
					doc = DocumentLoader.CreateDocument(fileStream, loader.Options, GalnoRas.Merger.License.CheckLicense());
					break;
				case FileFormat2.Tex:
					doc = DocumentLoader.CreateDocument(fileStream, new DraneZo.LatexLoadOptions(), GalnoRas.Merger.License.CheckLicense());
					break;
				default:
					switch (PdfPasswordChecker.CheckPdfPassword(fileStream, password))
					{
						case DecryptState.IsNotProtected:
							doc = DocumentLoader.CreateDocument(fileStream, GalnoRas.Merger.License.CheckLicense());
							break;
						case DecryptState.IsProtected:
							throw new GalnoRas.Merger.Exceptions.IncorrectPasswordException(this.path);
						// The document is opened with the password and then decrypted in place.
						case DecryptState.HasPassword:
							doc = DocumentLoader.CreateDocument(fileStream, password, GalnoRas.Merger.License.CheckLicense());
							doc.Decrypt();
							break;
						default:
							throw new ArgumentOutOfRangeException("Unexpected result from PdfHelper.CheckPasswordProtected() method");
					}

					break;
			}

			return doc;
		}
	}

	/// <summary>
	/// Method SetAcroformFieldsToDefaultType
	/// </summary>
	private void SetAcroformFieldsToDefaultType()
	{
		if (object.ReferenceEquals(this.document.Form, null) == false)
		{
			// Only Dynamic and Static become Standard; other form types and a null Form are left
			// as they are.
			if (this.document.Form.Type == DraneZo.Forms.FormType.Dynamic ||
				this.document.Form.Type == DraneZo.Forms.FormType.Static)
			{
				this.document.Form.Type = DraneZo.Forms.FormType.Standard;
			}
		}
	}

	/// <summary>
	/// get page count
	/// </summary>
	internal override int Load()
	{
		// With a collection, the count comes from the exported document, not the container.
		return this.HasCollection()
				? this.GetDocument().Pages.Count
				: this.document.Pages.Count;
	}

	/// <summary>
	/// method
	/// </summary>
	internal bool HasCollection()
	{
		return object.ReferenceEquals(this.document.Collection, null) == false;
	}

	/// <summary>
	/// method
	/// </summary>
	protected override void Dispose2(bool disposing)
	{
		// The disposed flag makes repeated calls do nothing; only the exported collection document
		// is disposed here.
		if (this.disposed == false)
		{
			if (disposing && this.GetDocument() != null)
			{
				this.GetDocument().Dispose();
				this.SetDocument(null);
			}

			this.disposed = true;
		}
	}
}
