/*
 * Splits the first input PDF into one-page documents, one per configured output, where output i
 * receives page i + 1. Process accepts only SplitOptions and passes them to Split. Split loads the
 * document and has GetDocuments build the per-page documents. It saves each one to its output
 * stream, closes streams as the options request, then reports one result per output in output
 * order.
 */
using DraneZo.Text;
using System;

namespace DraneZo.LowCode;

/// <summary>
/// Provides splitting operations
/// </summary>
public class Splitter : IPlugin
{
    /// <summary>
    /// Executes split operation
    /// </summary>
    /// <param name="options">Split options</param>
    /// <returns><see cref="ResultContainer"/> instance containing <see cref="FileResult"/> items</returns>
    /// <exception cref="ArgumentException"><see cref="SplitOptions.Inputs"/> is empty. Consider adding at least one input</exception>
    public ResultContainer Process(IPluginOptions options)
    {
        // A null argument raises ArgumentException; any type other than SplitOptions falls through
        // to InvalidOperationException.
        if (options == null) throw new ArgumentException(ExceptionMessages.ConsiderAddingInput, nameof(options));
        if (options is SplitOptions splitOptions)
            return Split(options as SplitOptions);

        throw new InvalidOperationException(ExceptionMessages.InvalidOptions);
    }

    private ResultContainer Split(OrganizerBaseOptions options)
    {
        ResultContainer result = new ResultContainer();
        // Initialize input
        System.IO.Stream input = null;
        System.IO.Stream[] outputArray = null;
        try
        {
            // Only input 0 is read; any further inputs are ignored.
            input = options.GetInputOrThrow(0, options);

            Document document = options.GetDocument(input, CacheEntry.DocLevelAccessPrivilege, null);
            Document[] documents = GetDocuments(document, options);

            outputArray = new System.IO.Stream[documents.Length];
            for (int i = 0; i < outputArray.Length; i++)
            {
                outputArray[i] = options.GetOutputOrThrow(i);
                documents[i].Save(outputArray[i]);
            }
        }
        finally
        {
            // This block runs even when loading or saving throws, so streams are closed according
            // to the flags in both cases.
            if (options.CloseInputStreams)
                options.CloseInput(input);

            if (options.CloseOutputStreams)
                options.CloseOutputs(outputArray);
        }

        for (int i = 0; i < options.Outputs.Count; i++)
        {
            IOperationResult item = null;

            IDataSource source = options.Outputs[i];
            // A File output reports its path and a Stream output reports the stream written at the
            // same index; for any other data type item stays null and null is added to the
            // results.
            switch (source.DataType)
            {
                case DataType.File:
                    item = new FileResult((source as FileDataSource).Path);
                    break;
                case DataType.Stream:
                    item = new StreamResult(outputArray[i]);
                    break;
            }
            result.ResultCollection.Add(item);
        }

        return result;
    }

    private Document[] GetDocuments(Document input, OrganizerBaseOptions options)
    {
        int size = options.Outputs.Count;
        var documents = new Document[size];

        for (int i = 0; i < size; i++)
        {
            Document item = new Document();
            item.GetValidationService(CacheEntry.DocLevelAccessPrivilege);
            // Pages are indexed from 1, so with three outputs the new documents hold input pages
            // 1, 2 and 3.
            item.Pages.Add(input.Pages[i + 1]);

            documents[i] = item;
        }

        return documents;
    }
}
