using System;
using System.IO;

namespace DraneZo.Facades
{
    /// <summary>
    /// Represents PDF file security initialization, encryption and decryption operations.
    /// </summary>
    public sealed class PdfFileSecurity : SaveableFacade, IDisposable
    {
        /// <summary>
        /// Holds the error from the most recent operation. Null after a successful one.
        /// </summary>
        private Exception lastException;
        /// <summary>
        /// The dispose flags mark streams this instance opened itself and must close. sourcePending
        /// means sourceStream has not yet been bound into Document.
        /// </summary>
        private bool disposeSource, disposeDestination, sourcePending;
        private Stream sourceStream, destinationStream;

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfFileSecurity"/> class.
        /// </summary>
        /// <param name="inputStream">The input file descriptor.</param>
        /// <param name="outputStream">The output file descriptor.</param>
        [Obsolete("Use constructor without destination.")]
        public PdfFileSecurity(Stream inputStream, Stream outputStream)
        {
            // Caller-owned streams. The dispose flags stay false, so ReleaseStreams never closes
            // them.
            this.sourceStream = inputStream;
            this.destinationStream = outputStream;
            this.sourcePending = true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfFileSecurity"/> class.
        /// </summary>
        /// <param name="inputFile">The name of the file to be opened.</param>
        /// <param name="outputFile">The name of the file to be saved.</param>
        [Obsolete("Use constructor without destination.")]
        public PdfFileSecurity(string inputFile, string outputFile)
        {
            this.sourceStream = new FileStream(inputFile, FileMode.Open, FileAccess.Read, FileShare.Read);
            // FileMode.Create truncates an existing output file immediately, before any operation
            // runs.
            try
            {
                this.destinationStream = new FileStream(outputFile, FileMode.Create, FileAccess.Write, FileShare.Write);
            }
            catch
            {
                this.sourceStream.Dispose();
                throw;
            }
            // Both file streams were opened here, so this instance owns and disposes them.
            this.disposeSource = this.disposeDestination = this.sourcePending = true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfFileSecurity"/> class.
        /// </summary>
        public PdfFileSecurity() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfFileSecurity"/> class.
        /// </summary>
        /// <param name="document"><see cref="Document"/> instance.</param>
        public PdfFileSecurity(Document document) : base(document) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfFileSecurity"/> class.
        /// </summary>
        /// <param name="document"><see cref="Document"/> instance.</param>
        /// <param name="outputFile">The name of the file to be saved.</param>
        [Obsolete("Use constructor without destination.")]
        public PdfFileSecurity(Document document, string outputFile) : base(document)
        {
            // No source stream is set. The given Document is used as is.
            this.destinationStream = new FileStream(outputFile, FileMode.Create, FileAccess.Write, FileShare.Write);
            this.disposeDestination = true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfFileSecurity"/> class.
        /// </summary>
        /// <param name="document"><see cref="Document"/> instance.</param>
        /// <param name="outputStream">The output file descriptor.</param>
        [Obsolete("Use constructor without destination.")]
        public PdfFileSecurity(Document document, Stream outputStream) : base(document)
        {
            this.destinationStream = outputStream;
        }

        #region Private Members

        /// <summary>
        /// Binds the pending source stream into Document at most once. A Document already supplied
        /// through a constructor or an earlier call is used as it is. The password is needed only
        /// for opening an encrypted source.
        /// </summary>
        private void BindSource(string password)
        {
            if (this.sourceStream == null && Document == null)
                throw new PdfException("There is no input file data. Use InputFile, InputStream property or constructor with input data for it.");
            if (this.sourceStream != null && this.sourcePending)
            {
                if (password != null)
                {
                    base.BindPdf(this.sourceStream, password);
                    // After opening with a password, a document that does not report itself as
                    // encrypted is treated as a wrong password and the call fails.
                    if (!Document.IsEncrypted)
                    {
                        // FileMode.Create created or truncated the output file when it was set. An
                        // output file this instance opened is closed and deleted before throwing,
                        // so no empty file is left behind.
                        if (this.disposeDestination && this.destinationStream is FileStream)
                        {
                            this.destinationStream.Dispose();
                            File.Delete((this.destinationStream as FileStream).Name);
                        }
                        throw new PdfException("Password is invalid for current PDF document. See also PdfException.InnerException for detail.");
                    }
                }
                else base.BindPdf(this.sourceStream);
                // Clearing the flag makes repeated operations reuse the bound Document instead of
                // re-reading the stream. Setting InputFile or InputStream sets the flag again.
                this.sourcePending = false;
            }
        }

        /// <summary>
        /// Maps key length to cipher. 256 bits always means AES, and any unlisted value falls back
        /// to RC4x40.
        /// </summary>
        private static CryptoAlgorithm GetCryptoAlgorithm(KeySize keySize)
        {
            switch (keySize)
            {
                case KeySize.x40:
                    return CryptoAlgorithm.RC4x40;

                case KeySize.x128:
                    return CryptoAlgorithm.RC4x128;

                case KeySize.x256:
                    return CryptoAlgorithm.AESx256;

                default:
                    return CryptoAlgorithm.RC4x40;
            }
        }

        /// <summary>
        /// Both references are dropped even for caller-owned streams, which are left open. A later
        /// call cannot reuse them.
        /// </summary>
        private void ReleaseStreams()
        {
            if (this.disposeSource && this.sourceStream != null)
                this.sourceStream.Dispose();
            if (this.disposeDestination && this.destinationStream != null)
                this.destinationStream.Dispose();
            this.sourceStream = this.destinationStream = null;
        }

        private bool EncryptDocument(string password, string userPassword, string ownerPassword,
            Permissions permissions, CryptoAlgorithm algorithm, bool throwOnError)
        {
            try
            {
                // Reset so LastException reflects only this call.
                this.lastException = null;
                this.BindSource(password);
                // Null passwords are treated as empty.
                if (userPassword == null) userPassword = string.Empty;
                if (ownerPassword == null) ownerPassword = string.Empty;
                // Both passwords empty (null counts as empty) gives false. This is the path
                // SetPrivilege(privilege) takes to apply restrictions without any password.
                bool usePasswords = userPassword.Length != 0 || ownerPassword.Length != 0;
                Document.Encrypt(userPassword, ownerPassword, permissions, algorithm, usePasswords);
                if (this.destinationStream != null) Document.Save(destinationStream);
                return true;
            }
            catch (Exception exception)
            {
                this.lastException = exception;
                // Rethrown with its original stack, and still recorded in LastException.
                if (throwOnError) throw;
                return false;
            }
            finally
            {
                // Streams are released only when a destination was set, because that call has just
                // saved the result. Without a destination the bound Document and its source stream
                // stay alive so the facade can be saved later. After a release, later calls work
                // on the already bound Document and save nothing until a new destination is set.
                if (this.destinationStream != null)
                    this.ReleaseStreams();
            }
        }

        #endregion Private Members

        #region Public Properties

        /// <summary>
        /// InputFile initialization (System.IO.FileStream).
        /// </summary>
        [Obsolete("Use BindPdf(inputFile) method for facade initialization.")]
        public string InputFile
        {
            set
            {
                // The file opens as soon as the property is set, and this instance owns it.
                // Binding waits for the next operation.
                if (this.disposeSource && this.sourceStream != null)
                    this.sourceStream.Dispose();
                this.sourceStream = new FileStream(value, FileMode.Open, FileAccess.Read, FileShare.Read);
                this.sourcePending = true;
                this.disposeSource = true;
            }
        }

        /// <summary>
        /// InputStream initialization (System.IO.Stream).
        /// </summary>
        [Obsolete("Use BindPdf(inputStream) method for facade initialization.")]
        public Stream InputStream
        {
            set
            {
                this.sourceStream = value;
                this.sourcePending = true;
                // A caller-supplied stream is never disposed by ReleaseStreams.
                this.disposeSource = false;
            }
        }

        /// <summary>
        /// When the Save method is called, the generated output will be saved into file defined by this property.
        /// </summary>
        [Obsolete("Use Save(outputFile) method for getting facade results.")]
        public string OutputFile
        {
            set
            {
                if (this.disposeDestination && this.destinationStream != null)
                    this.destinationStream.Dispose();
                this.destinationStream = new FileStream(value, FileMode.Create, FileAccess.Write, FileShare.Write);
                this.disposeDestination = true;
            }
        }

        /// <summary>
        /// When the Save method is called, the generated output will be saved into stream defined by this property.
        /// </summary>
        [Obsolete("Use Save(outputStream) method for getting facade results.")]
        public Stream OutputStream { set { this.destinationStream = value; this.disposeDestination = false; } }

        /// <summary>
        /// Indicates how exceptions should be handled. If true exceptions are thrown; if false the exception is stored into LastException property.
        /// </summary>
        [Obsolete("This property is deprecated and can not be used to allow throwing exceptions.")]
        public bool AllowExceptions { get { return true; } set { throw new NotSupportedException("TryEncryptFile and TryChangePassword methods should be used for handling exceptions."); } }

        /// <summary>
        /// When exceptions are disabled, any error occurred inside methods is stored in this property.
        /// </summary>
        public Exception LastException { get { return this.lastException; } }
        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Encrypts the file and optionally set restrictions.
        /// </summary>
        /// <param name="userPassword">The password to gain the user rights.</param>
        /// <param name="ownerPassword">The password to gain the owner rights.</param>
        /// <param name="privilege">Defines user privileges.</param>
        /// <param name="keySize">Defines the length of encryption key.</param>
        /// <returns><b>True</b> if the file is encrypted, otherwise <b>False</b>.</returns>
        public bool EncryptFile(string userPassword, string ownerPassword, DocumentPrivilege privilege, KeySize keySize)
        {
            // A null password binds the source without a password, so it must not already be
            // encrypted with one.
            return this.EncryptDocument(null, userPassword, ownerPassword, (Permissions)privilege.hewe(), GetCryptoAlgorithm(keySize), true);
        }

        /// <summary>
        /// Encrypts the file and optionally set restrictions.
        /// </summary>
        /// <param name="userPassword">The password to gain the user rights.</param>
        /// <param name="ownerPassword">The password to gain the owner rights.</param>
        /// <param name="privilege">Defines user privileges.</param>
        /// <param name="keySize">Defines the length of encryption key.</param>
        /// <returns><b>True</b> if the file is encrypted, otherwise <b>False</b>.</returns>
        public bool TryEncryptFile(string userPassword, string ownerPassword, DocumentPrivilege privilege, KeySize keySize)
        {
            return this.EncryptDocument(null, userPassword, ownerPassword, (Permissions)privilege.hewe(), GetCryptoAlgorithm(keySize), false);
        }

        /// <summary>
        /// Encrypts the file and optionally set restrictions.
        /// </summary>
        /// <param name="userPassword">The password to gain the user rights.</param>
        /// <param name="ownerPassword">The password to gain the owner rights.</param>
        /// <param name="privilege">Defines user privileges.</param>
        /// <param name="keySize">Defines the length of encryption key.</param>
        /// <param name="cipher">The algorithm.</param>
        /// <returns><b>True</b> if the file is encrypted, otherwise <b>False</b>.</returns>
        public bool EncryptFile(string userPassword, string ownerPassword, DocumentPrivilege privilege, KeySize keySize, Algorithm cipher)
        {
            // Each key size has one fixed cipher in GetCryptoAlgorithm. RC4 with 256 bits and AES
            // with 40 bits cannot be honored, so they are rejected rather than silently switched.
            if ((cipher == Algorithm.RC4 && keySize == KeySize.x256) || (cipher == Algorithm.AES && keySize == KeySize.x40))
                throw new CipherConfigurationException("Chosen algorithm overrides specified key length.");
            CryptoAlgorithm algorithm = GetCryptoAlgorithm(keySize);
            // Only 128 bits exists for both ciphers. AES replaces the RC4 default here: (x128,
            // AES) gives AESx128, (x128, RC4) gives RC4x128, and (x256, AES) gives AESx256.
            if (keySize == KeySize.x128 && cipher == Algorithm.AES)
                algorithm = CryptoAlgorithm.AESx128;
            return this.EncryptDocument(null, userPassword, ownerPassword, (Permissions)privilege.hewe(), algorithm, true);
        }

        private bool DecryptDocument(string password, bool throwOnError)
        {
            try
            {
                this.lastException = null;
                this.BindSource(password);
                // The source has just been opened with the owner password, which Decrypt relies
                // on.
                Document.Decrypt();
                if (this.destinationStream != null)
                    Document.Save(this.destinationStream);
                return true;
            }
            catch (Exception exception)
            {
                this.lastException = exception;
                if (throwOnError) throw;
                return false;
            }
            finally
            {
                if (this.destinationStream != null)
                    this.ReleaseStreams();
            }
        }

        /// <summary>
        /// Decrypts the file.
        /// </summary>
        /// <param name="ownerPassword">The password to gain the owner rights.</param>
        /// <returns><b>True</b> if the file is decrypted, otherwise <b>False</b>.</returns>
        public bool DecryptFile(string ownerPassword)
        {
            return this.DecryptDocument(ownerPassword, true);
        }

        /// <summary>
        /// Decrypts the file.
        /// </summary>
        /// <param name="ownerPassword">The password to gain the owner rights.</param>
        /// <returns><b>True</b> if the file is decrypted, otherwise <b>False</b>.</returns>
        public bool TryDecryptFile(string ownerPassword)
        {
            return this.DecryptDocument(ownerPassword, false);
        }

        /// <summary>
        /// Encrypts current PDF document with specified user privileges while saving.
        /// </summary>
        /// <param name="privilege">Defines user privileges.</param>
        /// <returns><b>True</b> if the operation is successful, otherwise <b>False</b>.</returns>
        public bool SetPrivilege(DocumentPrivilege privilege)
        {
            // Empty passwords select restrictions without a password. KeySize.x128 maps to
            // RC4x128.
            return EncryptFile(string.Empty, string.Empty, privilege, KeySize.x128);
        }

        /// <summary>
        /// Encrypts current PDF document with specified passwords and user privileges while saving.
        /// </summary>
        /// <param name="userPassword">The password to gain the user rights.</param>
        /// <param name="ownerPassword">The password to gain the owner rights.</param>
        /// <param name="privilege">Defines user privileges.</param>
        /// <returns><b>True</b> if the operation is successful, otherwise <b>False</b>.</returns>
        public bool SetPrivilege(string userPassword, string ownerPassword, DocumentPrivilege privilege)
        {
            return EncryptFile(userPassword, ownerPassword, privilege, KeySize.x128);
        }

        /// <summary>
        /// Encrypts current PDF document with specified passwords and user privileges while saving.
        /// </summary>
        /// <param name="userPassword">The password to gain the user rights.</param>
        /// <param name="ownerPassword">The password to gain the owner rights.</param>
        /// <param name="privilege">Defines user privileges.</param>
        /// <returns><b>True</b> if the operation is successful, otherwise <b>False</b>.</returns>
        public bool TrySetPrivilege(string userPassword, string ownerPassword, DocumentPrivilege privilege)
        {
            // Uses RC4x128 directly, the algorithm SetPrivilege reaches through KeySize.x128. It
            // reports failure instead of throwing.
            return this.EncryptDocument(null, userPassword, ownerPassword, (Permissions)privilege.hewe(), CryptoAlgorithm.RC4x128, false);
        }

        private bool ChangeDocumentPasswords(string ownerPassword, string newUserPassword, string newOwnerPassword, bool throwOnError)
        {
            try
            {
                this.lastException = null;
                this.BindSource(ownerPassword);
                // The same owner password both opens the source and authorizes the change.
                Document.ChangePasswords(ownerPassword, newUserPassword, newOwnerPassword);
                if (this.destinationStream != null)
                    Document.Save(this.destinationStream);
                return true;
            }
            catch (Exception exception)
            {
                this.lastException = exception;
                if (throwOnError) throw;
                return false;
            }
            finally
            {
                if (this.destinationStream != null)
                    this.ReleaseStreams();
            }
        }

        /// <summary>
        /// Sets new user and owner passwords for current document.
        /// </summary>
        /// <param name="ownerPassword">The password to gain the owner rights.</param>
        /// <param name="newUserPassword">The password to gain the user rights.</param>
        /// <param name="newOwnerPassword">The password to gain the owner rights.</param>
        /// <returns><b>True</b> if passwords were successfully set, otherwise <b>False</b>.</returns>
        public bool ChangePassword(string ownerPassword, string newUserPassword, string newOwnerPassword)
        {
            return this.ChangeDocumentPasswords(ownerPassword, newUserPassword, newOwnerPassword, true);
        }

        /// <summary>
        /// Sets new user and owner passwords for current document.
        /// </summary>
        /// <param name="ownerPassword">The password to gain the owner rights.</param>
        /// <param name="newUserPassword">The password to gain the user rights.</param>
        /// <param name="newOwnerPassword">The password to gain the owner rights.</param>
        /// <returns><b>True</b> if passwords were successfully set, otherwise <b>False</b>.</returns>
        public bool TryChangePassword(string ownerPassword, string newUserPassword, string newOwnerPassword)
        {
            return this.ChangeDocumentPasswords(ownerPassword, newUserPassword, newOwnerPassword, false);
        }

        /// <summary>
        /// Sets new user and owner passwords for current document.
        /// </summary>
        /// <param name="ownerPassword">The password to gain the owner rights.</param>
        /// <param name="newUserPassword">The password to gain the user rights.</param>
        /// <param name="newOwnerPassword">The password to gain the owner rights.</param>
        /// <param name="privilege">Defines user privileges.</param>
        /// <param name="keySize">Defines the length of encryption key.</param>
        /// <returns><b>True</b> if passwords were successfully set, otherwise <b>False</b>.</returns>
        public bool ChangePassword(string ownerPassword, string newUserPassword, string newOwnerPassword,
            DocumentPrivilege privilege, KeySize keySize)
        {
            // Unlike the three-argument form, this opens the document with the owner password and
            // re-encrypts it with the new passwords, permissions and key size.
            return this.EncryptDocument(ownerPassword, newUserPassword, newOwnerPassword, (Permissions)privilege.hewe(), GetCryptoAlgorithm(keySize), true);
        }

        /// <summary>
        /// Sets new user and owner passwords for current document.
        /// </summary>
        /// <param name="ownerPassword">The password to gain the owner rights.</param>
        /// <param name="newUserPassword">The password to gain the user rights.</param>
        /// <param name="newOwnerPassword">The password to gain the owner rights.</param>
        /// <param name="privilege">Defines user privileges.</param>
        /// <param name="keySize">Defines the length of encryption key.</param>
        /// <returns><b>True</b> if passwords were successfully set, otherwise <b>False</b>.</returns>
        public bool TryChangePassword(string ownerPassword, string newUserPassword, string newOwnerPassword,
            DocumentPrivilege privilege, KeySize keySize)
        {
            return this.EncryptDocument(ownerPassword, newUserPassword, newOwnerPassword, (Permissions)privilege.hewe(), GetCryptoAlgorithm(keySize), false);
        }

        private bool ChangeDocumentPasswords(string ownerPassword, string newUserPassword, string newOwnerPassword, DocumentPrivilege privilege, KeySize keySize, Algorithm cipher, bool throwOnError)
        {
            // Unlike the five-argument EncryptFile, no combination is rejected here. RC4 with x256
            // still maps to AESx256, and AES with x40 maps to RC4x40.
            CryptoAlgorithm algorithm = GetCryptoAlgorithm(keySize);
            if (keySize == KeySize.x128 && cipher == Algorithm.AES)
                algorithm = CryptoAlgorithm.AESx128;
            return this.EncryptDocument(ownerPassword, newUserPassword, newOwnerPassword, (Permissions)privilege.hewe(), algorithm, throwOnError);
        }

        /// <summary>
        /// Sets new user and owner passwords for current document.
        /// </summary>
        /// <param name="ownerPassword">The password to gain the owner rights.</param>
        /// <param name="newUserPassword">The password to gain the user rights.</param>
        /// <param name="newOwnerPassword">The password to gain the owner rights.</param>
        /// <param name="privilege">Defines user privileges.</param>
        /// <param name="keySize">Defines the length of encryption key.</param>
        /// <param name="cipher">The algorithm.</param>
        /// <returns><b>True</b> if passwords were successfully set, otherwise <b>False</b>.</returns>
        public bool ChangePassword(string ownerPassword, string newUserPassword, string newOwnerPassword,
            DocumentPrivilege privilege, KeySize keySize, Algorithm cipher)
        {
            return this.ChangeDocumentPasswords(ownerPassword, newUserPassword, newOwnerPassword, privilege, keySize, cipher, true);
        }

        /// <summary>
        /// Sets new user and owner passwords for current document.
        /// </summary>
        /// <param name="ownerPassword">The password to gain the owner rights.</param>
        /// <param name="newUserPassword">The password to gain the user rights.</param>
        /// <param name="newOwnerPassword">The password to gain the owner rights.</param>
        /// <param name="privilege">Defines user privileges.</param>
        /// <param name="keySize">Defines the length of encryption key.</param>
        /// <param name="cipher">The algorithm.</param>
        /// <returns><b>True</b> if passwords were successfully set, otherwise <b>False</b>.</returns>
        public bool TryChangePassword(string ownerPassword, string newUserPassword, string newOwnerPassword,
            DocumentPrivilege privilege, KeySize keySize, Algorithm cipher)
        {
            return this.ChangeDocumentPasswords(ownerPassword, newUserPassword, newOwnerPassword, privilege, keySize, cipher, false);
        }

        /// <summary>
        /// Allows to perform file operation to another file (InputFile property remains untouched).
        /// </summary>
        /// <param name="srcFile">Path to the input PDF file. All file operations will be performed with this file.</param>
        public override void BindPdf(string srcFile)
        {
            // Routes through the InputFile setter, so opening is deferred to the first operation.
            // That operation can then supply the password needed for an encrypted file.
            this.InputFile = srcFile;
        }

        /// <summary>
        /// Allows to perform file operation to another file (InputStream property remains untouched).
        /// </summary>
        /// <param name="srcStream">Input stream. All file operations will be performed with this stream.</param>
        public override void BindPdf(Stream srcStream)
        {
            // Deferred like the file overload. The caller keeps ownership of the stream.
            this.InputStream = srcStream;
        }
        #endregion Public Methods

        #region IDisposable Members

        /// <summary>
        /// Disposes object and clear used resources.
        /// </summary>
        public override void Close()
        {
            // The base facade closes first. Then only the streams flagged as owned are disposed.
            base.Close();
            this.ReleaseStreams();
        }

        /// <summary>
        /// Same as Close: closes the base facade, then disposes only the streams this instance
        /// opened; caller-supplied ones stay open.
        /// </summary>
        void IDisposable.Dispose()
        {
            this.Close();
        }

        #endregion IDisposable Members
    }
}
