/*
 * Encrypts or decrypts each input PDF in turn, the operation chosen by the runtime type of the
 * options. Both paths follow one pattern: open the input stream, build a document with a fixed set
 * of processing flags, change its protection, save it to the output stream for the same index and
 * record that output in the result container. The options object supplies the streams, the
 * document and the result recording, and its Close flags decide which streams are disposed
 * afterwards.
 */
using System;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Makes encryption and decryption for initial PDF documents
    /// </summary>
    public sealed class Security : IPlugin
    {
        /// <summary>
        /// Encrypts or decrypts PDF files with requested options
        /// </summary>
        /// <param name="options">IPluginOptions descendant with actual type EncryptionOptions or DecryptionOptions</param>
        public ResultContainer Process(IPluginOptions options)
        {
            // A null argument throws ArgumentException here rather than falling through to the
            // unsupported-type exception.
            if (options == null) throw new ArgumentException("options are not resolved", "options");

            if (options is EncryptionOptions)
            {
                return Encrypt(options as EncryptionOptions);
            }
            else if (options is DecryptionOptions)
            {
                return Decrypt(options as DecryptionOptions);
            }
            throw new InvalidOperationException("Options of this type are not supported");
        }

        private ResultContainer Encrypt(EncryptionOptions encryptionOptions)
        {
            ResultContainer result = new ResultContainer();

            // Output index i pairs with input i; an empty Inputs list returns an empty container,
            // and an exception on any input propagates after its cleanup, so later inputs are not
            // processed.
            for (int i = 0; i < encryptionOptions.Inputs.Count; i++)
            {
                System.IO.Stream inputData = null;
                System.IO.Stream outputStream = null;
                Document document = null;
                try
                {
                    inputData = encryptionOptions.OpenInputStream(encryptionOptions.Inputs[i]);
                    // No password is passed when opening for encryption, whereas Decrypt passes
                    // OwnerPassword so the protected file can be opened.
                    document = encryptionOptions.CreateDocument(inputData, ProcessingFlags.Remove_OF | ProcessingFlags.RenderTextObjects_RM, null);
                    Encrypt(document, encryptionOptions);
                    outputStream = encryptionOptions.CreateOutputStream(i);
                    document.Save(outputStream);
                    encryptionOptions.RecordOutputResult(result, encryptionOptions, outputStream, i);
                }
                finally
                {
                    // The document is disposed before the streams it was read from and saved to;
                    // each stream is disposed only when its matching Close flag is set, and is
                    // otherwise left to the caller.
                    document?.Dispose();
                    if (encryptionOptions.CloseInputStreams)
                        encryptionOptions.DisposeStream(inputData);
                    if (encryptionOptions.CloseOutputStreams)
                        encryptionOptions.DisposeStream(outputStream);
                }
            }
            return result;
        }

        void Encrypt(Document document, EncryptionOptions encryptionOptions)
        {
            // Passes both passwords, the privilege set and the algorithm from the options straight
            // to the document.
            document.Encrypt(encryptionOptions.UserPassword, encryptionOptions.OwnerPassword, encryptionOptions.DocumentPrivilege, encryptionOptions.CryptoAlgorithm, true);
        }

        ResultContainer Decrypt(DecryptionOptions decryptionOptions)
        {
            ResultContainer result = new ResultContainer();

            for (int i = 0; i < decryptionOptions.Inputs.Count; i++)
            {
                System.IO.Stream inputData = null;
                System.IO.Stream outputStream = null;
                Document document = null;

                try
                {
                    inputData = decryptionOptions.OpenInputStream(decryptionOptions.Inputs[i]);
                    document = decryptionOptions.CreateDocument(inputData, ProcessingFlags.Remove_OF | ProcessingFlags.RenderTextObjects_RM, decryptionOptions.OwnerPassword);
                    Decrypt(document);
                    outputStream = decryptionOptions.CreateOutputStream(i);
                    document.Save(outputStream);
                    decryptionOptions.RecordOutputResult(result, decryptionOptions, outputStream, i);
                }
                finally
                {
                    document?.Dispose();
                    if (decryptionOptions.CloseInputStreams)
                        decryptionOptions.DisposeStream(inputData);
                    if (decryptionOptions.CloseOutputStreams)
                        decryptionOptions.DisposeStream(outputStream);
                }
            }
            return result;
        }

        void Decrypt(Document document)
        {
            document.Decrypt();
        }
    }
}
