/*
 * Encrypts, decrypts or changes the passwords of a PDF held by the base facade's Document, and
 * writes the result to an output stream if one is set. Input comes from a stream or file given to
 * a constructor, to the InputFile or InputStream setters or to BindPdf, or from a Document passed
 * to the base constructor. Each operation first loads any pending input into the Document through
 * BindInputToPdf, then calls Encrypt, Decrypt or ChangePasswords and saves. Public methods come in
 * throwing and Try pairs that share one internal method, and both kinds record failures in
 * LastException.
 */
using System;
using System.IO;

namespace DraneZo.Facades
{
	public sealed class PdfFileSecurity : SaveableFacade, IDisposable
	{
		/// <summary>
		/// True when inputStream was opened here from a path, so this facade owns it and disposes
		/// it.
		/// </summary>
		private bool isInputFileSet;

		/// <summary>
		/// Same ownership flag for outputStream; a stream supplied by the caller leaves it false.
		/// </summary>
		private bool isOutputFileSet;

		/// <summary>
		/// Marks inputStream as not yet loaded into the Document; BindInputToPdf clears it, so
		/// later operations reuse the bound Document instead of reading the stream again.
		/// </summary>
		private bool isInputStreamSet;

		private Stream inputStream;

		private Stream outputStream;

		/// <summary>
		/// Reset at the start of each internal operation and set on any failure.
		/// </summary>
		private Exception exceptionThrown;

		[Obsolete("Use constructor without destination.")]
		public PdfFileSecurity(Stream inputStream, Stream outputStream)
		{
			// The caller owns both streams: the ownership flags stay false, so these streams are
			// never disposed here.
			this.inputStream = inputStream;
			this.outputStream = outputStream;
			isInputStreamSet = true;
		}

		[Obsolete("Use constructor without destination.")]
		public PdfFileSecurity(string inputFile, string outputFile)
		{
			inputStream = new FileStream(inputFile, FileMode.Open, FileAccess.Read, FileShare.Read);
			// If the output file cannot be created, the input file that is already open is
			// disposed before the exception is rethrown.
			try
			{
				outputStream = new FileStream(outputFile, FileMode.Create, FileAccess.Write, FileShare.Write);
			}
			catch
			{
				inputStream.Dispose();
				throw;
			}
			isInputFileSet = true;
			isOutputFileSet = true;
			isInputStreamSet = true;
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
			// This output file is owned and is disposed by CloseStreamsIfNeeded.
			outputStream = new FileStream(outputFile, FileMode.Create, FileAccess.Write, FileShare.Write);
			isOutputFileSet = true;
		}

		[Obsolete("Use constructor without destination.")]
		public PdfFileSecurity(Document document, Stream outputStream)
			: base(document)
		{
			// The ownership flag stays false, so this caller stream is not disposed here.
			this.outputStream = outputStream;
		}

		private void BindInputToPdf(string password)
		{
			if (inputStream == null && base.Document == null)
			{
				throw new PdfException("Either InputFile or InputStream should be set or the document should be bound first.");
			}
			// Only pending input is bound; if only a Document was supplied, or the input was
			// already bound, the existing Document is used unchanged.
			if (inputStream != null && isInputStreamSet)
			{
				// A non-null password means the source must turn out to be encrypted; the encrypt
				// and set-privilege paths pass null.
				if (password != null)
				{
					base.BindPdf(inputStream, password);
					if (!base.Document.IsEncrypted)
					{
						// Before failing, an output file created here is closed and deleted so
						// that no empty file is left behind.
						if (isOutputFileSet && outputStream is FileStream)
						{
							outputStream.Dispose();
							File.Delete((outputStream as FileStream).Name);
						}
						throw new PdfException("File is not encrypted.");
					}
				}
				else
				{
					base.BindPdf(inputStream);
				}
				isInputStreamSet = false;
			}
		}

		/// <summary>
		/// x40 and any value not listed fall back to RC4x40. For example, x256 gives AESx256, and
		/// AES at 128 bits needs the override in the callers.
		/// </summary>
		private static CryptoAlgorithm FromKeySize(KeySize keySize)
		{
			switch (keySize)
			{
			case KeySize.x128:
				return CryptoAlgorithm.RC4x128;
			case KeySize.x256:
				return CryptoAlgorithm.AESx256;
			case KeySize.x40:
			default:
				return CryptoAlgorithm.RC4x40;
			}
		}

		/// <summary>
		/// Disposes only the streams it owns, but clears both references, so caller streams are
		/// released without being closed.
		/// </summary>
		private void CloseStreamsIfNeeded()
		{
			if (isInputFileSet && inputStream != null)
			{
				inputStream.Dispose();
			}
			if (isOutputFileSet && outputStream != null)
			{
				outputStream.Dispose();
			}
			inputStream = null;
			outputStream = null;
		}

		/// <summary>
		/// Shared body of encrypting, setting privileges and changing passwords with permissions;
		/// password opens an encrypted source, and null opens it without one.
		/// </summary>
		private bool EncryptInternal(string password, string userPassword, string ownerPassword, Permissions permissions, CryptoAlgorithm pdfCryptoAlgorithm, bool exceptionsOn)
		{
			try
			{
				exceptionThrown = null;
				BindInputToPdf(password);
				userPassword = userPassword ?? string.Empty;
				ownerPassword = ownerPassword ?? string.Empty;
				// The last Encrypt argument is true when AnnotationFactory.dbad returns false for
				// at least one of the two passwords.
				bool hasPassword = !AnnotationFactory.dbad(userPassword) || !AnnotationFactory.dbad(ownerPassword);
				base.Document.Encrypt(userPassword, ownerPassword, permissions, pdfCryptoAlgorithm, hasPassword);
				// With no output stream, the result stays only in the bound Document.
				if (outputStream != null)
				{
					base.Document.Save(outputStream);
				}
				return true;
			}
			catch (Exception ex)
			{
				// Recorded in both modes, so LastException also holds what a throwing call threw.
				exceptionThrown = ex;
				if (exceptionsOn)
				{
					throw ex;
				}
				return false;
			}
			finally
			{
				// Streams are released only when there was an output; otherwise the bound Document
				// stays available for later calls.
				if (outputStream != null)
				{
					CloseStreamsIfNeeded();
				}
			}
		}

		[Obsolete("Use BindPdf(inputFile) method for facade initialization.")]
		public string InputFile
		{
			set
			{
				// The previous input is disposed only if this facade opened it.
				if (isInputFileSet && inputStream != null)
				{
					inputStream.Dispose();
				}
				inputStream = new FileStream(value, FileMode.Open, FileAccess.Read, FileShare.Read);
				isInputStreamSet = true;
				isInputFileSet = true;
			}
		}

		[Obsolete("Use BindPdf(inputStream) method for facade initialization.")]
		public Stream InputStream
		{
			set
			{
				inputStream = value;
				isInputStreamSet = true;
				// A stream set this way is not owned, so it is never disposed here.
				isInputFileSet = false;
			}
		}

		[Obsolete("Use Save(outputFile) method for getting facade results.")]
		public string OutputFile
		{
			set
			{
				if (isOutputFileSet && outputStream != null)
				{
					outputStream.Dispose();
				}
				outputStream = new FileStream(value, FileMode.Create, FileAccess.Write, FileShare.Write);
				isOutputFileSet = true;
			}
		}

		[Obsolete("Use Save(outputStream) method for getting facade results.")]
		public Stream OutputStream
		{
			set
			{
				outputStream = value;
				isOutputFileSet = false;
			}
		}

		[Obsolete("This property is deprecated and can not be used to allow throwing exceptions.")]
		public bool AllowExceptions
		{
			get
			{
				// The getter always returns true, and the setter always throws.
				return true;
			}
			set
			{
				throw new NotSupportedException(StringDecoder.cnxq(-1297135037));
			}
		}

		public Exception LastException
		{
			get
			{
				return exceptionThrown;
			}
		}

		public bool EncryptFile(string userPassword, string ownerPassword, DocumentPrivilege privilege, KeySize keySize)
		{
			// privilege is turned into Permissions through gxyz, and the source is opened without
			// a password.
			return EncryptInternal(null, userPassword, ownerPassword, (Permissions)privilege.gxyz(), FromKeySize(keySize), true);
		}

		public bool TryEncryptFile(string userPassword, string ownerPassword, DocumentPrivilege privilege, KeySize keySize)
		{
			return EncryptInternal(null, userPassword, ownerPassword, (Permissions)privilege.gxyz(), FromKeySize(keySize), false);
		}

		public bool EncryptFile(string userPassword, string ownerPassword, DocumentPrivilege privilege, KeySize keySize, Algorithm cipher)
		{
			// Rejects RC4 with a 256-bit key and AES with a 40-bit key before anything is bound.
			// Accepted pairs: AES with x128 gives AESx128, RC4 with x128 gives RC4x128, AES with
			// x256 gives AESx256.
			if ((cipher == Algorithm.RC4 && keySize == KeySize.x256) || (cipher == Algorithm.AES && keySize == KeySize.x40))
			{
				throw new ObjectParseException(StringDecoder.cnxq(-1297137421));
			}
			CryptoAlgorithm algorithm = FromKeySize(keySize);
			if (keySize == KeySize.x128 && cipher == Algorithm.AES)
			{
				algorithm = CryptoAlgorithm.AESx128;
			}
			return EncryptInternal(null, userPassword, ownerPassword, (Permissions)privilege.gxyz(), algorithm, true);
		}

		/// <summary>
		/// If password is non-null, BindInputToPdf fails on a source that is not encrypted.
		/// </summary>
		private bool DecryptInternal(string password, bool exceptionsOn)
		{
			try
			{
				exceptionThrown = null;
				BindInputToPdf(password);
				base.Document.Decrypt();
				if (outputStream != null)
				{
					base.Document.Save(outputStream);
				}
				return true;
			}
			catch (Exception ex)
			{
				exceptionThrown = ex;
				if (exceptionsOn)
				{
					throw ex;
				}
				return false;
			}
			finally
			{
				if (outputStream != null)
				{
					CloseStreamsIfNeeded();
				}
			}
		}

		public bool DecryptFile(string ownerPassword)
		{
			return DecryptInternal(ownerPassword, true);
		}

		public bool TryDecryptFile(string ownerPassword)
		{
			return DecryptInternal(ownerPassword, false);
		}

		public bool SetPrivilege(DocumentPrivilege privilege)
		{
			// Uses empty passwords and a 128-bit key, and throws on failure.
			return EncryptFile(string.Empty, string.Empty, privilege, KeySize.x128);
		}

		public bool SetPrivilege(string userPassword, string ownerPassword, DocumentPrivilege privilege)
		{
			return EncryptFile(userPassword, ownerPassword, privilege, KeySize.x128);
		}

		public bool TrySetPrivilege(string userPassword, string ownerPassword, DocumentPrivilege privilege)
		{
			// Same default key size as SetPrivilege, but returns false instead of throwing.
			return EncryptInternal(null, userPassword, ownerPassword, (Permissions)privilege.gxyz(), FromKeySize(KeySize.x128), false);
		}

		/// <summary>
		/// Unlike the overloads that take privilege and key size, this calls
		/// Document.ChangePasswords instead of encrypting again; ownerPassword both opens the
		/// source and is passed on.
		/// </summary>
		private bool ChangePasswordInternal(string ownerPassword, string newUserPassword, string newOwnerPassword, bool exceptionsOn)
		{
			try
			{
				exceptionThrown = null;
				BindInputToPdf(ownerPassword);
				base.Document.ChangePasswords(ownerPassword, newUserPassword, newOwnerPassword);
				if (outputStream != null)
				{
					base.Document.Save(outputStream);
				}
				return true;
			}
			catch (Exception ex)
			{
				exceptionThrown = ex;
				if (exceptionsOn)
				{
					throw ex;
				}
				return false;
			}
			finally
			{
				if (outputStream != null)
				{
					CloseStreamsIfNeeded();
				}
			}
		}

		public bool ChangePassword(string ownerPassword, string newUserPassword, string newOwnerPassword)
		{
			return ChangePasswordInternal(ownerPassword, newUserPassword, newOwnerPassword, true);
		}

		public bool TryChangePassword(string ownerPassword, string newUserPassword, string newOwnerPassword)
		{
			return ChangePasswordInternal(ownerPassword, newUserPassword, newOwnerPassword, false);
		}

		public bool ChangePassword(string ownerPassword, string newUserPassword, string newOwnerPassword, DocumentPrivilege privilege, KeySize keySize)
		{
			// Encrypts again with new passwords, permissions and algorithm, opening the source
			// with ownerPassword.
			return EncryptInternal(ownerPassword, newUserPassword, newOwnerPassword, (Permissions)privilege.gxyz(), FromKeySize(keySize), true);
		}

		public bool TryChangePassword(string ownerPassword, string newUserPassword, string newOwnerPassword, DocumentPrivilege privilege, KeySize keySize)
		{
			return EncryptInternal(ownerPassword, newUserPassword, newOwnerPassword, (Permissions)privilege.gxyz(), FromKeySize(keySize), false);
		}

		private bool ChangePasswordInternal(string ownerPassword, string newUserPassword, string newOwnerPassword, DocumentPrivilege privilege, KeySize keySize, Algorithm cipher, bool exceptionsOn)
		{
			// Applies the same AES-128 override as EncryptFile but skips its check, so RC4 with
			// x256 gives AESx256 and AES with x40 gives RC4x40.
			CryptoAlgorithm algorithm = FromKeySize(keySize);
			if (keySize == KeySize.x128 && cipher == Algorithm.AES)
			{
				algorithm = CryptoAlgorithm.AESx128;
			}
			return EncryptInternal(ownerPassword, newUserPassword, newOwnerPassword, (Permissions)privilege.gxyz(), algorithm, exceptionsOn);
		}

		public bool ChangePassword(string ownerPassword, string newUserPassword, string newOwnerPassword, DocumentPrivilege privilege, KeySize keySize, Algorithm cipher)
		{
			return ChangePasswordInternal(ownerPassword, newUserPassword, newOwnerPassword, privilege, keySize, cipher, true);
		}

		public bool TryChangePassword(string ownerPassword, string newUserPassword, string newOwnerPassword, DocumentPrivilege privilege, KeySize keySize, Algorithm cipher)
		{
			return ChangePasswordInternal(ownerPassword, newUserPassword, newOwnerPassword, privilege, keySize, cipher, false);
		}

		public override void BindPdf(string srcFile)
		{
			// Only queues the input through the obsolete setter; the Document is not bound until
			// the next operation.
			InputFile = srcFile;
		}

		public override void BindPdf(Stream srcStream)
		{
			InputStream = srcStream;
		}

		public override void Close()
		{
			// The base facade is closed first, then the streams this facade owns are disposed.
			base.Close();
			CloseStreamsIfNeeded();
		}

		void IDisposable.Dispose()
		{
			// Same as Close: closes the base facade, then disposes only streams this facade opened.
			Close();
		}
	}
}
