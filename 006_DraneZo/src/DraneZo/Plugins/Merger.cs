/*
 * Merges every input PDF into one output document. Process accepts only MergeOptions. DoMerge
 * opens all input streams, loads each one as a document in Streaming mode, appends their pages in
 * input order to a new document and saves it to output 0. The cleanup in the finally block runs
 * whether or not the merge succeeds, and the result entry is recorded only after that cleanup.
 */
using System;

namespace DraneZo.Plugins
{
    public sealed class Merger : IPlugin
    {
        public ResultContainer Process(IPluginOptions options)
        {
            if (options == null)
                throw new ArgumentException(
                    string.Format(ExceptionMessages.ArgumentIsNotAvailableMessage, typeof(IPluginOptions)),
                    $"{nameof(options)}");
            if (options is MergeOptions)
                return DoMerge(options as MergeOptions);

            throw new InvalidOperationException(ExceptionMessages.BadOptionsTypeMessage);
        }

        private ResultContainer DoMerge(OrganizerBaseOptions options)
        {
            var res = new ResultContainer();
            System.IO.Stream[] inputs = null;
            System.IO.Stream output = null;
            Document[] documents = null;
            Document mergedDocument = null;
            try
            {
                inputs = options.GetInputStreams();
                documents = options.GetDocuments(inputs, DocumentOpenMode.Streaming);
                mergedDocument = GetMergedDocument(documents, options);
                output = options.GetOutputStream(0);
                mergedDocument.Save(output);
            }
            finally
            {
                // The merged document is disposed first, then its source documents, and only then
                // are the streams closed; saving has already finished by this point.
                mergedDocument?.Dispose();
                if (documents != null)
                    foreach (var item in documents)
                        item?.Dispose();
                if (options.CloseInputStreams)
                    options.CloseStreams(inputs);
                if (options.CloseOutputStreams)
                    options.CloseStream(output);
            }

            options.SetOutput(res, options, output, 0);
            return res;
        }

        private Document GetMergedDocument(Document[] documents, OrganizerBaseOptions options)
        {
            var finalDocument = new Document();
            finalDocument.OpenSavingWithoutResources(DocumentOpenMode.Streaming);
            // Pages are appended in the order of the documents array, which follows Inputs; an
            // empty array adds no pages.
            foreach (var doc in documents)
                finalDocument.Pages.Add(doc.Pages);
            return finalDocument;
        }
    }
}
