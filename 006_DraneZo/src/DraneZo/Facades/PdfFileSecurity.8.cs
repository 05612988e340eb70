using System;
using System.IO;

namespace DraneZo.Facades
{
    /// <summary>
    /// The class providing the methods for PDF file cryptography.
    /// </summary>
    /// <example>
    /// This code block provides you the sample code to mention password to open the PDF file. 
    /// You will be able to open / read the PDF file only if you have the password.
    /// <code>
    ///        // Instantiate PdfFileSecurity object
    ///        PdfFileSecurity fileSecurity = new PdfFileSecurity();
    ///
    ///        // Bind PDF document
    ///        fileSecurity.BindPdf(inFile);
    ///
    ///        // you can perform different operations such as changing password, setting privileges, etc
    ///
    ///        // Create FileStream object
    ///        System.IO.FileStream fs = new System.IO.FileStream("output.pdf", System.IO.FileMode.Create, System.IO.FileAccess.Write);
    ///
    ///        // Save resultat pdf on stream
    ///        fileSecurity.Save(fs);
    ///
    ///        // Close FileStream object
    ///        fs.Close();
    ///
    ///        // Close document
    ///        fileSecurity.Close();
    /// </code>
    /// </example>
    public sealed class PdfFileSecurity : SaveableFacade, IDisposable
    {
        /// <summary>
        /// This is true only when the facade opened the input file itself. DisposeIOStreams
        /// disposes the input only in that case, so a caller-supplied stream stays open.
        /// </summary>
        private bool _isInputFileOpen;
        /// <summary>
        /// The same ownership rule applies to the output. The flag also decides whether a failed
        /// open in InvokePreconditions deletes the output file.
        /// </summary>
        private bool _isOutputFileOpen;

        /// <summary>
        /// This is set whenever a new input is assigned and cleared once InvokePreconditions has
        /// bound it, so each input is parsed only once.
        /// </summary>
        private bool _needInitialize;

        private Stream _input;
        private Stream _output;
        /// <summary>
        /// This is reset to null at the start of each Perform method, so it reflects only the
        /// latest operation.
        /// </summary>
        private Exception _lastException;

        /// <summary>
        /// The constructor of <see cref="PdfFileSecurity"/> class with input and output streams as arguments.
        /// </summary>
        /// <param name="inputStream">The input stream in which the pdf file is stored.</param>
        /// <param name="outputStream">The output stream, which contains the resultant file.</param>
        /// <remarks>Please, use the empty constructor and the <see cref="PdfFileSecurity.Save(Stream)"/> method.</remarks>
        [Obsolete("Use constructor without destination.")]
        public PdfFileSecurity(Stream inputStream, Stream outputStream)
        {
            // These are caller-owned streams. The ownership flags stay false, so DisposeIOStreams
            // only drops the references.
            _input = inputStream;
            _output = outputStream;

            _needInitialize = true;
        }

        /// <summary>
        /// The constructor of <see cref="PdfFileSecurity"/> class with input and output streams as arguments.
        /// </summary>
        /// <param name="inputFile">Input pdf file name.</param>
        /// <param name="outputFile">Output pdf file name.</param>
        /// <remarks>Please, use the empty constructor and the <see cref="PdfFileSecurity.Save(Stream)"/> method.</remarks>
        [Obsolete("Use constructor without destination.")]
        public PdfFileSecurity(string inputFile, string outputFile)
        {
            // Both files are opened at construction. FileMode.Create empties the output file even
            // if no later operation succeeds.
            _input = new FileStream(inputFile, FileMode.Open, FileAccess.Read, FileShare.Read);
            try
            {
                _output = new FileStream(outputFile, FileMode.Create, FileAccess.Write, FileShare.Write);
            }
            catch
            {
                _input.Dispose();
                throw;
            }

            _isInputFileOpen = true;
            _isOutputFileOpen = true;
            _needInitialize = true;
        }

        /// <summary>
        /// The constructor of <see cref="PdfFileSecurity"/> class.
        /// </summary>
        public PdfFileSecurity()
        {
        }

        /// <summary>
        /// The constructor of <see cref="PdfFileSecurity"/> class that takes a PDF <see cref="Document"/> as argument.
        /// </summary>
        /// <param name="document">A PDF document.</param>
        public PdfFileSecurity(Document document) : base(document)
        {
        }

        /// <summary>
        /// The constructor of <see cref="PdfFileSecurity"/> class with input and output files and outputs resultant pdf to the specified file as arguments.
        /// </summary>
        /// <param name="document">The pdf document.</param>
        /// <param name="outputFile">Output pdf file name.</param>
        /// <remarks>Please, use the empty constructor and the <see cref="PdfFileSecurity.Save(Stream)"/> method.</remarks>
        [Obsolete("Use constructor without destination.")]
        public PdfFileSecurity(Document document, string outputFile) : base(document)
        {
            // The base constructor has already bound the document, so _needInitialize stays false
            // and passwords given to operations are not used to open it.
            _output = new FileStream(outputFile, FileMode.Create, FileAccess.Write, FileShare.Write);
            _isOutputFileOpen = true;
        }

        /// <summary>
        /// The constructor of <see cref="PdfFileSecurity"/> class with input and output files and outputs resultant pdf to the specified output stream as arguments.
        /// </summary>
        /// <param name="document">The pdf document.</param>
        /// <param name="outputStream">Output stream for the resultant pdf.</param>
        /// <remarks>Please, use the empty constructor and the <see cref="PdfFileSecurity.Save(Stream)"/> method.</remarks>
        [Obsolete("Use constructor without destination.")]
        public PdfFileSecurity(Document document, Stream outputStream) : base(document)
        {
            _output = outputStream;
        }

        // Check if all necessary input parameters are specified and initialize necessary preconditions.
        private void InvokePreconditions(string password)
        {
            // Either an input stream to bind or a Document from the constructor is required.
            if (_input == null && Document == null)
            {
                throw new PdfException(ResourceStrings.GetString(644509656));
            }

            // Binding happens here, at the first operation, so the password that operation
            // receives can open the input. It runs once per assigned input, and Document is reused
            // afterwards. When a Document came from the constructor, _input is null and the
            // password is never used to open anything.
            if (_input != null && _needInitialize)
            {
                // A non-null password means the input must be encrypted. Binding with it and
                // getting a plain document is an error. A null password binds without one.
                if (password != null)
                {
                    base.BindPdf(_input, password);
                    if (!Document.IsEncrypted)
                    {
                        // Only an output file this facade created itself is removed. This keeps a
                        // failed open from leaving behind the file that FileMode.Create made when
                        // the output was set. Caller-supplied streams are left as they are.
                        if (_isOutputFileOpen && _output is FileStream)
                        {
                            _output.Dispose();
                            File.Delete((_output as FileStream).Name);
                        }

                        throw new PdfException(ResourceStrings.GetString(644508723));
                    }
                }
                else
                {
                    base.BindPdf(_input);
                }

                _needInitialize = false;
            }
        }

        /// <summary>
        /// A key length maps to RC4 at 40 and 128 bits and to AES at 256 bits. Any value outside
        /// these three members falls back to RC4x40 instead of failing.
        /// </summary>
        private static CryptoAlgorithm ConvertKeySize(KeySize keySize)
        {
            switch (keySize)
            {
                case KeySize.x40: return CryptoAlgorithm.RC4x40;
                case KeySize.x128: return CryptoAlgorithm.RC4x128;
                case KeySize.x256: return CryptoAlgorithm.AESx256;

                default: return CryptoAlgorithm.RC4x40;
            }
        }

        private void DisposeIOStreams()
        {
            if (_isInputFileOpen && _input != null)
            {
                _input.Dispose();
            }

            if (_isOutputFileOpen && _output != null)
            {
                _output.Dispose();
            }

            // Clearing both references means later operations on this instance no longer save
            // anywhere, since _output is null. Document stays bound.
            _input = null;
            _output = null;
        }

        /// <summary>
        /// This is the shared body of the encryption, privilege and re-encrypting password-change
        /// overloads. fileToOpen is the password used to open the input if it is bound here, and
        /// null opens without one. userPassword and ownerPassword are the passwords to encrypt
        /// with. On failure the exception is stored and then either rethrown or reported as false.
        /// </summary>
        private bool PerformEncryption(string fileToOpen, string userPassword, string ownerPassword, Permissions permission, CryptoAlgorithm cryptoAlgorithm, bool throwException)
        {
            try
            {
                _lastException = null;
                InvokePreconditions(fileToOpen);

                // Null passwords become empty strings, so Document.Encrypt is never handed null
                // here.
                if (userPassword == null)
                {
                    userPassword = string.Empty;
                }

                if (ownerPassword == null)
                {
                    ownerPassword = string.Empty;
                }

                // encrypt metadata only when a password is set
                var encryptMetadata = !AnnotationFactory.IsNullOrEmpty(userPassword) || !AnnotationFactory.IsNullOrEmpty(ownerPassword);

                // Example: empty user and owner passwords give encryptMetadata false. User
                // password "abc" with an empty owner password gives true.
                Document.Encrypt(userPassword, ownerPassword, permission, cryptoAlgorithm, encryptMetadata);

                // save document to output stream
                if (_output != null)
                {
                    // With no output set, nothing is written, and the result exists only in
                    // Document.
                    Document.Save(_output);
                }

                return true;
            }
            catch (Exception e)
            {
                // The exception is stored before the throw decision, so LastException is set in
                // both the throwing and the Try forms.
                _lastException = e;
                if (throwException)
                {
                    throw e;
                }

                return false;
            }
            finally
            {
                // This runs on failure as well as on success, but only when an output was set. In
                // that case both stream references are dropped after a single operation, and only
                // streams the facade opened itself are disposed. With no output, the streams are
                // kept and the result stays in Document.
                if (_output != null)
                {
                    DisposeIOStreams();
                }
            }
        }

        #region Deprecated Properties

        /// <summary>
        /// Input file that should be encrypted or decrypted. It is used in pair with <see cref="PdfFileSecurity.OutputFile"/> property.
        /// </summary>
        [Obsolete("Use BindPdf(inputFile) method for facade initialization.")]
        public string InputFile
        {
            set
            {
                // The facade opens the file now with read sharing and owns the stream, so
                // DisposeIOStreams disposes it. Binding waits for the first operation.
                if (_isInputFileOpen && _input != null)
                {
                    _input.Dispose();
                }

                _input = new FileStream(value, FileMode.Open, FileAccess.Read, FileShare.Read);
                _needInitialize = true;
                _isInputFileOpen = true;
            }
        }

        /// <summary>
        /// Input stream for the pdf file, that should be encrypted or decrypted.
        /// </summary>
        [Obsolete("Use BindPdf(inputStream) method for facade initialization.")]
        public Stream InputStream
        {
            set
            {
                // The caller keeps ownership. With _isInputFileOpen false, this stream is dropped
                // but never disposed by DisposeIOStreams or Close.
                _input = value;
                _needInitialize = true;
                _isInputFileOpen = false;
            }
        }

        /// <summary>
        /// Output pdf file name. It is used in pair with <see cref="PdfFileSecurity.InputFile"/> property.
        /// </summary>
        [Obsolete("Use Save(outputFile) method for getting facade results.")]
        public string OutputFile
        {
            set
            {
                // FileMode.Create creates or truncates the file immediately, before any operation
                // runs.
                if (_isOutputFileOpen && _output != null)
                {
                    _output.Dispose();
                }

                _output = new FileStream(value, FileMode.Create, FileAccess.Write, FileShare.Write);
                _isOutputFileOpen = true;
            }
        }

        /// <summary>
        /// The output stream for the pdf file with encrypted or decrypted document.
        /// </summary>
        [Obsolete("Use Save(outputStream) method for getting facade results.")]
        public Stream OutputStream
        {
            set
            {
                // The caller owns this stream. It is written to but never disposed by
                // DisposeIOStreams.
                _output = value;
                _isOutputFileOpen = false;
            }
        }

        /// <summary>
        /// If true exceptions are throw from all functions otherwise error code is returned by function
        /// </summary>
        [Obsolete("This property is deprecated and can not be used to allow throwing exceptions.")]
        public bool AllowExceptions
        {
            // This always returns true. Whether a method throws is fixed by choosing the Try form
            // or the plain form, and the setter always throws NotSupportedException.
            get { return true; }
            set { throw new NotSupportedException(ResourceStrings.GetString(644510442)); }
        }

        /// <summary>
        /// Gets exception object thrown by last call or null if no exception were thrown
        /// </summary>
        public Exception LastException
        {
            get { return _lastException; }
        }
        #endregion

        #region Document Encryption

        /// <summary>
        /// Encrypts input file with specified passwords, privileges and key size and saves result in specified 
        /// output file or stream. This method throws custom PdfSecurityException exception if some error 
        /// occurs during encryption. Pdf file must be opened using one of BindPdf methods before this method call.
        /// </summary>
        /// <param name="userPassword">
        /// First password that should be entered to open encrypted document in any reader.
        /// If specified as null or empty string then document will be opened without entering any password.
        /// </param>
        /// <param name="ownerPassword">
        /// Second password that allows you to assign different privileges to document user.
        /// If specified as null or empty string then you have no restrictions and you can decrypt PDF file without knowing 
        /// owner password.
        /// </param>
        /// <param name="privilege">
        /// Privileges to perform operations on document (such as editing, extracting, printing documents, etc.)
        /// </param>
        /// <param name="keySize">
        /// Encryption key length. Cannot be null.
        /// </param>
        /// <returns>Returns true if operation finishes successfully, otherwise exception is thrown.</returns>
        public bool EncryptFile(string userPassword, string ownerPassword, DocumentPrivilege privilege, KeySize keySize)
        {
            // Without a cipher argument, x40 and x128 give RC4 and x256 gives AES.
            return PerformEncryption(null, userPassword, ownerPassword, (Permissions)privilege.Clone(), ConvertKeySize(keySize), true);
        }

        /// <summary>
        /// Attempts to encrypt pdf file with specified passwords, privileges and key size and saves 
        /// result to specified output file. This method does not throw exceptions and exception detail 
        /// can be retrieved by LastException property.
        /// </summary>
        /// <param name="userPassword">
        /// First password that should be entered to open encrypted document in any reader.
        /// If specified as null or empty string then document will be opened without entering any password.
        /// </param>
        /// <param name="ownerPassword">
        /// Second password that allows you to assign different privileges to document user.
        /// If specified as null or empty string then you have no restrictions and you can decrypt PDF file without knowing 
        /// owner password.
        /// </param>
        /// <param name="privilege">
        /// Privileges to perform operations on document (such as editing, extracting, printing documents, etc.)
        /// </param>
        /// <param name="keySize">
        /// Encryption key length. Cannot be null.
        /// </param>
        /// <returns>Returns true if operation finishes successfully, otherwise false.</returns>
        public bool TryEncryptFile(string userPassword, string ownerPassword, DocumentPrivilege privilege, KeySize keySize)
        {
            return PerformEncryption(null, userPassword, ownerPassword, (Permissions)privilege.Clone(), ConvertKeySize(keySize), false);
        }

        /// <summary>
        /// Encrypts input file with specified passwords, privileges, key size and cipher and saves result in specified 
        /// output file or stream. This method throws custom PdfSecurityException exception if some error occurs during encryption.
        /// Pdf file must be opened using one of BindPdf methods before this method call.
        /// </summary>
        /// <param name="userPassword">
        /// First password that should be entered to open decrypted document in any reader.
        /// If specified as null or empty string then document will be opened without entering any password.
        /// </param>
        /// <param name="ownerPassword">
        /// Second password that allows you to assign different privileges to document user.
        /// If specified as null or empty string then you have no restrictions and you can decrypt PDF file without knowing 
        /// owner password.
        /// </param>
        /// <param name="privilege">
        /// Privileges to perform operations on document (such as editing, extracting, printing documents, etc.)
        /// </param>
        /// <param name="keySize">Encryption key length. Cannot be null.</param>
        /// <param name="cipher">
        /// Cipher algorithm can be RC4 or AES. AES is available only if keySize is Key128. Cannot be null.
        /// </param>
        /// <returns>Returns true if operation finishes successfully, otherwise exception is thrown.</returns>
        public bool EncryptFile(string userPassword, string ownerPassword, DocumentPrivilege privilege, KeySize keySize, Algorithm cipher)
        {
            // && binds tighter than ||, so this rejects exactly RC4 with x256 and AES with x40.
            // AES with x256 passes and maps to AESx256 below. The throw comes before
            // PerformEncryption, so LastException keeps its earlier value and no stream is
            // released.
            if (cipher == Algorithm.RC4 && keySize == KeySize.x256 || cipher == Algorithm.AES && keySize == KeySize.x40)
            {
                throw new InvalidCipherException(ResourceStrings.GetString(644508802));
            }

            var cryptoAlgorithm = ConvertKeySize(keySize);
            // At 128 bits the cipher choice matters. AES gives AESx128, and anything else keeps
            // RC4x128 from ConvertKeySize.
            if (keySize == KeySize.x128)
            {
                if (cipher == Algorithm.AES) cryptoAlgorithm = CryptoAlgorithm.AESx128;
            }

            return PerformEncryption(null, userPassword, ownerPassword, (Permissions)privilege.Clone(), cryptoAlgorithm, true);
        }
        #endregion

        #region Document Decryption

        /// <summary>
        /// Decryption shares the encryption flow. ownerPassword only opens a not-yet-bound input,
        /// and a non-null password on an unencrypted input fails in InvokePreconditions.
        /// </summary>
        private bool PerformDecryption(string ownerPassword, bool throwException)
        {
            try
            {
                _lastException = null;
                InvokePreconditions(ownerPassword);

                Document.Decrypt();

                // save document to output stream
                if (_output != null)
                {
                    Document.Save(_output);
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
                if (_output != null)
                {
                    DisposeIOStreams();
                }
            }
        }

        /// <summary>
        /// Decrypts encrypted pdf document. This method throws custom exception in case of error. 
        /// </summary>
        /// <param name="ownerPassword"> 
        /// Owner password that is used to decrypt PDF document.
        /// Owners can always decrypt PDF files so you should specify correct owner password
        /// while input PDF file was encrypted or decryption will be failed. 
        /// All other passwords  such as user password can be used to open depcrypted document without 
        /// permission restrictions (users will not have any restrictions in depcrypted document).
        /// </param>
        /// <returns>Returns true if operation finishes successfully, otherwise exception is thrown.</returns>
        public bool DecryptFile(string ownerPassword)
        {
            return PerformDecryption(ownerPassword, true);
        }

        /// <summary>
        /// Attempts to decrypt encrypted pdf document. 
        /// </summary>
        /// <param name="ownerPassword"> 
        /// Owner password that is used to decrypt PDF document.
        /// Owners can always decrypt PDF files so you should specify correct owner password
        /// while input PDF file was encrypted or decryption will be failed. 
        /// All other passwords  such as user password can be used to open depcrypted document without 
        /// permission restrictions (users will not have any restrictions in depcrypted document).
        /// </param>
        /// <returns>Returns true if operation finishes successfully, otherwise false.</returns>
        public bool TryDecryptFile(string ownerPassword)
        {
            return PerformDecryption(ownerPassword, false);
        }
        #endregion

        #region SetPrivileges

        /// <summary>
        /// Sets privileges and removes all pdf encryption. Document can be opened by using any password.
        /// </summary>
        /// <param name="privilege">Document privileges.</param>
        /// <returns>Returns true if operation finishes successfully, otherwise FALSE</returns>
        public bool SetPrivilege(DocumentPrivilege privilege)
        {
            // Both passwords are empty, so Document.Encrypt gets RC4x128 and encryptMetadata
            // false. Failures throw through EncryptFile.
            return EncryptFile(string.Empty, string.Empty, privilege, KeySize.x128);
        }

        /// <summary>
        /// Sets passwords and privileges encrypting pdf file with the most safe algorithm available, throws exception if error occurs.
        /// </summary>
        /// <param name="userPassword">First password that should be entered to open
        /// encrypted document in any reader.
        /// If specified as null or empty string then document will be opened without
        /// entering any password.</param>
        /// <param name="ownerPassword">Second password that allows you to assign different
        /// privileges to document user. If specified as null or empty string then
        /// you have no restrictions and you can decrypt PDF file without knowing
        /// owner password.</param>
        /// <param name="privilege">Document privileges.</param>
        /// <returns>Returns true if operation finishes successfully, otherwise FALSE.</returns>
        public bool SetPrivilege(string userPassword, string ownerPassword, DocumentPrivilege privilege)
        {
            // KeySize.x128 with no cipher argument always gives RC4x128, never AES.
            return EncryptFile(userPassword, ownerPassword, privilege, KeySize.x128);
        }

        /// <summary>
        /// Sets passwords and privileges without throwing exception if an error occurs. 
        /// </summary>
        /// <param name="userPassword">First password that should be entered to open
        /// encrypted document in any reader.
        /// If specified as null or empty string then document will be opened without
        /// entering any password.</param>
        /// <param name="ownerPassword">Second password that allows you to assign different
        /// privileges to document user. If specified as null or empty string then
        /// you have no restrictions and you can decrypt PDF file without knowing
        /// owner password.</param>
        /// <param name="privilege">Document privileges.</param>
        /// <returns>Returns true if operation finishes successfully, otherwise false.</returns>
        public bool TrySetPrivilege(string userPassword, string ownerPassword, DocumentPrivilege privilege)
        {
            // This is the non-throwing form of the overload above, with the same RC4x128
            // algorithm.
            return PerformEncryption(null, userPassword, ownerPassword, (Permissions)privilege.Clone(), ConvertKeySize(KeySize.x128), false);
        }
        #endregion

        #region Password Changing

        /// <summary>
        /// This changes passwords through Document.ChangePasswords, so no permissions, key size or
        /// cipher are passed. ownerPassword both opens an unbound input and serves as the current
        /// password for the change.
        /// </summary>
        private bool PerformPasswordChange(string ownerPassword, string newUserPassword, string newOwnerPassword, bool throwException)
        {
            try
            {
                _lastException = null;
                InvokePreconditions(ownerPassword);

                Document.ChangePasswords(ownerPassword, newUserPassword, newOwnerPassword);

                //save document to output stream
                if (_output != null)
                {
                    Document.Save(_output);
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
                if (_output != null)
                {
                    DisposeIOStreams();
                }
            }
        }

        /// <summary>
        /// Changes document password. If error occurs exception is thrown by function.
        /// </summary>
        /// <param name="ownerPassword">Document owner password.</param>
        /// <param name="newUserPassword">New user password.</param>
        /// <param name="newOwnerPassword">New owner password.</param>
        /// <returns>Returns true if operation finishes successfully, otherwise exception is thrown.</returns>
        public bool ChangePassword(string ownerPassword, string newUserPassword, string newOwnerPassword)
        {
            return PerformPasswordChange(ownerPassword, newUserPassword, newOwnerPassword, true);
        }

        /// <summary>
        /// Attempts to change passwords for encrypted document. If error occurs LastException property is set 
        /// and function returns false. 
        /// </summary>
        /// <param name="ownerPassword">Document owner password.</param>
        /// <param name="newUserPassword">New user password.</param>
        /// <param name="newOwnerPassword">New owner password.</param>
        /// <returns>Returns true if operation finishes successfully, otherwise false.</returns>
        public bool TryChangePassword(string ownerPassword, string newUserPassword, string newOwnerPassword)
        {
            return PerformPasswordChange(ownerPassword, newUserPassword, newOwnerPassword, false);
        }

        /// <summary>
        /// Changes passwords and in case of error throws exception. By default the encrypted document will be encrypted with 
        /// Key128 and RC4 cipher. If you need to specific other mode use ChangePassword method with extra parameters. 
        /// </summary>
        /// <param name="ownerPassword">First password that should be entered to open
        /// encrypted document in any reader. Must be set, otherwise exception is thrown.</param>
        /// <param name="newUserPassword">Second password that allows you to assign different
        /// privileges to document user. If specified as null or empty string then
        /// you have no restrictions and you can decrypt PDF file without knowing
        /// owner password.</param>
        /// <param name="newOwnerPassword">New owner password.</param>
        /// <param name="privilege">Document privileges.</param>
        /// <param name="keySize">Encryption key length.</param>
        /// <returns>Returns true if operation finishes successfully, otherwise exception is thrown.</returns>
        public bool ChangePassword(string ownerPassword, string newUserPassword, string newOwnerPassword, DocumentPrivilege privilege, KeySize keySize)
        {
            // Unlike the three-argument overload, this re-encrypts through PerformEncryption with
            // new permissions and key size. ownerPassword is used only to open the input, and only
            // when the input is bound here.
            return PerformEncryption(ownerPassword, newUserPassword, newOwnerPassword, (Permissions)privilege.Clone(), ConvertKeySize(keySize), true);
        }

        /// <summary>
        /// Tries to changes passwords. By default the encrypted document will be encrypted with 
        /// Key128 and RC4 cipher. If you need to specific other mode use TryChangePassword method with extra parameters. 
        /// </summary>
        /// <param name="ownerPassword">Document owner password.</param>
        /// <param name="newUserPassword">New user password.</param>
        /// <param name="newOwnerPassword">New owner password.</param>
        /// <param name="privilege">Document privileges.</param>
        /// <param name="keySize">Encryption key length.</param>
        /// <returns>Returns true if operation finishes successfully, otherwise false.</returns>
        public bool TryChangePassword(string ownerPassword, string newUserPassword, string newOwnerPassword, DocumentPrivilege privilege, KeySize keySize)
        {
            return PerformEncryption(ownerPassword, newUserPassword, newOwnerPassword, (Permissions)privilege.Clone(), ConvertKeySize(keySize), false);
        }

        /// <summary>
        /// This uses the same mapping as EncryptFile with a cipher, but without its pair check. RC4
        /// with x256 still becomes AESx256, and AES with x40 becomes RC4x40.
        /// </summary>
        private bool PerformPasswordChange(string ownerPassword, string newUserPassword, string newOwnerPassword, DocumentPrivilege privilege, KeySize keySize, Algorithm cipher, bool throwException)
        {
            CryptoAlgorithm cryptoAlgorithm = ConvertKeySize(keySize);
            if (keySize == KeySize.x128)
            {
                if (cipher == Algorithm.AES)
                    cryptoAlgorithm = CryptoAlgorithm.AESx128;
            }

            return PerformEncryption(ownerPassword, newUserPassword, newOwnerPassword, (Permissions)privilege.Clone(), cryptoAlgorithm, throwException);
        }

        /// <summary>
        /// Changes document passwords.
        /// </summary>
        /// <param name="ownerPassword">Document owner password.</param>
        /// <param name="newUserPassword">New user password.</param>
        /// <param name="newOwnerPassword">New owner password.</param>
        /// <param name="privilege">Document privileges.</param>
        /// <param name="keySize">Encryption key length.</param>
        /// <param name="cipher">Cipher algorithm can be RC4 or AES. AES is available only if keySize is Key128.</param>
        /// <returns>Returns true if operation finishes successfully.</returns>
        public bool ChangePassword(string ownerPassword, string newUserPassword, string newOwnerPassword, DocumentPrivilege privilege, KeySize keySize, Algorithm cipher)
        {
            return PerformPasswordChange(ownerPassword, newUserPassword, newOwnerPassword, privilege, keySize, cipher, true);
        }

        /// <summary>
        /// Changes document passwords.
        /// </summary>
        /// <param name="ownerPassword">Document owner password.</param>
        /// <param name="newUserPassword">New user password.</param>
        /// <param name="newOwnerPassword">New owner password.</param>
        /// <param name="privilege">Document privileges.</param>
        /// <param name="keySize">Encryption key length.</param>
        /// <param name="cipher">Cipher algorithm can be RC4 or AES. AES is available only if keySize is Key128.</param>
        /// <returns>Returns true if operation finishes successfully.</returns>
        public bool TryChangePassword(string ownerPassword, string newUserPassword, string newOwnerPassword, DocumentPrivilege privilege, KeySize keySize, Algorithm cipher)
        {
            return PerformPasswordChange(ownerPassword, newUserPassword, newOwnerPassword, privilege, keySize, cipher, false);
        }
        #endregion


        /// <summary>
        /// Sets the input file name with pdf document.
        /// </summary>
        /// <param name="srcFile">The name of a source PDF file.</param>
        public override void BindPdf(string srcFile)
        {
            // Set input file name
            InputFile = srcFile;
        }

        /// <summary>
        /// Sets the input stream with pdf document.
        /// </summary>
        /// <param name="srcStream">The <see cref="Stream"/> object containing PDF data.</param>
        public override void BindPdf(Stream srcStream)
        {
            // Set input stream
            InputStream = srcStream;
        }

        /// <summary>
        /// Closes the document and all other objects associated with the instance.
        /// </summary>
        public override void Close()
        {
            // The base closes the document first. Then only streams the facade opened itself are
            // disposed, and both references are cleared.
            base.Close();
            DisposeIOStreams();
        }

        /// <summary>
        /// Same as Close: closes the document, then disposes only the streams the facade opened.
        /// </summary>
        void IDisposable.Dispose()
        {
            Close();
        }
    }
}
