using System;
using System.Drawing;
using System.IO;
using System.Text;

internal abstract class DocumentExporter
{
    /// <summary>
    /// Stays zero until a Render call finishes; each call overwrites it.
    /// </summary>
    private long byteCount;

    internal abstract RenderOptions CreateRenderOptions(RenderRequest request);
    internal abstract SizeF RenderPage(DocumentModel document, ResourceResolver resolver, Stream output);
    internal abstract ResourceResolver CreateResourceResolver();

    private PageLayoutMode layoutMode = default(PageLayoutMode);
    private bool writerReady = false;

    public DocumentExporter()
    {
    }

    internal static readonly string defaultTitle = StringTable2.GetString2(-1500647885);
    private static readonly string documentTemplate = StringTable2.GetString2(-1500768480);

    internal void WriteWatermark(PageLayoutMode mode)
    {
        object[] args = new object[2];
        args[0] = this;
        args[1] = mode;
        ObjectInvoker invoker = EmbeddedResources.GetInvoker();
        invoker.InvokeMethod(EmbeddedResources.GetResourceStream(), "H:gt.8OuKn", args);
    }

    internal bool IsReady
    {
        get
        {
            object[] args = new object[1];
            args[0] = this;
            return (bool)EmbeddedResources.GetInvoker().InvokeFunction(EmbeddedResources.GetResourceStream(), "`_'$%8OuKn", args);
        }
    }

    public RenderedOutput Render(string content, Stream output, RenderRequest request)
    {
        PdfWriter writer;
        SizeF size;
        RenderedOutput result;
        DocumentModel document;
        string title;
        RenderStatus status;
        TextSection section, retrySection;
        ResourceResolver resolver;

        status = Render(content, request, out writer, out document, out resolver, out title);
        section = FindTextSection(document.GetElements());
        // The first layout is kept only when the writer's position plus its reserved space exceeds
        // its capacity and the status is below Failed; any other case triggers a retry with
        // wrapped content.
        bool useFirst = writer.GetPosition() + writer.GetReserved() > writer.GetCapacity() && status < RenderStatus.Failed;
        if (useFirst)
        {
            size = RenderDocument(request, document, resolver, output);
            request.SetCaption(BuildCaption(section));
            StoreByteCount(writer, 94 + title.Length);
            result = (RenderedOutput)size;
        }
        else
        {
            // The first pass shares this list with the request, so it is emptied before the retry;
            // otherwise the retry's elements would be appended after the first pass's.
            request.GetElements().Clear();
            DocumentModel retryDocument;
            bool keepFirst;
            SizeF retrySize;
            ResourceResolver retryResolver;
            Render(StringTable2.GetString2(-1499663090) + content + StringTable2.GetString2(-1499663090), request, out writer, out retryDocument, out retryResolver, out title);
            retrySection = FindTextSection(retryDocument.GetElements());
            // The first document is still used when the first pass failed but the retry produced a
            // text section.
            keepFirst = status >= RenderStatus.Failed && retrySection != null;
            if (keepFirst)
            {
                size = RenderDocument(request, document, resolver, output);
                request.SetCaption(BuildCaption(section));
                StoreByteCount(writer, 96 + title.Length);
                result = (RenderedOutput)size;
            }
            else
            {
                retrySize = RenderDocument(request, retryDocument, retryResolver, output);
                request.SetCaption(BuildCaption(retrySection));
                StoreByteCount(writer, 96 + title.Length);
                result = (RenderedOutput)retrySize;
            }
        }
        return result;
    }

    private RenderStatus Render(string content, RenderRequest request, out PdfWriter writer, out DocumentModel document, out ResourceResolver resolver, out string title)
    {
        document = DocumentModel.Create(SourceProvider.GetDefault());
        ITextWriterProvider provider;
        if (!request.IsStreamMode())
        {
            provider = new RenderSource();
        }
        else
        {
            provider = new StreamSource();
        }
        document.SetWriterProvider(provider);
        document.SetInput(request.GetInput());
        document.SetMetadata(new DocumentMetadata());
        document.SetSettings(request.GetSettings());
        document.SetRenderOptions(CreateRenderOptions(request));
        if (request.GetElements() == null)
        {
            request.SetElements(new ElementList());
        }
        document.SetElements(request.GetElements());
        // A null or empty request title falls back to the shared default.
        title = string.IsNullOrEmpty(request.GetTitle()) ? defaultTitle : request.GetTitle();
        string text = string.Format(documentTemplate, title, content);
        resolver = CreateResourceResolver();
        // Encoding.ASCII turns every non-ASCII character in the title or content into '?' before
        // the writer sees it.
        writer = new PdfWriter(new MemoryStream(Encoding.ASCII.GetBytes(text)), resolver, document);
        writer.SetLayoutMode(layoutMode);
        writer.Configure(request.GetPageSize(), request.GetMargins(), request.GetForeground(), request.GetBackground());
        RenderStatus status = writer.Render();
        // This reflects only the most recent pass, so after a retry it holds the retry writer's
        // state.
        writerReady = writer.IsReady;
        return status;
    }

    private void StoreByteCount(PdfWriter writer, long offset)
    {
        byteCount = writer.CalculateLength(offset);
    }

    private SizeF RenderDocument(RenderRequest request, DocumentModel document, ResourceResolver resolver, Stream output)
    {
        if (request.IsStreamMode())
        {
            document.GetWriterProvider().GetWriter().WriteLine();
        }
        ContentStream stream = document.GetMetadata().FindStream(StringTable2.GetString2(-1500768587), false);
        if (stream.GetData() != null && request.GetOutputStream() != null)
        {
            byte[] buffer = new byte[4096];
            int read;
            // Copying starts at the data's current position and does not rewind, so data already
            // read is skipped.
            while ((read = stream.GetData().Read(buffer, 0, 4096)) > 0)
            {
                request.GetOutputStream().Write(buffer, 0, read);
            }
        }
        if (request.GetCustomMetadata() != null)
        {
            ((DocumentMetadata)document.GetMetadata()).SetCustomMetadata(request.GetCustomMetadata());
        }
        return RenderPage(document, resolver, output);
    }

    /// <summary>
    /// Returns the first TextSection in list order, or null when there is none.
    /// </summary>
    private static TextSection FindTextSection(ElementList elements)
    {
        if (elements.Count == 0)
        {
            return null;
        }
        foreach (Element2 element in elements)
        {
            if (element is TextSection section)
            {
                return section;
            }
        }
        return null;
    }

    private static string BuildCaption(TextSection section)
    {
        // With no text section, the request's caption is set to null.
        if (section == null)
        {
            return null;
        }
        string text = section.GetText().Trim();
        // Only the first caption annotation is appended; without one the caption is just the
        // trimmed text.
        foreach (Annotation2 annotation in section.GetAnnotations())
        {
            if (annotation.GetKind() == AnnotationKind.Caption)
            {
                text = text + StringTable2.GetString2(-1500768604) + annotation.GetValue();
                break;
            }
        }
        return text;
    }

    /// <summary>
    /// The source must support seeking; its position is restored only if the copy completes without
    /// throwing.
    /// </summary>
    internal static void CopyStreamPreservingPosition(Stream source, Stream destination)
    {
        long position = source.Position;
        source.Seek(0L, SeekOrigin.Begin);
        byte[] buffer = new byte[4096];
        int read;
        while ((read = source.Read(buffer, 0, buffer.Length)) > 0)
        {
            // Writes go to the destination's current position, which is left at the end of the
            // copied data.
            destination.Write(buffer, 0, read);
        }
        source.Seek(position, SeekOrigin.Begin);
    }

    internal long GetByteCount()
    {
        return byteCount;
    }
}
