/*
 * Gathers plain text from in-memory text documents, in-memory PDFs and file paths into one
 * ConcurrentBag of TextDocument, then maps each to a chat message. Text documents are copied on a
 * worker thread, and each PDF or file is converted on its own Task.Run. All of these add to the
 * shared bag, so the result does not follow the input order.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using DraneZo.AI;
using Document = DraneZo.Document;

internal static class DocumentLoader6
{
    internal static async Task<IEnumerable<ChatMessage>> GetChatMessagesAsync(
        DocumentCollection documents,
        CancellationToken? cancellationToken)
    {
        var allDocuments = new ConcurrentBag<TextDocument>();
        // With no token given, a default token is used, and it never signals cancellation.
        // Task.Run only uses the token to skip tasks that have not started; running conversions
        // are not interrupted.
        var token = cancellationToken ?? new CancellationToken();

        // convert text documents
        await Task.Run(() => ConvertTextDocuments(documents.TextDocuments, allDocuments), token).ConfigureAwait(false);

        // convert pdf documents
        await ConvertPdfDocuments(
            new List<PdfDocument>(documents.PdfDocuments),
            allDocuments,
            token).ConfigureAwait(false);

        // convert file paths to text documents
        List<string> pdfPaths = new();
        await ConvertFilePaths(pdfPaths, allDocuments, token).ConfigureAwait(false);

        // Select is lazy, so the chat messages are created each time the result is enumerated, not
        // here.
        return allDocuments.Select(c => c.ToChatMessage());
    }

    private static void ConvertTextDocuments(
        IEnumerable<TextDocument> inputTextDocuments,
        ConcurrentBag<TextDocument> outputTextDocuments)
    {
        foreach (var textDocument in inputTextDocuments)
        {
            outputTextDocuments.Add(textDocument);
        }
    }

    private static async Task ConvertPdfDocuments(
        IEnumerable<PdfDocument> inputPdfDocuments,
        ConcurrentBag<TextDocument> outputTextDocuments,
        CancellationToken cancellationToken)
    {
        // ToList starts every PDF conversion before WhenAll waits; if any conversion fails,
        // awaiting rethrows a failure.
        var loadingTasks = inputPdfDocuments
            .Select(pdfDocument => Task.Run(() => ConvertPdfDocument(
                pdfDocument,
                outputTextDocuments),
                cancellationToken))
            .ToList();
        await Task.WhenAll(loadingTasks).ConfigureAwait(false);
    }

    private static async Task ConvertFilePaths(
        IEnumerable<string> filePaths,
        ConcurrentBag<TextDocument> outputTextDocuments,
        CancellationToken cancellationToken)
    {
        var loadingTasks = new List<Task>();
        foreach (var filePath in filePaths)
        {
            // The extension checks are case-sensitive ordinal comparisons, so a path ending in
            // .PDF or .TXT falls to the error branch.
            if (string.Equals(Path.GetExtension(filePath), ".pdf"))
            {
                loadingTasks.Add(Task.Run(() => ConvertPdfDocument(
                    filePath,
                    outputTextDocuments),
                    cancellationToken));
            }
            else if (string.Equals(Path.GetExtension(filePath), ".txt"))
            {
                loadingTasks.Add(Task.Run(() => ConvertTextFile(
                    filePath,
                    outputTextDocuments),
                    cancellationToken));
            }
            else
            {
                throw new AICopilotException(TextFormatter5.FormatEnclosed(filePath));
            }
        }

        await Task.WhenAll(loadingTasks).ConfigureAwait(false);
    }

    private static void ConvertTextFile(
        string filePath,
        ConcurrentBag<TextDocument> outputTextDocuments)
    {
        var text = File.ReadAllText(filePath);
        // The file name, without its directory, becomes the document name.
        outputTextDocuments.Add(new TextDocument
        {
            Name = Path.GetFileName(filePath),
            Content = text
        });
    }

    private static void ConvertPdfDocument(
        PdfDocument pdfDocument,
        ConcurrentBag<TextDocument> outputTextDocuments)
    {
        var content = PdfDocumentHelper.ExtractText(pdfDocument.Document);
        outputTextDocuments.Add(new TextDocument
        {
            Name = pdfDocument.Name,
            Content = content
        });
    }

    private static void ConvertPdfDocument(
        string filePath,
        ConcurrentBag<TextDocument> outputTextDocuments)
    {
        // The document is disposed when the method returns, after its text has been extracted.
        using var pdfDocument = new Document(filePath);
        var content = PdfDocumentHelper.ExtractText(pdfDocument);
        outputTextDocuments.Add(new TextDocument
        {
            Name = Path.GetFileName(filePath),
            Content = content
        });
    }
}
