/*
 * Signs every PDF input with the PKCS#7 detached signature built from the certificate stream and
 * password held in SignOptions. For each input, the content is first copied into the output stream
 * built for the same index. The document is then opened from that output stream, so the copy is
 * what gets signed. The signature lands in a named existing field, or in a new field on
 * PageNumber. Results are gathered in one ResultContainer, and streams are disposed only when the
 * matching Close flag is set.
 */
using System.IO;
using DraneZo.Forms;

namespace DraneZo.Plugins;

/// <summary>
/// Provides signing class for PDF proccessing operations.
/// </summary>
public sealed class Signature : IPlugin
{
    /// <inheritdoc cref="IPlugin.Process(IPluginOptions)"/>
    public ResultContainer Process(IPluginOptions options)
    {
        if (options == null)
        {
            throw new System.ArgumentException("Can't process null options object", nameof(options));
        }

        if (options is SignOptions)
        {
            return ProcessSignOption(options as SignOptions);
        }

        throw new System.InvalidOperationException("Wrong operation");
    }

    private ResultContainer ProcessSignOption(SignOptions options)
    {
        var result = new ResultContainer();
        int i;
        for (i = 0; i < options.Inputs.Count; i++)
        {
            Stream inStream = null;
            Stream outStream = null;
            Document doc = null;
            try
            {
                inStream = options.ConstructInputStream(options.Inputs[i]);
                outStream = options.ConstructOutputStream(i);
                // The copy must come before the document is created, because the document is
                // opened on the output stream rather than on the input.
                NumberComparer.StreamContentsCopyTo(inStream, outStream); // Copy input to output stream
                doc = options.CreateDocumentFromStream(outStream, DocumentOption.Signing, null);

                // The same certificate stream and password from the options are used for every
                // input.
                var signature = new PKCS7Detached(options.pfxStream, options.pfxPassword);

                signature.Reason = options.Reason;
                signature.ContactInfo = options.Contact;
                signature.Location = options.Location;

                ApplySignToDocument(doc, options, signature);
                options.AddOutputsToResult(result, options, outStream, i);
            }
            finally
            {
                // If an input throws, cleanup still runs, but the exception ends the loop and the
                // results gathered so far are lost.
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

    private void ApplySignToDocument(Document doc, SignOptions options, PKCS7Detached signature)
    {
        SignatureField f = null;
        // With a Name, an existing SignatureField is used, else a new one is created. A hidden
        // field gets the trivial rectangle; a visible one gets Rectangle when it is not null.
        if (options.Name != null)
        {
            // get specified field
            var field = doc.Form[options.Name] as SignatureField;
            // make sure the field exists
            if (field != null)
            {
                f = field;
                if (options.Visible == false)
                {
                    f.Rect = Rectangle.Trivial; // hide the field
                }
                else if (options.Rectangle != null)
                {
                    f.Rect = options.Rectangle; // set position
                }
            }
        }
        // A Name that matches no field, or a field that is not a SignatureField, also ends up
        // here, so a new field is created instead.
        if (f == null)
        {
            f = CreateNewSignature(doc, options);
        }

        f.Sign(signature);
    }

    private static SignatureField CreateNewSignature(Document doc, SignOptions options)
    {
        // PageNumber is used directly as the page index, so it must be a valid page of the
        // document.
        var signatureField =
            DraneZo.Facades.PdfFileSignature.GetPageNew(doc.Pages[options.PageNumber], options.Visible,
                options.Rectangle);
        // The generated name is kept so the field can be found in the form again after saving.
        var sigName = DraneZo.Facades.PdfFileSignature.GetNewFormFieldName(doc);
        signatureField.PartialName = sigName;
        doc.Form.Add(signatureField, options.PageNumber);
        // The document is saved with modification-date updating turned off, then the field is
        // looked up by name. The caller gets the form's own field instance, not the one built
        // here.
        doc.InternalSettings.SetModificationDateUpdate(false);
        doc.Save();
        return (doc.Form[sigName] as SignatureField);
    }
}
