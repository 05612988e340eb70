using System;
using System.IO;

namespace DraneZo.Facades
{
    /// <summary>
    /// The PdfFileSecurity is a facade class used for security operations, like encryption and decryption of PDF files.
    /// To use it for encryption in most cases it is required to call all three methods in this order:
    /// setInputFile(), setOutputFile() and encryptFile(parameters).
    /// For decryption there is no need to set any parameters of encryption, because owner password is enough.
    /// The sample code, that demonstrates the use of this class is specified in method  EncryptFile(string,string,DocumentPrivilege,KeySize).
    /// </summary>
    /// 
    public sealed class PdfFileSecurity : SaveableFacade, IDisposable
    {
        /// <summary>
        /// A value idicating whether the input File must be disposed or not
        /// </summary>
        private bool _disposeIn;

        /// <summary>
        ///  A value idicating whether the output File must be disposed or not
        /// </summary>
        private bool _disposeOut;

        /// <summary>
        ///  A value idicating whether the input stream is changed
        /// </summary>
        private bool _inputChanged;

        /// <summary>
        /// The input stream
        /// </summary>
        private Stream _inputStream;

        /// <summary>
        /// The output stream
        /// </summary>
        private Stream _outputStream;

        /// <summary>
        /// The last exception
        /// </summary>
        private Exception _lastException;

        /// <summary>
        /// The <see cref="Random"/> instance
        /// </summary>
        private readonly Random _random = new Random();



        #region Constructors

        /// <summary>
        /// Initializes a new instance of the PdfFileSecurity class.
        /// </summary>
        [Obsolete("Use constructor without destination.")]
        public PdfFileSecurity(Stream inputStream, Stream outputStream)
        {
            // Caller-supplied streams are not disposed by CloseStreams, because both ownership
            // flags stay false.
            this._inputStream = inputStream;
            this._outputStream = outputStream;
            // Marks the input for binding on the first security operation.
            this._inputChanged = true;
        }

        /// <summary>
        /// Initializes a new instance of the PdfFileSecurity class.
        /// </summary>
        [Obsolete("Use constructor without destination.")]
        public PdfFileSecurity(string inputFile, string outputFile)
        {
            // Both files are opened immediately, and the output is created or truncated at
            // construction time.
            this._inputStream = new FileStream(inputFile, FileMode.Open, FileAccess.Read, FileShare.Read);
            try
            {
                this._outputStream = new FileStream(outputFile, FileMode.Create, FileAccess.Write, FileShare.Write);
            }
            catch
            {
                this._inputStream.Dispose();
                throw;
            }
            this._disposeIn = true;
            this._disposeOut = true;
            this._inputChanged = true;
        }

        /// <summary>
        /// Initializes a new instance of the PdfFileSecurity class.
        /// </summary>
        public PdfFileSecurity()
        {
        }

        /// <summary>
        /// Initializes a new instance of the PdfFileSecurity class.
        /// </summary>
        public PdfFileSecurity(Document document) : base(document) { }

        /// <summary>
        /// Initializes a new instance of the PdfFileSecurity class.
        /// </summary>
        [Obsolete("Use constructor without destination.")]
        public PdfFileSecurity(Document document, string outputFile) : base(document)
        {
            // The output file is created or truncated here, even if no operation follows.
            this._outputStream = new FileStream(outputFile, FileMode.Create, FileAccess.Write, FileShare.Write);
            this._disposeOut = true;
        }

        /// <summary>
        /// Initializes a new instance of the PdfFileSecurity class.
        /// </summary>
        [Obsolete("Use constructor without destination.")]
        public PdfFileSecurity(Document document, Stream outputStream) : base(document)
        {
            // The caller owns this stream; CloseStreams only drops the reference to it.
            this._outputStream = outputStream;
        }

        #endregion

        /// <summary>
        /// Initializes Stream in case of using of 'this.Document' only
        /// </summary>
        /// <param name="userPassword">The user password.</param>
        private void InitStreamForDocumentWork(string userPassword)
        {
            // At least one source is required: an input stream set through a constructor,
            // InputFile, InputStream or BindPdf, or a Document bound through the base facade.
            if (_inputStream == null && this.Document == null)
            {
                throw new PdfException(StringTable5.Lookup(-844304509));
            }

            // Bind document in case of using Document only
            if (_inputStream != null && _inputChanged == true)
            {
                if (userPassword != null)
                {
                    base.BindPdf(_inputStream, userPassword);
                    // Binding with a password and then finding the document unencrypted is treated
                    // as an error. This check runs only when a password was given; a null password
                    // binds without it and allows plain input.
                    if (!this.Document.IsEncrypted)
                    {
                        if (_disposeOut && this._outputStream is FileStream)
                        {
                            _outputStream.Dispose();
                            // The output file was created by this facade when the path was set, so
                            // it is removed here. A failed call then leaves no empty file behind.
                            // This happens only when the facade owns the output and it is a
                            // FileStream.
                            File.Delete((this._outputStream as FileStream)!.Name);
                        }
                        throw new PdfException(StringTable5.Lookup(-844306328));
                    }
                }
                else
                {
                    base.BindPdf(this._inputStream);
                }
                // Cleared so the next operation works on the same Document instead of reading the
                // input stream again from its current position.
                this._inputChanged = false;
            }
        }

        /// <summary>
        /// Converts KeySize enumeration to CryptoAlgorithm
        /// </summary>
        /// <param name="keySize">Size of the key.</param>
        /// <returns>converting result</returns>
        private static CryptoAlgorithm KeySizeToCryptoAlgorithm(KeySize keySize) => keySize switch
        {
            KeySize.x40 => CryptoAlgorithm.RC4x40,
            KeySize.x128 => CryptoAlgorithm.RC4x128,
            KeySize.x256 => CryptoAlgorithm.AESx256,
            _ => CryptoAlgorithm.RC4x40,
        };

        /// <summary>
        /// Closes streams if they are opened
        /// </summary>
        private void CloseStreams()
        {
            if (_disposeIn && this._inputStream != null)
            {
                _inputStream.Dispose();
            }

            if (_disposeOut && this._outputStream != null)
            {
                _outputStream.Dispose();
            }
            // Both fields are cleared even for streams the caller owns. A later operation then
            // works on the bound Document only and, with no output stream, saves nothing.
            this._inputStream = null;
            this._outputStream = null;
        }

        /// <summary>
        /// Encrypt file
        /// </summary>
        /// <param name="userPassword">The user password.</param>
        /// <param name="ownerPassword">The owner password.</param>
        /// <param name="permissions"><see cref="Permissions"/> instance</param>
        /// <param name="algorithm"><see cref="CryptoAlgorithm"/> instance</param>
        /// <param name="throwException">The "exceptions" flag</param>
        private bool InternalEncryptFile(string inputPassword, string userPassword, string ownerPassword, Permissions permissions,
            CryptoAlgorithm algorithm, bool throwException)
        {
            try
            {
                // Cleared at the start so LastException reflects only this call.
                _lastException = null;
                this.InitStreamForDocumentWork(inputPassword);
                // Null passwords become empty strings before encryption, so a null user password
                // leaves the document openable without one.
                if (userPassword == null)
                {
                    userPassword = string.Empty;
                }

                if (ownerPassword == null)
                {
                    ownerPassword = string.Empty;
                }

                // The flag is set when either password fails the IsSingleByteText check. For
                // example, two plain ASCII passwords give false.
                bool fullCompression = !PdfUtilities.IsSingleByteText(userPassword) || !PdfUtilities.IsSingleByteText(ownerPassword);
                this.Document.Encrypt(userPassword, ownerPassword, permissions, algorithm, fullCompression);
                // With no output stream, the result stays in the bound Document, to be saved later
                // through the base facade.
                if (_outputStream != null)
                {
                    this.Document.Save(_outputStream);
                }
                return true;
            }
            catch (Exception e)
            {
                // Recorded in both modes, so LastException also holds the cause after a Try method
                // throws nothing and returns false.
                _lastException = e;
                if (throwException)
                {
                    throw e;
                }

                return false;
            }
            finally
            {
                // Close streams
                if (this._outputStream != null)
                {
                    this.CloseStreams();
                }
            }
        }

        /// <summary>
        /// Generates a random string with the given length
        /// </summary>
        /// <param name="size">Size of the required string</param>
        /// <returns>random string</returns>
        private string RandomString(int size)
        {
            // A size of zero gives an empty string; a negative size throws when the array is
            // allocated.
            char[] buffer = new char[size];

            for (int i = 0; i < size; i++)
            {
                // Next(26) yields 0 to 25, so only the first 26 characters of the looked-up string
                // are ever used.
                buffer[i] = StringTable5.Lookup(-844306374)[_random.Next(26)];
            }
            return new string(buffer);
        }


        #region Public properties

        /// <summary>
        /// Sets full path of input file.
        /// </summary>
        /// <value>The input file.</value>
        [Obsolete("Use BindPdf(inputFile) method for facade initialization.")]
        public string InputFile
        {
            set
            {
                // The file is opened at once with FileShare.Read, so other writers are locked out
                // until the stream is closed.
                if (this._disposeIn && this._inputStream != null)
                {
                    this._inputStream.Dispose();
                }
                this._inputStream = new FileStream(value, FileMode.Open, FileAccess.Read, FileShare.Read);
                this._inputChanged = true;
                // The facade opened this stream, so CloseStreams disposes it.
                this._disposeIn = true;
            }
        }

        /// <summary>
        /// Sets stream for input file.
        /// </summary>
        /// <value>The input stream.</value>
        [Obsolete("Use BindPdf(inputStream) method for facade initialization.")]
        public Stream InputStream
        {
            set
            {
                this._inputStream = value;
                this._inputChanged = true;
                // A caller-supplied stream is never disposed by CloseStreams.
                this._disposeIn = false;
            }
        }

        /// <summary>
        /// Sets full path of output file.
        /// </summary>
        /// <value>The output file.</value>
        [Obsolete("Use Save(outputFile) method for getting facade results.")]
        public string OutputFile
        {
            set
            {
                // FileMode.Create truncates or creates the file as soon as the path is set, before
                // any encryption runs.
                if (this._disposeOut && this._outputStream != null)
                {
                    this._outputStream.Dispose();
                }
                this._outputStream = new FileStream(value, FileMode.Create, FileAccess.Write, FileShare.Write);
                // The facade owns this stream, so CloseStreams disposes it after the next
                // operation.
                this._disposeOut = true;
            }
        }

        /// <summary>
        /// Sets stream for output file.
        /// </summary>
        /// <value>The output stream.</value>
        [Obsolete("Use Save(outputStream) method for getting facade results.")]
        public Stream OutputStream
        {
            set
            {
                this._outputStream = value;
                // A caller-supplied stream; it stays open after CloseStreams and only loses its
                // reference here.
                this._disposeOut = false;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether allow exceptions.
        /// </summary>
        /// <value><c>true</c> if allow exceptions; otherwise, <c>false</c>.</value>
        [Obsolete("This property is deprecated and can not be used to allow throwing exceptions.")]
        public bool AllowExceptions
        {
            // Always true; exceptions are controlled only by choosing the plain or Try methods.
            get { return true; }
            // Any assignment throws, whatever the value.
            set { throw new NotSupportedException(StringTable5.Lookup(-844307791)); }
        }

        /// <summary>
        /// Gets the last exception.
        /// </summary>
        /// <value>The last exception.</value>
        public Exception LastException => this._lastException;
        #endregion

        #region Encryption
        /// <summary>
        /// Encrypts the input file.
        /// </summary>
        /// <param name="userPassword">Set document open password. User must enter this password to open PDF file.</param>
        /// <param name="ownerPassword">Set permission password (owner password). Owner password allows to set document permissions (DocumentPrivilege class). EncryptionAlgorithm can be used in this case. </param>
        /// <param name="privilege">Set required document privileges (see DocumentPrivilege class).</param>
        /// <param name="keySize">Key size.</param>
        /// <returns></returns>
        public bool EncryptFile(string userPassword, string ownerPassword, DocumentPrivilege privilege, KeySize keySize)
        {
            // A null input password binds the input without one. An encrypted input therefore has
            // to open without a password for this to succeed.
            return InternalEncryptFile(null, userPassword, ownerPassword, (Permissions)privilege.GetPrivilege(), KeySizeToCryptoAlgorithm(keySize), true);
        }

        /// <summary>
        /// Encrypts the input file.
        /// </summary>
        /// <param name="userPassword">Set document open password. User must enter this password to open PDF file.</param>
        /// <param name="ownerPassword">Set permission password (owner password). Owner password allows to set document permissions (DocumentPrivilege class). EncryptionAlgorithm can be used in this case. </param>
        /// <param name="privilege">Set required document privileges (see DocumentPrivilege class).</param>
        /// <param name="keySize">Key size.</param>
        /// <returns></returns>
        public bool TryEncryptFile(string userPassword, string ownerPassword, DocumentPrivilege privilege, KeySize keySize)
        {
            return this.InternalEncryptFile(null, userPassword, ownerPassword, (Permissions)privilege.GetPrivilege(), KeySizeToCryptoAlgorithm(keySize), false);
        }

        /// <summary>
        /// Encrypts the file.
        /// </summary>
        /// <param name="userPassword">The user password.(compatibility)</param>
        /// <param name="ownerPassword">The owner password.(compatibility)</param>
        /// <param name="privilege">Set required document privileges (see DocumentPrivilege class).(compatibility)</param>
        /// <param name="keySize">The Key size of the encryption.</param>
        /// <param name="cipher">Constant representing encryption algorithm.</param>
        /// <returns></returns>
        public bool EncryptFile(string userPassword, string ownerPassword, DocumentPrivilege privilege, KeySize keySize, Algorithm cipher)
        {
            // Only these two pairs are rejected. RC4 with x40 or x128 gives RC4, and AES with x128
            // or x256 gives AES.
            if (cipher == Algorithm.RC4 && keySize == KeySize.x256 || cipher == Algorithm.AES && keySize == KeySize.x40)
            {
                throw new CipherSettingsException(StringTable5.Lookup(-844306215));
            }

            CryptoAlgorithm algorithm = KeySizeToCryptoAlgorithm(keySize);
            // The key-size mapping sends x128 to RC4, so AES at 128 bits must be chosen here from
            // the cipher.
            if (keySize == KeySize.x128)
            {
                if (cipher == Algorithm.AES)
                {
                    algorithm = CryptoAlgorithm.AESx128;
                }
            }

            return this.InternalEncryptFile(null, userPassword, ownerPassword, (Permissions)privilege.GetPrivilege(), algorithm, true);
        }
        #endregion

        #region Decryption
        /// <summary>
        /// Decrypt file
        /// </summary>
        /// <param name="ownerPassword">The owner password.</param>
        /// <param name="throwException">The "exceptions" flag</param>
        private bool InternalDecryptFile(string ownerPassword, bool throwException)
        {
            try
            {
                this._lastException = null;
                // The owner password is passed as the open password. With a non-null password, an
                // unencrypted input fails in InitStreamForDocumentWork before Decrypt is reached.
                this.InitStreamForDocumentWork(ownerPassword);
                this.Document.Decrypt();
                if (_outputStream != null)
                {
                    this.Document.Save(_outputStream);
                }
                return true;
            }
            catch (Exception e)
            {
                _lastException = e;
                if (throwException)
                {
                    throw e;
                }

                // Reached only for the Try variant; the exception remains available through
                // LastException.
                return false;
            }
            finally
            {
                // Close streams
                if (_outputStream != null)
                {
                    this.CloseStreams();
                }
            }
        }

        /// <summary>
        /// Decrypt input file
        /// </summary>
        /// <param name="ownerPassword">Document owner password</param>
        /// <returns>True in case of success, False in other cases</returns>
        public bool DecryptFile(string ownerPassword)
        {
            return InternalDecryptFile(ownerPassword, true);
        }

        /// <summary>
        /// Decrypt input file
        /// </summary>
        /// <param name="ownerPassword">Document owner password</param>
        /// <returns>True in case of success, False in other cases</returns>
        public bool TryDecryptFile(string ownerPassword)
        {
            return InternalDecryptFile(ownerPassword, false);
        }
        #endregion

        #region Change privileges

        /// <summary>
        /// Sets privileges
        /// </summary>
        /// <param name="privilege">See DocumentPrivilege class for details.</param>
        public bool SetPrivilege(DocumentPrivilege privilege)
        {
            // Empty user and owner passwords at 128-bit RC4. This overload throws on failure
            // rather than returning false.
            return EncryptFile(string.Empty, string.Empty, privilege, KeySize.x128);
        }

        /// <summary>
        /// Change file privilege
        /// </summary>
        /// <param name="userPassword">Document user password</param>
        /// <param name="ownerPassword">Document owner password</param>
        /// <param name="privilege">Privilege for the PDF file</param>
        /// <returns>True in case of success, False in other cases</returns>
        public bool SetPrivilege(string userPassword, string ownerPassword, DocumentPrivilege privilege)
        {
            // Encrypt
            return EncryptFile(userPassword, ownerPassword, privilege, KeySize.x128);
        }

        /// <summary>
        /// Try to change file privilege
        /// </summary>
        /// <param name="userPassword">Document user password</param>
        /// <param name="ownerPassword">Document owner password</param>
        /// <param name="privilege">Privilege for the PDF file</param>
        public bool TrySetPrivilege(string userPassword, string ownerPassword, DocumentPrivilege privilege)
        {
            // Encrypt without exceptions when an error occures.
            return InternalEncryptFile(null, userPassword, ownerPassword, (Permissions)privilege.GetPrivilege(), KeySizeToCryptoAlgorithm(KeySize.x128), false);
        }
        #endregion

        /// <summary>
        /// Updates the passwords.
        /// </summary>
        /// <param name="ownerPassword">The owner password.</param>
        /// <param name="newUserPassword">New User Password.</param>
        /// <param name="newOwnerPassword">The new Owner Password.</param>
        /// <param name="throwException">The "exceptions" flag</param>
        private bool InternalChangePasswords(string ownerPassword, string newUserPassword, string newOwnerPassword, bool throwException)
        {
            try
            {
                this._lastException = null;
                this.InitStreamForDocumentWork(ownerPassword);

                // The current owner password is used twice: first to open the input, then as the
                // old password for the change.
                this.Document.ChangePasswords(ownerPassword, newUserPassword, newOwnerPassword);
                if (_outputStream != null)
                {
                    this.Document.Save(_outputStream);
                }
                return true;
            }
            catch (Exception e)
            {
                _lastException = e;
                if (throwException)
                {
                    throw e;
                }

                return false;
            }
            finally
            {
                // Close streams
                if (_outputStream != null)
                {
                    this.CloseStreams();
                }
            }
        }

        #region Multiple passwords
        /// <summary>
        /// Allows to change user and owner passwords simultaneously.
        /// </summary>
        /// <param name="ownerPassword">The old owner password.</param>
        /// <param name="newUserPassword">The new user password.</param>
        /// <param name="newOwnerPassword">The new owner password.</param>
        /// <returns>True in case of success, False in other cases</returns>
        public bool ChangePassword(string ownerPassword, string newUserPassword, string newOwnerPassword)
        {
            return InternalChangePasswords(ownerPassword, newUserPassword, newOwnerPassword, true);
        }

        /// <summary>
        /// Allows to change user and owner passwords simultaneously.
        /// </summary>
        /// <param name="ownerPassword">The old owner password.</param>
        /// <param name="newUserPassword">The new user password.</param>
        /// <param name="newOwnerPassword">The new owner password.</param>
        /// <returns>True in case of success, False in other cases</returns>
        public bool TryChangePassword(string ownerPassword, string newUserPassword, string newOwnerPassword)
        {
            return InternalChangePasswords(ownerPassword, newUserPassword, newOwnerPassword, false);
        }

        /// <summary>
        /// Change multiple document passwords
        /// </summary>
        /// <param name="ownerPassword">Document owner password</param>
        /// <param name="newUserPassword">Document user password</param>
        /// <param name="newOwnerPassword">Document owner password</param>
        /// <param name="privilege">Document privilege</param>
        /// <param name="keySize">Key size</param>
        /// <returns>True in case of success, False in other cases</returns>
        public bool ChangePassword(string ownerPassword, string newUserPassword, string newOwnerPassword, DocumentPrivilege privilege, KeySize keySize)
        {
            // This re-encrypts instead of calling Document.ChangePasswords. The old owner password
            // opens the input, so privileges and key size are replaced in the same step.
            return this.InternalEncryptFile(ownerPassword, newUserPassword, newOwnerPassword,
                (Permissions)privilege.GetPrivilege(), KeySizeToCryptoAlgorithm(keySize), true);
        }

        /// <summary>
        /// Change multiple document passwords
        /// </summary>
        /// <param name="ownerPassword">Document owner password</param>
        /// <param name="newUserPassword">Document user password</param>
        /// <param name="newOwnerPassword">Document owner password</param>
        /// <param name="privilege">Document privilege</param>
        /// <param name="keySize">Key size</param>
        /// <returns>True in case of success, False in other cases</returns>
        public bool TryChangePassword(string ownerPassword, string newUserPassword, string newOwnerPassword, DocumentPrivilege privilege, KeySize keySize)
        {
            return this.InternalEncryptFile(ownerPassword, newUserPassword, newOwnerPassword,
                (Permissions)privilege.GetPrivilege(), KeySizeToCryptoAlgorithm(keySize), false);
        }

        /// <summary>
        /// Change passwords
        /// </summary>
        /// <param name="ownerPassword">The current owner password</param>
        /// <param name="userPassword">New user password</param>
        /// <param name="newOwnerPassword">New owner password</param>
        /// <param name="privilege"><see cref="DocumentPrivilege"/> instane</param>
        /// <param name="keySize"><see cref="KeySize"/> value</param>
        /// <param name="cipher"><see cref="Algorithm"/> value</param>
        /// <param name="throwException"></param>
        /// <returns>value indicating whether the operation was completed</returns>
        private bool ChangePasswords(string ownerPassword, string userPassword, string newOwnerPassword, DocumentPrivilege privilege, KeySize keySize, Algorithm cipher, bool throwException)
        {
            // No cipher and key-size pair is rejected here, unlike the public EncryptFile with a
            // cipher. The key size alone picks the algorithm, and the cipher matters only at x128.
            // For example, RC4 with x256 gives AESx256.
            CryptoAlgorithm algorithm = KeySizeToCryptoAlgorithm(keySize);
            if (keySize == KeySize.x128)
            {
                if (cipher == Algorithm.AES)
                {
                    algorithm = CryptoAlgorithm.AESx128;
                }
            }

            return InternalEncryptFile(ownerPassword, userPassword, newOwnerPassword, (Permissions)privilege.GetPrivilege(), algorithm, throwException);
        }

        /// <summary>
        /// Change passwords
        /// </summary>
        /// <param name="ownerPassword">The current owner password</param>
        /// <param name="newUserPassword">New user password</param>
        /// <param name="newOwnerPassword">New owner password</param>
        /// <param name="privilege"><see cref="DocumentPrivilege"/> instane</param>
        /// <param name="keySize"><see cref="KeySize"/> value</param>
        /// <param name="cipher"><see cref="Algorithm"/> value</param>
        /// <returns>value indicating whether the operation was completed</returns>
        public bool ChangePassword(string ownerPassword, string newUserPassword, string newOwnerPassword, DocumentPrivilege privilege, KeySize keySize, Algorithm cipher)
        {
            return ChangePasswords(ownerPassword, newUserPassword, newOwnerPassword, privilege, keySize, cipher, true);
        }

        /// <summary>
        /// Change passwords
        /// </summary>
        /// <param name="ownerPassword">The current owner password</param>
        /// <param name="newUserPassword">New user password</param>
        /// <param name="newOwnerPassword">New owner password</param>
        /// <param name="privilege"><see cref="DocumentPrivilege"/> instane</param>
        /// <param name="keySize"><see cref="KeySize"/> value</param>
        /// <param name="cipher"><see cref="Algorithm"/> value</param>
        /// <returns>value indicating whether the operation was completed</returns>
        public bool TryChangePassword(string ownerPassword, string newUserPassword, string newOwnerPassword, DocumentPrivilege privilege, KeySize keySize, Algorithm cipher)
        {
            return ChangePasswords(ownerPassword, newUserPassword, newOwnerPassword, privilege, keySize, cipher, false);
        }
        #endregion

        #region Obsolete methods
        #region Common use
        /// <summary>
        /// Binds the PDF document file.
        /// </summary>
        public override void BindPdf(string srcFile)
        {
            // Only records the input. The Document is bound later, by the first security
            // operation, in InitStreamForDocumentWork.
            this.InputFile = srcFile;
        }

        /// <summary>
        /// Binds the PDF document stream.
        /// </summary>
        public override void BindPdf(Stream srcStream)
        {
            // The caller keeps ownership of this stream; CloseStreams will not dispose it.
            this.InputStream = srcStream;
        }

        /// <summary>
        /// Closes the PDF document.
        /// </summary>
        public override void Close()
        {
            // The base facade is closed first, then the owned streams are disposed and both fields
            // cleared.
            base.Close();
            this.CloseStreams();
        }

        /// <summary>
        /// Closes all opened files
        /// </summary>
        void IDisposable.Dispose()
        {
            // Same as Close: the base facade is closed, then only the streams this facade opened.
            this.Close();
        }

        #endregion
        #endregion
    }
}
