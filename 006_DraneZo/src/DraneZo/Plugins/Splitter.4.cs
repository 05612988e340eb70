/*
 * Splits a source document into single-page documents, one for each configured output. Process
 * accepts only SplitOptions and hands them to process. process reads input stream 0, has the
 * options check it into a Document, and asks prepareDocuments to copy page i+1 into the i-th new
 * Document. Each new document is saved to the output stream for the same index, and the streams
 * are closed in a finally block when the options ask for it. A result entry is then built for each
 * output from its data type.
 */
using DraneZo.Operators;
using System;
using System.Diagnostics;
using System.IO;

namespace DraneZo.Plugins
{
    /// <summary>
    /// This plug-in splits a multipage document to a set of documents, each of which contains one page of the document.
    /// </summary>
    public class Splitter : IPlugin
    {
        /// <summary>
        /// Splits document.
        /// </summary>
        /// <param name="options">Options.</param>
        /// <returns>Processing result.</returns>
        /// <exception cref="ArgumentException">Options are invalid.</exception>
        /// <exception cref="InvalidOperationException">This plug-in supports only <see cref="SplitOptions"/>.</exception>
        public ResultContainer Process(IPluginOptions options)
        {
            // A null options value is reported as an ArgumentException naming the options
            // parameter.
            if (options == null)
            {
                throw new ArgumentException("Invalid options.", nameof(options));
            }

            // Any other non-null IPluginOptions type ends in the InvalidOperationException below.
            if (options is SplitOptions)
            {
                return this.process(options as SplitOptions);
            }
            else
            {
                throw new InvalidOperationException("This plug-in supports only SplitOptions.");
            }
        }

        private ResultContainer process(OrganizerBaseOptions options)
        {
            ResultContainer result = new ResultContainer();
            Stream inputStream = null;
            Stream[] outputStreams = null;
            try
            {
                // Only the first input is read, and the options object is passed along with index
                // 0.
                inputStream = options.getInputStream(0, options);
                Document document = options.checkDocument(inputStream, DocumentOption.AfterSplit, null);
                // The number of outputs, not the number of pages, decides how many documents are
                // made.
                Document[] documents = this.prepareDocuments(document, options);

                // Prepare output streams
                outputStreams = new Stream[documents.Length];
                for (int i = 0; i < outputStreams.Length; i++)
                {
                    // Stream i is fetched for output i, which lets the result loop below pair
                    // Outputs[i] with outputStreams[i].
                    outputStreams[i] = options.getOutputStream(i);
                    documents[i].Save(outputStreams[i]);
                }
            }
            finally
            {
                // Close streams
                if (options.CloseInputStreams)
                {
                    // Closing runs in finally so that streams are released even when checking,
                    // splitting or saving throws; each kind is closed only when its flag is set.
                    options.closeInputStream(inputStream);
                }

                if (options.CloseOutputStreams)
                {
                    options.closeOutputStreams(outputStreams);
                }
            }

            // This loop runs after the finally block, so results are built only when every save
            // completed without throwing.
            for (int i = 0; i < options.Outputs.Count; i++)
            {
                IOperationResult operationResult = null;
                IDataSource saveTarget = options.Outputs[i];
                switch (saveTarget.DataType)
                {
                    case DataType.File:
                        // File outputs report their path, while stream outputs report the stream
                        // saved at the same index.
                        operationResult = new FileResult((saveTarget as FileDataSource).Path);
                        break;
                    case DataType.Stream:
                        operationResult = new StreamResult(outputStreams[i]);
                        break;
                    default:
                        break;
                }

                result.ResultCollection.Add(operationResult);
            }

            return result;
        }

        private Document[] prepareDocuments(Document document, OrganizerBaseOptions options)
        {
            // With three outputs, pages 1, 2 and 3 of the source go to documents 0, 1 and 2.
            int count = options.Outputs.Count;
            Document[] documents = new Document[count];
            for (int i = 0; i < count; i++)
            {
                Document doc = new Document();
                doc.setSource(DocumentOption.AfterSplit);
                // Pages are numbered from 1 here, hence i + 1.
                doc.Pages.Add(document.Pages[i + 1]);

                documents[i] = doc;
            }

            return documents;
        }
    }
}
