/*
 * Splits a PDF so that each configured output receives one page of the input, in page order, and
 * reports where each result went. Process checks that the options are SplitOptions and passes them
 * to SplitFile. SplitFile opens the first input, builds one single-page document per output
 * through GetResultDocuments, saves each document to the stream the options supply for the same
 * index, and then fills a ResultContainer with one entry per output. Input and output streams are
 * closed in a finally block, and only when the options ask for it.
 */
using System;

using System.IO;







namespace DraneZo.LowCode
{
    /// <summary>
    /// class for splitting PDF document into several separate files according to the parameters set in the settings class
    /// </summary>
    public class Splitter : IPlugin
    {
        /// <summary>
        /// streaming an input file and splitting it into several others according to the settings
        /// </summary>
        /// <param name="options"></param>
        /// <returns></returns>
        public ResultContainer Process(IPluginOptions options)
        {
            // Null is rejected before the type test, so the caller gets an ArgumentException that
            // names the parameter instead of a type error.
            if (options == null) throw new ArgumentException("Can't accept null reference for settings", "options");

            if (options is not SplitOptions settings)
                throw new InvalidOperationException("Neither `settings` parameter nor `options` property is set to valid SplitSettings instance");

            return SplitFile((object)options as SplitOptions);
        }

        private ResultContainer SplitFile(OrganizerBaseOptions options)
        {
            var result = new ResultContainer();
            Stream? inputStream = null;
            Stream[]? outputStreams = null;

            try
            {
                // Only input 0 is read; any further inputs are ignored.
                inputStream = options.GetInputStream(0, options);

                var document = options.OpenDocument(inputStream, CachedResource.SaveToStreamAsController, null);
                Document[] outputDocs = GetResultDocuments(document, options);

                // The array has one slot per output, because GetResultDocuments returns exactly
                // Outputs.Count documents, so index i here matches Outputs[i] in the result loop
                // below.
                outputStreams = new Stream[outputDocs.Length];

                for (int docIndex = 0; docIndex < outputStreams.Length; docIndex++)
                {
                    outputStreams[docIndex] = options.GetOutputStream(docIndex);
                    outputDocs[docIndex].Save(outputStreams[docIndex]);
                }
            }
            finally
            {
                // This runs on success and on failure alike; if the failure happened before a
                // stream was assigned, the variable passed here is still null.
                if (options.CloseInputStreams)
                    options.CloseInputStream(inputStream);
                if (options.CloseOutputStreams)
                    options.CloseOutputStreams(outputStreams);
            }

            for (int i = 0; i < options.Outputs.Count; i++)
            {
                IOperationResult? opResult = null;

                // An output of any other DataType leaves opResult null, and that null is still
                // added, so result positions stay aligned with output positions.
                switch (options.Outputs[i].DataType)
                {
                    case DataType.File:
                        opResult = new FileResult((options.Outputs[i] as FileDataSource).Path);
                        break;
                    case DataType.Stream:
                        opResult = new StreamResult(outputStreams[i]);
                        break;
                }

                result.ResultCollection.Add(opResult);
            }

            return result;
        }

        private Document[] GetResultDocuments(Document inputDocument, OrganizerBaseOptions options)
        {
            var amountOfDocuments = options.Outputs.Count;
            var outputDocs = new Document[amountOfDocuments];
            for (int i = 0; i < amountOfDocuments; i++)
            {
                var document = new Document();
                document.BindLicense(CachedResource.SaveToStreamAsController);
                // Pages are 1-based, so output i takes page i + 1: with 3 outputs, pages 1, 2 and
                // 3 are copied and any later pages are not copied.
                document.Pages.Add(inputDocument.Pages[i + 1]);
                outputDocs[i] = document;
            }

            return outputDocs;
        }
    }
}
