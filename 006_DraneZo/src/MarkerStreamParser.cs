/*
 * Recognizes a tagged marker line at the current stream position and, when a handler is found,
 * passes the rest of the stream to a graph decoder. ReadBlock peeks at four bytes and then either
 * accepts a short marker, reads a whole tag line, or rewinds and declines. ReadHandlerId turns the
 * tag into a handler name and value, and ProcessHandler acts on that value.
 */
using System;
using System.IO;
using System.Text;

/// <summary>
/// Parses tagged markers from a stream.
/// </summary>
internal sealed class MarkerStreamParser : ResourceLoader9
{
    /// <summary>
    /// Initializes a new instance of the <see cref="MarkerStreamParser" /> class.
    /// </summary>
    public MarkerStreamParser() => Initialize();

    /// <summary>
    /// Initializes a new instance of the <see cref="MarkerStreamParser" /> class.
    /// </summary>
    /// <param name="options">The loader.</param>
    public MarkerStreamParser(DocumentLoader2 options)
        : base(options) => Initialize();


    private void Initialize()
    {
    }

    /// <inheritdoc/>
    public override bool ReadBlock(int level, Stream input)
    {
        int step;

        // Only level 64 is accepted; any other value throws before the stream is touched.
        if (level != 64)
        {
            throw new ArgumentException(StringDecoder2.GetString(1581201578));
        }
        StringBuilder url = new StringBuilder();
        long position = input.Position;
        try
        {
            // Reads at most four bytes; at end of stream the -1 is still appended as a char before
            // the loop stops.
            for (step = 0; step < 4 && level != -1; step++)
            {
                level = input.ReadByte();
                url.Append((char)level);
            }

            // A four-byte prefix that ends in a control character counts as a complete marker, and
            // nothing more is read.
            if (Char.IsControl(url[url.Length - 1]) && url.ToString().StartsWith(StringDecoder2.GetString(1581231410)))
            {
                return true;
            }

            if (url.ToString().Equals(StringDecoder2.GetString(1581202269)))
            {
                level = input.ReadByte();
                while (level != '\n' && level != '\r' && level != -1)
                {
                    url.Append((char)level);
                    level = input.ReadByte();
                }

                level = input.ReadByte();
                // Consumes one more byte so that a CR LF pair is used up whole; any other byte is
                // pushed back by seeking one position.
                if (level != '\n' && level != -1)
                {
                    input.Seek(-1, SeekOrigin.Current);
                }
            }
            else
            {
                // For an unknown prefix the original position is restored so that other parsers
                // can read the same bytes.
                input.Seek(position, SeekOrigin.Begin);
                return false;
            }
            if (url.Length < 5)
            {
                // not valid tag
                return false;
            }
            string handlerId = ReadHandlerId(url.ToString(), input);

            if (handlerId!= null)
            {
                ProcessHandler(handlerId, input);

                return true;
            }
        }
        catch (IOException exception)
        {
            HandleError(exception);
        }
        catch (UnauthorizedAccessException exception)
        {
            HandleError(exception);
        }

        // Also reached when no handler id is found or an I/O error was handled, so the block is
        // still reported as consumed.
        return true;
    }

    private string? ReadHandlerId(string tag, Stream input)
    {
        // Drops everything up to the first space; if only one word is left, there is no handler
        // and null is returned.
        string name = tag.Substring(tag.IndexOf(' ')+1).Trim();

        if (name.IndexOf(' ') == -1)
        {
            return null;
        }
        string s_name = name.Substring(0, name.IndexOf(' '));
        if (StringDecoder2.GetString(1581202262).Equals(s_name))
        {
            // For this keyword the name is cut from the keyword up to the '=', or to the end when
            // there is no '='.
            name = name.Substring(name.IndexOf(' '), (name.IndexOf('=', name.IndexOf(' ')) < 0 ? name.Length : name.IndexOf('=', name.IndexOf(' '))) - name.IndexOf(' ')).Trim();
        }
        else
        {
            name = s_name;
        }

        IBinaryData? tagDec = this.CreateHandler(name);
        
        if (tagDec != null)
        {
            this.__nffe9dc188f2578eaab895e81(tagDec, tag, input);
            // Only an AssignmentToken handler supplies a value; other handler types lead to null.
            return (tagDec as AssignmentToken)?.GetValue();
        }

        return null;
    }
    private bool ProcessHandler(string tag, Stream input)
    {
        // Only one specific tag value starts decoding; the result is true in every case and
        // ReadBlock ignores it.
        if (StringDecoder2.GetString(1581202280).Equals(tag))
        {
            // The editor variant depends on the current owner's type, and it becomes the owner
            // before the decoder reads the header and then the elements.
            ITableModel pathResource = this.host.GetWorker().GetOwner() is PageEditor
                ? new DocumentEditor(this.host.GetWorker())
                : new DocumentEditor2((ContentHandler)this.host.GetWorker());
            this.host.GetWorker().SetOwner(pathResource);
            
            GraphDecoder streamParser = new GraphDecoder(this.host);
            streamParser.ReadHeader(input);
            var result = GraphDecoder.CreateReader(input);
            streamParser.ReadElements(result);
        }
        return true;
    }
    internal override void RegisterTypes()
    {
        this.typeRegistry.Add(StringDecoder2.GetString(1581198610), typeof(PageCountSetting));
        this.typeRegistry.Add(StringDecoder2.GetString(1581198622), typeof(AssignmentToken));
    }
}
