/*
 * Turns a source string into rendered output through abstract data-source, layout and content
 * steps. Prepare builds a document with a text output, a collection, a data source and a node
 * list, formats the source into a template and runs a Renderer2 over it. Render copies one named
 * archive entry to an optional stream and then calls RenderContent. Generate then puts a title on
 * the options, taken from the first HeaderNode in the document's node list, and records a byte
 * length from the renderer.
 */
using System.Drawing;
using System.IO;
using System.Text;

internal abstract class ReportGenerator
{
    private long byteLength;

    private static readonly string template = StringTable5.Lookup(-843656372);

    private BindFlags bindFlags;

    private bool completed;

    internal abstract LayoutResult CreateDataSource(Options2 options);

    internal abstract SizeF RenderContent(Document7 document, GraphicElement3 layout, Stream output);

    internal abstract GraphicElement3 CreateLayout();

    /// <summary>
    /// Forwards this generator and the flags to the ScriptHost3 engine together with its resource
    /// stream; HasContent reads its value the same way.
    /// </summary>
    internal void WriteLog(BindFlags flags)
    {
        object[] array = new object[2] { this, flags };
        ScriptHost3.GetEngine().acfq(ScriptHost3.GetResourceStream(), "0#b`F`Pfe&", array);
    }

    internal bool HasContent
    {
        get
        {
            object[] array = new object[1] { this };
            return (bool)ScriptHost3.GetEngine().acmn(ScriptHost3.GetResourceStream(), "K#PXE`Pfe'", array);
        }
    }

    public SizeF Generate(string source, Stream output, Options2 options)
    {
        Prepare(source, options, out var renderer, out var document, out var layout);
        SizeF result = Render(options, document, layout, output);
        options.bsyh(BuildTitle(FindHeader(document.ctjv())));
        // The extra length passed to the renderer is 94 plus the prefix length, so a 6-character
        // prefix gives 100 and a null prefix counts as 0.
        UpdateByteLength(renderer, 94 + (options.bsxw() ?? string.Empty).Length);
        return result;
    }

    private void Prepare(string source, Options2 options, out Renderer2 renderer, out Document7 document, out GraphicElement3 layout)
    {
        ITextOutput textOutput = null;
        document = Document7.ctkb(ScopeState.CreateCurrent());
        // When bsye is true a console writer becomes the document's text output; otherwise a
        // MemoryPool takes the output.
        if (options.bsye())
        {
            ConsoleWriterProvider provider = new ConsoleWriterProvider();
            textOutput = provider;
        }
        else
        {
            MemoryPool pool = new MemoryPool();
            textOutput = pool;
        }

        document.ctiu(textOutput);
        document.ctiz(new Collection2());
        document.ctjb(options.bsyi());
        document.ctjh(CreateDataSource(options));
        // A missing node list is created on the options before it is handed to the document.
        if (options.bsyk() == null)
        {
            options.bsyl(new NodeList5());
        }

        document.ctjw(options.bsyk());
        string prefix = ((string.IsNullOrEmpty(options.bsxw()) ? string.Empty : options.bsxw()) ?? "");
        string s = string.Format(template, prefix, source);
        layout = CreateLayout();
        // The formatted text is encoded as ASCII, so any non-ASCII character in the prefix or
        // source becomes '?'.
        renderer = new Renderer2(new MemoryStream(Encoding.ASCII.GetBytes(s)), layout, document);
        renderer.ggwh(bindFlags);
        renderer.__n73d2bc62833862bbec9d9b19(options.bsxy(), options.bsyo(), Color.Black, options.bsya());
        renderer.__nc50fbf9e307a491c4820a47f();
        // Stores renderer.hmcp after the renderer has run.
        completed = renderer.hmcp;
    }

    private void UpdateByteLength(Renderer2 renderer, long extra)
    {
        byteLength = renderer.__necee5d96d097ad70040c7b33(extra);
    }

    private SizeF Render(Options2 options, Document7 document, GraphicElement3 layout, Stream output)
    {
        if (options.bsye())
        {
            document.ctit().GetWriter().WriteLine();
        }

        ArchiveEntry entry = document.ctiy().__n6a6fc07f2824decb60dccba8(StringTable5.Lookup(-843656391));
        if (entry.gugq() != null && options.bsyc() != null)
        {
            // Copies the entry stream to the bsyc stream in 4096-byte blocks until Read returns 0;
            // nothing is copied when either of them is null.
            byte[] array = new byte[4096];
            int count;
            while (true)
            {
                int num = entry.gugq().Read(array, 0, 4096);
                count = num;
                if (num <= 0)
                {
                    break;
                }

                options.bsyc().Write(array, 0, count);
            }
        }

        if (options.bsym() != null)
        {
            ((Collection2)document.ctiy()).cbxe(options.bsym());
        }

        return RenderContent(document, layout, output);
    }

    private static HeaderNode FindHeader(NodeList5 nodes)
    {
        if (nodes.Count == 0)
        {
            return null;
        }

        foreach (Element2 item in nodes)
        {
            if (item is HeaderNode header)
            {
                return header;
            }
        }

        return null;
    }

    private static string BuildTitle(HeaderNode header)
    {
        if (header == null)
        {
            return null;
        }

        // The title is the header's trimmed text followed by a looked-up separator and the text of
        // the first Caption item, if there is one.
        string text = header.hawo().Trim();
        foreach (LineSink item in header.dhct())
        {
            if (item.fzdh() == Action2.Caption)
            {
                text = text + StringTable5.Lookup(-843656248) + item.fzdd();
                break;
            }
        }

        return text;
    }

    internal long GetByteLength()
    {
        return byteLength;
    }
}
