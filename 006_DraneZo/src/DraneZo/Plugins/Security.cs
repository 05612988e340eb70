/*
 * Encrypts or decrypts every PDF input, chosen by the runtime type of the options. Each input is
 * opened from its data source as a Document with the Security option. The document is then
 * encrypted with the option's passwords, privileges and algorithm, or decrypted after being opened
 * with the owner password. It is saved into an output stream built for the same index and recorded
 * in one ResultContainer. Streams are disposed only when the matching Close flag is set; otherwise
 * they stay open for the caller.
 */
using System.IO;

namespace DraneZo.Plugins;

/// <summary>
/// Provides security class for PDF proccessing operations.
/// </summary>
public sealed class Security : IPlugin
{
    /// <inheritdoc cref="IPlugin.Process(IPluginOptions)"/>
    public ResultContainer Process(IPluginOptions options)
    {
        if (options == null)
        {
            throw new System.ArgumentException("Can't process null options object", nameof(options));
        }

        // Encryption is tested first. Any other options type falls through to
        // InvalidOperationException.
        if (options is EncryptionOptions)
        {
            return ProcessEncryptionOption(options as EncryptionOptions);
        }

        if (options is DecryptionOptions)
        {
            return ProcessDecryptionOption(options as DecryptionOptions);
        }

        throw new System.InvalidOperationException("Wrong operation");
    }

    private ResultContainer ProcessEncryptionOption(EncryptionOptions options)
    {
        var result = new ResultContainer();
        for (var i = 0; i < options.Inputs.Count; i++)
        {
            Stream inStream = null;
            Stream outStream = null;
            Document doc = null;
            // The finally block runs per input, so cleanup happens even when that input fails. The
            // exception still ends the loop, and the results gathered so far are not returned.
            try
            {
                inStream = options.ConstructInputStream(options.Inputs[i]);
                doc = options.CreateDocumentFromStream(inStream, DocumentOption.Security, null);
                ApplyEncryptionToDocument(doc, options);
                // The output stream is built only after encryption succeeds, so a failure while
                // loading or encrypting leaves it null.
                outStream = options.ConstructOutputStream(i);
                doc.Save(outStream);
                options.AddOutputsToResult(result, options, outStream, i);
            }
            finally
            {
                // The document is disposed before the streams it may still refer to.
                doc?.Dispose();
                if (options.CloseInputStreams)
                {
                    options.DisposeStream(inStream);
                }

                if (options.CloseOutputStreams)
                {
                    options.DisposeStream(outStream);
                }
            }
        }

        return result;
    }

    private void ApplyEncryptionToDocument(Document doc, EncryptionOptions options)
    {
        doc.Encrypt(options.UserPassword, options.OwnerPassword, options.DocumentPrivilege, options.CryptoAlgorithm, true);
    }

    private ResultContainer ProcessDecryptionOption(DecryptionOptions options)
    {
        var result = new ResultContainer();
        for (var i = 0; i < options.Inputs.Count; i++)
        {
            Stream inStream = null;
            Stream outStream = null;
            Document doc = null;
            try
            {
                inStream = options.ConstructInputStream(options.Inputs[i]);
                // Unlike encryption, the document is opened with the owner password, which the
                // decryption needs.
                doc = options.CreateDocumentFromStream(inStream, DocumentOption.Security, options.OwnerPassword);
                ApplyDecryptionToDocument(doc);
                outStream = options.ConstructOutputStream(i);
                doc.Save(outStream);
                options.AddOutputsToResult(result, options, outStream, i);
            }
            finally
            {
                doc?.Dispose();
                if (options.CloseInputStreams)
                {
                    options.DisposeStream(inStream);
                }

                if (options.CloseOutputStreams)
                {
                    options.DisposeStream(outStream);
                }
            }
        }

        return result;
    }

    private void ApplyDecryptionToDocument(Document doc)
    {
        doc.Decrypt();
    }
}
