/*
 * Encrypts or decrypts each PDF input in turn, choosing the operation by the runtime type of the
 * options. For each input index i, the document is opened from the input stream, changed, saved to
 * output stream i and added to the result container through the options. Inputs and outputs are
 * paired by position. The options' CloseInputStreams and CloseOutputStreams flags decide whether
 * the streams are closed after each document.
 */
using System;
using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// PDF plugin for encrypting and decrypting.
    /// </summary>
    public sealed class Security : IPlugin
    {
        /// <summary>
        /// The main method of the plugin performs encryption and decryption operations.
        /// </summary>
        /// <param name="options">parameters of operation <see cref="EncryptionOptions"/> <see cref="DecryptionOptions"/></param>
        /// <returns><see cref="ResultContainer"/></returns>
        /// <exception cref="ArgumentException">If options is null</exception>
        /// <exception cref="InvalidOperationException">If options is not instance <see cref="EncryptionOptions"/> or <see cref="DecryptionOptions"/></exception>
        public ResultContainer Process(IPluginOptions options)
        {
            // Null is reported as an ArgumentException carrying the parameter name, not as
            // ArgumentNullException; any other options type ends in InvalidOperationException.
            if (options == null)
                throw new ArgumentException("", $"{nameof(options)}");
            if (options is EncryptionOptions)
            {
                return this.Encrypt(options as EncryptionOptions);
            }
            if (options is DecryptionOptions)
            {
                return this.Decrypt(options as DecryptionOptions);
            }
            throw new InvalidOperationException("Options is not correct");
        }

        private ResultContainer Encrypt(EncryptionOptions options)
        {
            ResultContainer result = new ResultContainer();
            // An exception on one input still runs the finally block, but it ends the loop. Later
            // inputs are skipped, and the partly filled container is never returned.
            for (int i = 0; i < options.Inputs.Count; i++)
            {
                Stream inputStream = null;
                Stream encStream = null;
                Document document = null;
                try
                {
                    inputStream = options.GetInputStream(options.Inputs[i]);
                    // Opened without a password; the passwords from the options are applied only
                    // by Encrypt.
                    document = options.OpenDocument(inputStream, ProcessingFlags.Security, null);
                    this.PerfomEncryption(document, options);
                    encStream = options.GetOutputStream(i);
                    document.Save(encStream);
                    options.AddResult(result, options, encStream, i);
                }
                finally
                {
                    // The document is disposed before the streams are closed. Only an explicit
                    // true flag closes a stream, so callers who keep ownership of their streams
                    // can leave them open.
                    document?.Dispose();
                    if (options.CloseInputStreams==true)
                        options.CloseStream(inputStream);
                    if (options.CloseOutputStreams==true)
                        options.CloseStream(encStream);
                }
            }
            return result;
        }

        private void PerfomEncryption(Document document, EncryptionOptions options)
        {
            document.Encrypt(options.UserPassword, options.OwnerPassword, options.DocumentPrivilege, options.CryptoAlgorithm, true);
        }

        private ResultContainer Decrypt(DecryptionOptions options)
        {
            ResultContainer result = new ResultContainer();
            for (int i = 0; i < options.Inputs.Count; i++)
            {
                Stream inputStream = null;
                Stream encStream = null;
                Document document = null;
                try
                {
                    inputStream = options.GetInputStream(options.Inputs[i]);
                    // The owner password from the options opens the encrypted source before
                    // Decrypt removes its encryption.
                    document = options.OpenDocument(inputStream, ProcessingFlags.Security, options.OwnerPassword);
                    this.PerfomDecryption(document);
                    encStream = options.GetOutputStream(i);
                    document.Save(encStream);
                    options.AddResult(result, options, encStream, i);
                }
                finally
                {
                    // The same cleanup as in Encrypt: dispose the document, then close each stream
                    // only when its flag is true.
                    document?.Dispose();
                    if (options.CloseInputStreams==true)
                        options.CloseStream(inputStream);
                    if (options.CloseOutputStreams==true)
                        options.CloseStream(encStream);
                }
            }
            return result;
        }

        private void PerfomDecryption(Document document)
        {
            document.Decrypt();
        }
    }
}
