/*
 * Encrypts, decrypts, changes permissions on, or changes the passwords of a PDF held by the base
 * facade, and can write the result to an output stream. The input is either a document given to
 * the base constructor or a file or stream that is only recorded at first and is loaded by
 * BindInput when the first operation runs. Every public operation goes through EncryptCore,
 * DecryptCore or ChangePasswordCore. Each of these clears lastException, binds the input, acts on
 * Document, saves to outputStream if one is set, and then closes the streams. The throwing
 * variants rethrow a failure, while the Try variants return false and leave the failure in
 * LastException.
 */
using DraneZo;
using DraneZo.Facades;
using System;
using System.IO;

namespace DraneZo.Facades
{
    public sealed class PdfFileSecurity : SaveableFacade, IDisposable
    {
        /// <summary>
        /// True when this object opened inputStream from a file path, so CloseStreams and Dispose
        /// may dispose it. Streams supplied by a caller are never disposed.
        /// </summary>
        private bool ownsInputStream;

        private bool ownsOutputStream;

        /// <summary>
        /// Set when an input stream has been given but not yet loaded into the base facade.
        /// BindInput clears it after binding, so later operations reuse the bound Document instead
        /// of reading the stream again.
        /// </summary>
        private bool inputPending;

        private Stream inputStream;

        private Stream outputStream;

        /// <summary>
        /// Holds the exception from the most recent core operation and is reset to null at the
        /// start of each one. After a Try method returns false, LastException holds the exception
        /// from that call.
        /// </summary>
        private Exception lastException;

        [Obsolete("Use constructor without destination.")]
        public PdfFileSecurity(Stream inputStream, Stream outputStream)
        {
            this.inputStream = inputStream;
            this.outputStream = outputStream;
            inputPending = true;
        }

        [Obsolete("Use constructor without destination.")]
        public PdfFileSecurity(string inputFile, string outputFile)
        {
            inputStream = new FileStream(inputFile, FileMode.Open, FileAccess.Read, FileShare.Read);
            // If creating the output file throws, the constructor never finishes, so the input
            // file opened just before is disposed here before the exception is rethrown.
            try
            {
                outputStream = new FileStream(outputFile, FileMode.Create, FileAccess.Write, FileShare.Write);
            }
            catch
            {
                inputStream.Dispose();
                throw;
            }

            // The ownership flags are set only after both files have opened.
            ownsInputStream = true;
            ownsOutputStream = true;
            inputPending = true;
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
            ownsOutputStream = true;
        }

        [Obsolete("Use constructor without destination.")]
        public PdfFileSecurity(Document document, Stream outputStream)
            : base(document)
        {
            this.outputStream = outputStream;
        }

        /// <summary>
        /// Throws if there is neither an input stream nor a document bound through a constructor.
        /// It loads only a stream that is still pending, and a constructor-supplied document is
        /// used as it is. With a password, the stream is bound with it and the document must report
        /// itself encrypted. If it does not, an output file this object created is closed and
        /// deleted so no empty file is left behind, and an exception is thrown.
        /// </summary>
        private void BindInput(string password)
        {
            if (inputStream == null && Document == null)
            {
                throw new PdfException(StringDecoder2.GetString(1581033859));
            }

            if (inputStream != null && inputPending)
            {
                if (password != null)
                {
                    base.BindPdf(inputStream, password);
                    if (!Document.IsEncrypted)
                    {
                        if (ownsOutputStream && outputStream is FileStream)
                        {
                            outputStream.Dispose();
                            File.Delete((outputStream as FileStream).Name);
                        }

                        throw new PdfException(StringDecoder2.GetString(1581033588));
                    }
                }
                else
                {
                    base.BindPdf(inputStream);
                }

                inputPending = false;
            }
        }

        /// <summary>
        /// Maps x40 to RC4x40, x128 to RC4x128 and x256 to AESx256, and falls back to RC4x40 for
        /// any other value. AES at 128 bits never comes from here, so callers that want it replace
        /// the result.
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
        /// Disposes only the streams this object owns, but drops both references either way.
        /// Afterwards a new BindPdf or OutputFile/OutputStream is needed before another operation
        /// can read input or save output.
        /// </summary>
        private void CloseStreams()
        {
            if (ownsInputStream && inputStream != null)
            {
                inputStream.Dispose();
            }

            if (ownsOutputStream && outputStream != null)
            {
                outputStream.Dispose();
            }

            inputStream = null;
            outputStream = null;
        }

        /// <summary>
        /// The password is only used to open an encrypted input. The plain encrypt paths pass null,
        /// and the change-password paths pass the old owner password.
        /// </summary>
        private bool EncryptCore(string password, string userPassword, string ownerPassword, Permissions permissions, CryptoAlgorithm algorithm, bool throwOnError)
        {
            try
            {
                lastException = null;
                BindInput(password);
                // Null passwords become empty strings, so Document.Encrypt always receives
                // non-null values.
                if (userPassword == null)
                {
                    userPassword = string.Empty;
                }

                if (ownerPassword == null)
                {
                    ownerPassword = string.Empty;
                }

                // Selects the PDF 2.0 handling when either password fails
                // CommonHelpers.IsSingleByteUtf8.
                bool usePdf20 = !CommonHelpers.IsSingleByteUtf8(userPassword) || !CommonHelpers.IsSingleByteUtf8(ownerPassword);
                Document.Encrypt(userPassword, ownerPassword, permissions, algorithm, usePdf20);
                // With no output stream the encrypted state stays only in the bound Document.
                if (outputStream != null)
                {
                    Document.Save(outputStream);
                }

                return true;
            }
            catch (Exception ex)
            {
                lastException = ex;
                // The exception is recorded before the throwOnError choice, so LastException is
                // set in both the throwing and the Try paths.
                if (throwOnError)
                {
                    throw ex;
                }

                return false;
            }
            finally
            {
                // Runs after success and failure alike, but only when an output stream was set.
                // That makes each operation with an output stream one-shot, since CloseStreams
                // drops both streams.
                if (outputStream != null)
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
                // The new file is opened before the old stream is touched, so a failed open leaves
                // the previous input in place.
                Stream newStream = new FileStream(value, FileMode.Open, FileAccess.Read, FileShare.Read);
                // Only an owned stream that has not been bound yet is disposed here.
                if (ownsInputStream && inputPending && inputStream != null)
                {
                    inputStream.Dispose();
                }

                inputStream = newStream;
                inputPending = true;
                ownsInputStream = true;
            }
        }

        [Obsolete("Use BindPdf(inputStream) method for facade initialization.")]
        public Stream InputStream
        {
            set
            {
                // A caller-supplied stream is marked as not owned, so this object never disposes
                // it.
                inputStream = value;
                inputPending = true;
                ownsInputStream = false;
            }
        }

        [Obsolete("Use Save(outputFile) method for getting facade results.")]
        public string OutputFile
        {
            set
            {
                // Same order as InputFile: the new file is opened first, then the old owned stream
                // is disposed. FileMode.Create truncates an existing file.
                Stream newStream = new FileStream(value, FileMode.Create, FileAccess.Write, FileShare.Write);
                if (ownsOutputStream && outputStream != null)
                {
                    outputStream.Dispose();
                }

                outputStream = newStream;
                ownsOutputStream = true;
            }
        }

        [Obsolete("Use Save(outputStream) method for getting facade results.")]
        public Stream OutputStream
        {
            set
            {
                outputStream = value;
                ownsOutputStream = false;
            }
        }

        /// <summary>
        /// The getter always reports true and the setter always throws. The throwing methods always
        /// throw, and the Try methods give the non-throwing behaviour.
        /// </summary>
        [Obsolete("This property is deprecated and can not be used to allow throwing exceptions.")]
        public bool AllowExceptions
        {
            get
            {
                return true;
            }
            set
            {
                throw new NotSupportedException(StringDecoder2.GetString(1581032105));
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
            // The privilege is turned into Permissions through hgch, as on every encrypt path
            // here. With throwOnError set to true, a failure propagates instead of returning
            // false.
            return EncryptCore(null, userPassword, ownerPassword, (Permissions)privilege.hgch(), GetCryptoAlgorithm(keySize), true);
        }

        public bool TryEncryptFile(string userPassword, string ownerPassword, DocumentPrivilege privilege, KeySize keySize)
        {
            return EncryptCore(null, userPassword, ownerPassword, (Permissions)privilege.hgch(), GetCryptoAlgorithm(keySize), false);
        }

        public bool EncryptFile(string userPassword, string ownerPassword, DocumentPrivilege privilege, KeySize keySize, Algorithm cipher)
        {
            // Rejects RC4 at 256 bits and AES at 40 bits before any input is bound. For example,
            // AES with x128 passes the check, maps to RC4x128 and is then replaced by AESx128,
            // while RC4 with x128 stays RC4x128.
            if (cipher == Algorithm.RC4 && keySize == KeySize.x256 || (cipher == Algorithm.AES && keySize == KeySize.x40))
            {
                throw new ConfigurationException(StringDecoder2.GetString(1581033701));
            }

            CryptoAlgorithm e = GetCryptoAlgorithm(keySize);
            if (keySize == KeySize.x128 && cipher == Algorithm.AES)
            {
                e = CryptoAlgorithm.AESx128;
            }

            return EncryptCore(null, userPassword, ownerPassword, (Permissions)privilege.hgch(), e, true);
        }

        /// <summary>
        /// The password goes to BindInput, so a pending stream must open as encrypted with it or
        /// binding throws. It uses the same catch and finally pattern as EncryptCore.
        /// </summary>
        private bool DecryptCore(string password, bool throwOnError)
        {
            try
            {
                lastException = null;
                BindInput(password);
                Document.Decrypt();
                if (outputStream != null)
                {
                    Document.Save(outputStream);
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
                if (outputStream != null)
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
        /// Re-encrypts with empty user and owner passwords at x128, which GetCryptoAlgorithm maps
        /// to RC4x128. It throws on failure because EncryptFile does.
        /// </summary>
        public bool SetPrivilege(DocumentPrivilege privilege)
        {
            return EncryptFile(string.Empty, string.Empty, privilege, KeySize.x128);
        }

        public bool SetPrivilege(string userPassword, string ownerPassword, DocumentPrivilege privilege)
        {
            // Same as above but with caller passwords, which EncryptCore turns into empty strings
            // if null.
            return EncryptFile(userPassword, ownerPassword, privilege, KeySize.x128);
        }

        public bool TrySetPrivilege(string userPassword, string ownerPassword, DocumentPrivilege privilege)
        {
            // The non-throwing form of the SetPrivilege overload that takes passwords, calling
            // EncryptCore directly with throwOnError set to false.
            return EncryptCore(null, userPassword, ownerPassword, (Permissions)privilege.hgch(), GetCryptoAlgorithm(KeySize.x128), false);
        }

        /// <summary>
        /// Unlike the overloads taking a privilege, this calls Document.ChangePasswords, which is
        /// given no permissions or algorithm. The owner password both opens the input and is passed
        /// to the change. The new passwords are passed through without being replaced by empty
        /// strings.
        /// </summary>
        private bool ChangePasswordCore(string ownerPassword, string newUserPassword, string newOwnerPassword, bool throwOnError)
        {
            try
            {
                lastException = null;
                BindInput(ownerPassword);
                Document.ChangePasswords(ownerPassword, newUserPassword, newOwnerPassword);
                if (outputStream != null)
                {
                    Document.Save(outputStream);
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
                if (outputStream != null)
                {
                    CloseStreams();
                }
            }
        }

        public bool ChangePassword(string ownerPassword, string newUserPassword, string newOwnerPassword)
        {
            return ChangePasswordCore(ownerPassword, newUserPassword, newOwnerPassword, true);
        }

        public bool TryChangePassword(string ownerPassword, string newUserPassword, string newOwnerPassword)
        {
            return ChangePasswordCore(ownerPassword, newUserPassword, newOwnerPassword, false);
        }

        public bool ChangePassword(string ownerPassword, string newUserPassword, string newOwnerPassword, DocumentPrivilege privilege, KeySize keySize)
        {
            // Re-encrypts rather than calling ChangePasswords. The old owner password opens the
            // input, and the new passwords, permissions and key size are applied through Encrypt.
            return EncryptCore(ownerPassword, newUserPassword, newOwnerPassword, (Permissions)privilege.hgch(), GetCryptoAlgorithm(keySize), true);
        }

        public bool TryChangePassword(string ownerPassword, string newUserPassword, string newOwnerPassword, DocumentPrivilege privilege, KeySize keySize)
        {
            return EncryptCore(ownerPassword, newUserPassword, newOwnerPassword, (Permissions)privilege.hgch(), GetCryptoAlgorithm(keySize), false);
        }

        /// <summary>
        /// Applies the same AES-128 replacement as the EncryptFile overload with a cipher, but
        /// without its range check. For example, AES with x40 yields RC4x40, and RC4 with x256
        /// yields AESx256.
        /// </summary>
        private bool ChangePasswordCore(string ownerPassword, string newUserPassword, string newOwnerPassword, DocumentPrivilege privilege, KeySize keySize, Algorithm cipher, bool throwOnError)
        {
            CryptoAlgorithm h = GetCryptoAlgorithm(keySize);
            if (keySize == KeySize.x128 && cipher == Algorithm.AES)
            {
                h = CryptoAlgorithm.AESx128;
            }

            return EncryptCore(ownerPassword, newUserPassword, newOwnerPassword, (Permissions)privilege.hgch(), h, throwOnError);
        }

        public bool ChangePassword(string ownerPassword, string newUserPassword, string newOwnerPassword, DocumentPrivilege privilege, KeySize keySize, Algorithm cipher)
        {
            return ChangePasswordCore(ownerPassword, newUserPassword, newOwnerPassword, privilege, keySize, cipher, true);
        }

        public bool TryChangePassword(string ownerPassword, string newUserPassword, string newOwnerPassword, DocumentPrivilege privilege, KeySize keySize, Algorithm cipher)
        {
            return ChangePasswordCore(ownerPassword, newUserPassword, newOwnerPassword, privilege, keySize, cipher, false);
        }

        /// <summary>
        /// Only records the input through the obsolete setter. The document is loaded by BindInput
        /// at the next operation, when any password is known.
        /// </summary>
        public override void BindPdf(string srcFile)
        {
            InputFile = srcFile;
        }

        /// <summary>
        /// Records a caller-owned stream, which is then never disposed by this object.
        /// </summary>
        public override void BindPdf(Stream srcStream)
        {
            InputStream = srcStream;
        }

        /// <summary>
        /// Closes the base facade first, then disposes the owned streams and clears both
        /// references.
        /// </summary>
        public override void Close()
        {
            base.Close();
            CloseStreams();
        }

        /// <summary>
        /// Closes the base and disposes the owned streams like CloseStreams does, but leaves the
        /// stream references set.
        /// </summary>
        void IDisposable.Dispose()
        {
            base.Close();
            if (ownsInputStream && inputStream != null)
            {
                inputStream.Dispose();
            }

            if (ownsOutputStream && outputStream != null)
            {
                outputStream.Dispose();
            }
        }
    }
}
