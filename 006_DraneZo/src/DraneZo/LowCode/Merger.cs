/*
 * Concatenates PDF documents. Process accepts only MergeOptions; PerformMerge opens every input
 * stream, builds a Document for each with the Merger flag, appends their pages into one new
 * Document, saves it to output 0 and records the result. The finally block disposes the documents
 * even on failure, and disposes streams only when the options ask for it.
 */
using System;
using System.IO;
using DraneZo;
using DraneZo.Devices;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Merge Plugin interfafce implementation
    /// </summary>
    public sealed class Merger : IPlugin
    {
        public ResultContainer Process(IPluginOptions options)
        {
            if (options == null)
            {
                // A null argument gives ArgumentException and any non-MergeOptions type gives
                // InvalidOperationException.
                throw new ArgumentException(StringResource.OptionIsRequired, "options");
            }
            else if (options is MergeOptions mergeOptions)
            {
                return PerformMerge(options as MergeOptions);
            }
            else
            {
                throw new InvalidOperationException(StringResource.NotSupportedOperation);
            }
        }

        private ResultContainer PerformMerge(OrganizerBaseOptions pdfConcatenateOptions)
        {
            ResultContainer container = new ResultContainer();
            Stream[] inputStreams = null;
            Stream outputStream = null;
            Document[] inputDocuments = null;
            // All four are declared before the try, so the finally block can clean up whatever was
            // created before a failure, with null checks for the rest.
            Document concateredDoc = null;
            try
            {
                inputStreams = pdfConcatenateOptions.OpenAllInputStreams();                
                inputDocuments = pdfConcatenateOptions.CreateDocuments(inputStreams, ProcessingFlags.Merger);
                concateredDoc = ConcateraDocumens(inputDocuments, pdfConcatenateOptions);                
                outputStream = pdfConcatenateOptions.CreateOutputStream(0);
                concateredDoc.Save(outputStream);
            }
            finally
            {
                concateredDoc?.Dispose();
                if (inputDocuments != null)
                    foreach (var item in inputDocuments)
                        item?.Dispose();
                // When these flags are false, the caller keeps ownership of its streams and they
                // stay open.
                if (pdfConcatenateOptions.CloseInputStreams)
                {
                    pdfConcatenateOptions.DisposeStreams(inputStreams);
                }

                if (pdfConcatenateOptions.CloseOutputStreams)
                {
                    pdfConcatenateOptions.DisposeStream(outputStream);
                }
            }            
            // Reached only when no exception escaped the try, so a failed merge records no result.
            pdfConcatenateOptions.RecordOutputResult(container, pdfConcatenateOptions, outputStream, 0);
            return container;
        }

        private Document ConcateraDocumens(Document[] documents, OrganizerBaseOptions basePdfRealtedOptions)
        {
            var resultDoc = new Document();
            resultDoc.SetProcessingFlag(ProcessingFlags.Merger);
            // Pages are appended in input order, e.g. inputs of 2 and 3 pages give 5 pages, the
            // first document's two followed by the second's three.
            foreach (var item in documents)
            {
                resultDoc.Pages.Add(item.Pages);
            }
            return resultDoc;
        }
    }
}
