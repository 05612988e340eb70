using System;
using System.IO;
using DraneZo.Exceptions;
namespace DraneZo.LowCode
{
    /// <summary>
    /// Class Security implements encryption and decryption for the Pdf files.
    /// </summary>
    public sealed class Security : IPlugin
    {
        /// <summary>
        /// Processes the operation specified by the <paramref name="options" />.
        /// </summary>
        /// <param name="options">The options for the operation.</param>
        /// <returns>
        /// The container of the result of the operation.
        /// </returns>
        /// <exception cref="ArgumentException">If the argument is null value.</exception>
        /// <exception cref="InvalidOperationException">If the options isn't of correct type.</exception>
        public ResultContainer Process(IPluginOptions options)
        {
            // Null is rejected with ArgumentException before the type test, so a missing argument
            // is told apart from a wrong options type.
            if (options == null)
                throw new ArgumentException(CreateOperationResult.ArgumentCanNotBeNull, CreateOperationResult.NullArgument);
            if (options is EncryptionOptions encryptionOptions)
                return ProcessEncrypt(options as EncryptionOptions);
            else if (options is DecryptionOptions decryptionOptions)
                return ProcessDecrypt(options as DecryptionOptions);
            throw new InvalidOperationException(CreateOperationResult.IncorrectOperationMessage);
        }

        /// <summary>
        /// Processes the specified options and encrypted pdf files.
        /// </summary>
        /// <param name="options">The options.</param>
        /// <returns>The container of the results.</returns>
        private ResultContainer ProcessEncrypt(EncryptionOptions options)
        {
            var result = new ResultContainer();
            // Inputs are handled one at a time, and output index i always pairs with input index
            // i.
            for (int inputIndex = 0; inputIndex < options.Inputs.Count; inputIndex++)
            {
                Stream inputStream = null;
                Stream outputStream = null;
                Document doc = null;
                // An exception in any input ends the loop and propagates. Outputs already written
                // for earlier inputs remain, but no container is returned.
                try
                {
                    inputStream = options.GetInputStream(options.Inputs[inputIndex]);
                    // No password is passed, so the input must open without one.
                    doc = options.GetDocument(inputStream, CachedResource.Security, null);

                    // Encryption runs before the output stream is requested, so a failure here
                    // never opens an output.
                    DoEncryption(doc, options);

                    outputStream = options.GetOutputStream(inputIndex);
                    doc.Save(outputStream);
                    options.WriteResult(result, options, outputStream, inputIndex);
                }
                finally
                {
                    doc?.Dispose();
                    // Either stream may still be null here if obtaining it threw. They are closed
                    // only when the options ask for it.
                    if (options.CloseInputStreams)
                        options.CloseStream(inputStream);
                    if(options.CloseOutputStreams)
                        options.CloseStream(outputStream);
                }
            }
            return result;
        }

        private void DoEncryption(Document doc, EncryptionOptions options)
        {
            doc.Encrypt(options.UserPassword, options.OwnerPassword, options.DocumentPrivilege, options.CryptoAlgorithm, true);
        }

        /// <summary>
        /// Processes the specified options and decrypted pdf files.
        /// </summary>
        /// <param name="options">The options.</param>
        /// <returns>The container of the results.</returns>
        private ResultContainer ProcessDecrypt(DecryptionOptions options)
        {
            var result = new ResultContainer();
            for (int inputIndex = 0; inputIndex < options.Inputs.Count; inputIndex++)
            {
                Stream inputStream = null;
                Stream outputStream = null;
                Document doc = null;
                try
                {
                    inputStream = options.GetInputStream(options.Inputs[inputIndex]);
                    // The owner password opens the document so that decryption can run.
                    doc = options.GetDocument(inputStream, CachedResource.Security, options.OwnerPassword);

                    DoDecryption(doc);

                    // The output stream is requested only after decryption succeeds.
                    outputStream = options.GetOutputStream(inputIndex);
                    doc.Save(outputStream);
                    options.WriteResult(result, options, outputStream, inputIndex);
                }
                finally
                {
                    doc?.Dispose();
                    if (options.CloseInputStreams)
                        options.CloseStream(inputStream);
                    if (options.CloseOutputStreams)
                        options.CloseStream(outputStream);
                }
            }
            return result;
        }

        private void DoDecryption(Document doc)
        {
            doc.Decrypt();
        }
    }
}
