/*
 * Encrypts or decrypts each input document, with the type of options passed to Process choosing
 * which. Both paths run the same loop: open the input stream, load the document, change its
 * security, save it to a new output stream for that input's index, and record that stream in the
 * result. The document is disposed after every input. Input and output streams are closed only
 * when the options ask for it, so callers can keep stream outputs open to read them.
 */
using System;

namespace DraneZo.LowCode
{
    public sealed class Security : IPlugin
    {
        /// <summary>
        /// The path is chosen by the runtime type of the options. A null raises ArgumentException
        /// and any other options type raises InvalidOperationException.
        /// </summary>
        public ResultContainer Process(IPluginOptions options)
        {
            if (options == null)
            {
                throw new ArgumentException("options", nameof(options) );
            }
            else if (options is EncryptionOptions opts)
            {
                return ProcessEncrypt(options as EncryptionOptions);
            }
            else if (options is DecryptionOptions decOpts)
            {
                return ProcessDecrypt(options as DecryptionOptions);
            }

            throw new InvalidOperationException("Unexpected options type");
        }

        private ResultContainer ProcessEncrypt(EncryptionOptions opts)
        {
            var result = new ResultContainer();

            // Loop over input data sources
            for (int i = 0; i < opts.Inputs.Count; i++)
            {
                // Declared before the try so the finally block can release whatever was opened
                // before a failure. No exception is caught, so a failure ends the loop; results
                // for earlier inputs are already recorded by then.
                System.IO.Stream inputStream = null;
                System.IO.Stream outputStream = null;
                Document doc = null;
                try
                {
                    // Get input stream
                    inputStream = opts.GetInputStream(opts.Inputs[i]);

                    // Open document
                    doc = opts.LoadDocument(inputStream, ConversionMode2.Security, null);

                    // Process document
                    ProcessEncrypt(doc, opts);

                    // Save to output stream
                    outputStream = opts.CreateOutputStream(i);
                    doc.Save(outputStream);
                    opts.AddOutputResult(result, opts, outputStream, i);
                }
                finally
                {
                    doc?.Dispose();
                    if (opts.CloseInputStreams)
                    {
                        opts.DisposeStream(inputStream);
                    }
                    if (opts.CloseOutputStreams)
                    {
                        opts.DisposeStream(outputStream);
                    }
                }
            }

            return result;
        }

        private void ProcessEncrypt(Document doc, EncryptionOptions opts)
        {
            doc.Encrypt(opts.UserPassword, opts.OwnerPassword, opts.DocumentPrivilege, opts.CryptoAlgorithm, forceExecute: true);
        }

        private ResultContainer ProcessDecrypt(DecryptionOptions opts)
        {
            var result = new ResultContainer();

            // Loop over input data sources
            for (int i = 0; i < opts.Inputs.Count; i++)
            {
                System.IO.Stream inputStream = null;
                System.IO.Stream outputStream = null;
                // Unlike the encrypt path, the document is loaded with the owner password from the
                // options rather than null, and Decrypt is then called on the opened document.
                Document doc = null;
                try
                {
                    // Get input stream
                    inputStream = opts.GetInputStream(opts.Inputs[i]);

                    // Open document
                    doc = opts.LoadDocument(inputStream, ConversionMode2.Security, opts.OwnerPassword);

                    // Process document
                    ProcessDecrypt(doc);

                    // Save to output stream
                    outputStream = opts.CreateOutputStream(i);
                    doc.Save(outputStream);
                    opts.AddOutputResult(result, opts, outputStream, i);
                }
                finally
                {
                    doc?.Dispose();
                    if (opts.CloseInputStreams)
                    {
                        opts.DisposeStream(inputStream);
                    }
                    if (opts.CloseOutputStreams)
                    {
                        opts.DisposeStream(outputStream);
                    }
                }
            }

            return result;
        }

        private void ProcessDecrypt(Document doc)
        {
            doc.Decrypt();
        }
    }
}
