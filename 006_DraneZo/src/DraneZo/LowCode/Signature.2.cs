/*
 * Signs each PDF input with a detached PKCS#7 signature built from the options' certificate stream
 * and password. Each input is first copied into its output stream, and the document is opened over
 * that copy. The signature goes into an existing named field or into a new one on the chosen page,
 * so the output stream ends up holding the signed file.
 */
using System;
using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Provides API for operations over PDF files signatures.
    /// </summary>
    public sealed class Signature : IPlugin
    {
        /// <summary>
        /// Process operation using incoming options.
        /// </summary>
        /// <param name="options">Incoming options.</param>
        public ResultContainer Process(IPluginOptions options)
        {
            if (options == null)
            {
                throw new ArgumentException("Options can't be null.", "options");
            }

            if (options is SignOptions)
            {
                return Sign(options as SignOptions);
            }
            else
            {
                throw new InvalidOperationException("Work only with SignOptions.");
            }
        }

        private ResultContainer Sign(SignOptions actualOptions)
        {
            var result = new ResultContainer();

            // Loop by pdf-files
            for (var inputIndex = 0; inputIndex < actualOptions.Inputs.Count; inputIndex++)
            {
                Stream pdfInput = null;
                Stream pdfOutput = null;
                Document pdfDocument = null;
                try
                {
                    pdfInput = actualOptions.GetInputStream(actualOptions.Inputs[inputIndex]);
                    pdfOutput = actualOptions.CreateOutputStream(inputIndex);

                    // Because of this copy, the document below is opened on the output stream and
                    // every save writes there, while the input is only read.
                    PdfUtilities.CopyStream(pdfInput, pdfOutput);

                    pdfDocument = actualOptions.OpenDocument(pdfOutput, DocumentFlags.ModifyAnnotations, null);
                    // Each input gets a new signature object, but all of them read the same
                    // certificate stream from the options.
                    var options = new Forms.PKCS7Detached(actualOptions.pfxStream, actualOptions.pfxPassword);
                    options.Reason = actualOptions.Reason;
                    options.ContactInfo = actualOptions.Contact;
                    options.Location = actualOptions.Location;
                    PerformSignOptions(pdfDocument, actualOptions, options);

                    actualOptions.AddResult(result, actualOptions, pdfOutput, inputIndex);
                }
                finally
                {
                    pdfDocument?.Dispose();
                    if (actualOptions.CloseInputStreams)
                    {
                        actualOptions.DisposeStream(pdfInput);
                    }

                    if (actualOptions.CloseOutputStreams)
                    {
                        actualOptions.DisposeStream(pdfOutput);
                    }
                }
            }

            return result;
        }

        private void PerformSignOptions(Document pdfDocument, SignOptions actualOptions, Forms.PKCS7Detached options)
        {
            Forms.SignatureField fld = null;
            // An existing field is reused only when Name is set and that form field is a signature
            // field; otherwise a new one is created.
            if (actualOptions.Name != null)
            {
                fld = pdfDocument.Form[actualOptions.Name] as Forms.SignatureField;
                if (fld != null)
                {
                    // When visible, the field takes the given Rectangle, or keeps its own when
                    // Rectangle is null; when invisible, it is set to Rectangle.Trivial.
                    fld.Rect = actualOptions.Visible
                        ? actualOptions.Rectangle ?? fld.Rect
                        : Rectangle.Trivial;
                }
            }
            if (fld == null)
            {
                // here we explicit create new field and add it to document
                fld = CreateSignatureField(pdfDocument, actualOptions);
            }

            fld.Sign(options);
        }

        private static Forms.SignatureField CreateSignatureField(Document pdfDocument, SignOptions actualOptions)
        {
            // PageNumber indexes Pages directly, so it is 1-based and defaults to the first page.
            var fld = Facades.PdfFileSignature.CreateSignatureField(
                pdfDocument.Pages[actualOptions.PageNumber],
                actualOptions.Visible,
                actualOptions.Rectangle);

            var name = Facades.PdfFileSignature.NextSignatureFieldName(pdfDocument);
            fld.PartialName = name;

            pdfDocument.Form.Add(fld, actualOptions.PageNumber);

            // After the field is added, the cache is reset, the document is saved to its stream,
            // and the field is fetched again by its generated name. The cast yields null if that
            // name resolves to another field type.
            pdfDocument.coreDocument.ResetCache(false);
            pdfDocument.Save();

            return pdfDocument.Form[name] as Forms.SignatureField;
        }
    }
}
