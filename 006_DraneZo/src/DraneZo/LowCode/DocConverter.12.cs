using System;
using System.IO;
using DraneZo.Facades;

namespace DraneZo.LowCode
{
    /// <summary>
    /// The PDF to DOC/DOCX/DOTX converter plugin.
    /// </summary>
    public sealed class DocConverter : IPlugin, IDisposable
    {
        /// <summary>
        /// The process method is the main method for plugin.
        /// You should pass the appropriate <see cref="T:DraneZo.LowCode.IPluginOptions" /> and this method returns the <see cref="T:DraneZo.LowCode.ResultContainer" />.
        /// </summary>
        /// <param name="options">The options that contain the input, output information and additional operation flags.</param>
        /// <returns><see cref="T:DraneZo.LowCode.ResultContainer" />.</returns>
        public ResultContainer Process(IPluginOptions options)
        {
            PdfToDocOptions pdfToDocOptions = default(PdfToDocOptions);
            // A null options object throws ArgumentException. Any type other than PdfToDocOptions
            // throws InvalidOperationException.
            if (options == null)
            {
                throw new ArgumentException(ResourceStrings.gsqx(644392990), ResourceStrings.gsqx(644664663));
            }
            if ((pdfToDocOptions = options as PdfToDocOptions) != null)
            {
                return Convert(pdfToDocOptions);
            }
            throw new InvalidOperationException(ResourceStrings.gsqx(644664650));
        }

        /// <summary>
        /// implementation of IDisposable
        /// </summary>
        public void Dispose()
        {
        }

        private ResultContainer Convert(PdfToDocOptions options)
        {
            ResultContainer resultContainer = new ResultContainer();
            // Only one document is loaded, so every output receives the same converted content.
            Document document = LoadDocument(options.hcem(0));
            if (document == null)
            {
                return resultContainer;
            }
            IOperationResult item = null;
            string path = string.Empty;
            Stream stream = null;
            // Outputs are written in order, with one result added per output. Data types other
            // than File and Stream are skipped and add no result.
            try
            {
            foreach (IDataSource output in options.Outputs)
            {
                switch (output.DataType)
                {
                case DataType.File:
                    if (output is FileDataSource)
                    {
                        path = (output as FileDataSource).Path;
                    }
                    document.Save(path, options.hcfb());
                    item = new FileResult((output as FileDataSource).Path);
                    resultContainer.ResultCollection.Add(item);
                    break;
                case DataType.Stream:
                    if (output is StreamDataSource)
                    {
                        stream = (output as StreamDataSource).Data;
                    }
                    document.Save(stream, options.hcfb());
                    item = new StreamResult(stream);
                    resultContainer.ResultCollection.Add(item);
                    break;
                }
            }
            }
            finally
            {
                // Disposed only after all outputs are saved or a save fails, because every save uses this same
                // document.
                document.Dispose();
            }
            return resultContainer;
        }

        private Document LoadDocument(Stream input)
        {
            Document result = new Document(input);
            // The processing mode is set at load time, before any save.
            result.gynf(DocumentProcessingMode.DocConversion);
            return result;
        }
    }
}
