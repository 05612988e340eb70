/*
 * Merges several PDF inputs into one document. Process accepts only MergeOptions. MergeFiles opens
 * every input stream, loads each one as a Document, appends their pages in input order to a new
 * Document, and saves it to the first output. Cleanup sits in a finally block, so the source and
 * merged documents are disposed even when loading or saving fails. Input and output streams are
 * closed only when the options ask for it.
 */
using System;

namespace DraneZo.LowCode
{
    ///<inheritdoc/>
    public sealed class Merger : IPlugin
    {
        /// <inheritdoc />
        public ResultContainer Process(IPluginOptions options)
        {
            if (options == null)
                throw new ArgumentException(nameof(options), nameof(options));

            var mergeOptions = options as MergeOptions;
            if (mergeOptions != null)
                return MergeFiles(mergeOptions);

            throw new InvalidOperationException("Selected options are not supported.");
        }

        private ResultContainer MergeFiles(OrganizerBaseOptions options)
        {
            var result = new ResultContainer();
            System.IO.Stream[] streams = null;
            System.IO.Stream? outputStream = null;
            Document[] documentArray = null;
            Document mergedDocument = null;
            try
            {
                // Each step stores into a variable declared before try, so finally can dispose
                // whatever already exists when a later step throws; null values are skipped.
                streams = options.GetAllInputStreams();
                documentArray = options.OpenDocuments(streams, DocumentFlags.Merger);
                mergedDocument = MergeDocument(documentArray, options);
                outputStream = options.CreateOutputStream(0);
                mergedDocument.Save(outputStream);
            }
            finally
            {
                mergedDocument?.Dispose();
                if (documentArray != null)
                    foreach (var item in documentArray)
                        item?.Dispose();
                if (options.CloseInputStreams)
                    options.DisposeStreams(streams);

                if (options.CloseOutputStreams)
                    options.DisposeStream(outputStream);
            }

            // This is reached only when the try block completes; an exception propagates and no
            // result is added.
            options.AddResult(result, options, outputStream, 0);
            return result;
        }

        private Document MergeDocument(Document[] documentArray, OrganizerBaseOptions options)
        {
            var documentResult = new Document();
            documentResult.SetOptimizeResources(DocumentFlags.Merger);
            foreach (var document in documentArray)
                documentResult.Pages.Add(document.Pages);

            return documentResult;
        }
    }
}
