using DraneZo.Facades;
using DraneZo.Forms;

namespace DraneZo.LowCode;

/// <summary>
/// Provides PDF signature functionality.
/// </summary>
public sealed class Signature : IPlugin
{
    /// <summary>
    /// Adds sign to PDF.
    /// </summary>
    /// <param name="options">Sign options.</param>
    /// <returns>The process result.</returns>
    public ResultContainer Process(IPluginOptions options)
    {
        if (options == null)
        { throw new ArgumentException("Options parameter must be specified.", "options"); }

        if (options is SignOptions)
        {
            return Sign(options as SignOptions);
        }
        else
        {
            throw new InvalidOperationException("You can use only SignOptions with this method.");
        }
    }

    /// <summary>
    /// Adds sign to the files.
    /// </summary>
    /// <param name="options">Sign options.</param>
    /// <returns>The process result.</returns>
    private ResultContainer Sign(SignOptions options)
    {
        ResultContainer container = new ResultContainer();

        int i;
        // The loop index also selects the output stream and the result slot for each input.
        for (i = 0; i < options.Inputs.Count; i++)
        {
            Stream inputStream = null, mediumStream = null;
            Document document = null;

            try
            {
                inputStream = options.GetInputStream(options.Inputs[i]);
                // The input is copied into the output stream and the document is opened on that
                // copy. That same stream is reported as the output, and the input stream is only
                // read.
                mediumStream = options.GetNewOutputStream(i);

                DoubleComparer.CopyStream(inputStream, mediumStream);
                document = options.GetDocument(mediumStream, CacheEntry.Signature, null);

                // Create pkcs7 object to sign document
                PKCS7Detached pkcs = new PKCS7Detached(options.PfxStream, options.PfxPassword);
                pkcs.Reason = options.Reason;
                pkcs.ContactInfo = options.Contact;
                pkcs.Location = options.Location;

                // A new PKCS7Detached is built for each input from the same PfxStream and
                // password.
                Sign(document, options, pkcs);

                options.OnOutputObjectFlushed(container, options, mediumStream, i);
            }
            finally
            {
                document?.Dispose();
                if (options.CloseInputStreams)
                    options.CloseDataFlows(inputStream);

                if (options.CloseOutputStreams)
                    options.CloseDataFlows(mediumStream);
            }
        }

        return container;
    }

    /// <summary>
    /// Adds sign to document.
    /// </summary>
    /// <param name="document">Input document.</param>
    /// <param name="options">Signing options.</param>
    /// <param name="pkcs">Signature.</param>
    private void Sign(Document document, SignOptions options, PKCS7Detached pkcs)
    {
        // Get existing signature or create a new one.
        SignatureField signature = default;
        // An existing field is used only when Name is set, the field exists, and it is a
        // SignatureField.
        if (options.Name != null)
        {
            // Get signature by name.
            var existingSignature = document.Form[options.Name] as SignatureField;
            // Hiding an existing field collapses its rectangle to Rectangle.Trivial. When it is
            // visible, a null Rectangle keeps the field's current position.
            if (existingSignature != null)
            {
                // Set signature visibility.
                if (!options.Visible)
                    existingSignature.Rect = Rectangle.Trivial;
                else
                    if (options.Rectangle != null)
                    existingSignature.Rect = options.Rectangle;

                signature = existingSignature;
            }
        }

        // Covers a null Name, a name not found in the form, and a field of another type.
        if (signature == null)
        {
            signature = GetNewSignature(document, options);
        }

        signature.Sign(pkcs);
    }

    /// <summary>
    /// Creates a new signature field.
    /// </summary>
    /// <param name="document">Input document.</param>
    /// <param name="options">Signing options.</param>
    /// <returns><see cref="SignatureField"/> instance.</returns>
    static private SignatureField GetNewSignature(Document document, SignOptions options)
    {
        // Create a signature
        SignatureField signature = PdfFileSignature.CreateSignatureField(
            document.Pages[options.PageNumber], options.Visible, options.Rectangle);

        // Set signature name
        var rndName = PdfFileSignature.GenerateUniqueSignatureName(document);
        // A generated unique name avoids clashing with existing form fields and lets the field be
        // found again after saving.
        signature.PartialName = rndName;

        // PageNumber must be a valid 1-based page, as it already was when the field was created
        // above.
        document.Form.Add(signature, options.PageNumber);

        // Create resources for signature
        document.InternalDocument.UpdateResources(false);
        // Resources are updated before saving, and the field is fetched again from the form by its
        // generated name instead of reusing the local instance.
        document.Save();
        return document.Form[rndName] as SignatureField;
    }
}
