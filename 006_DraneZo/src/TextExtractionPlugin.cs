/*
 * Extracts the text of each input document, adds it with optional prompt messages to a request
 * that the btt object sends through the HttpClient, and writes the returned messages into a new
 * one-page document. ProcessAsync checks the options type, CreateRequest builds the ordered
 * message list, and ProcessDocumentAsync saves the result to the first output and also returns the
 * raw response. The synchronous Process is not supported. The client and cancellation token are
 * read when processing starts, so their setters must be called before that.
 */
using DraneZo;
using DraneZo.Plugins;
using DraneZo.Text;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

internal sealed class TextExtractionPlugin : IPlugin, IDisposable
{
    /// <summary>
    /// Created in the constructor; SetHttpClient can replace it before a request is made.
    /// </summary>
    private HttpClient httpClient;
    /// <summary>
    /// Starts as None, so requests cannot be cancelled unless SetCancellationToken is called first.
    /// </summary>
    private CancellationToken cancellationToken;

    public TextExtractionPlugin()
    {
        httpClient = new HttpClient();
        cancellationToken = CancellationToken.None;
    }

    /// <summary>
    /// A null options object throws ArgumentException, and options that are not dyc throw
    /// InvalidOperationException.
    /// </summary>
    public async Task<ResultContainer> ProcessAsync(IPluginOptions options)
    {
        if (options == null)
        {
            throw new ArgumentException(ResourceStrings.GetText(-924304180), ResourceStrings.GetText(-924580016));
        }
        if (!(options is dyc))
        {
            throw new InvalidOperationException(ResourceStrings.GetText(-924021949));
        }
        return await ProcessDocumentAsync(options as dyc);
    }

    public ResultContainer Process(IPluginOptions options)
    {
        throw new NotSupportedException();
    }

    public void SetCancellationToken(CancellationToken cancellationToken)
    {
        this.cancellationToken = cancellationToken;
    }

    internal void SetHttpClient(HttpClient httpClient)
    {
        this.httpClient = httpClient;
    }

    /// <summary>
    /// Only output 0 is written, and the response is added as an ObjectResult even when no output
    /// stream exists. The output stream is disposed afterwards unless output 0 was supplied as a
    /// Stream, so a caller's stream is left open.
    /// </summary>
    private async Task<ResultContainer> ProcessDocumentAsync(dyc options)
    {
        ResultContainer resultContainer = new ResultContainer();
        dal request = CreateRequest(options);
        aafx response = await new btt(options.bpit(), options.bpiv(), request, httpClient, cancellationToken).athq();
        Stream outputStream = options.afmq(0);
        try
        {
            if (outputStream != null)
            {
                using (Document document = CreateDocument(response.hjty))
                {
                    document.Save(outputStream);
                    AddResult(resultContainer, options, outputStream, 0);
                }
            }
        }
        finally
        {
            if (outputStream != null && options.Outputs[0].DataType != DataType.Stream)
            {
                outputStream.Dispose();
            }
        }
        resultContainer.ResultCollection.Add(new ObjectResult(response));
        return resultContainer;
    }

    /// <summary>
    /// Messages go in this order: a fixed system message and the bpix text as a user message (both
    /// only when bpix is non-empty), then the bpiz messages, then one user message per input
    /// document. The no-input check throws before any message is added.
    /// </summary>
    private dal CreateRequest(dyc options)
    {
        dal request = new dal
        {
            hjbn = options.bpjd(),
            hjbo = new List<mrt>()
        };
        if (HasNoInput(options))
        {
            throw new ArgumentException(ResourceStrings.GetText(-924021868));
        }
        if (!string.IsNullOrEmpty(options.bpix()))
        {
            request.hjbo.Add(new mrt
            {
                hjhp = iyh.System,
                hjho = ResourceStrings.GetText(-924021817)
            });
            request.hjbo.Add(new mrt
            {
                hjhp = iyh.User,
                hjho = options.bpix()
            });
        }
        request.hjbo.AddRange(options.bpiz());
        request.hjbo.AddRange(ExtractInputMessages(options));
        request.hjbp = options.bpjb();
        request.hjbq = options.bpjf();
        request.hjbr = options.bpjh();
        return request;
    }

    /// <summary>
    /// True only when there are no bpiz messages, bpix is empty and there are no input streams. For
    /// example, 0 messages, empty text and 1 stream gives false.
    /// </summary>
    private static bool HasNoInput(dyc options)
    {
        if (options.bpiz().Count == 0 && string.IsNullOrEmpty(options.bpix()))
        {
            return options.afmp().Length == 0;
        }
        return false;
    }

    /// <summary>
    /// Opens each input stream as a Document, applies gyiz, and turns its absorbed text into one
    /// user message; each Document is disposed after extraction.
    /// </summary>
    private IEnumerable<mrt> ExtractInputMessages(dyc options)
    {
        List<mrt> list = new List<mrt>();
        foreach (Stream item in options.afmp())
        {
            using (Document document = new Document(item))
            {
                document.gyiz(AssemblyInfo.Plugin);
                string value = ExtractText(document);
                list.Add(new mrt
                {
                    hjhp = iyh.User,
                    hjho = value
                });
            }
        }
        return list;
    }

    /// <summary>
    /// Each response item becomes a text fragment followed by an empty fragment on one page, so the
    /// items are separated by a blank paragraph.
    /// </summary>
    private Document CreateDocument(List<ukn> translations)
    {
        Document document = new Document();
        document.gyiz(AssemblyInfo.Plugin);
        Page page = document.Pages.Add();
        foreach (ukn translation in translations)
        {
            TextFragment child = new TextFragment(translation.hjqs.hjho);
            TextFragment child2 = new TextFragment(string.Empty);
            page.Paragraphs.Add(child);
            page.Paragraphs.Add(child2);
        }
        return document;
    }

    private string ExtractText(Document doc)
    {
        DraneZo.Text.TextAbsorber textAbsorber = new DraneZo.Text.TextAbsorber();
        textAbsorber.Visit(doc);
        return textAbsorber.Text;
    }

    /// <summary>
    /// A Path output is reported by its file path and a Stream output by the stream itself; for any
    /// other DataType the value stays null, and that null is added to the results.
    /// </summary>
    private static void AddResult(ResultContainer resultContainer, IOutputCollector options, Stream outputStream, int index)
    {
        IOperationResult value = null;
        IDataSource dataSource = options.Outputs[index];
        switch (dataSource.DataType)
        {
            case DataType.Path:
                value = new FileResult((dataSource as FileDataSource).Path);
                break;
            case DataType.Stream:
                value = new StreamResult(outputStream);
                break;
        }
        resultContainer.ResultCollection.Add(value);
    }

    public void Dispose()
    {
    }
}
