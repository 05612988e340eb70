/*
 * Signs each input document with a detached PKCS#7 signature built from SignOptions. For each
 * input, the source is copied into that input's output stream and the document is loaded from that
 * stream. A signature field is then either reused by name or created, and signed. The output
 * stream itself, not a separate save, is what gets recorded as the result.
 */
using System;
using System.IO;
using DraneZo.Facades;
using DraneZo.Forms;

namespace DraneZo.LowCode
{
    public sealed class Signature : IPlugin
    {
        public ResultContainer Process(IPluginOptions options)
        {
            if (options == null)
            {
                throw new ArgumentException("options", nameof(options) );
            }
            else if (options is SignOptions opts)
            {
                return ProcessSig(opts);
            }

            throw new InvalidOperationException("Unexpected options type");
        }

        private ResultContainer ProcessSig(SignOptions opts)
        {
            var result = new ResultContainer();

            // Loop over input data sources
            for (int i = 0; i < opts.Inputs.Count; i++)
            {
                Stream inputStream = null;
                Stream tmpStream = null;
                Document doc = null;
                try
                {
                    // Get input stream
                    inputStream = opts.GetInputStream(opts.Inputs[i]);

                    // Get output stream
                    tmpStream = opts.CreateOutputStream(i);
                    // Copying first means the loaded document is backed by the output stream,
                    // while the input stream is only read.
                    FloatingPointUtils.CopyAll(inputStream, tmpStream);

                    // Open document
                    doc = opts.LoadDocument(tmpStream, ConversionMode2.Sign, null);

                    // A new signer is built for each input from the same certificate stream and
                    // password held by the options.
                    PKCS7Detached pkcs = new PKCS7Detached(opts.pfxStream, opts.pfxPassword);
                    pkcs.Reason = opts.Reason;
                    pkcs.ContactInfo = opts.Contact;
                    pkcs.Location = opts.Location;

                    // Process document
                    ProcessSig(doc, opts, pkcs);

                    opts.AddOutputResult(result, opts, tmpStream, i);
                }
                finally
                {
                    doc?.Dispose();
                    if (opts.CloseInputStreams)
                    {
                        opts.DisposeStream(inputStream);
                    }
                    if (opts.CloseOutputStreams)
                    {
                        opts.DisposeStream(tmpStream);
                    }
                }
            }

            return result;
        }

        private void ProcessSig(Document doc, SignOptions opts, PKCS7Detached pkcs)
        {
            SignatureField field = null;
            if (opts.Name != null)
            {
                field = doc.Form[opts.Name] as SignatureField;
                if (field != null)
                {
                    // An invisible signature gets Rectangle.Trivial. Otherwise the rectangle from
                    // the options, when it is not null, replaces the field's existing one.
                    if (!opts.Visible)
                    {
                        field.Rect = Rectangle.Trivial;
                    }
                    else if (opts.Rectangle != null)
                    {
                        field.Rect = opts.Rectangle;
                    }
                }
            }
            // Reached when Name is null or names no signature field, so a fresh field is created;
            // that field does not carry opts.Name.
            if (field == null)
            {
                field = GetField(doc, opts);
            }

            field.Sign(pkcs);
        }

        private static SignatureField GetField(Document doc, SignOptions opts)
        {
            var field = PdfFileSignature.GetSignatureField(doc.Pages[opts.PageNumber], opts.Visible, opts.Rectangle);

            // Name field
            string name = PdfFileSignature.GetNextFreeFormFieldName(doc);
            field.PartialName = name;

            // Add field to the document
            doc.Form.Add(field, opts.PageNumber);
            // The new field has been added on the chosen page. The document is saved, and the
            // field is then looked up again by its generated name, so the returned object is the
            // one held by the form.
            doc.ClonedDocumentHelper.CloseClonedDocument(false);
            doc.Save();

            return doc.Form[name] as SignatureField;
        }
    }
}
