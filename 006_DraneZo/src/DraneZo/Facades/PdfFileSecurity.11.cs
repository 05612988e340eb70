/*
 * Applies, removes or changes PDF password protection through a facade that records a source and
 * binds it only when an operation first needs it. Inputs and outputs come from constructors, the
 * obsolete setters or the BindPdf overrides, and streams opened from a path are marked as owned.
 * Encrypt, decrypt and password-change calls all go through core methods that bind any pending
 * source, act on the base Document, save when a destination is set and then release the streams.
 * Most operations come in pairs: one that throws, and a Try form that returns false and keeps the
 * error in LastException.
 */
using System;
using System.IO;

namespace DraneZo.Facades;

public sealed class PdfFileSecurity : SaveableFacade, IDisposable
{
	/// <summary>
	/// True only when this object opened the source from a path, so ReleaseStreams, Close and
	/// Dispose may dispose it.
	/// </summary>
	private bool ownsSource;

	private bool ownsDestination;

	/// <summary>
	/// Set whenever a new source is assigned, and cleared by EnsureBound after a successful bind,
	/// so each assigned source is bound once.
	/// </summary>
	private bool sourcePending;

	private Stream source;

	private Stream destination;

	/// <summary>
	/// Reset at the start of every core operation, so it reflects only the most recent call.
	/// </summary>
	private Exception lastException;

	[Obsolete("Use BindPdf(inputFile) method for facade initialization.")]
	public string InputFile
	{
		set
		{
			// The new file is opened before the old owned source is disposed, so a failing open
			// leaves the previous source in place.
			Stream stream = new FileStream(value, FileMode.Open, FileAccess.Read, FileShare.Read);
			if (ownsSource && source != null)
			{
				source.Dispose();
			}
			source = stream;
			sourcePending = true;
			ownsSource = true;
		}
	}

	[Obsolete("Use BindPdf(inputStream) method for facade initialization.")]
	public Stream InputStream
	{
		set
		{
			// A caller-supplied stream is marked as not owned, so this object never disposes it.
			source = value;
			sourcePending = true;
			ownsSource = false;
		}
	}

	[Obsolete("Use Save(outputFile) method for getting facade results.")]
	public string OutputFile
	{
		set
		{
			// FileMode.Create truncates an existing file, and the old owned destination is
			// disposed only after the new one opens.
			Stream stream = new FileStream(value, FileMode.Create, FileAccess.Write, FileShare.Write);
			if (ownsDestination && destination != null)
			{
				destination.Dispose();
			}
			destination = stream;
			ownsDestination = true;
		}
	}

	[Obsolete("Use Save(outputStream) method for getting facade results.")]
	public Stream OutputStream
	{
		set
		{
			destination = value;
			ownsDestination = false;
		}
	}

	[Obsolete("This property is deprecated and can not be used to allow throwing exceptions.")]
	public bool AllowExceptions
	{
		get
		{
			return true;
		}
		set
		{
			// Whether errors throw is chosen per call instead, by using either the plain method or
			// its Try form.
			throw new NotSupportedException(StringTable3.evnc(561831612));
		}
	}

	public Exception LastException => lastException;

	[Obsolete("Use constructor without destination.")]
	public PdfFileSecurity(Stream inputStream, Stream outputStream)
	{
		// Neither stream is owned, because both ownership flags keep their default false.
		source = inputStream;
		destination = outputStream;
		sourcePending = true;
	}

	[Obsolete("Use constructor without destination.")]
	public PdfFileSecurity(string inputFile, string outputFile)
	{
		source = new FileStream(inputFile, FileMode.Open, FileAccess.Read, FileShare.Read);
		// If the output file cannot be created, the input opened just before is disposed and the
		// exception is rethrown, so its handle is not left open.
		try
		{
			destination = new FileStream(outputFile, FileMode.Create, FileAccess.Write, FileShare.Write);
		}
		catch
		{
			source.Dispose();
			throw;
		}
		ownsSource = true;
		ownsDestination = true;
		sourcePending = true;
	}

	public PdfFileSecurity()
	{
	}

	public PdfFileSecurity(Document document)
		: base(document)
	{
	}

	[Obsolete("Use constructor without destination.")]
	public PdfFileSecurity(Document document, string outputFile)
		: base(document)
	{
		// Only the destination is owned here, and sourcePending stays false because the base
		// constructor already bound the document.
		destination = new FileStream(outputFile, FileMode.Create, FileAccess.Write, FileShare.Write);
		ownsDestination = true;
	}

	[Obsolete("Use constructor without destination.")]
	public PdfFileSecurity(Document document, Stream outputStream)
		: base(document)
	{
		destination = outputStream;
	}

	private void EnsureBound(string password)
	{
		// A Document bound through the base constructor is enough, and no pending source is
		// needed.
		if (source == null && base.Document == null)
		{
			throw new PdfException(StringTable3.evnc(561816330));
		}
		// With a password, a source that turns out not to be encrypted is rejected, and an owned
		// output file created earlier is disposed and deleted first.
		if (source != null && sourcePending)
		{
			if (password != null)
			{
				base.BindPdf(source, password);
				if (!base.Document.IsEncrypted)
				{
					if (ownsDestination && destination is FileStream)
					{
						destination.Dispose();
						File.Delete((destination as FileStream).Name);
					}
					throw new PdfException(StringTable3.evnc(561816511));
				}
			}
			else
			{
				base.BindPdf(source);
			}
			// Cleared only after the bind succeeds, so a failed bind is tried again on the next
			// call.
			sourcePending = false;
		}
	}

	private static CryptoAlgorithm ToCryptoAlgorithm(KeySize keySize)
	{
		// Unlisted sizes fall back to 40-bit RC4, and AES at 128 bits is chosen only by callers
		// that also receive a cipher.
		return keySize switch
		{
			KeySize.x40 => CryptoAlgorithm.RC4x40, 
			KeySize.x128 => CryptoAlgorithm.RC4x128, 
			KeySize.x256 => CryptoAlgorithm.AESx256, 
			_ => CryptoAlgorithm.RC4x40, 
		};
	}

	private void ReleaseStreams()
	{
		if (ownsSource && source != null)
		{
			source.Dispose();
		}
		if (ownsDestination && destination != null)
		{
			destination.Dispose();
		}
		// Both fields are cleared even when the streams are not owned, so later calls rely on the
		// Document that is still bound or on a new source.
		source = null;
		destination = null;
	}

	private bool EncryptCore(string ownerPassword, string userPassword, string newOwnerPassword, Permissions permissions, CryptoAlgorithm algorithm, bool throwOnError)
	{
		try
		{
			lastException = null;
			EnsureBound(ownerPassword);
			// Null passwords become empty strings, so EncryptFile(null, null, ...) encrypts with
			// two empty passwords.
			if (userPassword == null)
			{
				userPassword = string.Empty;
			}
			if (newOwnerPassword == null)
			{
				newOwnerPassword = string.Empty;
			}
			// The flag depends only on the two normalized passwords, and it is false just when the
			// helper check holds for both.
			bool appropriateDocumentMessageIsEnabled = !DictionaryHelper.cpps(userPassword) || !DictionaryHelper.cpps(newOwnerPassword);
			base.Document.Encrypt(userPassword, newOwnerPassword, permissions, algorithm, appropriateDocumentMessageIsEnabled);
			// Without a destination, the encrypted Document is changed only in memory.
			if (destination != null)
			{
				base.Document.Save(destination);
			}
			return true;
		}
		catch (Exception ex)
		{
			lastException = ex;
			if (throwOnError)
			{
				throw ex;
			}
			return false;
		}
		finally
		{
			// Streams are released only when a destination was set, on failure too, so with no
			// destination the source stays open for further calls.
			if (destination != null)
			{
				ReleaseStreams();
			}
		}
	}

	public bool EncryptFile(string userPassword, string ownerPassword, DocumentPrivilege privilege, KeySize keySize)
	{
		// No owner password is passed, so a pending source is bound without one.
		return EncryptCore(null, userPassword, ownerPassword, (Permissions)privilege.gwxm(), ToCryptoAlgorithm(keySize), throwOnError: true);
	}

	public bool TryEncryptFile(string userPassword, string ownerPassword, DocumentPrivilege privilege, KeySize keySize)
	{
		return EncryptCore(null, userPassword, ownerPassword, (Permissions)privilege.gwxm(), ToCryptoAlgorithm(keySize), throwOnError: false);
	}

	public bool EncryptFile(string userPassword, string ownerPassword, DocumentPrivilege privilege, KeySize keySize, Algorithm cipher)
	{
		// These cipher and size pairs are rejected before anything is bound or written.
		if (cipher == Algorithm.RC4 && keySize == KeySize.x256 || cipher == Algorithm.AES && keySize == KeySize.x40)
		{
			throw new uik(StringTable3.evnc(561816620));
		}
		CryptoAlgorithm cryptoAlgorithm = ToCryptoAlgorithm(keySize);
		// KeySize.x128 with Algorithm.AES maps to AESx128, while x128 with RC4 keeps RC4x128 from
		// ToCryptoAlgorithm.
		if (keySize == KeySize.x128 && cipher == Algorithm.AES)
		{
			cryptoAlgorithm = CryptoAlgorithm.AESx128;
		}
		return EncryptCore(null, userPassword, ownerPassword, (Permissions)privilege.gwxm(), cryptoAlgorithm, throwOnError: true);
	}

	private bool DecryptCore(string ownerPassword, bool throwOnError)
	{
		try
		{
			lastException = null;
			EnsureBound(ownerPassword);
			// The owner password was used only to bind the source in EnsureBound, because Decrypt
			// takes none.
			base.Document.Decrypt();
			if (destination != null)
			{
				base.Document.Save(destination);
			}
			return true;
		}
		catch (Exception ex)
		{
			lastException = ex;
			if (throwOnError)
			{
				throw ex;
			}
			return false;
		}
		finally
		{
			if (destination != null)
			{
				ReleaseStreams();
			}
		}
	}

	public bool DecryptFile(string ownerPassword)
	{
		return DecryptCore(ownerPassword, throwOnError: true);
	}

	public bool TryDecryptFile(string ownerPassword)
	{
		return DecryptCore(ownerPassword, throwOnError: false);
	}

	public bool SetPrivilege(DocumentPrivilege privilege)
	{
		// Applies the permissions with 128-bit RC4 and empty user and owner passwords.
		return EncryptFile(string.Empty, string.Empty, privilege, KeySize.x128);
	}

	public bool SetPrivilege(string userPassword, string ownerPassword, DocumentPrivilege privilege)
	{
		return EncryptFile(userPassword, ownerPassword, privilege, KeySize.x128);
	}

	public bool TrySetPrivilege(string userPassword, string ownerPassword, DocumentPrivilege privilege)
	{
		// Works like SetPrivilege with passwords, but keeps the error in LastException instead of
		// throwing it.
		return EncryptCore(null, userPassword, ownerPassword, (Permissions)privilege.gwxm(), ToCryptoAlgorithm(KeySize.x128), throwOnError: false);
	}

	private bool ChangePasswordCore(string ownerPassword, string newUserPassword, string newOwnerPassword, bool throwOnError)
	{
		try
		{
			lastException = null;
			EnsureBound(ownerPassword);
			// The owner password is used twice: EnsureBound opens the source with it, and
			// ChangePasswords receives it again on the bound Document.
			base.Document.ChangePasswords(ownerPassword, newUserPassword, newOwnerPassword);
			if (destination != null)
			{
				base.Document.Save(destination);
			}
			return true;
		}
		catch (Exception ex)
		{
			lastException = ex;
			if (throwOnError)
			{
				throw ex;
			}
			return false;
		}
		finally
		{
			if (destination != null)
			{
				ReleaseStreams();
			}
		}
	}

	public bool ChangePassword(string ownerPassword, string newUserPassword, string newOwnerPassword)
	{
		return ChangePasswordCore(ownerPassword, newUserPassword, newOwnerPassword, throwOnError: true);
	}

	public bool TryChangePassword(string ownerPassword, string newUserPassword, string newOwnerPassword)
	{
		return ChangePasswordCore(ownerPassword, newUserPassword, newOwnerPassword, throwOnError: false);
	}

	public bool ChangePassword(string ownerPassword, string newUserPassword, string newOwnerPassword, DocumentPrivilege privilege, KeySize keySize)
	{
		// Re-encrypts with new passwords, permissions and key size, and the old owner password
		// serves only to bind the source.
		return EncryptCore(ownerPassword, newUserPassword, newOwnerPassword, (Permissions)privilege.gwxm(), ToCryptoAlgorithm(keySize), throwOnError: true);
	}

	public bool TryChangePassword(string ownerPassword, string newUserPassword, string newOwnerPassword, DocumentPrivilege privilege, KeySize keySize)
	{
		return EncryptCore(ownerPassword, newUserPassword, newOwnerPassword, (Permissions)privilege.gwxm(), ToCryptoAlgorithm(keySize), throwOnError: false);
	}

	/// <summary>
	/// Uses the same AES mapping as the EncryptFile overload with a cipher, but skips its check for
	/// invalid cipher and size pairs.
	/// </summary>
	private bool ChangePasswordCore(string ownerPassword, string newUserPassword, string newOwnerPassword, DocumentPrivilege privilege, KeySize keySize, Algorithm cipher, bool throwOnError)
	{
		CryptoAlgorithm cryptoAlgorithm = ToCryptoAlgorithm(keySize);
		if (keySize == KeySize.x128 && cipher == Algorithm.AES)
		{
			cryptoAlgorithm = CryptoAlgorithm.AESx128;
		}
		return EncryptCore(ownerPassword, newUserPassword, newOwnerPassword, (Permissions)privilege.gwxm(), cryptoAlgorithm, throwOnError);
	}

	public bool ChangePassword(string ownerPassword, string newUserPassword, string newOwnerPassword, DocumentPrivilege privilege, KeySize keySize, Algorithm cipher)
	{
		return ChangePasswordCore(ownerPassword, newUserPassword, newOwnerPassword, privilege, keySize, cipher, throwOnError: true);
	}

	public bool TryChangePassword(string ownerPassword, string newUserPassword, string newOwnerPassword, DocumentPrivilege privilege, KeySize keySize, Algorithm cipher)
	{
		return ChangePasswordCore(ownerPassword, newUserPassword, newOwnerPassword, privilege, keySize, cipher, throwOnError: false);
	}

	public override void BindPdf(string srcFile)
	{
		// Binding only records the file through the obsolete setter, and the document is bound
		// when the first operation calls EnsureBound.
		InputFile = srcFile;
	}

	public override void BindPdf(Stream srcStream)
	{
		InputStream = srcStream;
	}

	public override void Close()
	{
		// The base Document is closed first, and then the streams are released, with owned ones
		// disposed.
		base.Close();
		ReleaseStreams();
	}

	void IDisposable.Dispose()
	{
		// Disposes the owned streams like Close does, but leaves the stream fields set.
		base.Close();
		if (ownsSource && source != null)
		{
			source.Dispose();
		}
		if (ownsDestination && destination != null)
		{
			destination.Dispose();
		}
	}
}
