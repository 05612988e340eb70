using System;
using System.IO;
using DraneZo.Forms;
using DraneZo.Facades;

namespace DraneZo.LowCode
{
    /// <summary>
    /// PDF plugin for sing PDF document with visible or invisible signature.
    /// <remarks>
    /// Algorithm work:
    ///  1. Finds the signature field with the given name or adds a new one to the page
    ///  2. if visible = true, change size of area to the <see cref="SignOptions.Rectangle"/>
    ///  3. if visible = false, change size of the signature field to the <see cref="Rectangle.Trivial"/>
    /// </remarks>
    /// </summary>
    public sealed class Signature : IPlugin
    {
        /// <summary>
        /// The main method of the plugin performs signing operations.
        /// </summary>
        /// <param name="options">parameters of operation <see cref="SignOptions"/></param>
        /// <returns><see cref="ResultContainer"/></returns>
        /// <exception cref="ArgumentException">If options is null</exception>
        /// <exception cref="InvalidOperationException">If options is not instance <see cref="SignOptions"/></exception>
        public ResultContainer Process(IPluginOptions options)
        {
            if (options == null)
                throw new ArgumentException("", $"{nameof(options)}");
            if (options is SignOptions)
            {
                return this.Sign(options as SignOptions);
            }
            throw new InvalidOperationException("Options is not correct");
        }
        /// <summary>
        /// Each input is copied into its output stream first, and the document is opened on the
        /// copy, so signing works on the output and not on the input.
        /// </summary>
        private ResultContainer Sign(SignOptions options)
        {
            ResultContainer result = new ResultContainer();
            for (int i = 0; i < options.Inputs.Count; i++)
            {
                Stream inputStream =null, outputStream = null;
                Document document = null;
                try
                {
                    inputStream = options.GetInputStream(options.Inputs[i]);
                    outputStream = options.GetOutputStream(i);
                    // The copy must come before OpenDocument, which reads from outputStream.
                    StreamUtil.CopyStream(inputStream, outputStream);
                    document = options.OpenDocument(outputStream, ProcessingFlags.Signature, null);
                    // Create PKCS7 object
                    PKCS7Detached pkcs = new PKCS7Detached(options.PfxStream, options.PfxPassword);
                    // A new PKCS7 object is built for every input, with the reason, contact and
                    // location taken from the options.
                    pkcs.Reason = options.Reason;
                    pkcs.ContactInfo = options.Contact;
                    pkcs.Location = options.Location;
                    this.PerformSign(document, options, pkcs);
                    options.AddResult(result, options, outputStream, i);
                }
                finally
                {
                    document?.Dispose();
                    if (options.CloseInputStreams==true)
                        options.CloseStream(inputStream);
                    if (options.CloseOutputStreams==true)
                        options.CloseStream(outputStream);
                }
            }
            return result;
        }

        private void PerformSign(Document document, SignOptions options, PKCS7Detached pkcs)
        {
            SignatureField signature;
            // A null name, an unknown name, or a name of a non-signature field all lead to a new
            // field with a generated name, not the requested one.
            if (options.Name!=null)
            {
                if ((document.Form[options.Name] is SignatureField field))
                {
                    signature = field;
                    // An invisible signature collapses to Rectangle.Trivial; a visible one takes
                    // the options rectangle only when that is not null.
                    if (!options.Visible)
                        signature.Rect = Rectangle.Trivial;
                    else
                    if (options.Rectangle != null)
                        signature.Rect = options.Rectangle;
                }
                else
                { 
                    signature = CreateDefaultSignatureField(document, options);
                }
            }
            else
            {
                signature = CreateDefaultSignatureField(document, options);
            }
            // Signing is the last step, done once the field is placed.
            signature.Sign(pkcs);
        }

        static SignatureField CreateDefaultSignatureField(Document document, SignOptions options)
        {
            // Placed on options.PageNumber (1-based) with the options' visibility and rectangle.
            var signature = PdfFileSignature.CreateSignatureField(document.Pages[options.PageNumber], options.Visible, options.Rectangle);
            // A generated name keeps the new field distinct from the fields already in the form.
            var signatureName = PdfFileSignature.GenerateSignatureName(document);
            signature.PartialName = signatureName;
            document.Form.Add(signature, options.PageNumber);
            // Keeps the document's dates unchanged on this intermediate save.
            document.DocumentInformation.NormalizeDatesOnSave = false;
            // Saves so the new field is part of the document before it is signed.
            document.Save();
            // Fetches the field again from the form by its generated name instead of returning the
            // object created above.
            return document.Form[signatureName] as SignatureField;
        }
    }
}
