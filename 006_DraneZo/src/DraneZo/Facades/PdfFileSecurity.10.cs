/*
 * Encrypts, decrypts, re-keys and sets permissions on a PDF that is either read from an input
 * stream or file, or supplied directly as a Document. Input and output streams are held in fields,
 * each with a flag saying whether this instance opened it. The legacy constructors, the setters
 * and BindPdf only record streams, and EnsureBound binds the input lazily before the first
 * operation. Each public operation goes through DoEncrypt, DoDecrypt or DoChangePassword, which
 * clear and record LastException and either rethrow or return false for the Try variants. When an
 * output stream is set, the result is saved to it and both streams are then released.
 */
#nullable disable
using System;
using System.IO;
using DraneZo;

namespace DraneZo.Facades;

public sealed class PdfFileSecurity : SaveableFacade, IDisposable
{
	/// <summary>
	/// True only when this instance opened the input file itself, so ReleaseStreams and Dispose
	/// close it; caller-supplied streams are left open.
	/// </summary>
	private bool ownsInput;

	private bool ownsOutput;

	/// <summary>
	/// Set whenever a new input is supplied and cleared by EnsureBound after binding, so the same
	/// stream is not bound again on later calls.
	/// </summary>
	private bool needsBind;

	private Stream inputStream;

	private Stream outputStream;

	/// <summary>
	/// Reset at the start of every operation and set in its catch block, so it reflects only the
	/// most recent call.
	/// </summary>
	private Exception lastException;

	[Obsolete("Use constructor without destination.")]
	public PdfFileSecurity(Stream inputStream, Stream outputStream)
	{
		this.inputStream = inputStream;
		this.outputStream = outputStream;
		needsBind = true;
	}

	[Obsolete("Use constructor without destination.")]
	public PdfFileSecurity(string inputFile, string outputFile)
	{
		inputStream = new FileStream(inputFile, FileMode.Open, FileAccess.Read, FileShare.Read);
		try
		{
			outputStream = new FileStream(outputFile, FileMode.Create, FileAccess.Write, FileShare.Write);
		}
		catch
		{
			// The input file is already open when creating the output fails, so it is closed here
			// before rethrowing to avoid leaking the handle.
			inputStream.Dispose();
			throw;
		}
		ownsInput = true;
		ownsOutput = true;
		needsBind = true;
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
		outputStream = new FileStream(outputFile, FileMode.Create, FileAccess.Write, FileShare.Write);
		ownsOutput = true;
	}

	[Obsolete("Use constructor without destination.")]
	public PdfFileSecurity(Document document, Stream outputStream)
		: base(document)
	{
		this.outputStream = outputStream;
	}

	/// <summary>
	/// Throws when there is neither an input stream nor a document. With a password, the source
	/// must turn out to be encrypted; otherwise an output file this instance created is closed and
	/// deleted before throwing. When the document came from a constructor and no input stream was
	/// set, the existing document is used unchanged.
	/// </summary>
	private void EnsureBound(string password)
	{
		if (inputStream == null && base.Document == null)
		{
			throw new PdfException(ResourceStrings.GetText(-924136639));
		}
		if (inputStream != null && needsBind)
		{
			if (password != null)
			{
				base.BindPdf(inputStream, password);
				if (!base.Document.IsEncrypted)
				{
					if (ownsOutput && outputStream is FileStream)
					{
						outputStream.Dispose();
						File.Delete((outputStream as FileStream).Name);
					}
					throw new PdfException(ResourceStrings.GetText(-924136516));
				}
			}
			else
			{
				base.BindPdf(inputStream);
			}
			needsBind = false;
		}
	}

	/// <summary>
	/// Maps x128 to RC4 128-bit and x256 to AES 256-bit; any other value, including x40, falls back
	/// to RC4 40-bit. AES 128-bit is chosen only by callers that also take an Algorithm.
	/// </summary>
	private static CryptoAlgorithm ToCryptoAlgorithm(KeySize keySize)
	{
		switch (keySize)
		{
		case KeySize.x128:
			return CryptoAlgorithm.RC4x128;
		case KeySize.x256:
			return CryptoAlgorithm.AESx256;
		default:
			return CryptoAlgorithm.RC4x40;
		}
	}

	/// <summary>
	/// Only owned streams are disposed, but both fields are nulled either way, so a later call will
	/// not save to a closed or caller-held stream.
	/// </summary>
	private void ReleaseStreams()
	{
		if (ownsInput && inputStream != null)
		{
			inputStream.Dispose();
		}
		if (ownsOutput && outputStream != null)
		{
			outputStream.Dispose();
		}
		inputStream = null;
		outputStream = null;
	}

	private bool DoEncrypt(string bindPassword, string userPassword, string ownerPassword, Permissions permissions, CryptoAlgorithm algorithm, bool exceptions)
	{
		try
		{
			lastException = null;
			EnsureBound(bindPassword);
			if (userPassword == null)
			{
				userPassword = string.Empty;
			}
			if (ownerPassword == null)
			{
				ownerPassword = string.Empty;
			}
			// True when at least one password is non-empty; SetPrivilege(privilege) passes two
			// empty strings, so there it is false.
			bool forceUseStrongEncryptionAlgorithm = !DoubleComparer.IsNullOrEmpty(userPassword) || !DoubleComparer.IsNullOrEmpty(ownerPassword);
			base.Document.Encrypt(userPassword, ownerPassword, permissions, algorithm, forceUseStrongEncryptionAlgorithm);
			// Without an output stream the changes stay only in the bound document.
			if (outputStream != null)
			{
				base.Document.Save(outputStream);
			}
			return true;
		}
		catch (Exception exception)
		{
			lastException = exception;
			// Only the non-Try entry points pass true here; the Try variants report failure
			// through the return value and LastException.
			if (exceptions)
			{
				throw exception;
			}
			return false;
		}
		finally
		{
			// Skipped when no output was set, so the input stays available while the document is
			// used in memory.
			if (outputStream != null)
			{
				ReleaseStreams();
			}
		}
	}

	[Obsolete("Use BindPdf(inputFile) method for facade initialization.")]
	public string InputFile
	{
		set
		{
			// The new file is opened before the old input is disposed, so if opening fails the
			// previous input remains in place.
			Stream stream = new FileStream(value, FileMode.Open, FileAccess.Read, FileShare.Read);
			if (ownsInput && inputStream != null)
			{
				inputStream.Dispose();
			}
			inputStream = stream;
			needsBind = true;
			ownsInput = true;
		}
	}

	[Obsolete("Use BindPdf(inputStream) method for facade initialization.")]
	public Stream InputStream
	{
		set
		{
			inputStream = value;
			needsBind = true;
			ownsInput = false;
		}
	}

	[Obsolete("Use Save(outputFile) method for getting facade results.")]
	public string OutputFile
	{
		set
		{
			// Same ordering as InputFile: the previous owned output is closed only after the new
			// file opens successfully.
			Stream stream = new FileStream(value, FileMode.Create, FileAccess.Write, FileShare.Write);
			if (ownsOutput && outputStream != null)
			{
				outputStream.Dispose();
			}
			outputStream = stream;
			ownsOutput = true;
		}
	}

	[Obsolete("Use Save(outputStream) method for getting facade results.")]
	public Stream OutputStream
	{
		set
		{
			outputStream = value;
			ownsOutput = false;
		}
	}

	[Obsolete("This property is deprecated and can not be used to allow throwing exceptions.")]
	public bool AllowExceptions
	{
		// Always reports true, and assigning it throws NotSupportedException; whether exceptions
		// propagate is decided by choosing the Try or non-Try method.
		get
		{
			return true;
		}
		set
		{
			throw new NotSupportedException(ResourceStrings.GetText(-924125642));
		}
	}

	public Exception LastException => lastException;

	public bool EncryptFile(string userPassword, string ownerPassword, DocumentPrivilege privilege, KeySize keySize)
	{
		return DoEncrypt(null, userPassword, ownerPassword, (Permissions)privilege.ToPermissionFlags(), ToCryptoAlgorithm(keySize), exceptions: true);
	}

	public bool TryEncryptFile(string userPassword, string ownerPassword, DocumentPrivilege privilege, KeySize keySize)
	{
		return DoEncrypt(null, userPassword, ownerPassword, (Permissions)privilege.ToPermissionFlags(), ToCryptoAlgorithm(keySize), exceptions: false);
	}

	public bool EncryptFile(string userPassword, string ownerPassword, DocumentPrivilege privilege, KeySize keySize, Algorithm cipher)
	{
		// RC4 with a 256-bit key and AES with a 40-bit key are rejected. AES with 128 bits
		// replaces the RC4 default, while AES 256 and RC4 128 or 40 already come out of
		// ToCryptoAlgorithm.
		if ((cipher == Algorithm.RC4 && keySize == KeySize.x256) || (cipher == Algorithm.AES && keySize == KeySize.x40))
		{
			throw new EncryptionException(ResourceStrings.GetText(-924136405));
		}
		CryptoAlgorithm algorithm = ToCryptoAlgorithm(keySize);
		if (keySize == KeySize.x128 && cipher == Algorithm.AES)
		{
			algorithm = CryptoAlgorithm.AESx128;
		}
		return DoEncrypt(null, userPassword, ownerPassword, (Permissions)privilege.ToPermissionFlags(), algorithm, exceptions: true);
	}

	private bool DoDecrypt(string ownerPassword, bool exceptions)
	{
		try
		{
			lastException = null;
			EnsureBound(ownerPassword);
			base.Document.Decrypt();
			if (outputStream != null)
			{
				base.Document.Save(outputStream);
			}
			return true;
		}
		catch (Exception exception)
		{
			lastException = exception;
			if (exceptions)
			{
				throw exception;
			}
			return false;
		}
		finally
		{
			if (outputStream != null)
			{
				ReleaseStreams();
			}
		}
	}

	public bool DecryptFile(string ownerPassword)
	{
		return DoDecrypt(ownerPassword, exceptions: true);
	}

	public bool TryDecryptFile(string ownerPassword)
	{
		return DoDecrypt(ownerPassword, exceptions: false);
	}

	public bool SetPrivilege(DocumentPrivilege privilege)
	{
		// Empty passwords with 128-bit RC4, so only the permission flags change what readers may
		// do.
		return EncryptFile(string.Empty, string.Empty, privilege, KeySize.x128);
	}

	public bool SetPrivilege(string userPassword, string ownerPassword, DocumentPrivilege privilege)
	{
		return EncryptFile(userPassword, ownerPassword, privilege, KeySize.x128);
	}

	public bool TrySetPrivilege(string userPassword, string ownerPassword, DocumentPrivilege privilege)
	{
		return DoEncrypt(null, userPassword, ownerPassword, (Permissions)privilege.ToPermissionFlags(), ToCryptoAlgorithm(KeySize.x128), exceptions: false);
	}

	private bool DoChangePassword(string ownerPassword, string newUserPassword, string newOwnerPassword, bool exceptions)
	{
		try
		{
			lastException = null;
			EnsureBound(ownerPassword);
			// The owner password is used twice: to open the encrypted source in EnsureBound and to
			// authorize the password change.
			base.Document.ChangePasswords(ownerPassword, newUserPassword, newOwnerPassword);
			if (outputStream != null)
			{
				base.Document.Save(outputStream);
			}
			return true;
		}
		catch (Exception exception)
		{
			lastException = exception;
			if (exceptions)
			{
				throw exception;
			}
			return false;
		}
		finally
		{
			if (outputStream != null)
			{
				ReleaseStreams();
			}
		}
	}

	public bool ChangePassword(string ownerPassword, string newUserPassword, string newOwnerPassword)
	{
		return DoChangePassword(ownerPassword, newUserPassword, newOwnerPassword, exceptions: true);
	}

	public bool TryChangePassword(string ownerPassword, string newUserPassword, string newOwnerPassword)
	{
		return DoChangePassword(ownerPassword, newUserPassword, newOwnerPassword, exceptions: false);
	}

	/// <summary>
	/// Re-encrypts through DoEncrypt instead, with the owner password used only for binding, so
	/// permissions and key size are replaced too.
	/// </summary>
	public bool ChangePassword(string ownerPassword, string newUserPassword, string newOwnerPassword, DocumentPrivilege privilege, KeySize keySize)
	{
		return DoEncrypt(ownerPassword, newUserPassword, newOwnerPassword, (Permissions)privilege.ToPermissionFlags(), ToCryptoAlgorithm(keySize), exceptions: true);
	}

	public bool TryChangePassword(string ownerPassword, string newUserPassword, string newOwnerPassword, DocumentPrivilege privilege, KeySize keySize)
	{
		return DoEncrypt(ownerPassword, newUserPassword, newOwnerPassword, (Permissions)privilege.ToPermissionFlags(), ToCryptoAlgorithm(keySize), exceptions: false);
	}

	/// <summary>
	/// Applies the same AES 128-bit override as the EncryptFile overload, but does not check the
	/// cipher and key size pairing first.
	/// </summary>
	private bool DoChangePassword(string ownerPassword, string newUserPassword, string newOwnerPassword, DocumentPrivilege privilege, KeySize keySize, Algorithm cipher, bool exceptions)
	{
		CryptoAlgorithm algorithm = ToCryptoAlgorithm(keySize);
		if (keySize == KeySize.x128 && cipher == Algorithm.AES)
		{
			algorithm = CryptoAlgorithm.AESx128;
		}
		return DoEncrypt(ownerPassword, newUserPassword, newOwnerPassword, (Permissions)privilege.ToPermissionFlags(), algorithm, exceptions);
	}

	public bool ChangePassword(string ownerPassword, string newUserPassword, string newOwnerPassword, DocumentPrivilege privilege, KeySize keySize, Algorithm cipher)
	{
		return DoChangePassword(ownerPassword, newUserPassword, newOwnerPassword, privilege, keySize, cipher, exceptions: true);
	}

	public bool TryChangePassword(string ownerPassword, string newUserPassword, string newOwnerPassword, DocumentPrivilege privilege, KeySize keySize, Algorithm cipher)
	{
		return DoChangePassword(ownerPassword, newUserPassword, newOwnerPassword, privilege, keySize, cipher, exceptions: false);
	}

	/// <summary>
	/// Only records the input; binding happens in EnsureBound when an operation runs.
	/// </summary>
	public override void BindPdf(string srcFile)
	{
		InputFile = srcFile;
	}

	public override void BindPdf(Stream srcStream)
	{
		InputStream = srcStream;
	}

	/// <summary>
	/// After the base facade closes, owned streams are disposed and both fields cleared.
	/// </summary>
	public override void Close()
	{
		base.Close();
		ReleaseStreams();
	}

	/// <summary>
	/// Disposes owned streams like Close but leaves the fields set.
	/// </summary>
	void IDisposable.Dispose()
	{
		base.Close();
		if (ownsInput && inputStream != null)
		{
			inputStream.Dispose();
		}
		if (ownsOutput && outputStream != null)
		{
			outputStream.Dispose();
		}
	}
}
