/*
 * Encrypts or decrypts each PDF input, picking the operation from the runtime type of the options.
 * For every input index it opens the input stream and loads the document at the Security
 * processing level. It then applies Encrypt or Decrypt, saves into the output stream for the same
 * index and records the result. The finally block disposes the document and closes the streams
 * only when the options' flags ask for it. A failure on one input therefore still releases that
 * input's resources before the exception leaves the loop, and later inputs are not processed.
 */
using System;
using System.IO;

namespace DraneZo.LowCode
{
    public sealed class Security : IPlugin
    {
        public ResultContainer Process(IPluginOptions options)
        {
            // Null is rejected before the type checks, with an ArgumentException rather than the
            // InvalidOperationException used for unknown types.
            if (options == null)
                throw new ArgumentException("Invalid securityOptions", "options");

            if (options is EncryptionOptions)
                return RunEncryption(options as EncryptionOptions);
            if (options is DecryptionOptions)
                return RunDecryption(options as DecryptionOptions);

            throw new InvalidOperationException("Invalid securityOptions class");
        }

        private ResultContainer RunEncryption(EncryptionOptions options)
        {
            ResultContainer rc = new ResultContainer();

            for (int index = 0; index < options.Inputs.Count; index++)
            {
                // Declared outside the try so that finally can reach them; any of them is still
                // null if a failure happens before it is assigned.
                Stream inputStream = null;
                Stream outputStream = null;
                Document document = null;

                try
                {
                    inputStream = options.GetInputStream(options.Inputs[index]);
                    document = options.GetDocument(inputStream, ProcessingLevel.Security, null);

                    //encrypt the file with user and owner password.
                    document.Encrypt(options.UserPassword, options.OwnerPassword, options.DocumentPrivilege, options.CryptoAlgorithm, true);

                    // The output stream is requested only after loading and encrypting succeed,
                    // and under the same index as the input, so outputs pair with inputs by
                    // position.
                    outputStream = options.GetOutputStream(index);
                    document.Save(outputStream);
                    options.AddResult(rc, options, outputStream, index);
                }
                finally
                {
                    document?.Dispose();
                    // Streams stay open unless the matching flag is set, which leaves ownership
                    // with the caller by default.
                    if (options.CloseInputStreams)
                        options.CloseStream(inputStream);

                    if (options.CloseOutputStreams)
                        options.CloseStream(outputStream);
                }
            }
            return rc;
        }

        private ResultContainer RunDecryption(DecryptionOptions options)
        {
            ResultContainer rc = new ResultContainer();

            for (int index = 0; index < options.Inputs.Count; index++)
            {
                Stream inputStream = null;
                Stream outputStream = null;
                Document document = null;

                try
                {
                    inputStream = options.GetInputStream(options.Inputs[index]);
                    // Opens the encrypted input with the owner password from the options before
                    // decrypting it.
                    document = options.GetDocument(inputStream, ProcessingLevel.Security, options.OwnerPassword);

                    //decrypt the file
                    document.Decrypt();

                    outputStream = options.GetOutputStream(index);
                    document.Save(outputStream);
                    // Each successful input adds its result in turn, so the container's order
                    // follows the inputs.
                    options.AddResult(rc, options, outputStream, index);
                }
                finally
                {
                    document?.Dispose();
                    if (options.CloseInputStreams)
                        options.CloseStream(inputStream);

                    if (options.CloseOutputStreams)
                        options.CloseStream(outputStream);
                }
            }

            return rc;
        }
    }
}
