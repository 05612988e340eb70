/*
 * Encrypts, decrypts, re-passwords or restricts a PDF, reading it from a stream or file and
 * optionally saving the result to an output stream. A source can be given through a constructor,
 * the obsolete setters or BindPdf, but it is only loaded into Document by BindSource when the
 * first operation runs. Each public operation goes through EncryptCore, DecryptCore or
 * ChangePasswordsCore; the paired methods differ only in whether a failure is rethrown or stored
 * in LastException and returned as false. When an output stream is set, the result is saved to it
 * and the streams are released afterwards. The ownership flags decide which streams the facade
 * itself disposes.
 */
using DraneZo;
using System;
using System.IO;
namespace DraneZo.Facades
{
	public sealed class PdfFileSecurity : SaveableFacade, IDisposable
	{
		/// <summary>
		/// True only when the facade opened the source FileStream itself; CloseStreams, Dispose and
		/// the InputFile setter dispose the source only then, so streams supplied by the caller
		/// stay open.
		/// </summary>
		private bool ownsSource;
		private bool ownsTarget;
		/// <summary>
		/// Set whenever a new source is assigned; BindSource loads the source only while it is true
		/// and then clears it, so later operations reuse the loaded Document.
		/// </summary>
		private bool needsBinding;
		private Stream sourceStream;
		private Stream targetStream;
		/// <summary>
		/// Cleared at the start of each core operation and set when one fails, in both throwing and
		/// non-throwing modes.
		/// </summary>
		private Exception lastException;
		[Obsolete("Use constructor without destination.")]
		public PdfFileSecurity(Stream inputStream, Stream outputStream)
		{
			sourceStream = inputStream;
			targetStream = outputStream;
			needsBinding = true;
		}
		[Obsolete("Use constructor without destination.")]
		public PdfFileSecurity(string inputFile, string outputFile)
		{
			sourceStream = new FileStream(inputFile, FileMode.Open, FileAccess.Read, FileShare.Read);
			// If the output file cannot be created, the input file already opened is disposed
			// before rethrowing, so no handle stays open.
			try
			{
				targetStream = new FileStream(outputFile, FileMode.Create, FileAccess.Write, FileShare.Write);
			}
			catch
			{
				sourceStream.Dispose();
				throw;
			}
			ownsSource = true;
			ownsTarget = true;
			needsBinding = true;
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
			// The document comes from the base constructor, so needsBinding stays false and no
			// source stream is involved.
			targetStream = new FileStream(outputFile, FileMode.Create, FileAccess.Write, FileShare.Write);
			ownsTarget = true;
		}
		[Obsolete("Use constructor without destination.")]
		public PdfFileSecurity(Document document, Stream outputStream)
			: base(document)
		{
			targetStream = outputStream;
		}
		/// <summary>
		/// Requires either a pending source stream or an already set Document, and throws
		/// otherwise.
		/// </summary>
		private void BindSource(string password)
		{
			if (sourceStream == null && base.Document == null)
			{
				throw new PdfException(StringTable.bcuv(516645993));
			}
			// When the Document was passed in directly and no source stream is set, nothing is
			// loaded and that Document is used as is.
			if (sourceStream != null && needsBinding)
			{
				if (password != null)
				{
					BindPdf(sourceStream, password);
					// A source opened with a password must be encrypted; if it is not, an output
					// file the facade created is closed and deleted before throwing, so no
					// unwritten file remains.
					if (!base.Document.IsEncrypted)
					{
						if (ownsTarget && targetStream is FileStream)
						{
							targetStream.Dispose();
							File.Delete((targetStream as FileStream).Name);
						}
						throw new PdfException(StringTable.bcuv(516646046));
					}
				}
				else
				{
					// Calls the base loader explicitly, because the override of BindPdf(Stream) in
					// this class only stores the stream and does not load it.
					base.BindPdf(sourceStream);
				}
				needsBinding = false;
			}
		}
		/// <summary>
		/// Any KeySize value not listed falls back to RC4x40; x128 always maps to RC4, and AES 128
		/// is chosen only by callers that are given Algorithm.AES.
		/// </summary>
		private static CryptoAlgorithm GetAlgorithm(KeySize keySize)
		{
			switch (keySize)
			{
			default:
				return CryptoAlgorithm.RC4x40;
			case KeySize.x40:
				return CryptoAlgorithm.RC4x40;
			case KeySize.x128:
				return CryptoAlgorithm.RC4x128;
			case KeySize.x256:
				return CryptoAlgorithm.AESx256;
			}
		}
		/// <summary>
		/// Only owned streams are disposed, but both references are cleared, so a stream supplied
		/// by the caller is left open yet is no longer used by the facade.
		/// </summary>
		private void CloseStreams()
		{
			if (ownsSource && sourceStream != null)
			{
				sourceStream.Dispose();
			}
			if (ownsTarget && targetStream != null)
			{
				targetStream.Dispose();
			}
			sourceStream = null;
			targetStream = null;
		}
		/// <summary>
		/// currentOwnerPassword is null for plain encryption and holds the old owner password when
		/// the ChangePassword overloads re-encrypt an already protected file.
		/// </summary>
		private bool EncryptCore(string currentOwnerPassword, string userPassword, string ownerPassword, Permissions permissions, CryptoAlgorithm algorithm, bool throwExceptions)
		{
			try
			{
				lastException = null;
				BindSource(currentOwnerPassword);
				if (userPassword == null)
				{
					userPassword = string.Empty;
				}
				if (ownerPassword == null)
				{
					ownerPassword = string.Empty;
				}
				// flag is true when either password fails StreamCopier.ecfk, and it is passed as
				// the last argument to Encrypt.
				bool flag = !StreamCopier.ecfk(userPassword) || !StreamCopier.ecfk(ownerPassword);
				base.Document.Encrypt(userPassword, ownerPassword, permissions, algorithm, flag);
				// With no target stream, the result exists only in the in-memory Document.
				if (targetStream != null)
				{
					base.Document.Save(targetStream);
				}
				return true;
			}
			catch (Exception ex)
			{
				lastException = ex;
				if (throwExceptions)
				{
					throw ex;
				}
				return false;
			}
			finally
			{
				// Streams are released only when a target exists, so a bound source with no target
				// stays open until Close or Dispose.
				if (targetStream != null)
				{
					CloseStreams();
				}
			}
		}
		[Obsolete("Use BindPdf(inputFile) method for facade initialization.")]
		public string InputFile
		{
			set
			{
				// Disposes a previously opened source file before replacing it, so resetting the
				// input does not leave a handle open.
				if (ownsSource && sourceStream != null)
				{
					sourceStream.Dispose();
				}
				sourceStream = new FileStream(value, FileMode.Open, FileAccess.Read, FileShare.Read);
				needsBinding = true;
				ownsSource = true;
			}
		}
		[Obsolete("Use BindPdf(inputStream) method for facade initialization.")]
		public Stream InputStream
		{
			set
			{
				sourceStream = value;
				needsBinding = true;
				ownsSource = false;
			}
		}
		[Obsolete("Use Save(outputFile) method for getting facade results.")]
		public string OutputFile
		{
			set
			{
				if (ownsTarget && targetStream != null)
				{
					targetStream.Dispose();
				}
				targetStream = new FileStream(value, FileMode.Create, FileAccess.Write, FileShare.Write);
				ownsTarget = true;
			}
		}
		[Obsolete("Use Save(outputStream) method for getting facade results.")]
		public Stream OutputStream
		{
			set
			{
				targetStream = value;
				ownsTarget = false;
			}
		}
		[Obsolete("This property is deprecated and can not be used to allow throwing exceptions.")]
		public bool AllowExceptions
		{
			// The getter always returns true, and the setter always throws NotSupportedException.
			get
			{
				return true;
			}
			set
			{
				throw new NotSupportedException(StringTable.bcuv(516647335));
			}
		}
		public Exception LastException
		{
			get
			{
				return lastException;
			}
		}
		public bool EncryptFile(string userPassword, string ownerPassword, DocumentPrivilege privilege, KeySize keySize)
		{
			// The privilege is converted to Permissions through hdjc; this overload rethrows any
			// failure, while TryEncryptFile returns false instead.
			return EncryptCore(null, userPassword, ownerPassword, (Permissions)(int)privilege.hdjc(), GetAlgorithm(keySize), true);
		}
		public bool TryEncryptFile(string userPassword, string ownerPassword, DocumentPrivilege privilege, KeySize keySize)
		{
			return EncryptCore(null, userPassword, ownerPassword, (Permissions)(int)privilege.hdjc(), GetAlgorithm(keySize), false);
		}
		public bool EncryptFile(string userPassword, string ownerPassword, DocumentPrivilege privilege, KeySize keySize, Algorithm cipher)
		{
			// Rejects RC4 with x256 and AES with x40 before anything is bound. For example, AES
			// with x128 becomes AESx128, AES with x256 stays AESx256 from GetAlgorithm, and RC4
			// with x128 stays RC4x128.
			if (cipher == Algorithm.RC4 && keySize == KeySize.x256 || (cipher == Algorithm.AES && keySize == KeySize.x40))
			{
				throw new InvalidCipherException(StringTable.bcuv(516645647));
			}
			CryptoAlgorithm algorithm = GetAlgorithm(keySize);
			if (keySize == KeySize.x128 && cipher == Algorithm.AES)
			{
				algorithm = CryptoAlgorithm.AESx128;
			}
			return EncryptCore(null, userPassword, ownerPassword, (Permissions)(int)privilege.hdjc(), algorithm, true);
		}
		private bool DecryptCore(string ownerPassword, bool throwExceptions)
		{
			try
			{
				lastException = null;
				// Binding with a non-null owner password requires an encrypted source, so
				// decrypting an unencrypted file fails inside BindSource.
				BindSource(ownerPassword);
				base.Document.Decrypt();
				if (targetStream != null)
				{
					base.Document.Save(targetStream);
				}
				return true;
			}
			catch (Exception ex)
			{
				lastException = ex;
				if (throwExceptions)
				{
					throw ex;
				}
				return false;
			}
			finally
			{
				if (targetStream != null)
				{
					CloseStreams();
				}
			}
		}
		public bool DecryptFile(string ownerPassword)
		{
			return DecryptCore(ownerPassword, true);
		}
		public bool TryDecryptFile(string ownerPassword)
		{
			return DecryptCore(ownerPassword, false);
		}
		/// <summary>
		/// Uses empty user and owner passwords with 128-bit RC4 and rethrows failures.
		/// </summary>
		public bool SetPrivilege(DocumentPrivilege privilege)
		{
			return EncryptFile(string.Empty, string.Empty, privilege, KeySize.x128);
		}
		public bool SetPrivilege(string userPassword, string ownerPassword, DocumentPrivilege privilege)
		{
			return EncryptFile(userPassword, ownerPassword, privilege, KeySize.x128);
		}
		public bool TrySetPrivilege(string userPassword, string ownerPassword, DocumentPrivilege privilege)
		{
			return EncryptCore(null, userPassword, ownerPassword, (Permissions)(int)privilege.hdjc(), GetAlgorithm(KeySize.x128), false);
		}
		private bool ChangePasswordsCore(string ownerPassword, string newUserPassword, string newOwnerPassword, bool throwExceptions)
		{
			try
			{
				lastException = null;
				BindSource(ownerPassword);
				// The same owner password is used both to open the source and to authorise the
				// password change.
				base.Document.ChangePasswords(ownerPassword, newUserPassword, newOwnerPassword);
				if (targetStream != null)
				{
					base.Document.Save(targetStream);
				}
				return true;
			}
			catch (Exception ex)
			{
				lastException = ex;
				if (throwExceptions)
				{
					throw ex;
				}
				return false;
			}
			finally
			{
				if (targetStream != null)
				{
					CloseStreams();
				}
			}
		}
		public bool ChangePassword(string ownerPassword, string newUserPassword, string newOwnerPassword)
		{
			return ChangePasswordsCore(ownerPassword, newUserPassword, newOwnerPassword, true);
		}
		public bool TryChangePassword(string ownerPassword, string newUserPassword, string newOwnerPassword)
		{
			return ChangePasswordsCore(ownerPassword, newUserPassword, newOwnerPassword, false);
		}
		/// <summary>
		/// Unlike the three-password overload, re-encrypts through EncryptCore with the new
		/// privilege and key size, opening the source with ownerPassword.
		/// </summary>
		public bool ChangePassword(string ownerPassword, string newUserPassword, string newOwnerPassword, DocumentPrivilege privilege, KeySize keySize)
		{
			return EncryptCore(ownerPassword, newUserPassword, newOwnerPassword, (Permissions)(int)privilege.hdjc(), GetAlgorithm(keySize), true);
		}
		public bool TryChangePassword(string ownerPassword, string newUserPassword, string newOwnerPassword, DocumentPrivilege privilege, KeySize keySize)
		{
			return EncryptCore(ownerPassword, newUserPassword, newOwnerPassword, (Permissions)(int)privilege.hdjc(), GetAlgorithm(keySize), false);
		}
		private bool ChangePasswordWithCipher(string ownerPassword, string newUserPassword, string newOwnerPassword, DocumentPrivilege privilege, KeySize keySize, Algorithm cipher, bool throwExceptions)
		{
			// Maps key size and cipher like the cipher-taking EncryptFile, but rejects no
			// combination here: AES with x40 yields RC4x40, and RC4 with x256 yields AESx256.
			CryptoAlgorithm algorithm = GetAlgorithm(keySize);
			if (keySize == KeySize.x128 && cipher == Algorithm.AES)
			{
				algorithm = CryptoAlgorithm.AESx128;
			}
			return EncryptCore(ownerPassword, newUserPassword, newOwnerPassword, (Permissions)(int)privilege.hdjc(), algorithm, throwExceptions);
		}
		public bool ChangePassword(string ownerPassword, string newUserPassword, string newOwnerPassword, DocumentPrivilege privilege, KeySize keySize, Algorithm cipher)
		{
			return ChangePasswordWithCipher(ownerPassword, newUserPassword, newOwnerPassword, privilege, keySize, cipher, true);
		}
		public bool TryChangePassword(string ownerPassword, string newUserPassword, string newOwnerPassword, DocumentPrivilege privilege, KeySize keySize, Algorithm cipher)
		{
			return ChangePasswordWithCipher(ownerPassword, newUserPassword, newOwnerPassword, privilege, keySize, cipher, false);
		}
		/// <summary>
		/// Only records the file and marks it for binding; it is loaded when the first operation
		/// runs.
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
		/// Closes the base facade first, then disposes owned streams and clears both stream
		/// references.
		/// </summary>
		public override void Close()
		{
			base.Close();
			CloseStreams();
		}
		/// <summary>
		/// Disposes owned streams like Close, but leaves the stream fields set.
		/// </summary>
		void IDisposable.Dispose()
		{
			base.Close();
			if (ownsSource && sourceStream != null)
			{
				sourceStream.Dispose();
			}
			if (ownsTarget && targetStream != null)
			{
				targetStream.Dispose();
			}
		}
	}
}
