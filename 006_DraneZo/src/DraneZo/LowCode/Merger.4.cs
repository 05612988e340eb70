/*
 * Merges several PDF inputs into one document by appending each input's pages, in input order, to
 * a new Document and saving it to output 0. The input streams and the source documents are
 * gathered first. A finally block then disposes the merged and source documents and closes the
 * streams as CloseInputStreams and CloseOutputStreams allow, whether or not the merge succeeds.
 * Only MergeOptions are accepted, and any other options type throws.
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
                throw new ArgumentException("options can't be null", "options");
            
            if (options is MergeOptions)
                return MergeFiles(options as MergeOptions);

            throw new InvalidOperationException("Unexpected options");
        }

        private ResultContainer MergeFiles(OrganizerBaseOptions mergeOptions)
        {
            ResultContainer resultContainer = new ResultContainer();
            
            Stream[] inputStreams = null;
            Stream outputStream = null;
            Document[] documents = null;
            Document resultDocument = null;
            try
            {
                inputStreams = mergeOptions.GetInputStreamArray();

                documents = mergeOptions.GetDocumentsFromStreams(inputStreams, DocumentOption.Merge);
                resultDocument = MergePages(documents, mergeOptions);
            
                outputStream = mergeOptions.GetOutputStream(0);
                
                resultDocument.Save(outputStream);
            }
            finally
            {
                // Cleanup runs even when loading or saving fails, and the null checks skip objects
                // that were never created.
                resultDocument?.Dispose();
                if (documents != null)
                    foreach (var item in documents)
                        item?.Dispose();
                // Streams are closed only when the options ask for it, so a caller that keeps
                // ownership of its streams leaves both flags false.
                if (mergeOptions.CloseInputStreams)
                    mergeOptions.CloseStreamArray(inputStreams);

                if (mergeOptions.CloseOutputStreams)
                    mergeOptions.CloseStream(outputStream);
            }
            
            // The result is recorded after cleanup using the same outputStream reference, whether
            // or not CloseOutputStreams closed it.
            mergeOptions.AddResultToContainer(resultContainer, mergeOptions, outputStream, 0);

            return resultContainer;
        }

        private Document MergePages(Document[] documents, OrganizerBaseOptions options)
        {
            // The target starts empty and is marked for the Merge editor option, and pages are
            // added in array order, so the first input's pages come first.
            Document resultDocument = new Document();
            resultDocument.CheckLoadedWithEditor(DocumentOption.Merge);
            
            foreach (var doc in documents)
                resultDocument.Pages.Add(doc.Pages);
            
            return resultDocument;
        }
    }
}
