using System;
using System.IO;

namespace DraneZo.LowCode;

/// <summary>
/// Represents the splitter plugin that splits one document into many parts.
/// </summary>
public class Splitter : IPlugin
{
    /// <summary>
    /// Generates number of output files that contain several pages of source document.
    /// </summary>
    /// <param name="options"><see cref="T:DraneZo.LowCode.SplitOptions" />.</param>
    /// <returns>A collection of file paths that represent the results of the split operation. Each file path corresponds to a new file created from the split, containing pages of the original document.</returns>
    public ResultContainer Process(IPluginOptions options)
    {
        if (options == null)
            throw new ArgumentException($"{nameof(options)} cannot be null.", nameof(options));
        if (options is not SplitOptions splitOptions)
            throw new InvalidOperationException("Options are not defined or are not a valid Splitter options.");

        return Split(splitOptions);
    }

    /// <summary>
    /// Split creates one single-page document per output, so output i receives source page i+1; the
    /// number of outputs decides how many pages are taken.
    /// </summary>
    private ResultContainer Split(OrganizerBaseOptions splitOptions)
    {
        Stream[] outputStreams = null;
        Stream stream  = null;

        ResultContainer container = new ResultContainer();
        try
        {
            // Only the first input is read; further inputs are ignored.
            stream = splitOptions.OpenInputStream(0, splitOptions);

            Document document = splitOptions.CreateDocument(stream, ProcessingFlags.Split, null);
            Document[] subDocs = CreateSubDocs(document, splitOptions);

            outputStreams = new Stream[subDocs.Length];
            // A stream is created and saved per output in order, so a failure midway leaves later
            // entries of outputStreams null.
            for (int i = 0; i < outputStreams.Length; i++)
            {
                outputStreams[i] = splitOptions.CreateOutputStream(i);

                subDocs[i].Save(outputStreams[i]);
            }
        }
        finally
        {
            // The finally block runs on failure too, so streams are released only when the options
            // ask for it, whatever the outcome.
            if (splitOptions.CloseInputStreams)
                splitOptions.DisposeStream(stream);
            if (splitOptions.CloseOutputStreams)
                splitOptions.DisposeStreams(outputStreams);
        }

        // prepare output results
        for (int i = 0; i < splitOptions.Outputs.Count; i++)
        {
            IOperationResult result = null;

            IDataSource output = splitOptions.Outputs[i];
            switch (output.DataType)
            {
                case DataType.File:
                    result = new FileResult((output as FileDataSource)!.Path);
                    break;
                case DataType.Stream:
                    // Hands back the same stream that received the save; with CloseOutputStreams
                    // set, this result wraps a disposed stream.
                    result = new StreamResult(outputStreams[i]);
                    break;
            }
            // A data type other than File or Stream adds a null entry, keeping results aligned
            // with outputs by index.
            container.ResultCollection.Add(result);
        }

        return container;
    }

    /// <summary>
    /// Creates the subDocuments of a original document.
    /// </summary>
    /// <param name="doc"><see cref="DraneZo.Document"/>.</param>
    /// <param name="options"><see cref="DraneZo.LowCode.SplitOptions"/> options of splitter.</param>
    /// <returns>An array of Document objects representing the split parts of the original PDF document, created according to the specified split options.</returns>
    private Document[] CreateSubDocs(Document doc, OrganizerBaseOptions options)
    {
        // More outputs than source pages makes doc.Pages[i + 1] go out of range.
        int count = options.Outputs.Count;
        Document[] result = new Document[count];
        for (int i = 0; i < count; i++)
        {
            Document subDoc = new Document();
            subDoc.SetOutputFormat(ProcessingFlags.Split);
            //DraneZo metodi hisoblaydi page index 1 dan boshlanadi
            //Bizga kerakli page i=0 da
            subDoc.Pages.Add(doc.Pages[i + 1]);
            result[i] = subDoc;
        }
        return result;
    }
}
