/*
 * Splits a PDF into one part per configured output: the first input is loaded as a document, and
 * each output i gets a new document holding only page i + 1. Each part is saved to the output
 * stream with the same index, and the streams are closed according to the options' flags. A result
 * is then built for each output, in output order, from its data type.
 */
using System;
using System.IO;

using DraneZo;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Provides operation for splitting PDF file to several separate parts
    /// </summary>
    public class Splitter : IPlugin
    {
        /// <summary>
        /// Process operation with the specified options
        /// </summary>
        /// <param name="options">Splitting options</param>
        /// <returns>Result container with operation results</returns>
        public ResultContainer Process(IPluginOptions options)
        {
            if (options == null)
                throw new ArgumentException("Options parameter can't be null", nameof(options));
            if (options is SplitOptions)
                return Process(options as SplitOptions);

            throw new InvalidOperationException("Parameter have wrong type");
        }

        private ResultContainer Process(OrganizerBaseOptions pluginOptions)
        {
            ResultContainer container = new ResultContainer();
            Stream source = null;
            Stream[] outputStreams = null;
            try
            {
                // Only input 0 is read. The stream is kept in a local so the finally block can
                // close it.
                source = pluginOptions.GetInputStream(0, pluginOptions);
                Document doc = pluginOptions.GetDocument(source, DocumentFormat.Splitter, null);
                Document[] docs = SplitDocument(doc, pluginOptions);
                outputStreams = new Stream[docs.Length];

                // Part i is written to output stream i, so the order of parts follows the order of
                // Outputs.
                for (int i = 0; i < outputStreams.Length; i++)
                {
                    outputStreams[i] = pluginOptions.GetOutputStream(i);
                    docs[i].Save(outputStreams[i]);
                }
            }
            finally
            {
                // This block runs after success and after an exception. Each close happens only
                // when its flag is set; otherwise the streams are left open for the caller.
                if (pluginOptions.CloseInputStreams)
                    pluginOptions.CloseStream(source);
                if (pluginOptions.CloseOutputStreams)
                    pluginOptions.CloseStreams(outputStreams);
            }

            for (int i = 0; i < pluginOptions.Outputs.Count; i++)
            {
                IOperationResult item = null;
                IDataSource target = pluginOptions.Outputs[i];

                switch (target.DataType)
                {
                    case DataType.File:
                        item = new FileResult((target as FileDataSource).Path);
                        break;
                    case DataType.Stream:
                        // A stream output reports the same stream object that its part was saved
                        // into.
                        item = new StreamResult(outputStreams[i]);
                        break;
                }

                container.ResultCollection.Add(item);
            }

            return container;
        }

        private Document[] SplitDocument(Document doc, OrganizerBaseOptions options)
        {
            // The number of parts comes from the output count, not from the page count.
            int outputCount = options.Outputs.Count;
            Document[] result = new Document[outputCount];
            for (int i = 0; i < outputCount; i++)
            {
                Document newDoc = new Document();
                newDoc.SetDocumentFormat(DocumentFormat.Splitter);

                // Pages are indexed from 1, so output i gets page i + 1. With three outputs, the
                // parts hold pages 1, 2 and 3, and any later pages go to no part.
                newDoc.Pages.Add(doc.Pages[i + 1]);
                result[i] = newDoc;
            }

            return result;
        }

    }
}
