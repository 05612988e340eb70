/*
 * Signs each PDF input with a PKCS#7 detached signature built from the certificate data held in
 * SignOptions. For each input index, the input is first copied into that index's output stream,
 * and the document is then opened from the output stream. The signature is therefore applied to
 * the copy, while the input stream is only read. SignVisible uses the named signature field when
 * one exists, adjusting its rectangle for visibility, and otherwise creates a new field on the
 * configured page; the chosen field then signs. As in the encryption plugin, the finally block
 * disposes the document and closes streams according to the options' flags.
 */
using System;
using System.IO;

namespace DraneZo.LowCode
{
    public sealed class Signature : IPlugin
    {
        public ResultContainer Process(IPluginOptions options)
        {
            if (options == null)
                throw new ArgumentException("Invalid securityOptions", "options");

            // SignOptions is the only options type accepted; anything else reaches the
            // InvalidOperationException.
            if (options is SignOptions)
                return RunSigning(options as SignOptions);

            throw new InvalidOperationException("Invalid securityOptions class");
        }

        private ResultContainer RunSigning(SignOptions options)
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
                    outputStream = options.GetOutputStream(index);
                    // The copy must happen before GetDocument, because the document is loaded from
                    // the output stream.
                    DictionaryHelper.CopyStream(inputStream, outputStream);

                    document = options.GetDocument(outputStream, ProcessingLevel.Signing, null);

                    // prepare signature 
                    Forms.PKCS7Detached signature = new Forms.PKCS7Detached(options.pfxStream, options.pfxPassword);
                    // Reason, contact and location default to empty strings in SignOptions.
                    signature.Reason = options.Reason;
                    signature.ContactInfo = options.Contact;
                    signature.Location = options.Location;

                    SignVisible(document, options, signature);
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

        /// <summary>
        /// Signs the visible.
        /// </summary>
        /// <param name="document">The document.</param>
        /// <param name="options">The options.</param>
        /// <param name="signature">The signature.</param>
        private void SignVisible(Document document, SignOptions options, Forms.PKCS7Detached signature)
        {
            Forms.SignatureField signatureField = null;

            // the signature field should be specified
            if (options.Name != null)
            {
                // The as cast gives null both when the name is missing and when it names a
                // non-signature field; either way a new field is created below.
                var field = document.Form[options.Name] as Forms.SignatureField;
                if (field != null)
                {
                    signatureField = field;

                    // An invisible signature gets the Rectangle.Trivial rect on the existing
                    // field.
                    if (options.Visible == false)
                        signatureField.Rect = Rectangle.Trivial;
                    else
                    {
                        // A visible signature with a null rectangle keeps the field's current
                        // rect.
                        if (options.Rectangle != null)
                            signatureField.Rect = options.Rectangle;
                    }
                }
            }
            // the signature field not specified or not found, will be created
            if (signatureField == null)
                signatureField = CreateSignField(document, options);

            // Signing happens only after a field has been found or created, so signatureField is
            // never null at this point.
            signatureField.Sign(signature);
        }

        private static Forms.SignatureField CreateSignField(Document document, SignOptions options)
        {
            // create the signature field, partial name should be unique
            Forms.SignatureField signatureField = Facades.PdfFileSignature.CreateSignatureField(document.Pages[options.PageNumber], options.Visible, options.Rectangle);
            // FindFreeFieldName gives the new field a partial name not yet used in the form, so
            // the lookup below finds this field.
            string ts = Facades.PdfFileSignature.FindFreeFieldName(document);
            signatureField.PartialName = ts;

            // add field to form
            document.Form.Add(signatureField, options.PageNumber);
            document.Objects.Delete(false);
            // The document is saved before the field is looked up again by name, and that lookup's
            // result is what gets returned.
            document.Save();

            return document.Form[ts] as Forms.SignatureField ;
        }
    }
}
