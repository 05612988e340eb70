/*
 * Merges the pages of several PDF inputs into one new document and saves it to the first output.
 * Process accepts only MergeOptions. The private overload opens every input stream as a document,
 * appends their pages in input order and saves. Its finally block then disposes all documents and
 * closes streams according to the options' close flags, and only after that is the result added.
 */
using System;
using System.IO;



namespace DraneZo.LowCode
{
    /// <summary>
    /// Plugin for merging files.
    /// </summary>
    public sealed class Merger : IPlugin
    {
        /// <inheritdoc />
        public ResultContainer Process(IPluginOptions options)
        {
            if (options == null)
            {
                throw new System.ArgumentException(StringDecryptor.GetString(-1480430675),
                    StringDecryptor.GetString(-1480142396));
            }

            if (options is MergeOptions)
            {
                return Process(options as MergeOptions);
            }
            throw new InvalidOperationException(StringDecryptor.GetString(-1480142351));
        }

        private ResultContainer Process(OrganizerBaseOptions options)
        {
            var resultContainer = new ResultContainer();

            Stream[] inputStreams = null;
            Stream outputStream = null;
            Document[] documents = null;
            Document document = null;

            // Source documents stay undisposed until after the save, so the merged pages are
            // written while their sources are still open.
            try
            {
                inputStreams = options.GetInputStreams();
                documents = options.OpenDocuments(inputStreams, ProcessingFlags.Merger);

                document = Merge(documents, options);

                outputStream = options.GetOutputStream(0);
                document.Save(outputStream);
            }
            finally
            {
                document?.Dispose();
                if (documents != null)
                    foreach (var item in documents)
                        item?.Dispose();
                // Streams are closed only when the options ask for it; otherwise the caller keeps
                // ownership of them.
                if (options.CloseInputStreams)
                {
                    options.CloseStreams(inputStreams);
                }

                if (options.CloseOutputStreams)
                {
                    options.CloseStream(outputStream);
                }
            }

            options.AddResult(resultContainer, options, outputStream, 0);
            return resultContainer;
        }

        private Document Merge(Document[] documents, OrganizerBaseOptions options)
        {
            var destDocument = new Document();
            destDocument.FreeMemory(ProcessingFlags.Merger);

            // Pages are appended in input order, so inputs of 2 and 3 pages give a 5-page document
            // with the first input's pages first.
            foreach (Document doc in documents)
            {
                destDocument.Pages.Add(doc.Pages);
            }

            return destDocument;
        }
    }
}
