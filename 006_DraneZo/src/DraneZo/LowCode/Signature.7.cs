/*
 * Signs each input PDF with a PKCS#7 detached signature built from the certificate data and
 * password held in SignOptions. Process accepts only SignOptions. Sign copies each input into its
 * output stream, opens the document on that copy and fills the signature's reason, contact and
 * location. DoSignature reuses a named signature field when one is found and otherwise has
 * CreateSign add a new field on the chosen page. After each input the document is disposed and
 * streams are closed according to the options' close flags.
 */
using System;
using System.IO;
using DraneZo.Forms;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Signature class
    /// </summary>
    public sealed class Signature : IPlugin
    {
        /// <summary>
        /// Processes the current object by using specified options.
        /// </summary>
        /// <param name="options">The options of operation.</param>
        /// <returns>The container of the results of the operation.</returns>
        /// <exception cref="ArgumentException">Options can't be null.</exception>
        /// <exception cref="InvalidOperationException">Options must be the instance of <seealso cref="SignOptions"/></exception>
        public ResultContainer Process(IPluginOptions options)
        {
            if (options == null)
                throw new ArgumentException(CreateOperationResult.ArgumentCanNotBeNull, CreateOperationResult.NullArgument);
            if (options is SignOptions signOptions)
                return Sign(options as SignOptions);
            throw new InvalidOperationException(CreateOperationResult.IncorrectOperationMessage);
        }
        /// <summary>
        /// Sign implementation.
        /// </summary>
        /// <param name="options">Options of signing.</param>
        /// <returns>Signed document</returns>
        private ResultContainer Sign(SignOptions options)
        {
            var result = new ResultContainer();
            for (int inputIndex = 0; inputIndex < options.Inputs.Count; inputIndex++)
            {
                Stream inputStream = null;
                Stream outputStream = null;
                Document doc = null;
                try
                {
                    inputStream = options.GetInputStream(options.Inputs[inputIndex]);
                    outputStream = options.GetOutputStream(inputIndex);
                    // The input is copied into the output stream first, and the document is then
                    // opened on that output stream, so signing works on the copy rather than on
                    // the input.
                    DoubleComparer.CopyStream(inputStream, outputStream);

                    doc = options.GetDocument(outputStream, CachedResource.Signature, null);
                    // A new signature object is built for every input from the same certificate
                    // stream and password stored in the options.
                    var signature = new PKCS7Detached(options.certificateStream, options.certificatePassword);
                    signature.Reason = options.Reason;
                    signature.ContactInfo = options.Contact;
                    signature.Location = options.Location;

                    DoSignature(doc, options, signature);

                    options.WriteResult(result, options, outputStream, inputIndex);
                }
                finally
                {
                    // The document is disposed before the streams are closed, since it was opened
                    // on the output stream.
                    doc?.Dispose();

                    if (options.CloseInputStreams)
                        options.CloseStream(inputStream);
                    if (options.CloseOutputStreams)
                        options.CloseStream(outputStream);
                }
            }
            return result;
        }

        /// <summary>
        /// Sign documents by options.
        /// </summary>
        /// <param name="doc">Document to be signed</param>
        /// <param name="options">Options of signing</param>
        /// <param name="signature">Pkc7 signature</param>
        private void DoSignature(Document doc, SignOptions options, PKCS7Detached signature)
        {
            Forms.SignatureField SignatureField = null;
            if (options.Name != null)
            {
                // A missing name or a field that is not a SignatureField leaves SignatureField
                // null, which leads to a new field being created below.
                var sigField = doc.Form[options.Name] as SignatureField;
                if (sigField != null)
                    SignatureField = sigField;
                if (SignatureField != null)
                {
                    // An invisible signature gets Rectangle.Trivial; a visible one takes
                    // options.Rectangle, which the options constructor sets to (10, 10, 110, 110)
                    // by default.
                    if (!options.Visible)
                        SignatureField.Rect = Rectangle.Trivial;
                    else
                    {
                        if (options.Rectangle != null)
                            SignatureField.Rect = options.Rectangle;
                    }
                }
            }
            // Reached when Name is null or no matching signature field was found.
            if (SignatureField == null)
                SignatureField = CreateSign(doc, options);
            SignatureField.Sign(signature);
        }

        /// <summary>
        /// Create Sign with options.
        /// </summary>
        /// <param name="doc">Document.</param>
        /// <param name="options">Sign options.</param>
        /// <returns>Sign field.</returns>
        private static Forms.SignatureField CreateSign(Document doc, SignOptions options)
        {
            // PageNumber, 1 by default, selects the page in doc.Pages and is also the page on
            // which the field is added to the form.
            var signatureField = Facades.PdfFileSignature.CreateSignatureField(doc.Pages[options.PageNumber], options.Visible, options.Rectangle);
            // The generated name serves both as the field's partial name and as the key used to
            // read the field back.
            string fullname = Facades.PdfFileSignature.GenerateFieldName(doc);
            signatureField.PartialName = fullname;
            doc.Form.Add(signatureField, options.PageNumber);
            doc.DefaultResources.ReviseResources(false);
            // The document is saved after the field is added, and the field returned is the one
            // looked up again in doc.Form by its generated name rather than the local
            // signatureField object.
            doc.Save();
            return doc.Form[fullname] as Forms.SignatureField;
        }
    }
}
