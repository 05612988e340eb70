/*
 * Splits a document into single-page documents, one per configured output. Process accepts only
 * SplitOptions, ProcessSplit reads the first input stream into a Document, SplitDocumentToParts
 * copies page i+1 into part i, and each part is saved to output stream i. Input and output streams
 * are closed in a finally block when the options ask for it. A result for each output is then
 * built from that output's data type.
 */
namespace DraneZo.Plugins
{
    using System;
    using System.IO;

    public class Splitter : IPlugin
    {
        public ResultContainer Process(IPluginOptions options)
        {
            if (options == null) throw new ArgumentException("options must be defined", "options");

            if (options is SplitOptions)
            {
                return ProcessSplit(options as SplitOptions);
            }

            throw new InvalidOperationException(ResourceStrings.GetText(-924022488));
        }

        private ResultContainer ProcessSplit(OrganizerBaseOptions options)
        {
            Stream inputStream = null;
            Stream[] streams = null;
            ResultContainer container = new ResultContainer();
            try
            {
                inputStream = options.GetInputStream(0, (IInputCollector)options);
                Document document = options.CreateDocument(inputStream, AssemblyInfo.Splitter, null);
                Document[] outDocuments = SplitDocumentToParts(document, options);
                streams = new Stream[outDocuments.Length];

                for (int i = 0; i < streams.Length; i++)
                {
                    streams[i] = options.GetOutputStream(i);
                    outDocuments[i].Save(streams[i]);
                }
            }
            finally
            {
                if (options.CloseInputStreams) options.CloseStream(inputStream);
                if (options.CloseOutputStreams) options.CloseStreams(streams);
            }

            // Results are built after the finally block, so a failed save throws before any result
            // exists; stream results wrap the same array entries that the parts were saved to
            // above.
            for (int i = 0; i < options.Outputs.Count; i++)
            {
                IOperationResult operationResult = null;
                IDataSource ds = options.Outputs[i];
                switch (ds.DataType)
                {
                    case DataType.File: operationResult = new FileResult((ds as FileDataSource).Path); break;
                    case DataType.Stream: operationResult = new StreamResult(streams[i]); break;
                }
                container.ResultCollection.Add(operationResult);
            }

            return container;
        }

        private Document[] SplitDocumentToParts(Document document, OrganizerBaseOptions baseOptions)
        {
            // The number of parts comes from the number of outputs, not from the page count; pages
            // are 1-based, so with three outputs part 0 gets page 1 and part 2 gets page 3.
            int outDocumentsCount = baseOptions.Outputs.Count;
            var docs = new Document[outDocumentsCount];
            for (int i = 0; i < outDocumentsCount; i++)
            {
                var doc = new Document();
                doc.SetAssemblyInfo(AssemblyInfo.Splitter);
                doc.Pages.Add(document.Pages[i + 1]);
                docs[i] = doc;
            }

            return docs;
        }
    }
}
