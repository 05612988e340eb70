/*
 * Signs each PDF input with a PKCS7Detached signature built from the certificate stream and
 * password in SignOptions. For input i, the input and output stream i are passed to
 * DoubleCompare.CopyStream, and the document is then opened on the output stream, not on the
 * input. The signature goes into an existing signature field when the options name one that
 * matches; otherwise it goes into a new field on the chosen page.
 */
using System;
using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents action to use to sign PDF Documents
    /// </summary>
    public sealed class Signature : IPlugin
    {
        /// <summary>
        /// Метод для работы с доступностью в ConversionAPI
        /// </summary>
        /// <param name="options">Объект параметров</param>
        /// <returns></returns>
        /// <exception cref="ArgumentException"></exception>
        /// <exception cref="InvalidOperationException"></exception>
        public ResultContainer Process(IPluginOptions options)
        {
            // Null options throw ArgumentException; any options type other than SignOptions throws
            // InvalidOperationException.
            if (options == null)
            {
                throw new ArgumentException("No options object is provided", "options");
            }
            //проверка на тип объекта параметров
            if (options is SignOptions)
            {
                return Sign(options as SignOptions);
            }
            throw new InvalidOperationException("Operation is unavailiable");
        }

        //принимает на вход параметры подписи документов
        private ResultContainer Sign(SignOptions options)
        {
            ResultContainer result = new ResultContainer();
            for (int i = 0; i < options.Inputs.Count; i++) //из параметров берем какие-то входные потоки и один выходной
            {
                Stream input = null;
                Stream output = null;
                Document pdfDocument = null;
                try
                {
                    //вытаскиваем входной ипопередаем параметры и входной поток
                    input = options.GetInputStream(options.Inputs[i]);
                    output = options.GetOutputStream(i);
                    //копируем входной поток в выходной
                    DoubleCompare.CopyStream(input, output);
                    // Because the document is opened from the output stream, SetResult below
                    // records the same stream the document was loaded from.
                    pdfDocument = options.GetSourceInput(output,
                        DocumentOption.Signing, null);
                    // A new PKCS7Detached is created for each input from the same pfxStream and
                    // password, carrying the reason, contact and location from the options.
                    DraneZo.Forms.PKCS7Detached signature = new DraneZo.Forms.PKCS7Detached(options.pfxStream, options.pfxPassword);
                    signature.Reason = options.Reason;
                    signature.ContactInfo = options.Contact;
                    signature.Location = options.Location;
                    Sign(pdfDocument, options, signature);
                    //сохраняем исход 
                    options.SetResult(result, options, output, i);
                }
                finally
                {
                    pdfDocument?.Dispose();
                    if (options.CloseInputStreams)
                    {
                        options.InvokeCloseStream(input);
                    }
                    if (options.CloseOutputStreams)
                    {
                        options.InvokeCloseStream(output);
                    }
                }
            }
            return result;
        }

        private void Sign(Document doc, SignOptions signOptions, DraneZo.Forms.PKCS7Detached signature)
        {
            DraneZo.Forms.SignatureField sIn = null;
            // A named field is reused only when the form holds a SignatureField under that name; a
            // null name, or a field of another type, leaves sIn null so that a new field is
            // created.
            if (signOptions.Name != null)
            {
                sIn = doc.Form[signOptions.Name] as DraneZo.Forms.SignatureField;
                if (sIn != null)
                {
                    // For a reused field, Visible false collapses its rectangle to
                    // Rectangle.Trivial; Visible true applies the options rectangle only when it
                    // is non-null, and otherwise the field keeps its own.
                    if (!signOptions.Visible)
                    {
                        //скрываем подпись
                        sIn.Rect = DraneZo.Rectangle.Trivial;
                    }
                    else
                    {
                        if (signOptions.Rectangle != null)
                        {
                            sIn.Rect = signOptions.Rectangle;
                        }
                    }
                }
            }
            if (sIn == null) //нету имени 
            {
                sIn = CreateField(doc, signOptions);
            }

            sIn.Sign(signature);
        }
        //создаем подпись 
        private static DraneZo.Forms.SignatureField CreateField(Document doc, SignOptions signOptions)
        {
            // PageNumber is used as the page index, 1 by default, and the default rectangle from
            // SignOptions is (10, 10, 110, 110).
            DraneZo.Forms.SignatureField sigField = DraneZo.Facades.PdfFileSignature.CreateSignatureField(
                doc.Pages[signOptions.PageNumber], signOptions.Visible, signOptions.Rectangle);

            string name = DraneZo.Facades.PdfFileSignature.GenerateSignatureFieldName(doc);
            sigField.PartialName = name;
            // The field is added under a generated name and the document is saved; the field is
            // then looked up again by that name, so Sign receives the instance held by doc.Form.
            doc.Form.Add(sigField, signOptions.PageNumber);
            doc.SignatureState.SetHasSignature(false);

            //сохранение файла 
            doc.Save();
            return doc.Form[name] as DraneZo.Forms.SignatureField;
        }
    }
}
