using System;
using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Splits the pdf into one output document or several output documents equivalent to number of pages in the pdf
    /// </summary>
	public class Splitter : IPlugin
	{
        /// <summary>
        /// Splits the input document to specified output documents
        /// </summary>
        /// <param name="options">Splitting operation options contain inputs/outputs and page list for splitting</param>
        /// <returns>Returns <see cref="ResultContainer"/> that contains resulting output files or streams</returns>
        public ResultContainer Process(IPluginOptions options)
        {
            //check whether options is null, throw the exception
            if (options == null)
                throw new ArgumentException(ResourceStrings.OperationOptionsCouldBeNull, nameof(options));

            // Null options raise ArgumentException. Options of any type other than SplitOptions,
            // or a class derived from it, raise InvalidOperationException.
            if (options is SplitOptions)
                return Split(options as SplitOptions);
            else
                throw new InvalidOperationException(ResourceStrings.NotSupportedSplitOperation);
        }

        /// <summary>
        /// The function to split pdf and return appropriate result for specified options
        /// </summary>
        /// <param name="options">The options containing the splitting information</param>
        /// <returns>The container result containing list of resulting documents after splitting</returns>
        private ResultContainer Split(OrganizerBaseOptions options)
        {
            ResultContainer result = new ResultContainer();
            Stream inputStream = null;
            Stream[] outputStreams = null;
            Document[] splitDocs;
            try
            {
                //get input stream
                inputStream = options.GetInputStream(0, options);
                //create document 
                Document inputDoc = options.GetDocument(inputStream, DocumentAction.Split, null);
                //split documents 
                splitDocs = SplitDoc(inputDoc, options);
                // There is one output stream per split document, and SplitDoc makes one document
                // per output, so output i receives page i+1.
                outputStreams = new Stream[splitDocs.Length];
                for (int i = 0; i < outputStreams.Length; i++)
                {
                    outputStreams[i] = options.GetOutputStream(i);
                    splitDocs[i].Save(outputStreams[i]);
                }
            }
            finally
            {
                // This runs even when loading or saving throws. Whether the streams are closed is
                // left to the option flags.
                if (options.CloseInputStreams)
                    options.CloseStream(inputStream);
                if (options.CloseOutputStreams)
                    options.CloseStreams(outputStreams);
            }
            // Results follow the order of Outputs. A data type other than File or Stream adds a
            // null entry, so each result index still equals its output index.
            for (int i = 0; i < options.Outputs.Count; i++)
            {
                //create result
                IOperationResult res = null;
                IDataSource dataSource = options.Outputs[i];
                switch (dataSource.DataType)
                {
                    case DataType.File:
                        res = new FileResult((dataSource as FileDataSource).Path);
                        break;
                    case DataType.Stream:
                        // The result wraps the same stream the page was saved to. With
                        // CloseOutputStreams set, that stream has already been passed to
                        // CloseStreams.
                        res = new StreamResult(outputStreams[i]);
                        break;
                }
                // add result data
                result.ResultCollection.Add(res);
            }
            return result;
        }

        /// <summary>
        /// Splits document by specified options
        /// </summary>
        /// <param name="doc">The document to split</param>
        /// <param name="options">Split operation options; the count of outputs defines the count of resulting documents</param>
        /// <returns>Array of documents, one page each</returns>
        private Document[] SplitDoc(Document doc, OrganizerBaseOptions options)
        {
            // The output count sets how many documents are made. Pages are numbered from 1, so
            // output i takes page i+1, and more outputs than pages reaches past the last page.
            int count = options.Outputs.Count;
            Document[] splitted = new Document[count];
            for (int i = 0; i < count; i++)
            {
                Document document = new Document();
                // Each new document is tagged with the Split action before its page is added.
                document.IncreaseVersion(DocumentAction.Split);
                document.Pages.Add(doc.Pages[i + 1]);
                splitted[i] = document;
            }
            return splitted;
        }
    }
}
