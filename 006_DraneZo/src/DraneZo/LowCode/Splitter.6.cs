/*
 * Splits one source document into single-page documents, one per configured output, and returns
 * one result per output. Process accepts only SplitOptions and passes them to Split. Split opens
 * the input stream, loads the source, builds the clones through CreateClonedDocuments, and saves
 * clone i to output stream i. The finally block closes input and output streams only when the
 * options ask for it, so a failure part-way through still releases them. Each output then gets a
 * FileResult with its path or a StreamResult wrapping the matching output stream.
 */
using System;
using System.IO;
using DraneZo.Devices;

namespace DraneZo.LowCode
{
    public class Splitter : IPlugin
    {
        public ResultContainer Process(IPluginOptions options)
        {
            if (options == null) throw new ArgumentException("The options is null.", "options");
            if (options is SplitOptions) return Split((SplitOptions) options);
            throw new InvalidOperationException("The options is wrong.");
        }

        /// <summary>
        /// Declared on OrganizerBaseOptions, so the stream, document and output helpers it calls
        /// come from that base type.
        /// </summary>
        private ResultContainer Split(OrganizerBaseOptions pluginOptions)
        {
            var handler = new ResultContainer();
            
            Document[] clones;
            Stream[] outStreams = null;
            Stream inStream = null;
            try
            {
                inStream = pluginOptions.CreateInStream(0, pluginOptions);
                var doc = pluginOptions.CreateSourceDocument(inStream, DocumentOption.Splitter, null);
                // One clone is built per output, so the outStreams array and the Outputs list have
                // the same length and share indexes.
                clones = CreateClonedDocuments(doc, pluginOptions);
                 outStreams = new Stream[clones.Length];
                for (int pageNumber = 0; pageNumber < outStreams.Length; pageNumber++)
                {
                    outStreams[pageNumber] = pluginOptions.CreateOutStream(pageNumber);
                    clones[pageNumber].Save(outStreams[pageNumber]);
                }
            }
            finally
            {
                if (pluginOptions.CloseInputStreams) pluginOptions.CloseInStreams(inStream);
                if (pluginOptions.CloseOutputStreams) pluginOptions.CloseOutStreams(outStreams);
            }
            
            // idx lines up with outStreams because both come from Outputs.Count. A DataType that
            // is neither File nor Stream leaves a null entry, which keeps result positions matched
            // to outputs.
            for (int idx = 0; idx < pluginOptions.Outputs.Count; idx++)
            {
                IOperationResult operationResult = null;
                var saveTarget = pluginOptions.Outputs[idx];
                switch (saveTarget.DataType)
                {
                    case DataType.File:
                        operationResult = new FileResult(((FileDataSource) saveTarget).Path);
                        break;
                    case DataType.Stream:
                        operationResult = new StreamResult(outStreams[idx]);
                        break;
                }

                handler.ResultCollection.Add(operationResult);
            }

            return handler;
        }

        private Document[] CreateClonedDocuments(Document doc, OrganizerBaseOptions pluginOptions)
        {
            var countOfOuts = pluginOptions.Outputs.Count;
            var clones = new Document[countOfOuts];
            for (int pageNumber = 0; pageNumber < countOfOuts; pageNumber++)
            {
                var clonedDoc = new Document();
                clonedDoc.SetDocumentOption(DocumentOption.Splitter);
                // Source pages are indexed from one here: output 0 takes page 1, output 1 takes
                // page 2, and so on.
                clonedDoc.Pages.Add(doc.Pages[pageNumber + 1]);
                clones[pageNumber] = clonedDoc;
            }
            
            return clones;
        }
    }
}
