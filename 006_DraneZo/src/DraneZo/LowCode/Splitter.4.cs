/*
 * Splits a PDF into single-page documents, one for each configured output. Process accepts only
 * SplitOptions and hands them to ProcessSplit. ProcessSplit opens input stream 0 and has
 * GetSplittedPdfDocument copy source page i + 1 into a new document for output i. It saves each
 * document into output stream i, closes streams as the option flags ask, and reports one result
 * per output. The output count alone decides how many pages are taken, starting from the first.
 */
using System;
using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents PDF Splitter document
    /// </summary>
    public class Splitter : IPlugin
    {
        /// <summary>
        /// Process input data and returns ResultContainer
        /// </summary>
        /// <param name="options">SplitOptions instance defining source, result and input data</param>
        /// <returns>ResultContainer</returns>
        public ResultContainer Process(IPluginOptions options)
        {
            // A null options object is rejected before the type check; any options type other than
            // SplitOptions ends in the InvalidOperationException below.
            if (options == null)
            {
                throw new ArgumentException(StringDecryptor.fnyf(-1480430675), StringDecryptor.fnyf(-1480140888));
            }

            if (options is SplitOptions splitOptions)
            {
                return ProcessSplit(options as SplitOptions);
            }

            throw new InvalidOperationException(StringDecryptor.fnyf(-1480142351));
        }

        private ResultContainer ProcessSplit(OrganizerBaseOptions options)
        {
            ResultContainer resultContainer = new ResultContainer();
            Stream srcStream = null;
            Stream[] resultStreams = null;
            try
            {
                srcStream = options.GetInputStreamAt(0, options);
                Document pdfDocument = options.OpenDocument(srcStream, ProcessingFlags.Organizer, null);

                Document[] splittedDocument = GetSplittedPdfDocument(pdfDocument, options);
                resultStreams = new Stream[splittedDocument.Length];

                for (int i = 0; i < resultStreams.Length; i++)
                {
                    resultStreams[i] = options.GetOutputStream(i);
                    splittedDocument[i].Save(resultStreams[i]);
                }
            }
            finally
            {
                // Runs even if opening or saving throws, so streams are released whenever the
                // flags ask for it; either variable may still be null at that point.
                if (options.CloseInputStreams)
                    options.CloseStream(srcStream);
                if (options.CloseOutputStreams)
                    options.CloseStreams(resultStreams);
            }

            // Output i is paired with result stream i by index: a file output reports its path, a
            // stream output wraps the stream its page was saved into, and any other data type adds
            // a null entry.
            for (int i = 0; i < options.Outputs.Count; i++)
            {
                IOperationResult result = null;

                IDataSource dataSource = options.Outputs[i];
                switch (dataSource.DataType)
                {
                    case DataType.File:
                        result = new FileResult(((FileDataSource) dataSource).Path);
                        break;
                    case DataType.Stream:
                        result = new StreamResult(resultStreams[i]);
                        break;
                }

                resultContainer.ResultCollection.Add(result);
            }

            return resultContainer;
        }

        private Document[] GetSplittedPdfDocument(Document srcDocument, OrganizerBaseOptions options)
        {
            int pagesCount = options.Outputs.Count;
            Document[] documents = new Document[pagesCount];

            for (int i = 0; i < pagesCount; i++)
            {
                Document doc = new Document();
                doc.hdil(ProcessingFlags.Organizer);
                // Source pages are indexed from 1, so output 0 receives page 1 and output 2
                // receives page 3.
                doc.Pages.Add(srcDocument.Pages[i + 1]);

                documents[i] = doc;
            }

            return documents;
        }
    }
}
