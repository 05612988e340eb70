/*
 * Merges PDFs: Process accepts only MergeOptions. The private Merge loads every input stream as a
 * document, appends each document's pages in input order to a new document and saves it to output
 * 0. The finally block disposes the merged and source documents and closes input and output
 * streams only when the options ask for that. The output result is added after this cleanup.
 */
using System;
using System.IO;

namespace DraneZo.LowCode
{
    public sealed class Merger : IPlugin
    {
        public ResultContainer Process(IPluginOptions options)
        {
            if (options == null)
            {
                throw new ArgumentException("options ", "options");
            }

            if (options is MergeOptions)
            {
                return Merge((MergeOptions)options);
            }

            throw new InvalidOperationException("option is not supported ");
        }

        private ResultContainer Merge(OrganizerBaseOptions options)
        {
            var resultContainer = new ResultContainer();

            // Declared outside the try so the finally can clean up whatever was created before a
            // failure; any of them may still be null there.
            Stream[] streams = null;
            Stream stream = null;
            Document[] documents = null;
            Document pdf = null;
            try
            {
                streams = options.GetInputStreams();
                documents = options.Load(streams, DocumentFlag.Merger);
                pdf = Merge(documents, options);
                stream = options.GetOutputStream(0);
                pdf.Save(stream);
            }
            finally
            {
                pdf?.Dispose();
                if (documents != null)
                    foreach (var item in documents)
                        item?.Dispose();
                if (options.CloseInputStreams)
                {
                    options.CloseStreams(streams);
                }

                if (options.CloseOutputStreams)
                {
                    options.CloseStream(stream);
                }
            }
            // Reached only when nothing threw; the stream may already be closed here if
            // CloseOutputStreams was set.
            options.AddOutput(resultContainer, options, stream, 0);
            return resultContainer;
        }

        /// <summary>
        /// Pages are appended in array order, so inputs of 2 and 3 pages give 5 pages, with the
        /// first input's two first.
        /// </summary>
        private Document Merge(Document[] documents, OrganizerBaseOptions options)
        {
            var result = new Document();
            result.SetOperationFlag(DocumentFlag.Merger);

            foreach (Document document in documents)
            {
                result.Pages.Add(document.Pages);
            }

            return result;
        }
    }
}
