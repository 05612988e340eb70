/*
 * Turns one PDF into several single-page documents, one for each configured output, where output i
 * receives page i+1 of the source. Process accepts only SplitOptions and hands them to
 * processSplit. That method opens input 0, loads the document, and builds the per-output documents
 * through getOutputDocuments. It saves each document to the stream that GetOutputStream returns
 * for the same index, then closes the streams as the flags request. Finally it reports one result
 * per output, in output order.
 */
using System;
using System.IO;

namespace DraneZo.Plugins
{
    /// <summary>
    /// Main class for PDF Splitter (Organizer) plugin.
    /// </summary>
    public class Splitter: IPlugin
    {
        /// <summary>
        /// Process splitter options.
        /// </summary>
        /// <param name="options">Splitter.</param>
        /// <returns>Plugin result.</returns>
        public ResultContainer Process(IPluginOptions options)
        {
            if (options == null)
            {
                throw new ArgumentException("Options are incorrect.", "options");
            }

            if (options is SplitOptions)
            {
                return processSplit(options as SplitOptions);
            }

            throw new InvalidOperationException("Unknown options.");
        }

        private ResultContainer processSplit(OrganizerBaseOptions options)
        {
            var rc = new ResultContainer();

            Stream inputData = null;
            Stream[] outputStreams = null;
            try
            {
                // Only input index 0 is opened, so any other inputs in the options are not read
                // here.
                inputData = options.GetInputStream(0, options);

                var document = options.GetDocument(inputData, DocumentFlags.Splitter, null);
                var outputDocuments = getOutputDocuments(document, options);

                outputStreams = new Stream[outputDocuments.Length];

                for (int i = 0; i < outputStreams.Length; i++)
                {
                    outputStreams[i] = options.GetOutputStream(i);
                    outputDocuments[i].Save(outputStreams[i]);
                }
            }
            finally
            {
                // This block runs even when loading or saving throws, so the streams are handed to
                // CloseStream per the flags before the exception propagates.
                if (options.CloseInputStreams)
                {
                    options.CloseStream(inputData);
                }
                if (options.CloseOutputStreams)
                {
                    options.CloseStream(outputStreams);
                }
            }

            // Outputs and outputStreams share one index, so result i describes output i. A Stream
            // result wraps the same stream instance that was passed to CloseStream above when
            // CloseOutputStreams is set.
            for (var i = 0; i < options.Outputs.Count; i++)
            {
                IOperationResult result = null;
                var output = options.Outputs[i];
                switch (output.DataType)
                {
                    case DataType.File:
                        result = new FileResult((output as FileDataSource).Path);
                        break;
                    case DataType.Stream:
                        result = new StreamResult(outputStreams[i]);
                        break;
                }

                rc.ResultCollection.Add(result);
            }

            return rc;
        }

        private Document[] getOutputDocuments(Document document, OrganizerBaseOptions options)
        {
            var count = options.Outputs.Count;
            var outputDocuments = new Document[count];
            for (int i = 0; i < count; i++)
            {
                var item = new Document();
                item.SetLicense(DocumentFlags.Splitter);
                // Source pages are numbered from 1. Output 0 gets page 1 and output 1 gets page 2,
                // so three outputs take pages 1 to 3.
                item.Pages.Add(document.Pages[i + 1]);
                outputDocuments[i] = item;
            }
            return outputDocuments;
        }
    }
}
