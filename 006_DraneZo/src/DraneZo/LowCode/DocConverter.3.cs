using System;
using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// The PDF to DOC converter.
    /// </summary>
    public sealed class DocConverter : IPlugin, IDisposable
    {
        /// <summary>
        /// Performing conversions from PDF to DOC.
        /// </summary>
        /// <param name="options">The options.</param>
        /// <returns>The operation result.</returns>
        /// <exception cref="ArgumentException">The options is null</exception>
        /// <exception cref="InvalidOperationException">The options is not PdfToDocOptions</exception>
        public ResultContainer Process(IPluginOptions options)
        {
            // A null options argument throws ArgumentException. A non-null argument of another
            // type becomes null through "as" and reaches the InvalidOperationException below.
            PdfToDocOptions docOptions
                = (options == null) ?
                    throw new ArgumentException(ResourceStrings.GetString(937188231), ResourceStrings.GetString(936967174))
                    : options as PdfToDocOptions;

            if (docOptions != null)
            {
                return ConvertToDoc(docOptions);
            }

            throw new InvalidOperationException(ResourceStrings.GetString(936967187));
        }

        /// <summary>
        /// The DOC format conversion.
        /// </summary>
        /// <param name="docOptions">The PdfToDocOptions.</param>
        /// <returns>The operation result.</returns>
        private ResultContainer ConvertToDoc(PdfToDocOptions docOptions)
        {
            ResultContainer container = new ResultContainer();
            Document pdf;
            IOperationResult result;
            Stream resultStream = null;
            string resultPath = string.Empty;

            // Only the first input (index 0) is loaded and converted. Any further inputs are not
            // read here.
            Stream dataSource = docOptions.OpenInputStream(0);
            pdf = LoadDocument(dataSource);

            if (pdf == null)
            {
                return container;
            }

            result = null;

            try
            {
            // The same loaded document is saved once per output, and results are added in output
            // order. Output types other than File and Stream are passed over without a result.
            foreach (IDataSource output in docOptions.Outputs)
            {
                switch (output.DataType)
                {
                    case DataType.File:
                        if (output is FileDataSource)
                        {
                            resultPath = ((FileDataSource)output).Path;
                        }

                        pdf.Save(resultPath, docOptions.GetDocSaveOptions());
                        result = new FileResult(((FileDataSource)output).Path);
                        container.ResultCollection.Add(result);
                        break;
                    case DataType.Stream:
                        if (output is StreamDataSource)
                        {
                            resultStream = ((StreamDataSource)output).Data;
                        }
                        pdf.Save(resultStream, docOptions.GetDocSaveOptions());;
                        result = new StreamResult(resultStream);
                        container.ResultCollection.Add(result);
                        break;
                }
            }

            }
            finally
            {
                // Disposed only after every output has been written or a save has failed, because
                // each Save reuses this document.
                pdf.Dispose();
            }
            return container;
        }

        private Document LoadDocument(Stream dataSource)
        {
            Document temp
                 = new Document(dataSource);
            // Set right after loading, so every Save in ConvertToDoc runs at the Conversion
            // processing level.
            temp.SetProcessingLevel(ProcessingLevel.Conversion);
            return temp;
        }

        /// <summary>
        /// Disposes any disposable objects like streams.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
