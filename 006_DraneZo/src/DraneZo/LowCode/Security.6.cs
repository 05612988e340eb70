/*
 * Encrypts or decrypts each PDF input, depending on which options type is passed to Process. Both
 * paths loop over the inputs by index, open input i as a Document with the Security option, change
 * its protection, save it to output stream i and record that output through SetResult. The
 * document is disposed and the streams are closed according to the options' flags, even when a
 * step throws.
 */
using System;
using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Выполняет операции в зависимости от того, что выбранные параметры защиты - шифрование и дешифрование
    /// </summary>
    public sealed class Security : IPlugin
    {
        /// <summary>
        /// Метод для работы с доступностью в ConversionAPI
        /// </summary>
        /// <param name="options">Параметры</param>
        /// <exception cref="ArgumentException"></exception>
        /// <exception cref="InvalidOperationException"></exception>
        public ResultContainer Process(IPluginOptions options)
        {
            // A null argument is rejected with ArgumentException, while any non-null options type
            // other than the two below gets InvalidOperationException.
            if (options == null)
            {
                throw new ArgumentException("No options object is provided", "options");
            }
            //проверка на шифрование
            if (options is EncryptionOptions)
            {
                //от него возвращаем список файлов
                return Encrypt(options as EncryptionOptions);
            }

            if (options is DecryptionOptions)
            {
                //от него возвращаем список файлов
                return Decrypt(options as DecryptionOptions);
            }
          
            throw new InvalidOperationException("Operation is unavailiable");
        }
        //принимает на вход шифрование документов
        private ResultContainer Encrypt(EncryptionOptions options)
        {
            ResultContainer result = new ResultContainer();
            // Input i is paired with the output stream from GetOutputStream(i); an exception on
            // any input propagates out of the loop, and the container with the earlier results is
            // not returned.
            for (int i = 0; i < options.Inputs.Count; i++)
            {
                Stream stream = null;
                Stream output = null;
                Document pdfDocument = null;
                try
                {
                    stream = options.GetInputStream(options.Inputs[i]);
                    // Encryption opens the source with no password, while decryption passes the
                    // owner password.
                    pdfDocument = options.GetSourceInput(
                        stream, DocumentOption.Security, null);
                    Encrypt(pdfDocument, options);
                    output = options.GetOutputStream(i);
                    pdfDocument.Save(output);
                    options.SetResult(result, options, output, i);
                }
                finally
                {
                    // The finally block runs cleanup for this input even on failure; a stream not
                    // yet obtained is still null when handed to InvokeCloseStream.
                    pdfDocument?.Dispose();
                    if (options.CloseInputStreams)
                    {
                        options.InvokeCloseStream(stream);
                    }
                    if (options.CloseOutputStreams)//закрыть выходной поток
                    {
                        options.InvokeCloseStream(output);
                    }

                }
            }
            return result;
        }

        private void Encrypt(Document doc, EncryptionOptions options)
        {
            // The passwords, privileges and algorithm come straight from the options; the final
            // argument is fixed at true.
            doc.Encrypt(options.UserPassword, options.OwnerPassword, options.DocumentPrivilege, options.CryptoAlgorithm, true);
        }

        //принимает на вход дешифрование
        private ResultContainer Decrypt(DecryptionOptions options)
        {
            ResultContainer result = new ResultContainer();
            for (int i = 0; i < options.Inputs.Count; i++)
            {
                Stream stream = null;
                Stream output = null;
                Document pdfDocument = null;
                try
                {
                    stream = options.GetInputStream(options.Inputs[i]);
                    // The owner password is given when the document is opened, before Decrypt is
                    // called on the loaded document.
                    pdfDocument = options.GetSourceInput(stream, DocumentOption.Security, options.OwnerPassword);
                    Decrypt(pdfDocument);
                    output = options.GetOutputStream(i);
                    pdfDocument.Save(output);
                    options.SetResult(result, options, output, i);
                }
                finally
                {
                    pdfDocument?.Dispose();
                    if (options.CloseInputStreams)
                    {
                        options.InvokeCloseStream(stream);
                    }
                    if (options.CloseOutputStreams)
                    {
                        options.InvokeCloseStream(output);
                    }
                }
            }
            return result;
        }

        private void Decrypt(Document pdfDocument)
        {
            pdfDocument.Decrypt();
        }
    }
}
