/*
 * Splits the first input document into one single-page document per output. Pages are taken in
 * order, with page i + 1 going to output i, and each one is saved into a stream created for that
 * output index. Afterwards a result is built per output: file outputs report their path and stream
 * outputs report the stream created for them.
 */
using System;

namespace DraneZo.LowCode
{
    public class Splitter : IPlugin
    {
        public ResultContainer Process(IPluginOptions options)
        {
            if (options == null)
            {
                throw new ArgumentException("options", nameof(options) );
            }
            else if (options is SplitOptions opts)
            {
                return ProcessSplit(options as SplitOptions);
            }

            throw new InvalidOperationException("Unexpected options type");
        }

        private ResultContainer ProcessSplit(OrganizerBaseOptions opts)
        {
            var result = new ResultContainer();

            System.IO.Stream inputStream = null;
            System.IO.Stream[] outputStreams = null;
             
            try
            {
                // Get input stream
                inputStream = opts.GetInputStreamAt(0, opts);

                // Open document
                Document doc = opts.LoadDocument(inputStream, ConversionMode2.Split, null);

                Document[] outputDocs = SplitToDocuments(doc, opts);

                outputStreams = new System.IO.Stream[outputDocs.Length];

                for (int i = 0; i < outputStreams.Length; i++)
                {
                    outputStreams[i] = opts.CreateOutputStream(i);
                    outputDocs[i].Save(outputStreams[i]);
                }
            }
            finally
            {
                // Runs even when loading or splitting fails. In that case outputStreams may still
                // be null, or only partly filled if a save failed.
                if (opts.CloseInputStreams)
                {
                    opts.DisposeStream(inputStream);
                }
                if (opts.CloseOutputStreams)
                {
                    opts.DisposeStreams(outputStreams);
                }
            }

            for (int i = 0; i < opts.Outputs.Count; i++)
            {
                IOperationResult operationResult = null;
                IDataSource output = opts.Outputs[i];

                switch (output.DataType)
                {
                    case DataType.File:
                        operationResult = new FileResult((output as FileDataSource).Path);
                        break;

                    case DataType.Stream:
                        operationResult = new StreamResult(outputStreams[i]);
                        break;
                }

                result.ResultCollection.Add(operationResult);
            }

            return result;
        }

        private Document[] SplitToDocuments(Document doc, OrganizerBaseOptions options)
        {
            // The output count sets how many pages are taken. With 3 outputs, pages 1, 2 and 3
            // become three documents and any fourth page is left out, so the document needs at
            // least as many pages as there are outputs.
            int num = options.Outputs.Count;
            Document[] array = new Document[num];
            for (int i = 0; i < num; i++)
            {
                var subDocument = new Document();
                subDocument.ActualFormat = ConversionMode2.Split;
                subDocument.Pages.Add(doc.Pages[i + 1]);
                array[i] = subDocument;
            }

            return array;
        }
    }
}
