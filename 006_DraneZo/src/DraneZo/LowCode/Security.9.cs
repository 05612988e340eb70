/*
 * Encrypts or decrypts each PDF input of the given options and saves each result to the matching
 * output. Process picks the branch from the runtime type of the options. Both branches run the
 * same loop for each input: open the input stream, load the document, apply Encrypt or Decrypt,
 * save to output stream i and record a result for index i. Cleanup runs in a finally block for
 * each input; it disposes the document and closes streams only when the options ask for it.
 */
using System;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Pdf security (encryption and decryption) plugin
    /// </summary>
    public sealed class Security : IPlugin
    {

        /// <summary>
        /// Processes the operation with the according to input <see cref="IPluginOptions">options</see> type
        /// </summary>
        /// <param name="options">Plugin options</param>
        /// <returns>Result of plugin operation</returns>
        public ResultContainer Process(IPluginOptions options)
        {
            // Null is rejected here with ArgumentException; without this check it would fail both
            // type tests and end in InvalidOperationException.
            if (options == null)
            {
                throw new ArgumentException("Argument cannot be null", "options");
            }

            var encryptionOptions = options as EncryptionOptions;

            if (encryptionOptions != null)
            {
                return encryptionOperation(options as EncryptionOptions);
            }

            var decryptionOptions = options as DecryptionOptions;

            if (decryptionOptions != null)
            {
                return decryptionOperation(options as DecryptionOptions);
            }

            throw new InvalidOperationException("Current plugin does not support specified operation type.");
        }

        ResultContainer encryptionOperation(EncryptionOptions options)
        {
            var result = new ResultContainer();

            // Input i is paired with output i. An exception on one input runs its cleanup and then
            // leaves the loop, so later inputs are not processed and the partial result is not
            // returned.
            for (var i = 0; i < options.Inputs.Count; i++)
            {
                System.IO.Stream inputStream = null;
                System.IO.Stream outputStream = null;
                Document document = null;

                try
                {
                    inputStream = options.getInputStreamDataSource(options.Inputs[i]);

                    // Encryption loads the document without a password, while decryption passes
                    // OwnerPassword; both request DocumentFlag.v_1_7.
                    document = options.getPdfDocument(inputStream, DocumentFlag.v_1_7, null);

                    encryptionOperation(document, options);

                    outputStream = options.getOutputStream(i);

                    document.Save(outputStream);

                    options.addFileResult(result, options, outputStream, i);
                }
                finally
                {
                    // The document is disposed before its streams are closed; either stream may
                    // still be null here if an earlier step threw.
                    document?.Dispose();
                    if (options.CloseInputStreams)
                    {
                        options.closeStream(inputStream);
                    }
                    if (options.CloseOutputStreams)
                    {
                        options.closeStream(outputStream);
                    }
                }
            }

            return result;
        }

        void encryptionOperation(Document document, EncryptionOptions options)
        {
            // Every encryption setting comes straight from the options: the user and owner
            // passwords, the privileges and the algorithm.
            document.Encrypt(options.UserPassword, options.OwnerPassword, options.DocumentPrivilege, options.CryptoAlgorithm, true);
        }
        
        ResultContainer decryptionOperation(DecryptionOptions options)
        {
            var result = new ResultContainer();

            for (var i = 0; i < options.Inputs.Count; i++)
            {
                System.IO.Stream inputStream = null;
                System.IO.Stream outputStream = null;
                Document document = null;

                try
                {
                    inputStream = options.getInputStreamDataSource(options.Inputs[i]);

                    // The owner password is used to open the encrypted input; apart from this and
                    // the Decrypt call, the loop matches the encryption branch step for step.
                    document = options.getPdfDocument(inputStream, DocumentFlag.v_1_7, options.OwnerPassword);

                    decryptionOperation(document);

                    outputStream = options.getOutputStream(i);

                    document.Save(outputStream);

                    options.addFileResult(result, options, outputStream, i);
                }
                finally
                {
                    document?.Dispose();
                    if (options.CloseInputStreams)
                    {
                        options.closeStream(inputStream);
                    }
                    if (options.CloseOutputStreams)
                    {
                        options.closeStream(outputStream);
                    }
                }

            }

            return result;
        }

        void decryptionOperation(Document document)
        {
            document.Decrypt();
        }
    }
}
