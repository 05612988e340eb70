/*
 * Renders pages of a single PDF input to image files or to memory streams. Subclasses choose the
 * file extension and the document option applied before rendering, and the options object supplies
 * the page device. Process accepts only PdfToImageOptions and passes them to ProcessConversions,
 * which opens the input as a Document and resolves the page list. It then renders each page
 * separately or, when the options ask to combine, writes all pages as frames of one TIFF device
 * output. Each stream or file path produced is added to the ResultContainer in page-list order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Базовый класс конвертации в конкретные ImageFormat
    /// </summary>
    public abstract class PdfToImage : IPlugin, IDisposable
    {
        /// <summary>
        /// Метод для расширения, чтобы определить формат и вернуть соденржаимое расширения
        /// </summary>
        /// <returns></returns>
        internal abstract string GetImageExtension();

        /// <summary>
        /// Метод для отправки операции в ConversionAPI
        /// </summary>
        /// <param name="pdfImageOptions">Параметры конвертации</param>
        /// <returns></returns>
        /// <exception cref="InvalidOperationException"></exception>
        public ResultContainer Process(IPluginOptions pdfImageOptions)
        {
            ResultContainer result = new ResultContainer();
            // A null argument or any other options type fails this pattern test and falls through
            // to the InvalidOperationException.
            if (pdfImageOptions is PdfToImageOptions options)
            {
                ProcessConversions(options, result);
                return result;
            }
            throw new InvalidOperationException("Operation unavailable");
        }

        //проверяет тип источника 
        private Document GetSourceInput(IDataSource input)
        {
            Document sourceInput = null;
            // Any data type other than File or Stream leaves the result null, which
            // ProcessConversions turns into an ArgumentException.
            switch (input.DataType)
            {
                case DataType.File:
                    sourceInput = new Document((input as FileDataSource).Path);
                    break;

                case DataType.Stream:
                    sourceInput = new Document((input as StreamDataSource).Data);
                    break;
            }
            return sourceInput;
        }

        private static string GetImageNameFile(string part, int pgNumg, string ext)
        {
            StringBuilder sb = new StringBuilder(part).Append(Strings.GetString(516758370));
            // Page numbers are zero-padded to four digits only below 100: page 7 gives part,
            // separator, "0007", ext; page 42 gives "0042"; page 150 is appended as "150" with no
            // padding.
            if (pgNumg < 10)
                return sb.Append("000").Append(pgNumg).Append(ext).ToString();

            if (pgNumg < 100)
                return sb.Append("00").Append(pgNumg).Append(ext).ToString();

            return sb.Append(string.Empty).Append(pgNumg).Append(ext).ToString();
        }
        private static string GetImageNameFile(string part, int pgNumg, int pgCount, string ext)
        {
            // The combined name joins the first and last entries of the page list as given, not
            // their minimum and maximum: pages [2, 5, 9] give part, separator, "2-9", then the
            // extension.
            return new StringBuilder(part).Append(Strings.GetString(516758370)).Append(string.Format("{0}-{1}", pgNumg, pgCount)).Append(ext).ToString();
        }

        private void ProcessConversions(PdfToImageOptions options, ResultContainer result)
        {
            // Exactly one input is accepted; zero or several inputs throw before any directory is
            // created.
            if (options.Inputs.Count != 1)
                throw new ArgumentException("This operation only allows one input at once");

            // The output path is treated as a directory and is created when missing.
            if (options.GetFileOutput() != null && !Directory.Exists(options.GetFileOutput().Path))
                Directory.CreateDirectory(options.GetFileOutput().Path);

            //возвращает документ созданный 
            Document instance = GetSourceInput(options.Inputs[0]);

            if (instance == null)
            {
                throw new ArgumentException("Document not found - empty plugin option");
            }

            // The using block disposes the document on every return path below, including the
            // early returns after stream output.
            using (instance)
            {
                this.ApplyDocumentSettings(instance);

                List<int> pageList = options.PageList;
                // A null or empty PageList means every page from 1 through Pages.Count; page
                // numbers are 1-based, so a 3-page document yields [1, 2, 3].
                if (pageList == null || pageList.Count == 0)
                {
                    pageList = new List<int>();
                    for (int page = 1; page <= instance.Pages.Count; page++)
                    {
                        pageList.Add(page);
                    }
                }
                else
                {
                    foreach (int num in pageList)
                    {
                        // A supplied list is only range-checked: duplicates are kept and rendered
                        // again, and order is preserved.
                        if (num < 1 || num > instance.Pages.Count)
                        {
                            throw new ArgumentException("Page number is out of range");
                        }
                    }
                }

                DraneZo.Devices.PageDevice pageDevice = options.GetPageDevice();
                if (options.GetFileOutput() == null) //если нет файлов на выходе
                {
                    // Combining requires the device from GetPageDevice to be a TiffDevice; any
                    // other device makes the cast throw InvalidCastException.
                    if (options.NeedCombineAfterConvertion())
                    {                   
                        MemoryStream output = new MemoryStream();
                        //выыполняет рендеринг в один файл
                        ((DraneZo.Devices.TiffDevice)pageDevice).WriteFrames(instance, pageList, output);
                        result.ResultCollection.Add(new StreamResult(output));
                        return;
                    }
                    // Without a file output, each page gets its own MemoryStream in the result.
                    foreach (int page in pageList)
                    {
                        MemoryStream output = new MemoryStream();
                        pageDevice.Process(instance.Pages[page], output);
                        result.ResultCollection.Add(new StreamResult(output));
                    }
                    return;
                }
                
                else
                {
                   
                    // File names start from the output directory joined with the source file name
                    // without extension, e.g. directory out and input report.pdf give out joined
                    // with report.
                    string nameImage = Path.Combine(options.GetFileOutput().Path, Path.GetFileNameWithoutExtension(instance.FileName));
                    if (options.NeedCombineAfterConvertion())
                    {                                              
                        DraneZo.Devices.TiffDevice td = (DraneZo.Devices.TiffDevice)pageDevice;
                        string target = GetImageNameFile(nameImage, pageList[0], pageList[pageList.Count - 1], 
                            GetImageExtension());

                        using (FileStream fs = new FileStream(target, FileMode.Create))
                        {
                            td.WriteFrames(instance, pageList, fs);
                        }
                        result.ResultCollection.Add(new FileResult(target));
                        return;
                    }
                    foreach (int page in pageList)
                    {
                        string target = GetImageNameFile(nameImage, page, GetImageExtension());
                        using (FileStream stream = new FileStream(target, FileMode.Create))
                        {
                            pageDevice.Process(instance.Pages[page], stream);
                        }
                        result.ResultCollection.Add(new FileResult(target));
                    }
                }
            }
        }

        /// <summary>
        /// Subclasses override this to set a format-specific document option; the base sets
        /// ImageConversion.
        /// </summary>
        internal virtual void ApplyDocumentSettings(Document document)
        {
            document.SetDocumentOption(DocumentOption.ImageConversion);
        }

        public void Dispose()
        {
        }
    }
}
