/*
 * Encrypts or decrypts every PDF input in the options, choosing the operation by the options'
 * type, and writes each result to a new output stream. Both paths follow the same loop: open the
 * input stream, load the document, change its encryption, save to the output stream for that
 * index, then pass the container, stream and index back to the options. Disposing the document and
 * optionally closing the streams happen in a finally block, so they run even when one input fails;
 * the exception then leaves Process and no container is returned.
 */
namespace DraneZo.LowCode;

/// <summary>
/// Provides PDF security functionality.
/// </summary>
public sealed class Security : IPlugin
{
    /// <summary>
    /// Encrypts or decrypts PDF.
    /// </summary>
    /// <param name="options">Encryption options or decryption options.</param>
    /// <returns>The process result.</returns>
    public ResultContainer Process(IPluginOptions options)
    {
        // A null options object fails with ArgumentException before any type check.
        if (options == null)
        { throw new ArgumentException("Options parameter must be specified.", "options"); }

        // Encryption is tested first; options of neither type end in InvalidOperationException.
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
            throw new InvalidOperationException("You can use only PngOptions with this method.");
        }
    }

    /// <summary>
    /// Encrypts files.
    /// </summary>
    /// <param name="options">Encryption options.</param>
    /// <returns>The process result.</returns>
    private ResultContainer Encrypt(EncryptionOptions options)
    {
        ResultContainer container = new ResultContainer();

        // Inputs are handled in order, and i selects both the input and its output stream, so
        // output i always belongs to input i.
        for (int i = 0; i < options.Inputs.Count; i++)
        {
            {
                Stream inputStream = null;
                Stream outputStream = null;
                Document document = null;
                try
                {
                    inputStream = options.GetInputStream(options.Inputs[i]);
                    // No password is given when opening for encryption, unlike Decrypt, which
                    // supplies the owner password.
                    document = options.GetDocument(inputStream, CacheEntry.Security, null);
                    Encrypt(document, options);
                    // The output stream is requested only after encryption succeeds, so an input
                    // that fails never gets an output stream.
                    outputStream = options.GetNewOutputStream(i);
                    document.Save(outputStream);
                    options.OnOutputObjectFlushed(container, options, outputStream, i);
                }
                finally
                {
                    // The document is disposed whenever it was loaded; whether the streams are
                    // closed depends on the options' CloseInputStreams and CloseOutputStreams
                    // flags.
                    document?.Dispose();
                    if (options.CloseInputStreams)
                        options.CloseDataFlows(inputStream);

                    if (options.CloseOutputStreams)
                        options.CloseDataFlows(outputStream);
                }
            }
        }

        return container;
    }

    /// <summary>
    /// Encrypts pdf with options given.
    /// </summary>
    /// <param name="document">Document to secure.</param>
    /// <param name="options">Encryption options.</param>
    private void Encrypt(Document document, EncryptionOptions options)
    {
        // The user and owner passwords, privileges and algorithm all come straight from the
        // options.
        document.Encrypt(options.UserPassword, options.OwnerPassword, options.DocumentPrivilege, options.CryptoAlgorithm, true);
    }

    /// <summary>
    /// Decrypts files.
    /// </summary>
    /// <param name="options">Decryption options.</param>
    /// <returns>The process result.</returns>
    private ResultContainer Decrypt(DecryptionOptions options)
    {
        ResultContainer container = new ResultContainer();

        for (int i = 0; i < options.Inputs.Count; i++)
        {
            {
                Stream inputStream = null;
                Stream outputStream = null;
                Document document = null;
                try
                {
                    inputStream = options.GetInputStream(options.Inputs[i]);
                    // The owner password is passed so an encrypted file can be opened before
                    // Decrypt removes its encryption.
                    document = options.GetDocument(inputStream, CacheEntry.Security, options.OwnerPassword);
                    Decrypt(document);
                    outputStream = options.GetNewOutputStream(i);
                    document.Save(outputStream);

                    // Saving happens before this call, so the stream passed on already holds the
                    // decrypted document.
                    options.OnOutputObjectFlushed(container, options, outputStream, i);
                }
                finally
                {
                    document?.Dispose();
                    if (options.CloseInputStreams)
                        options.CloseDataFlows(inputStream);

                    if (options.CloseOutputStreams)
                        options.CloseDataFlows(outputStream);
                }
            }
        }
        return container;
    }

    /// <summary>
    /// Decrypts pdf with options given.
    /// </summary>
    /// <param name="document">Document to decrypt.</param>
    private void Decrypt(Document document)
    {
        document.Decrypt();
    }
}
