/*
 * Splits one input document into several single-page documents, one for each configured output.
 * Process checks the options type and passes SplitOptions to ProcessSplit. ProcessSplit opens
 * input stream 0 and loads the document. HandleSplit then copies page i+1 into new document i, and
 * ProcessSplit saves each one to output stream i. The finally block closes streams according to
 * the options' close flags, and then one result is collected for each output.
 */
using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// A splitter plugin.
    /// </summary>
    public class Splitter : IPlugin
    {
        /// <summary>
        /// Process the operation.
        /// </summary>
        /// <param name="options">The base options.</param>
        /// <returns>The operation result.</returns>
        public ResultContainer Process(IPluginOptions options)
        {
            // Without this check a null would fail the type test below and surface as an
            // invalid-options error instead of an argument error.
            if (options == null)
            {
                throw new System.ArgumentException(ResourceStrings.ArgumentCantBeNull, ResourceStrings.Options);
            }

            if (options is SplitOptions)
            {
                return ProcessSplit(options as SplitOptions);
            }

            throw new System.InvalidOperationException(ResourceStrings.InvalidPluginOptions);
        }

        private ResultContainer ProcessSplit(OrganizerBaseOptions options)
        {
            var resultContainer = new ResultContainer();

            // Declared outside the try so the finally block can reach them; they stay null if a
            // failure comes before assignment.
            Stream inputStream = null;
            Stream[] outputStreams = null;

            Document[] documents;
            try
            {
                inputStream = options.GetInputStream(0, options);
                var document = options.LoadDocument(inputStream, DocumentProcessingMode.Splitter, null);
                documents = HandleSplit(document, options);

                // HandleSplit makes one document per output, so index i of documents, streams and
                // Outputs all refer to the same split part.
                outputStreams = new Stream[documents.Length];
                for (var i = 0; i < outputStreams.Length; i++)
                {
                    outputStreams[i] = options.GetOutputStream(i);
                    documents[i].Save(outputStreams[i]);
                }
            }
            finally
            {
                // Runs whether loading, splitting or saving succeeded or threw.
                if (options.CloseInputStreams)
                {
                    options.CloseInputStream(inputStream);
                }

                if (options.CloseOutputStreams)
                {
                    options.CloseOutputStream(outputStreams);
                }
            }

            // Results follow Outputs order, so result i describes the part holding page i+1.
            for (var i = 0; i < options.Outputs.Count; i++)
            {
                IOperationResult result = null;
                var targetDataSource = options.Outputs[i];

                // Any data type other than File or Stream leaves result null, and the null is
                // still added so positions stay aligned.
                switch (targetDataSource.DataType)
                {
                    case DataType.File:
                        result = new FileResult((targetDataSource as FileDataSource).Path);
                        break;
                    case DataType.Stream:
                        result = new StreamResult(outputStreams[i]);
                        break;
                }

                resultContainer.ResultCollection.Add(result);
            }

            return resultContainer;
        }

        private Document[] HandleSplit(Document document, OrganizerBaseOptions options)
        {
            // For example, 3 outputs on a 5-page document give documents holding pages 1, 2 and 3,
            // and pages 4 and 5 are not written.
            int count = options.Outputs.Count;
            Document[] documents = new Document[count];

            for (int i = 0; i < count; i++)
            {
                var currentDoc = new Document();
                currentDoc.SetProcessingMode(DocumentProcessingMode.Splitter);
                currentDoc.Pages.Add(document.Pages[i + 1]);

                documents[i] = currentDoc;
            }

            return documents;
        }
    }
}
