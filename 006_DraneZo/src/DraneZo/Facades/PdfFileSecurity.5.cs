/*
 * Wraps a PDF document so it can be encrypted, decrypted, given new passwords or given new
 * permissions, with the result written to an optional destination stream. Input comes either as a
 * Document passed to a base constructor or as a source stream. A source stream is flagged by
 * sourcePending and loaded into the base facade by BindSource on the first operation. Each public
 * operation goes through one of the private Apply workers. Each worker clears lastError, binds the
 * source, changes the Document, saves to the destination if one is set, and on failure stores the
 * exception and then rethrows or returns false. The closeSource and closeDestination flags record
 * whether this class opened a stream itself and so must dispose it.
 */
namespace DraneZo.Facades
{
    public sealed class PdfFileSecurity : SaveableFacade, System.IDisposable
    {
        /// <summary>
        /// Set only where this class opens the input file itself. Caller-supplied streams leave it
        /// false and are never disposed here.
        /// </summary>
        private bool closeSource;
        private bool closeDestination;
        /// <summary>
        /// Set whenever a new source is assigned. BindSource loads that source once and clears the
        /// flag, so later operations reuse the bound Document instead of reading the stream again.
        /// </summary>
        private bool sourcePending;
        private System.IO.Stream source;
        private System.IO.Stream destination;
        /// <summary>
        /// Holds the exception from the most recent operation, or null after a success. Each Apply
        /// worker resets it at its start, and LastException exposes it.
        /// </summary>
        private System.Exception lastError;

        [System.Obsolete("Use constructor without destination.")]
        public PdfFileSecurity(System.IO.Stream inputStream, System.IO.Stream outputStream)
        {
            source = inputStream;
            destination = outputStream;

            sourcePending = true;
        }

        [System.Obsolete("Use constructor without destination.")]
        public PdfFileSecurity(string inputFile, string outputFile)
        {
            this.source = new System.IO.FileStream(inputFile,
                System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
            // If creating the output file fails, the input stream that was just opened is disposed
            // before rethrowing, so its handle is not left open.
            try
            {
                this.destination = new System.IO.FileStream(outputFile,
                    System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.Write);
            }
            catch
            {
                this.source.Dispose();
                throw;
            }

            closeSource = true;
            closeDestination = true;

            // The input is only read later, by BindSource, when the first operation runs.
            sourcePending = true;
        }

        public PdfFileSecurity() : base()
        {
        }

        public PdfFileSecurity(Document document)
            : base(document)
        {
        }

        [System.Obsolete("Use constructor without destination.")]
        public PdfFileSecurity(Document document, string outputFile)
            : base(document)
        {
            this.destination = new System.IO.FileStream(outputFile,
                System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.Write);

            closeDestination = true;
        }

        [System.Obsolete("Use constructor without destination.")]
        public PdfFileSecurity(Document document, System.IO.Stream outputStream)
            : base(document)
        {
            // This stream belongs to the caller, so closeDestination stays false and
            // ReleaseStreams will not dispose it.
            this.destination = outputStream;
        }

        /// <summary>
        /// Loads a pending source into the base facade. It throws when there is neither a source
        /// nor a Document. When a Document came from a constructor and no source was set, it does
        /// nothing. With a non-null password, the loaded document must report IsEncrypted,
        /// otherwise the call throws. A null password binds without one.
        /// </summary>
        private void BindSource(string password)
        {
            if (source == null && this.Document == null)
            {
                throw new PdfException(StringTable.amnu(-292604898));
            }
            if (source != null && sourcePending)
            {
                if (password != null)
                {
                    base.BindPdf(source, password);

                    if (!this.Document.IsEncrypted)
                    {
                        // Before throwing, an output file this class created is closed and
                        // deleted, so the unencrypted input leaves no empty file behind.
                        if (closeDestination && destination is System.IO.FileStream)
                        {
                            destination.Dispose();
                            System.IO.File.Delete((destination as System.IO.FileStream).Name);
                        }

                        throw new PdfException(StringTable.amnu(-292604815));
                    }
                }
                else
                {
                    base.BindPdf(source);
                }

                // Cleared only after a successful bind. If binding throws, the flag stays set and
                // the next call tries again.
                sourcePending = false;
            }
        }

        /// <summary>
        /// Maps the key size to RC4 for 40 and 128 bits and to AES for 256 bits. Any other value
        /// falls back to RC4x40. AES-128 is never returned here, so callers that want it switch the
        /// result themselves.
        /// </summary>
        private static CryptoAlgorithm ToCryptoAlgorithm(KeySize keySize)
        {
            switch (keySize)
            {
                case KeySize.x40:
                {
                    return CryptoAlgorithm.RC4x40;
                }
                case KeySize.x128:
                {
                    return CryptoAlgorithm.RC4x128;
                }
                case KeySize.x256:
                {
                    return CryptoAlgorithm.AESx256;
                }
            }
            return CryptoAlgorithm.RC4x40;
        }

        /// <summary>
        /// Disposes only the streams this class owns, but nulls both references either way. A
        /// caller's stream is therefore detached but left open.
        /// </summary>
        private void ReleaseStreams()
        {
            if (closeSource && source != null)
            {
                source.Dispose();
            }
            if (closeDestination && destination != null)
            {
                destination.Dispose();
            }

            source = null;
            destination = null;
        }

        /// <summary>
        /// Shared by every encrypt, set-privilege and re-encrypting change-password call.
        /// sourcePassword is null for plain encryption and is the owner password when re-encrypting
        /// an already encrypted file.
        /// </summary>
        private bool ApplyEncryption(string sourcePassword, string userPassword, string ownerPassword,
            Permissions permissions, CryptoAlgorithm algorithm, bool throwOnError)
        {
            try
            {
                lastError = null;

                BindSource(sourcePassword);

                // Null passwords are replaced with empty strings before the emptiness check and
                // Encrypt see them.
                if (userPassword == null)
                {
                    userPassword = string.Empty;
                }
                if (ownerPassword == null)
                {
                    ownerPassword = string.Empty;
                }
                bool bothEmpty = StreamUtility.eiym(userPassword) && StreamUtility.eiym(ownerPassword);

                this.Document.Encrypt(userPassword, ownerPassword, permissions, algorithm, !bothEmpty);
                // With no destination, the result exists only in the bound Document.
                if (destination != null)
                {
                    this.Document.Save(destination);
                }

                return true;
            }
            catch (System.Exception x)
            {
                lastError = x;
                // When throwOnError is set, the exception propagates after being stored. Otherwise
                // false is returned and LastException holds the cause.
                if (throwOnError)
                {
                    throw x;
                }
                return false;
            }
            finally
            {
                // Streams are released only when a destination exists. A facade with just a source
                // keeps that stream.
                if (destination != null)
                {
                    ReleaseStreams();
                }
            }
        }

        [System.Obsolete("Use BindPdf(inputFile) method for facade initialization.")]
        public string InputFile
        {
            set
            {
                // The new file is opened before the old source is disposed. If the open fails, the
                // previous source and its flags are left unchanged.
                var opened = new System.IO.FileStream(value, System.IO.FileMode.Open,
                    System.IO.FileAccess.Read, System.IO.FileShare.Read);
                if (closeSource && this.source != null)
                {
                    this.source.Dispose();
                }
                this.source = opened;

                sourcePending = true;
                closeSource = true;
            }
        }

        [System.Obsolete("Use BindPdf(inputStream) method for facade initialization.")]
        public System.IO.Stream InputStream
        {
            set
            {
                source = value;

                sourcePending = true;
                // A caller-supplied stream is not owned, so it is not disposed on release.
                closeSource = false;
            }
        }

        [System.Obsolete("Use Save(outputFile) method for getting facade results.")]
        public string OutputFile
        {
            set
            {
                // The new output is created first, and the previous owned destination is disposed
                // only after that succeeds.
                var created = new System.IO.FileStream(value, System.IO.FileMode.Create,
                    System.IO.FileAccess.Write, System.IO.FileShare.Write);
                if (closeDestination && this.destination != null)
                {
                    this.destination.Dispose();
                }
                this.destination = created;

                closeDestination = true;
            }
        }

        [System.Obsolete("Use Save(outputStream) method for getting facade results.")]
        public System.IO.Stream OutputStream
        {
            set
            {
                destination = value;

                closeDestination = false;
            }
        }

        /// <summary>
        /// The getter returns true and the setter throws NotSupportedException, so this flag cannot
        /// be changed.
        /// </summary>
        [System.Obsolete("This property is deprecated and can not be used to allow throwing exceptions.")]
        public bool AllowExceptions
        {
            get
            {
                return true;
            }
            set
            {
                throw new System.NotSupportedException(StringTable.amnu(-292614328));
            }
        }

        public System.Exception LastException
        {
            get
            {
                return this.lastError;
            }
        }

        public bool EncryptFile(string userPassword, string ownerPassword,
            DocumentPrivilege privilege, KeySize keySize)
        {
            // The privilege is turned into the Permissions value that Encrypt takes by casting its
            // hcju result.
            var permissions = (Permissions)privilege.hcju();
            // A null source password makes BindSource load the input without a password and skip
            // the encryption check.
            return this.ApplyEncryption(null, userPassword, ownerPassword, permissions, ToCryptoAlgorithm(keySize), true);
        }

        public bool TryEncryptFile(string userPassword, string ownerPassword,
            DocumentPrivilege privilege, KeySize keySize)
        {
            var permissions = (Permissions)privilege.hcju();
            // Same as EncryptFile, but failures return false and are reported through
            // LastException.
            return this.ApplyEncryption(null, userPassword, ownerPassword, permissions, ToCryptoAlgorithm(keySize), false);
        }

        public bool EncryptFile(string userPassword, string ownerPassword,
            DocumentPrivilege privilege, KeySize keySize, Algorithm cipher)
        {
            // Invalid cipher and key pairs are rejected before any binding. This exception is
            // thrown directly and is not stored in LastException.
            if (((cipher == Algorithm.RC4) && (keySize == KeySize.x256))
                || ((cipher == Algorithm.AES) && (keySize == KeySize.x40)))
            {
                throw new InvalidCipherException(StringTable.amnu(-292604704));
            }

            // For example, x128 with AES becomes AESx128, x128 with RC4 stays RC4x128, and x256
            // with AES gives AESx256.
            var cryptoAlgorithm = ToCryptoAlgorithm(keySize);
            if (keySize == KeySize.x128)
            {
                if (cipher == Algorithm.AES)
                {
                    cryptoAlgorithm = CryptoAlgorithm.AESx128;
                }
            }

            var permissions = (Permissions)privilege.hcju();
            return this.ApplyEncryption(null, userPassword, ownerPassword,
                permissions, cryptoAlgorithm, true);
        }

        /// <summary>
        /// Binds the source with the password, so input that is not encrypted is refused, then
        /// removes encryption. It follows the same error and release pattern as ApplyEncryption.
        /// </summary>
        private bool ApplyDecryption(string password, bool throwOnError)
        {
            try
            {
                lastError = null;

                BindSource(password);

                this.Document.Decrypt();
                if (destination != null)
                {
                    this.Document.Save(destination);
                }

                return true;
            }
            catch (System.Exception x)
            {
                lastError = x;
                if (throwOnError)
                {
                    throw x;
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
            return this.ApplyDecryption(ownerPassword, true);
        }

        public bool TryDecryptFile(string ownerPassword)
        {
            return this.ApplyDecryption(ownerPassword, false);
        }

        public bool SetPrivilege(DocumentPrivilege privilege)
        {
            // Empty user and owner passwords at 128-bit RC4. A failure throws.
            return this.EncryptFile(string.Empty, string.Empty, privilege, KeySize.x128);
        }

        public bool SetPrivilege(string userPassword, string ownerPassword, DocumentPrivilege privilege)
        {
            return this.EncryptFile(userPassword, ownerPassword, privilege, KeySize.x128);
        }

        public bool TrySetPrivilege(string userPassword, string ownerPassword, DocumentPrivilege privilege)
        {
            var permissions = (Permissions)privilege.hcju();
            // Same as SetPrivilege with passwords, but failures return false.
            return this.ApplyEncryption(null, userPassword, ownerPassword, permissions, ToCryptoAlgorithm(KeySize.x128), false);
        }

        /// <summary>
        /// The owner password is used twice: to bind the encrypted source and to authorize
        /// ChangePasswords on the Document.
        /// </summary>
        private bool ApplyPasswordChange(string ownerPassword, string newUserPassword, string newOwnerPassword,
            bool throwOnError)
        {
            try
            {
                lastError = null;

                BindSource(ownerPassword);

                this.Document.ChangePasswords(ownerPassword, newUserPassword, newOwnerPassword);
                if (destination != null)
                {
                    this.Document.Save(destination);
                }

                return true;
            }
            catch (System.Exception x)
            {
                lastError = x;
                if (throwOnError)
                {
                    throw x;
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
            return this.ApplyPasswordChange(ownerPassword, newUserPassword, newOwnerPassword, true);
        }

        public bool TryChangePassword(string ownerPassword, string newUserPassword, string newOwnerPassword)
        {
            return this.ApplyPasswordChange(ownerPassword, newUserPassword, newOwnerPassword, false);
        }

        public bool ChangePassword(string ownerPassword, string newUserPassword, string newOwnerPassword,
            DocumentPrivilege privilege, KeySize keySize)
        {
            var permissions = (Permissions)privilege.hcju();
            // Routes through ApplyEncryption with the owner password as the bind password, so the
            // document is re-encrypted with the given permissions and key size.
            return this.ApplyEncryption(ownerPassword, newUserPassword, newOwnerPassword, permissions, ToCryptoAlgorithm(keySize), true);
        }

        public bool TryChangePassword(string ownerPassword, string newUserPassword, string newOwnerPassword,
            DocumentPrivilege privilege, KeySize keySize)
        {
            var permissions = (Permissions)privilege.hcju();
            return this.ApplyEncryption(ownerPassword, newUserPassword, newOwnerPassword, permissions, ToCryptoAlgorithm(keySize), false);
        }

        /// <summary>
        /// Chooses the algorithm the same way as the cipher overload of EncryptFile but does not
        /// check the pair. For example, AES with x40 still yields RC4x40, and AES with x256 yields
        /// AESx256.
        /// </summary>
        private bool ApplyPasswordChange(string ownerPassword, string newUserPassword, string newOwnerPassword,
            DocumentPrivilege privilege, KeySize keySize, Algorithm cipher, bool throwOnError)
        {
            var cryptoAlgorithm = ToCryptoAlgorithm(keySize);
            if (keySize == KeySize.x128)
            {
                if (cipher == Algorithm.AES)
                {
                    cryptoAlgorithm = CryptoAlgorithm.AESx128;
                }
            }

            var permissions = (Permissions)privilege.hcju();
            return this.ApplyEncryption(ownerPassword, newUserPassword, newOwnerPassword, permissions, cryptoAlgorithm, throwOnError);
        }

        public bool ChangePassword(string ownerPassword, string newUserPassword, string newOwnerPassword,
            DocumentPrivilege privilege, KeySize keySize, Algorithm cipher)
        {
            return this.ApplyPasswordChange(ownerPassword, newUserPassword, newOwnerPassword, privilege, keySize, cipher, true);
        }

        public bool TryChangePassword(string ownerPassword, string newUserPassword, string newOwnerPassword,
            DocumentPrivilege privilege, KeySize keySize, Algorithm cipher)
        {
            return this.ApplyPasswordChange(ownerPassword, newUserPassword, newOwnerPassword, privilege, keySize, cipher, false);
        }

        public override void BindPdf(string srcFile)
        {
            // Only records the file as the pending source. It is read on the next operation, not
            // here.
            this.InputFile = srcFile;
        }

        public override void BindPdf(System.IO.Stream srcStream)
        {
            // The stream is treated as caller-owned and is bound lazily on the next operation.
            this.InputStream = srcStream;
        }

        public override void Close()
        {
            // The base facade is closed first, then any owned streams are disposed and both
            // references are cleared.
            base.Close();

            ReleaseStreams();
        }

        /// <summary>
        /// Closes the base facade and disposes owned streams. Unlike Close, it leaves the source
        /// and destination references in place.
        /// </summary>
        void System.IDisposable.Dispose()
        {
            base.Close();

            if (closeSource && this.source != null)
            {
                this.source.Dispose();
            }
            if (closeDestination && this.destination != null)
            {
                destination.Dispose();
            }
        }
    }
}
