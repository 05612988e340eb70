/*
 * Adds a digital signature to each PDF input, using a PKCS#7 detached signature built from the PFX
 * data and the reason, contact and location in the options. For each input the stream is copied
 * into output stream i, and the document is loaded from that output stream. A signature field is
 * then found by name or created, and the field is signed; a result for index i is recorded
 * afterwards. Streams are closed in a finally block only when the options say so.
 */
using DraneZo.Forms;
using DraneZo.Facades;
using System.IO;
using System;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Pdf signing plugin
    /// </summary>
    public sealed class Signature : IPlugin
    {

        /// <summary>
        /// Processes the operation with according to input <see cref="IPluginOptions">options</see> type
        /// </summary>
        /// <param name="options">Plugin options</param>
        /// <returns>Result of plugin operation</returns>
        public ResultContainer Process(IPluginOptions options)
        {
            if (options == null)
            {
                throw new ArgumentException("Argument cannot be null", nameof(options));
            }

            var signOptions = options as SignOptions;

            if (signOptions != null)
            {
                return signingOperation(options as SignOptions);
            }

            throw new InvalidOperationException("Current plugin does not support specified operation type.");

        }

        ResultContainer signingOperation(SignOptions options)
        {
            var result = new ResultContainer();

            for (var i = 0; i < options.Inputs.Count; i++)
            {
                Stream inputStream = null;
                Stream outputStream = null;

                Document document = null;
                try
                {
                    inputStream = options.getInputStreamDataSource(options.Inputs[i]);
                    outputStream = options.getOutputStream(i);

                    // The document is loaded from the output stream after the copy, so the
                    // signature is applied to the copied data rather than to the input stream.
                    AnnotationFactory.Copy(inputStream, outputStream);

                    document = options.getPdfDocument(outputStream, DocumentFlag.v_1_6, null);

                    // A new PKCS7Detached is built for each input from the same PfxStream and
                    // PfxPassword.
                    var pkcs7 = new PKCS7Detached(options.PfxStream, options.PfxPassword);
                    pkcs7.Reason = options.Reason;
                    pkcs7.ContactInfo = options.Contact;
                    pkcs7.Location = options.Location;

                    signingOperation(document, options, pkcs7);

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
        
        void signingOperation(Document document, SignOptions options, PKCS7Detached pkcs7)
        {
            SignatureField signatureField;

            // A named field is reused only when it exists and is a SignatureField. A missing name,
            // or a field of another type, leads to a new field under a generated name, so
            // options.Name is not given to the new field.
            if (options.Name != null)
            {
                signatureField = document.Form[options.Name] as SignatureField;

                if (signatureField != null)
                {
                    // An invisible signature gets Rectangle.Trivial; a visible one takes
                    // options.Rectangle and keeps the field's own rectangle when that is null.
                    if (!options.Visible)
                    {
                        signatureField.Rect = Rectangle.Trivial;
                    }
                    else if (options.Rectangle != null)
                    {
                        signatureField.Rect = options.Rectangle;
                    }
                }
                else
                {
                    signatureField = addNewSignatureField(document, options);
                }
            }
            else
            {
                signatureField = addNewSignatureField(document, options);
            }

            // Sign is called on whichever field was chosen above, whether reused or newly created.
            signatureField.Sign(pkcs7);
        }

        /// <summary>
        /// Creates the field on the page at options.PageNumber, which defaults to 1, with the
        /// visibility and rectangle taken from the options.
        /// </summary>
        static SignatureField addNewSignatureField(Document document, SignOptions options)
        {
            // Create a new signature field
            SignatureField signatureField = PdfFileSignature.createSignatureField(document.Pages[options.PageNumber], options.Visible, options.Rectangle);

            // The generated partial name is the key used later to look the field up again in the
            // form.
            string strPartialName = PdfFileSignature.generatePartialName(document);

            signatureField.PartialName = strPartialName;
            document.Form.Add(signatureField, options.PageNumber);

            document.acroForm.setShouldFlatten(false);
            // The document is saved after the field is added and flattening is turned off. The
            // field is then fetched again from the form by its partial name, rather than the
            // created object being returned.
            document.Save();

            return document.Form[strPartialName] as SignatureField;
        }
    }
}
