using System;
using System.IO;
using System.Xml.Serialization;
#if HAS_SERIALIZATION
#endif
using DraneZo.Annotations;
using DraneZo.Text;
using DraneZo.Operators;

namespace DraneZo.Facades
{
    /// <summary>
    /// Represents PDFFileSecurity facade class.<para>
    /// Facade class for encryption and decryption operations on PDF files</para>
    /// </summary>
    public sealed class PdfFileSecurity : SaveableFacade, IDisposable
    {
        bool pathInput = false;
        bool pathOutput = false;

        bool bindInput = false;
        Stream inputStream = null;
        Stream outputStream = null;
        private Exception exception = null;
        private readonly Random rand = new Random();

        /// <summary>
        /// PdfFileSecurity class constructor
        /// </summary>
        /// <param name="inputStream">Input stream</param>
        /// <param name="outputStream">Output stream</param>
        [Obsolete("Use constructor without destination.")]
        public PdfFileSecurity(Stream inputStream, Stream outputStream)
        {
            this.inputStream = inputStream;
            this.outputStream = outputStream;

            this.bindInput = true;
        }

        /// <summary>
        /// PdfFileSecurity class constructor
        /// </summary>
        /// <param name="inputFile">Input file path</param>
        /// <param name="outputFile">Output file path</param>
        [Obsolete("Use constructor without destination.")]
        public PdfFileSecurity(string inputFile, string outputFile)
        {
            this.inputStream = new FileStream(inputFile, FileMode.Open, FileAccess.Read, FileShare.Read);
            try
            {
                this.outputStream = new FileStream(outputFile, FileMode.Create, FileAccess.Write, FileShare.Write);
            }
            catch
            {
                this.inputStream.Dispose();
                throw;
            }

            this.pathInput = true;
            this.pathOutput = true;
            this.bindInput = true;
        }

        /// <summary>
        /// Default PdfFileSecurity class constructor.
        /// </summary>
        public PdfFileSecurity()
        {
        }

        /// <summary>
        /// PdfFileSecurity class constructor
        /// </summary>
        /// <param name="document">Input document</param>
        public PdfFileSecurity(Document document)
            : base(document)
        {
        }

        /// <summary>
        /// PdfFileSecurity class constructor
        /// </summary>
        /// <param name="document">Input document</param>
        /// <param name="outputFile">Output file path</param>
        [Obsolete("Use constructor without destination.")]
        public PdfFileSecurity(Document document, string outputFile)
            : base(document)
        {
            this.outputStream = new FileStream(outputFile, FileMode.Create, FileAccess.Write, FileShare.Write);
            this.pathOutput = true;
        }

        /// <summary>
        /// PdfFileSecurity class constructor
        /// </summary>
        /// <param name="document">Input document</param>
        /// <param name="outputStream">Output stream</param>
        [Obsolete("Use constructor without destination.")]
        public PdfFileSecurity(Document document, Stream outputStream)
            : base(document)
        {
            this.outputStream = outputStream;
        }

        void BindInput(string ownerPassword)
        {
            if (inputStream == null && Document == null)
            {
                throw new PdfException("InputStream or Document properties not set.");
            }

            if (inputStream != null && this.bindInput)
            {
                if (ownerPassword != null)
                {
                    base.BindPdf(inputStream, ownerPassword);

                    if (!this.Document.IsEncrypted)
                    {
                        if (this.pathOutput && this.outputStream is FileStream)
                        {
                            this.outputStream.Dispose();
                            File.Delete((this.outputStream as FileStream).Name);
                        }

                        throw new PdfException("Document is not encrypted.");
                    }
                }
                else
                {
                    base.BindPdf(inputStream);
                }
                
                this.bindInput = false;
            }
        }

        static CryptoAlgorithm ConvertCryptoAlgorithm(KeySize cipher)
        {
            switch(cipher)
            {
                case KeySize.x40 :
                    return CryptoAlgorithm.RC4x40;
                case KeySize.x128 :
                    return CryptoAlgorithm.RC4x128;
                case KeySize.x256 :
                    return CryptoAlgorithm.AESx256;
            }
            return CryptoAlgorithm.RC4x40;
        }

        void CloseStreams()
        {
            if (this.pathInput && this.inputStream != null)
            {
                this.inputStream.Dispose();
            }
            if (this.pathOutput && this.outputStream != null)
            {
                this.outputStream.Dispose();
            }

            this.inputStream = null;
            this.outputStream = null;
        }

        bool EncryptFile(string ownerPassword, string userPassword, string newOwnerPassword, Permissions privilege, CryptoAlgorithm cipher, bool throwException)
        {
            try
            {
                this.exception = null;

                this.BindInput(ownerPassword);
                
                if (userPassword == null) { userPassword = string.Empty; }
                if (newOwnerPassword == null) { newOwnerPassword = string.Empty; }

                bool particular = (userPassword != string.Empty || newOwnerPassword != string.Empty);

                this.Document.Encrypt(userPassword, newOwnerPassword, privilege, cipher, particular);

                if (this.outputStream != null)
                    this.Document.Save(this.outputStream);
                
                return true;
            }
            catch (Exception ex)
            {
                exception = ex;
                if (throwException) { throw ex; }
                return false;
            }
            finally
            {
                if (this.outputStream != null)
                    CloseStreams();
            }
        }

        // generate random string
        private string GetRandomString(int length)
        {
            char[] buffer = new char[length];
            for (int i = 0; i < length; i++)
            {
                buffer[i] = "abcdefghijklmnopqrstuvwxyz"[rand.Next(26)];
            }
            return new string(buffer);
        }

        /// <summary>
        /// Gets or sets an Input physical file that contains PDF file.
        /// </summary>
        [Obsolete("Use BindPdf(inputFile) method for facade initialization.")]
        public string InputFile
        {
            set
            {
                if (this.pathInput && this.inputStream != null)
                    this.inputStream.Dispose();
                this.inputStream = new FileStream(value, FileMode.Open, FileAccess.Read, FileShare.Read);
                this.bindInput = true;
                this.pathInput = true;
            }
        }

        /// <summary>
        /// Gets or sets an Input I/O stream instance that contains PDF file.
        /// </summary>
        [Obsolete("Use BindPdf(inputStream) method for facade initialization.")]
        public Stream InputStream
        {
            set
            {
                this.inputStream = value;
                this.bindInput = true;
                this.pathInput = false;
            }
        }

        /// <summary>
        /// Gets or sets an Output physical file that will contain result PDF file.
        /// </summary>
        [Obsolete("Use Save(outputFile) method for getting facade results.")]
        public string OutputFile
        {
            set
            {
                if (this.pathOutput && this.outputStream != null)
                    this.outputStream.Dispose();
                this.outputStream = new FileStream(value, FileMode.Create, FileAccess.Write, FileShare.Write);
                this.pathOutput = true;
            }
        }

        /// <summary>
        /// Gets or sets an Output I/O stream instance that will contain result PDF file.
        /// </summary>
        [Obsolete("Use Save(outputStream) method for getting facade results.")]
        public Stream OutputStream
        {
            set
            {
                this.outputStream = value;
                this.pathOutput = false;
            }
        }

        /// <summary>
        /// Gets or sets the value indicating if exceptions are thrown by facade methods.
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
                throw new NotSupportedException("This property is deprecated and can not be set to allow throwing exceptions.");
            }
        }

        /// <summary>
        /// This property gets the last exception
        /// </summary>
        public Exception LastException
        {
            get { return this.exception; }
        }

        /// <summary>
        /// Sets DocumentPrivilege
        /// </summary>
        /// <param name="privilege">Privileges that are to be set for the PDF document.</param>
        /// <returns>True if privilege is set, othervise exception is thrown.</returns>
        public bool EncryptFile(string userPassword, string ownerPassword, DocumentPrivilege privilege, KeySize keySize)
        {
            return this.EncryptFile(null, userPassword, ownerPassword, (Permissions)privilege.GetPermissions(), ConvertCryptoAlgorithm(keySize), true);
        }

        /// <summary>
        /// Sets DocumentPrivilege Silience
        /// </summary>
        /// <param name="privilege">Privileges that are to be set for the PDF document.</param>
        /// <returns>True if privilege is set, othervise returns false.</returns>
        public bool TryEncryptFile(string userPassword, string ownerPassword, DocumentPrivilege privilege, KeySize keySize)
        {
            return this.EncryptFile(null, userPassword, ownerPassword, (Permissions)privilege.GetPermissions(), ConvertCryptoAlgorithm(keySize), false);
        }

        /// <summary>
        /// Sets DocumentPrivilege with the specified encryption algorithm.
        /// </summary>
        /// <param name="privilege">Privileges that are to be set for the PDF document.</param>
        /// <returns>True if privilege is set, othervise returns false.</returns>
        public bool EncryptFile(
            string userPassword,
            string ownerPassword,
            DocumentPrivilege privilege,
            KeySize keySize,
            Algorithm cipher)
        {
            if (
                (cipher == Algorithm.RC4 && keySize == KeySize.x256) ||
                (cipher == Algorithm.AES && keySize == KeySize.x40))
            {
                throw new CipherSettingsException("invalid key size and encryption hash combination.");
            }
 
			CryptoAlgorithm algorithm = ConvertCryptoAlgorithm(keySize);
            if (keySize == KeySize.x128)
            {
                if (cipher == Algorithm.AES)
                {
                    algorithm = CryptoAlgorithm.AESx128;
                }
            }
            return EncryptFile(null, userPassword, ownerPassword, (Permissions)privilege.GetPermissions(), algorithm, true);
        }

        bool DecryptFile(string ownerPassword, bool throwException)
        {
            try
            {
                this.exception = null;

                this.BindInput(ownerPassword);

                this.Document.Decrypt();

                if (this.outputStream != null)
                    this.Document.Save(this.outputStream);
                
                return true;
            }
            catch (Exception ex)
            {
                exception = ex;
                if (throwException) { throw ex; }
                return false;
            }
            finally
            {
                if (this.outputStream != null)
                    CloseStreams();
            }
        }

        /// <summary>
        /// Decrypts a PDF file unless a user password is specified.
        /// </summary>
        /// <param name="ownerPassword">owner password</param>
        /// <returns>True if file is decrypted, otherwise returns false.</returns>
        public bool DecryptFile(string ownerPassword)
        {
            return this.DecryptFile(ownerPassword, true);
        }

        /// <summary>
        /// Decrypts a PDF file unless a user password is specified.
        /// </summary>
        /// <param name="ownerPassword">owner password</param>
        /// <returns>True if file is decrypted, otherwise returns false.</returns>
        public bool TryDecryptFile(string ownerPassword)
        {
            return this.DecryptFile(ownerPassword, false);
        }
        
        /// <summary>
        /// Sets DocumentPrivilege. Empty user and owner passwords are assumed.
        /// </summary>
        /// <param name="privilege">Privileges that are to be set for the PDF document.</param>
        /// <returns>True if privilege is set, othervise returns false.</returns>
        public bool SetPrivilege(DocumentPrivilege privilege)
        {
            return this.EncryptFile(string.Empty, string.Empty, privilege, KeySize.x128);
        }
        
        /// <summary>
        /// Sets DocumentPrivilege
        /// </summary>
        /// <param name="userPassword">user password</param>
        /// <param name="ownerPassword">owner password</param>
        /// <param name="privilege">Privileges that are to be set for the PDF document.</param>
        /// <returns>True if privilege is set, othervise exception is thrown.</returns>
        public bool SetPrivilege(string userPassword, string ownerPassword, DocumentPrivilege privilege)
        {
            return this.EncryptFile(userPassword, ownerPassword, privilege, KeySize.x128);
        }

        /// <summary>
        /// Sets DocumentPrivilege Silience
        /// </summary>
        /// <param name="userPassword">user password</param>
        /// <param name="ownerPassword">owner password</param>
        /// <param name="privilege">Privileges that are to be set for the PDF document.</param>
        /// <returns>True if privilege is set, othervise returns false.</returns>
        public bool TrySetPrivilege(string userPassword, string ownerPassword, DocumentPrivilege privilege)
        {
            return this.EncryptFile(null, userPassword, ownerPassword, (Permissions)privilege.GetPermissions(), ConvertCryptoAlgorithm(KeySize.x128), false);
        }

        bool ChangePasswordInternal(string ownerPassword, string newUserPassword, string newOwnerPassword, bool throwException)
        {
            try
            {
                this.exception = null;

                this.BindInput(ownerPassword);

                this.Document.ChangePasswords(ownerPassword, newUserPassword, newOwnerPassword);

                if (this.outputStream != null)
                    this.Document.Save(this.outputStream);

                return true;
            }
            catch (Exception ex)
            {
                exception = ex;
                if (throwException) { throw ex; }
                return false;
            }
            finally
            {
                if (this.outputStream != null)
                    CloseStreams();
            }
        }

        /// <summary>
        /// Change password for file
        /// </summary>
        /// <param name="ownerPassword">owner password</param>
        /// <param name="newUserPassword">new user password</param>
        /// <param name="newOwnerPassword">new owner password</param>
        /// <returns>True if password(s) changed, otherwise exception is thrown.</returns>
        public bool ChangePassword(string ownerPassword, string newUserPassword, string newOwnerPassword)
        {
            return this.ChangePasswordInternal(ownerPassword, newUserPassword, newOwnerPassword, true);
        }

        /// <summary>
        /// Change password for file
        /// </summary>
        /// <param name="ownerPassword">owner password</param>
        /// <param name="newUserPassword">new user password</param>
        /// <param name="newOwnerPassword">new owner password</param>
        /// <returns>True if password(s) changed, otherwise returns false.</returns>
        public bool TryChangePassword(string ownerPassword, string newUserPassword, string newOwnerPassword)
        {
            return this.ChangePasswordInternal(ownerPassword, newUserPassword, newOwnerPassword, false);
        }

        /// <summary>
        /// Sets DocumentPrivilege
        /// </summary>
        /// <param name="privilege">Privileges that are to be set for the PDF document.</param>
        /// <returns>True if privilege is set, othervise exception is thrown.</returns>
        public bool ChangePassword(string ownerPassword, string newUserPassword, string newOwnerPassword, DocumentPrivilege privilege, KeySize keySize)
        {
            return this.EncryptFile(ownerPassword, newUserPassword, newOwnerPassword, (Permissions)privilege.GetPermissions(), ConvertCryptoAlgorithm(keySize), true);
        }

        /// <summary>
        /// Change password for file
        /// </summary>
        /// <param name="privilege">Privileges that are to be set for the PDF document.</param>
        /// <returns>True if privilege is set, othervise returns false.</returns>
        public bool TryChangePassword(string ownerPassword, string newUserPassword, string newOwnerPassword, DocumentPrivilege privilege, KeySize keySize)
        {
            return this.EncryptFile(ownerPassword, newUserPassword, newOwnerPassword, (Permissions)privilege.GetPermissions(), ConvertCryptoAlgorithm(keySize), false);
        }

        /// <summary>
        /// Sets DocumentPrivilege with the specified encryption algorithm.
        /// </summary>
        /// <param name="privilege">Privileges that are to be set for the PDF document.</param>
        /// <param name="keySize">encryption key size.</param>
        /// <param name="cipher">encryption algorithm. RC4 and AES are supported. The algorithm could be specified only for 128 bit encryption and ignored for other key sizes.</param>
        /// <returns>True if privilege is set, othervise exception is thrown or false is returned.</returns>
        private bool ChangePassword(
            string ownerPassword,
            string newUserPassword,
            string newOwnerPassword,
            DocumentPrivilege privilege,
            KeySize keySize,
            Algorithm cipher,
            bool throwException)
        {
            CryptoAlgorithm algorithm = ConvertCryptoAlgorithm(keySize);
            if (keySize == KeySize.x128)
            {
                if (cipher == Algorithm.AES)
                {
                    algorithm = CryptoAlgorithm.AESx128;
                }
            }
            return this.EncryptFile(ownerPassword, newUserPassword, newOwnerPassword, (Permissions)privilege.GetPermissions(), algorithm, throwException);
        }

        /// <summary>
        /// Change password for file
        /// </summary>
        public bool ChangePassword(
            string ownerPassword,
            string newUserPassword,
            string newOwnerPassword,
            DocumentPrivilege privilege,
            KeySize keySize,
            Algorithm cipher)
        {
            return ChangePassword(ownerPassword, newUserPassword, newOwnerPassword, privilege, keySize, cipher, throwException: true);
        }

        /// <summary>
        /// Change password for file
        /// </summary>
        public bool TryChangePassword(
            string ownerPassword,
            string newUserPassword,
            string newOwnerPassword,
            DocumentPrivilege privilege,
            KeySize keySize,
            Algorithm cipher)
        {
            return ChangePassword(ownerPassword, newUserPassword, newOwnerPassword, privilege, keySize, cipher, throwException: false);
        }

        /// <summary>
        /// Binds PDF file that will be encrypted or decrypted.
        /// </summary>
        /// <param name="srcFile">Source PDF file to be bound</param>
        public override void BindPdf(string srcFile)
        {
            this.InputFile = srcFile;
        }

        /// <summary>
        /// Binds PDF file that will be encrypted or decrypted.
        /// </summary>
        /// <param name="srcStream">Source PDF Stream to be bound</param>
        public override void BindPdf(Stream srcStream)
        {
            this.InputStream = srcStream;
        }

        /// <summary>
        /// The method closes the streams given or opened by the facade to source PDF.
        /// </summary>
        public override void Close()
        {
            base.Close();
            CloseStreams();
        }

        #region IDisposable Members

        void IDisposable.Dispose()
        {
            this.Close();
        }

        #endregion
    }
}
