/*
 * Encrypts or decrypts each PDF input and returns one result per input. Process dispatches on the
 * runtime options type. Both paths open every input through the options, change its security, save
 * it to a stream the options create for that index, and register that stream as a result. Stream
 * closing follows the options' CloseInputStreams and CloseOutputStreams flags.
 */
using System;
using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Provides API for operation over PDF files security settings.
    /// </summary>
    public sealed class Security : IPlugin
    {
        /// <summary>
        /// Process operation using incoming options.
        /// </summary>
        /// <param name="options">Incoming options.</param>
        public ResultContainer Process(IPluginOptions options)
        {
            // Null is rejected first with ArgumentException; an unknown options type later gets
            // InvalidOperationException.
            if (options == null)
            {
                throw new ArgumentException("Options can't be null.", "options");
            }

            if (options is EncryptionOptions)
            {
                return Encrypt(options as EncryptionOptions);
            }
            else if (options is DecryptionOptions)
            {
                return Decrypt(options as DecryptionOptions);
            }
            else
            {
                throw new InvalidOperationException("Work only with EncryptionOptions or DecryptionOptions.");
            }
        }

        private ResultContainer Encrypt(EncryptionOptions actualOptions)
        {
            var result = new ResultContainer();

            // Loop by pdf-files
            for (int inputIndex = 0; inputIndex < actualOptions.Inputs.Count; inputIndex++)
            {
                // Declared outside the try block so the finally block can release whatever was
                // opened before a failure.
                Stream inputStream = null, outputStream = null;
                Document pdfDocument = null;
                try
                {
                    inputStream = actualOptions.GetInputStream(actualOptions.Inputs[inputIndex]);
                    // No password is passed when opening for encryption, unlike Decrypt, which
                    // passes the owner password.
                    pdfDocument = actualOptions.OpenDocument(inputStream, DocumentFlags.DocumentOpenPassword, null);
                    Encrypt(pdfDocument, actualOptions);

                    // The output stream is created only after encryption succeeds, so a failing
                    // input gets no output stream for its index.
                    outputStream = actualOptions.CreateOutputStream(inputIndex);
                    pdfDocument.Save(outputStream);
                    
                    actualOptions.AddResult(result, actualOptions, outputStream, inputIndex);
                }
                finally
                {
                    // Runs even on failure, but the exception still propagates, so inputs after a
                    // failing one are not processed and the container is never returned.
                    pdfDocument?.Dispose();
                    if (actualOptions.CloseInputStreams)
                    {
                        actualOptions.DisposeStream(inputStream);
                    }

                    if (actualOptions.CloseOutputStreams)
                    {
                        actualOptions.DisposeStream(outputStream);
                    }
                }
            }

            return result;
        }

        private void Encrypt(Document pdfDocument, EncryptionOptions actualOptions)
        {
            pdfDocument.Encrypt(actualOptions.UserPassword, actualOptions.OwnerPassword, actualOptions.DocumentPrivilege, actualOptions.CryptoAlgorithm, true);
        }

        private ResultContainer Decrypt(DecryptionOptions actualOptions)
        {
            var result = new ResultContainer();

            // Loop by pdf-files
            for (int inputIndex = 0; inputIndex < actualOptions.Inputs.Count; inputIndex++)
            {
                Stream inputStream = null, outputStream = null;
                Document pdfDocument = null;
                try
                {
                    inputStream = actualOptions.GetInputStream(actualOptions.Inputs[inputIndex]);
                    // The owner password opens the encrypted input so its security can be removed.
                    pdfDocument = actualOptions.OpenDocument(inputStream, DocumentFlags.DocumentOpenPassword, actualOptions.OwnerPassword);
                    Decrypt(pdfDocument);

                    outputStream = actualOptions.CreateOutputStream(inputIndex);
                    pdfDocument.Save(outputStream);

                    actualOptions.AddResult(result, actualOptions, outputStream, inputIndex);
                }
                finally
                {
                    // Same cleanup as in Encrypt: the document is disposed, and streams are closed
                    // only where the options ask for it.
                    pdfDocument?.Dispose();
                    if (actualOptions.CloseInputStreams)
                    {
                        actualOptions.DisposeStream(inputStream);
                    }

                    if (actualOptions.CloseOutputStreams)
                    {
                        actualOptions.DisposeStream(outputStream);
                    }
                }
            }

            return result;
        }

        private void Decrypt(Document pdfDocument)
        {
            pdfDocument.Decrypt();
        }
    }
}
