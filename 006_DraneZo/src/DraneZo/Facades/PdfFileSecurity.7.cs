using System;

namespace DraneZo.Facades
{
    /// <summary>
    /// Encrypts and decrypts input PDF file. This class cannot be inherited.
    /// </summary>
    public sealed class PdfFileSecurity : DraneZo.Facades.SaveableFacade, System.IDisposable
    {
        #region Private Fields

        /// <summary>
        /// This is true only when this class opened _inputStream and must dispose it.
        /// </summary>
        private bool _closeInput;

        private bool _closeOutput;

        /// <summary>
        /// True means _inputStream has not yet been bound to a Document.
        /// </summary>
        private bool _firstRun;

        private System.IO.Stream _inputStream;

        private System.IO.Stream _outputStream;

        private System.Exception _lastException = null;
        #endregion

        #region Public Constructors

        /// <summary>
        /// Initializes a new instance of the PdfFileSecurity class, with source and target streams.
        /// </summary>
        /// <param name="inputStream">Input PDF file stream. This stream must support read and seek operation.</param>
        /// <param name="outputStream">Output PDF file stream.</param>
        [Obsolete("Use constructor without destination.")]
        public PdfFileSecurity(System.IO.Stream inputStream, System.IO.Stream outputStream)
        {
            // Both streams stay owned by the caller, since the close flags keep their default of
            // false.
            this._inputStream = inputStream;
            this._outputStream = outputStream;
            this._firstRun = true;
        }

        /// <summary>
        /// Initializes a new instance of the PdfFileSecurity class, with source and target paths.
        /// </summary>
        /// <param name="inputFile">Input PDF file path.</param>
        /// <param name="outputFile">Output PDF file path.</param>
        [Obsolete("Use constructor without destination.")]
        public PdfFileSecurity(string inputFile, string outputFile)
        {
            this._inputStream = new System.IO.FileStream(inputFile, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
            // The output file is created or truncated when the facade is constructed.
            try
            {
                this._outputStream = new System.IO.FileStream(outputFile, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.Write);
            }
            catch
            {
                this._inputStream.Dispose();
                throw;
            }
            this._closeInput = true;
            this._closeOutput = true;
            this._firstRun = true;
        }

        /// <summary>
        /// Initializes a new instance of PdfFileSecurity class without any source and target.
        /// </summary>
        public PdfFileSecurity()
        {
        }
        #endregion

        #region Constructors with document

        /// <summary>
        /// Initializes a new instance of PdfFileSecurity class without any destination.
        /// </summary>
        /// <param name="document">Source document.</param>
        public PdfFileSecurity(DraneZo.Document document)
            :
                base(document)
        {
        }

        /// <summary>
        /// Initializes a new instance of PdfFileSecurity class without any destination.
        /// </summary>
        /// <param name="document">Source document.</param>
        /// <param name="outputFile">Output PDF file path.</param>
        [Obsolete("Use constructor without destination.")]
        public PdfFileSecurity(DraneZo.Document document, string outputFile)
            :
                base(document)
        {
            // Only the output is opened here. The input comes from the Document, so no password
            // bind takes place.
            this._outputStream = new System.IO.FileStream(outputFile, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.Write);
            this._closeOutput = true;
        }

        /// <summary>
        /// Initializes a new instance of the PdfFileSecurity class, with source and target paths.
        /// </summary>
        /// <param name="document">Source document.</param>
        /// <param name="outputStream">Output PDF file stream.</param>
        [Obsolete("Use constructor without destination.")]
        public PdfFileSecurity(DraneZo.Document document, System.IO.Stream outputStream)
            :
                base(document)
        {
            // The caller keeps ownership of this stream.
            this._outputStream = outputStream;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// The facade needs either an input stream or a Document, otherwise it throws.
        /// </summary>
        private void PdfFileSecurity_BindPdf(string password)
        {
                if (_inputStream == null && Document == null)
                {
                    throw new DraneZo.PdfException(StringTable.GetString(1814374166));

                }

                // Binding happens once per input source. _firstRun is cleared only after a
                // successful bind, so a bind that throws is retried on the next call. When the
                // facade was built from a Document, _inputStream is null and the already bound
                // Document is used as is, so any bind password is ignored.
                if (_inputStream != null && _firstRun)
                {
                    if (password != null)
                    {
                        base.BindPdf(_inputStream, password);
                        // A bind password is only meaningful for an encrypted source. If the
                        // source turns out to be unencrypted, the output file this class created
                        // is removed so that no empty or partial file is left behind, and then the
                        // call fails.
                        if (!Document.IsEncrypted)
                        {
                            // The file is deleted only when this class opened it itself (an owned
                            // FileStream). A stream supplied by the caller is left alone.
                            if (_closeOutput && _outputStream is System.IO.FileStream)
                            {
                                // The stream is disposed before the delete because an open handle
                                // on the file would block File.Delete.
                                _outputStream.Dispose();
                                System.IO.File.Delete((_outputStream as System.IO.FileStream).Name);
                            }

                            throw new DraneZo.PdfException(StringTable.GetString(1814374333));

                        }
                    }
                    else
                    {
                        base.BindPdf(_inputStream);
                    }

                    _firstRun = false;
                }
        }

        /// <summary>
        /// Maps a key size to its default algorithm, which is always RC4 except at 256 bits. Values
        /// outside the enum fall back to RC4x40.
        /// </summary>
        private static DraneZo.CryptoAlgorithm KeySizeToCryptoAlgorithm(KeySize keySize)
        {
            switch (keySize)
            {
                case KeySize.x40:
                    {
                        return DraneZo.CryptoAlgorithm.RC4x40;
                    }

                case KeySize.x128:
                    {
                        return DraneZo.CryptoAlgorithm.RC4x128;
                    }

                case KeySize.x256:
                    {
                        return DraneZo.CryptoAlgorithm.AESx256;
                    }
            }

            return DraneZo.CryptoAlgorithm.RC4x40;
        }

        /// <summary>
        /// Only streams this class opened are disposed. Both fields are cleared in every case so
        /// that they are not reused.
        /// </summary>
        private void PdfFileSecurity_Close()
        {
            if (_closeInput && _inputStream != null)
            {
                _inputStream.Dispose();

            }

            if (_closeOutput && _outputStream != null)
            {
                _outputStream.Dispose();

            }

            _inputStream = null;
            _outputStream = null;
        }

        private bool PdfFileSecurity_encryptFile(string bindPassword, string userPassword, string ownerPassword, DraneZo.Permissions documentPrivilege, DraneZo.CryptoAlgorithm cryptoAlgorithm, bool doExceptions)
        {
            try
            {
                // This is cleared first so that LastException describes only the latest call.
                _lastException = null;
                PdfFileSecurity_BindPdf(bindPassword);
                // A null password is treated as empty, which means no password is needed to open
                // the document.
                if (userPassword == null)
                {
                    userPassword = string.Empty;

                }

                if (ownerPassword == null)
                {
                    ownerPassword = string.Empty;

                }

                // Accessibility is enabled only when at least one password is non-empty. For
                // example, SetPrivilege(privilege) passes "" and "", which gives false.
                bool allowAccessibility = (!object.Equals(userPassword, string.Empty) || !object.Equals(ownerPassword, string.Empty));
                Document.Encrypt(userPassword, ownerPassword, documentPrivilege, cryptoAlgorithm, allowAccessibility);
                // Without an output stream the change exists only on the bound Document.
                if (_outputStream != null)
                {
                    Document.Save(_outputStream);

                }

                return true;
            }
            catch (System.Exception e)
            {
                // The exception is recorded even when it is rethrown, so LastException is set in
                // both modes.
                _lastException = e;
                if (doExceptions)
                {
                    throw e;
                }

                return false;
            }
            finally
            {
                // Streams are released only after an operation that wrote output. Afterwards both
                // stream fields are null, so a later call works on the Document bound so far and
                // writes nothing until a new output is set.
                if (_outputStream != null)
                {
                    PdfFileSecurity_Close();
                }
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Sets input PDF file path.
        /// </summary>
        [Obsolete("Use BindPdf(inputFile) method for facade initialization.")]
        public string InputFile
        {
            set
            {
                // The file is opened immediately with read sharing and is owned by this class.
                // Setting _firstRun makes the next operation bind it.
                System.IO.Stream previous = this._closeInput ? this._inputStream : null;
                this._inputStream = new System.IO.FileStream(value, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
                if (previous != null)
                {
                    previous.Dispose();
                }
                this._firstRun = true;
                this._closeInput = true;
            }
        }

        /// <summary>
        /// Sets input PDF file stream.
        /// </summary>
        [Obsolete("Use BindPdf(inputStream) method for facade initialization.")]
        public System.IO.Stream InputStream
        {
            set
            {
                this._inputStream = value;
                this._firstRun = true;
                // The caller keeps ownership of this stream.
                this._closeInput = false;
            }
        }

        /// <summary>
        /// Sets output PDF file path.
        /// </summary>
        [Obsolete("Use Save(outputFile) method for getting facade results.")]
        public string OutputFile
        {
            set
            {
                // FileMode.Create truncates an existing file at this point, before any operation
                // runs.
                System.IO.Stream previous = this._closeOutput ? this._outputStream : null;
                this._outputStream = new System.IO.FileStream(value, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.Write);
                if (previous != null)
                {
                    previous.Dispose();
                }
                this._closeOutput = true;
            }
        }

        /// <summary>
        /// Sets ouput PDF file stream.
        /// </summary>
        [Obsolete("Use Save(outputStream) method for getting facade results.")]
        public System.IO.Stream OutputStream
        {
            set
            {
                this._outputStream = value;
                // The caller keeps ownership of this stream.
                this._closeOutput = false;
            }
        }

        /// <summary>
        /// Gets or sets value indicating whether to allow throwing exceptions during methods calling.
        /// </summary>
        [Obsolete("This property is deprecated and can not be used to allow throwing exceptions.")]
        public bool AllowExceptions
        {
            get
            {
                // This always reports true. The mode is chosen per call by the Try methods
                // instead.
                return true;
            }

            set
            {
                // Setting this always throws NotSupportedException.
                throw new System.NotSupportedException(StringTable.GetString(1814375620));

            }
        }

        /// <summary>
        /// Gets last logged exception, which were occurred during method calling.
        /// </summary>
        public System.Exception LastException
        {
            get
            {
                return _lastException;
            }
        }
        #endregion

        #region EncryptFile methods

        /// <summary>
        /// Sets the encryption properties for input PDF file.
        /// </summary>
        /// <param name="userPassword">User password. If this parameter is null, no password is required for document opening.</param>
        /// <param name="ownerPassword">Owner password.</param>
        /// <param name="privilege">Specifies the access permissions granted to user, whom knows the user password.</param>
        /// <param name="keySize">Encryption key size.</param>
        /// <returns>True case of success.</returns>
        public bool EncryptFile(string userPassword, string ownerPassword, DocumentPrivilege privilege, DraneZo.Facades.KeySize keySize)
        {
            return PdfFileSecurity_encryptFile(null, userPassword, ownerPassword, (DraneZo.Permissions)privilege.GetValue(), KeySizeToCryptoAlgorithm(keySize), true);
        }

        /// <summary>
        /// Tries to set the encryption properties for input PDF file.
        /// </summary>
        /// <param name="userPassword">User password. If this parameter is null, no password is required for document opening.</param>
        /// <param name="ownerPassword">Owner password.</param>
        /// <param name="privilege">Specifies the access permissions granted to user, whom knows the user password.</param>
        /// <param name="keySize">Encryption key size.</param>
        /// <returns>True case of success.</returns>
        public bool TryEncryptFile(string userPassword, string ownerPassword, DocumentPrivilege privilege, DraneZo.Facades.KeySize keySize)
        {
            return PdfFileSecurity_encryptFile(null, userPassword, ownerPassword, (DraneZo.Permissions)privilege.GetValue(), KeySizeToCryptoAlgorithm(keySize), false);
        }

        /// <summary>
        /// Sets the encryption properties for input PDF file.
        /// </summary>
        /// <param name="userPassword">User password. If this parameter is null, no password is required for document opening.</param>
        /// <param name="ownerPassword">Owner password.</param>
        /// <param name="privilege">Specifies the access permissions granted to user, whom knows the user password.</param>
        /// <param name="keySize">Encryption key size.</param>
        /// <param name="cipher">Identifies encryption algorithm.</param>
        /// <returns>True case of success.</returns>
        public bool EncryptFile(string userPassword, string ownerPassword, DocumentPrivilege privilege, DraneZo.Facades.KeySize keySize, Algorithm cipher)
        {
            // These two pairs have no matching CryptoAlgorithm, so they are rejected before any
            // input is bound or any output is written.
            if ((cipher == Algorithm.RC4 && keySize == DraneZo.Facades.KeySize.x256) || (cipher == Algorithm.AES && keySize == DraneZo.Facades.KeySize.x40))
            {
                throw new EncryptionArgumentException(StringTable.GetString(1814373932));

            }

            DraneZo.CryptoAlgorithm cryptoAlgochosen = KeySizeToCryptoAlgorithm(keySize);
            // The cipher matters only for x128: RC4 with x40 gives RC4x40, RC4 with x128 gives
            // RC4x128, AES with x128 gives AESx128, and AES with x256 gives AESx256.
            if (keySize == DraneZo.Facades.KeySize.x128)
            {
                if (cipher == Algorithm.AES)
                {
                    cryptoAlgochosen = DraneZo.CryptoAlgorithm.AESx128;
                }
            }

            return PdfFileSecurity_encryptFile(null, userPassword, ownerPassword, (DraneZo.Permissions)privilege.GetValue(), cryptoAlgochosen, true);
        }
        #endregion

        #region DecryptFile methods

        private bool PdfFileSecurity_DecryptFile(string ownerPassword, bool doExceptions)
        {
            try
            {
                _lastException = null;
                // A non-null password makes the bind require an encrypted source. A null password
                // binds without one.
                PdfFileSecurity_BindPdf(ownerPassword);
                Document.Decrypt();
                if (_outputStream != null)
                {
                    Document.Save(_outputStream);

                }

                return true;
            }
            catch (System.Exception e)
            {
                _lastException = e;
                if (doExceptions)
                {
                    throw e;
                }

                return false;
            }
            finally
            {
                if (_outputStream != null)
                {
                    PdfFileSecurity_Close();
                }
            }
        }

        /// <summary>
        /// Decrypts a PDF encrypted file.
        /// </summary>
        /// <param name="ownerPassword">Owner password.</param>
        /// <returns>True in case of success.</returns>
        public bool DecryptFile(string ownerPassword)
        {
            return PdfFileSecurity_DecryptFile(ownerPassword, true);
        }

        /// <summary>
        /// Tries to decrypt a PDF encrypted file.
        /// </summary>
        /// <param name="ownerPassword">Owner password.</param>
        /// <returns>True in case of success.</returns>
        public bool TryDecryptFile(string ownerPassword)
        {
            return PdfFileSecurity_DecryptFile(ownerPassword, false);
        }
        #endregion

        #region SetPrivilege methods

        /// <summary>
        /// Sets the document privileges.
        /// </summary>
        /// <remarks>Sets privileges with key size = 128. User and owner password - empty string.</remarks>
        /// <param name="privilege">Privileges of a PDF file.</param>
        /// <returns>True in case of success.</returns>
        public bool SetPrivilege(DocumentPrivilege privilege)
        {
            // Both passwords are empty, so the key size is 128 (RC4x128) and accessibility is off.
            return EncryptFile(string.Empty, string.Empty, privilege, KeySize.x128);
        }

        /// <summary>
        /// Sets the document privileges.
        /// </summary>
        /// <remarks>Sets privileges with key size = 128.</remarks>
        /// <param name="userPassword">User password.</param>
        /// <param name="ownerPassword">Owner password.</param>
        /// <param name="privilege">Privileges of a PDF file.</param>
        /// <returns>True in case of success.</returns>
        public bool SetPrivilege(string userPassword, string ownerPassword, DocumentPrivilege privilege)
        {
            return EncryptFile(userPassword, ownerPassword, privilege, KeySize.x128);
        }

        /// <summary>
        /// Sets the document privileges. Does not throw exceptions.
        /// </summary>
        /// <remarks>Sets privileges with key size = 128.</remarks>
        /// <param name="userPassword">User password. If this parameter is null, no password is required for document opening.</param>
        /// <param name="ownerPassword">Owner password.</param>
        /// <param name="privilege">Privileges of a PDF file.</param>
        /// <returns>True in case of success.</returns>
        public bool TrySetPrivilege(string userPassword, string ownerPassword, DocumentPrivilege privilege)
        {
            // Same as SetPrivilege, but failures are reported through the return value and
            // LastException.
            return PdfFileSecurity_encryptFile(null, userPassword, ownerPassword, (DraneZo.Permissions)privilege.GetValue(), KeySizeToCryptoAlgorithm(KeySize.x128), false);
        }
        #endregion

        #region ChangePassword methods

        private bool PdfFileSecurity_ChangePassword(string ownerPassword, string newUserPassword, string newOwnerPassword, bool doExceptions)
        {
            try
            {
                _lastException = null;
                PdfFileSecurity_BindPdf(ownerPassword);
                // The old owner password is passed to the bind and also to ChangePasswords.
                Document.ChangePasswords(ownerPassword, newUserPassword, newOwnerPassword);
                if (_outputStream != null)
                {
                    Document.Save(_outputStream);

                }

                return true;
            }
            catch (System.Exception e)
            {
                _lastException = e;
                if (doExceptions)
                {
                    throw e;
                }

                return false;
            }
            finally
            {
                if (_outputStream != null)
                {
                    PdfFileSecurity_Close();
                }
            }
        }

        /// <summary>
        /// Changes passwords of the encrypted document.
        /// </summary>
        /// <param name="ownerPassword">Old owner password.</param>
        /// <param name="newUserPassword">New user password.</param>
        /// <param name="newOwnerPassword">New owner password.</param>
        /// <returns>True in case of success.</returns>
        public bool ChangePassword(string ownerPassword, string newUserPassword, string newOwnerPassword)
        {
            return PdfFileSecurity_ChangePassword(ownerPassword, newUserPassword, newOwnerPassword, true);
        }

        /// <summary>
        /// Changes passwords of the encrypted document. Does not throw an exception.
        /// </summary>
        /// <param name="ownerPassword">Old owner password.</param>
        /// <param name="newUserPassword">New user password.</param>
        /// <param name="newOwnerPassword">New owner password.</param>
        /// <returns>True in case of success.</returns>
        public bool TryChangePassword(string ownerPassword, string newUserPassword, string newOwnerPassword)
        {
            return PdfFileSecurity_ChangePassword(ownerPassword, newUserPassword, newOwnerPassword, false);
        }

        /// <summary>
        /// Changes passwords of the encrypted document, and sets specified privileges.
        /// </summary>
        /// <param name="ownerPassword">Old owner password.</param>
        /// <param name="newUserPassword">New user password.</param>
        /// <param name="newOwnerPassword">New owner password.</param>
        /// <param name="privilege">New privilege.</param>
        /// <param name="keySize">Key size.</param>
        /// <returns>True in case of success.</returns>
        public bool ChangePassword(string ownerPassword, string newUserPassword, string newOwnerPassword, DraneZo.Facades.DocumentPrivilege privilege, DraneZo.Facades.KeySize keySize)
        {
            // The old owner password opens the source, and encryption is then applied again with
            // the new passwords and privileges. A non-null old password requires an encrypted
            // source, otherwise the call fails.
            return PdfFileSecurity_encryptFile(ownerPassword, newUserPassword, newOwnerPassword, (DraneZo.Permissions)privilege.GetValue(), KeySizeToCryptoAlgorithm(keySize), true);
        }

        /// <summary>
        /// Changes passwords of the encrypted document, and sets specified privileges. Does not throw an exception.
        /// </summary>
        /// <param name="ownerPassword">Old owner password.</param>
        /// <param name="newUserPassword">New user password.</param>
        /// <param name="newOwnerPassword">New owner password.</param>
        /// <param name="privilege">New privilege.</param>
        /// <param name="keySize">Key size.</param>
        /// <returns>True in case of success.</returns>
        public bool TryChangePassword(string ownerPassword, string newUserPassword, string newOwnerPassword, DraneZo.Facades.DocumentPrivilege privilege, DraneZo.Facades.KeySize keySize)
        {
            return PdfFileSecurity_encryptFile(ownerPassword, newUserPassword, newOwnerPassword, (DraneZo.Permissions)privilege.GetValue(), KeySizeToCryptoAlgorithm(keySize), false);
        }

        private bool PdfFileSecurity_encryptFile(string ownerPassword, string userPassword, string newOwnerPassword, DocumentPrivilege documentPrivilege, KeySize keySize, Algorithm cipher, bool doExceptions)
        {
            // Only x128 consults the cipher here. x40 always gives RC4x40 and x256 always gives
            // AESx256, whatever the cipher is.
            DraneZo.CryptoAlgorithm cryptoAlgo = KeySizeToCryptoAlgorithm(keySize);
            if (keySize == KeySize.x128)
            {
                if (cipher == Algorithm.AES)
                {
                    cryptoAlgo = DraneZo.CryptoAlgorithm.AESx128;
                }
            }

            return PdfFileSecurity_encryptFile(ownerPassword, userPassword, newOwnerPassword, (DraneZo.Permissions)documentPrivilege.GetValue(), cryptoAlgo, doExceptions);
        }

        /// <summary>
        /// Changes passwords of the encrypted document, and sets specified privileges.
        /// </summary>
        /// <param name="ownerPassword">Old owner password.</param>
        /// <param name="newUserPassword">New user password.</param>
        /// <param name="newOwnerPassword">New owner password.</param>
        /// <param name="privilege">New privilege.</param>
        /// <param name="keySize">Key size.</param>
        /// <param name="cipher">Encryption algorithm.</param>
        /// <returns>True in case of success.</returns>
        public bool ChangePassword(string ownerPassword, string newUserPassword, string newOwnerPassword, DraneZo.Facades.DocumentPrivilege privilege, DraneZo.Facades.KeySize keySize, DraneZo.Facades.Algorithm cipher)
        {
            return PdfFileSecurity_encryptFile(ownerPassword, newUserPassword, newOwnerPassword, privilege, keySize, cipher, true);
        }

        /// <summary>
        /// Changes passwords of the encrypted document, and sets specified privileges. Does not throw an exception.
        /// </summary>
        /// <param name="ownerPassword">Old owner password.</param>
        /// <param name="newUserPassword">New user password.</param>
        /// <param name="newOwnerPassword">New owner password.</param>
        /// <param name="privilege">New privilege.</param>
        /// <param name="keySize">Key size.</param>
        /// <param name="cipher">Encryption algorithm.</param>
        /// <returns>True in case of success.</returns>
        public bool TryChangePassword(string ownerPassword, string newUserPassword, string newOwnerPassword, DraneZo.Facades.DocumentPrivilege privilege, DraneZo.Facades.KeySize keySize, DraneZo.Facades.Algorithm cipher)
        {
            return PdfFileSecurity_encryptFile(ownerPassword, newUserPassword, newOwnerPassword, privilege, keySize, cipher, false);
        }
        #endregion

        /// <summary>
        /// Initializes the binding of the output file
        /// </summary>
        public override void BindPdf(string srcFile)
        {
            // This goes through the InputFile setter. The file is opened now, but it is bound to a
            // Document only at the first operation, when the password is known.
            this.InputFile = srcFile;
        }

        /// <summary>
        /// Binds the input stream.
        /// </summary>
        /// <param name="srcStream">SRC stream.</param>
        public override void BindPdf(System.IO.Stream srcStream)
        {
            // The bind is deferred as for a file path. The caller's stream is not closed by this
            // class.
            this.InputStream = srcStream;
        }

        ///<summary>
        /// Releases used facade resources
        ///</summary>
        public override void Close()
        {
            // The base facade is released first, then the streams.
            base.Close();
            this.PdfFileSecurity_Close();
        }

        #region IDisposable Members

        void System.IDisposable.Dispose()
        {
            // This releases the base facade and only the streams this class opened.
            this.Close();
        }

        #endregion
    }
}
