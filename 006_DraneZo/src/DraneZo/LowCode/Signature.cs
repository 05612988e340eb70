/*
 * Signs each input PDF with a PKCS7Detached signature built from the certificate held in
 * SignOptions. Each input is first copied into its output stream, the document is opened over that
 * copy, and the signature is applied either to an existing signature field named by
 * SignOptions.Name or to a new field placed on PageNumber. Stream cleanup follows the options'
 * Close flags, and each signed output is recorded in one ResultContainer.
 */
using DraneZo.Facades;
using System;
using System.IO;
using DraneZo.Text;
using DraneZo.Forms;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Makes digital signing for PDF documents
    /// </summary>
    public sealed class Signature : IPlugin
    { 
        public ResultContainer Process(IPluginOptions options)
        {
            if (options == null) throw new ArgumentException("options are not resolved", "options");

            if (options is SignOptions)
            {
                return Sign(options as SignOptions);
            }
            throw new InvalidOperationException("Options of this type are not supported");
        }

        private ResultContainer Sign(SignOptions signOptions)
        {
            ResultContainer result = new ResultContainer();
            for (int i = 0; i < signOptions.Inputs.Count; i++)
            {
                Stream inputData = null;
                Stream outputStream = null;
                Document document = null;
                try
                {
                    inputData = signOptions.OpenInputStream(signOptions.Inputs[i]);
                    outputStream = signOptions.CreateOutputStream(i);
                    // Copying first means the document is opened over the output stream, so
                    // signing changes the copy while the input stream is only read.
                    CommonHelpers.CopyStream(inputData, outputStream);
                    document = signOptions.CreateDocument(outputStream, ProcessingFlags.Remove_OCG | ProcessingFlags.Remove_OC | ProcessingFlags.RenderTextObjects_RM, null);
                    // A new PKCS7Detached is built for every input from the same stored
                    // certificate stream and password.
                    var signature = new PKCS7Detached(signOptions.pfxStream, signOptions.pfxPassword);
                    signature.Reason = signOptions.Reason;
                    signature.ContactInfo = signOptions.Contact;
                    signature.Location = signOptions.Location;
                    Sign(document, signOptions, signature);
                    signOptions.RecordOutputResult(result, signOptions, outputStream, i);
                }
                finally
                {
                    document?.Dispose();
                    if (signOptions.CloseInputStreams)
                        signOptions.DisposeStream(inputData);
                    if (signOptions.CloseOutputStreams)
                        signOptions.DisposeStream(outputStream);
                }
            }
            return result;
        }

        void Sign(Document document, SignOptions signOptions, PKCS7Detached signature)
        {
            SignatureField field = null;
            // If no field with the given Name exists, or it is not a signature field, a new
            // field is created as without a Name.
            if (signOptions.Name != null)
            {
                field = document.Form[signOptions.Name] as SignatureField;
                // An existing field is reused: hiding sets Rect to Rectangle.Trivial, while a
                // visible request replaces Rect only when Rectangle is non-null, otherwise the
                // field keeps its current placement.
                if (field != null)
                {
                    if (!signOptions.Visible)
                    {
                        field.Rect = Rectangle.Trivial;
                    }
                    else
                    {
                        if (signOptions.Rectangle != null)
                            field.Rect = signOptions.Rectangle;
                    }
                }
            }
            if (field == null)
            {
                // The new field takes PageNumber, Visible and Rectangle from the options and
                // receives a generated name, which is kept for the lookup below.
                field = PdfFileSignature.CreateSignatureField(document.Pages[signOptions.PageNumber], signOptions.Visible, signOptions.Rectangle);
                string fieldPartialName = PdfFileSignature.GetSignatureFieldName(document);

                field.PartialName = fieldPartialName;

                document.Form.Add(field, signOptions.PageNumber);

                // After memory is freed and the document saved, the field is fetched again by its
                // generated name, and that instance from the form, not the one created above, is
                // the one signed.
                document.rawDocument.FreeMemory(false);
                document.Save();
                field = (document.Form[fieldPartialName] as SignatureField);
            }
            field.Sign(signature);
        }
    }
}
