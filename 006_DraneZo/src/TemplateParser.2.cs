/*
 * Parses text by running a state machine. Without a root node, Parse first trims surrounding
 * whitespace. If the text has a tab, line feed or carriage return, it drops every character
 * CharClassifier.IsLineControl flags. It then advances a CharReader2 one step at a time and passes
 * the reader and this parser to the current CharacterReferenceState's Process. States share the
 * parser's flags, the pooled text buffer and the current state through the internal accessors, and
 * can end the loop early with RequestStop or BeginResults. Otherwise the result is a one-element
 * list holding the root node.
 */
using System.Text;

/// <summary>
/// State driven parser turning text into a list of nodes
/// </summary>
internal sealed class TemplateParser : ResolverBase5
{
    private CharacterReferenceState initialState;
    private ParseNode2 baseNode;
    private ParseNode2 rootNode;
    private Encoding encoding;
    private bool keepWhitespace;
    private bool inQuotes;
    private bool escaped;
    private bool inComment;
    private bool pendingSeparator;
    private CharacterReferenceState state;
    /// <summary>
    /// Taken from StringBuilderPool when Parse starts and returned in its finally block, so the
    /// buffer methods below only work while a parse is running.
    /// </summary>
    private StringBuilder buffer;
    /// <summary>
    /// Checked after every Process call; once set, Parse returns results as they stand, which is
    /// null if only RequestStop was called in that run.
    /// </summary>
    private bool stopRequested;
    private NodeList7<ParseNode2> results;

    internal CharacterReferenceState GetInitialState()
    {
        return this.initialState;
    }

    private void SetInitialState(CharacterReferenceState value)
    {
        this.initialState = value;
    }

    internal ParseNode2 GetBaseNode()
    {
        return this.baseNode;
    }

    private void SetBaseNode(ParseNode2 value)
    {
        this.baseNode = value;
    }

    internal ParseNode2 GetRootNode()
    {
        return this.rootNode;
    }

    private void SetRootNode(ParseNode2 value)
    {
        this.rootNode = value;
    }

    internal Encoding GetEncoding()
    {
        return this.encoding;
    }

    internal void SetEncoding(Encoding value)
    {
        this.encoding = value;
    }

    internal bool GetKeepWhitespace()
    {
        return this.keepWhitespace;
    }

    internal void SetKeepWhitespace(bool value)
    {
        this.keepWhitespace = value;
    }

    internal bool GetInQuotes()
    {
        return this.inQuotes;
    }

    internal void SetInQuotes(bool value)
    {
        this.inQuotes = value;
    }

    internal bool GetEscaped()
    {
        return this.escaped;
    }

    internal void SetEscaped(bool value)
    {
        this.escaped = value;
    }

    internal bool GetInComment()
    {
        return this.inComment;
    }

    internal void SetInComment(bool value)
    {
        this.inComment = value;
    }

    internal bool GetPendingSeparator()
    {
        return this.pendingSeparator;
    }

    internal void SetPendingSeparator(bool value)
    {
        this.pendingSeparator = value;
    }

    internal void SetState(CharacterReferenceState value)
    {
        this.state = value;
    }

    internal bool IsBufferEmpty()
    {
        return this.buffer.Length == 0;
    }

    internal void PrependText(string text)
    {
        this.buffer.Insert(0, text);
    }

    internal void WriteTo(CharReader2 reader)
    {
        WriteTo(reader, false);
    }

    /// <summary>
    /// The buffer is handed to the reader as is, so what Emit does with its contents and the force
    /// flag decides what the buffer holds afterwards.
    /// </summary>
    internal void WriteTo(CharReader2 reader, bool force)
    {
        reader.Emit(this.buffer, force);
    }

    internal void AppendText(string text)
    {
        this.buffer.Append(text);
    }

    internal void ClearBuffer()
    {
        this.buffer.Length = 0;
    }

    internal string GetBufferText()
    {
        return this.buffer.ToString();
    }

    /// <summary>
    /// The index must be below the buffer's current length, or the StringBuilder indexer throws.
    /// </summary>
    internal void SetCharAt(int index, char value)
    {
        this.buffer[index] = value;
    }

    /// <summary>
    /// Starts a fresh result list and stops the current parse
    /// </summary>
    internal void BeginResults()
    {
        // Replaces any earlier list with an empty one, and Parse returns this list as soon as the
        // current Process call finishes.
        this.results = new NodeList7<ParseNode2>();
        this.stopRequested = true;
    }

    /// <summary>
    /// Stops the current parse
    /// </summary>
    internal void RequestStop()
    {
        this.stopRequested = true;
    }

    public NodeList7<ParseNode2> Parse(string text)
    {
        return Parse(text, (ParseNode2)null);
    }

    public NodeList7<ParseNode2> Parse(string text, ParseNode2 baseNode)
    {
        return Parse(text, baseNode, (Encoding)null);
    }

    public NodeList7<ParseNode2> Parse(string text, ParseNode2 baseNode, Encoding encoding)
    {
        return Parse(text, baseNode, encoding, (ParseNode2)null);
    }

    public NodeList7<ParseNode2> Parse(string text, ParseNode2 baseNode, Encoding encoding, ParseNode2 rootNode)
    {
        return Parse(text, baseNode, encoding, rootNode, (CharacterReferenceState)null);
    }

    /// <summary>
    /// Parses the text into a list of nodes
    /// </summary>
    /// <param name="text">The text to parse</param>
    /// <param name="baseNode">The base node</param>
    /// <param name="encoding">The encoding to use, or null for the default one</param>
    /// <param name="rootNode">The root node, or null to create one and trim the text</param>
    /// <param name="initialState">The state to start in, or null for the default one</param>
    /// <returns>The parsed nodes</returns>
    public NodeList7<ParseNode2> Parse(string text, ParseNode2 baseNode, Encoding encoding, ParseNode2 rootNode, CharacterReferenceState initialState)
    {
        SetInitialState(initialState);
        SetBaseNode(baseNode);
        if (rootNode == null)
        {
            SetRootNode(new ParseNode2());
            // Trim example: for "  ab " (length 5), start stops at 2 and end moves from 4 to 3,
            // giving Substring(2, 2) = "ab". All-whitespace text leaves start equal to the length,
            // skips the end loop and becomes empty.
            int start = 0;
            int end = text.Length - 1;
            while (start < text.Length && CharClassifier.IsWhitespace(text[start]))
            {
                start++;
            }
            if (start != text.Length)
            {
                while (end > -1 && CharClassifier.IsWhitespace(text[end]))
                {
                    end--;
                }
            }
            // Empty input gives end = -1, which equals Length - 1, so nothing changes and no
            // warning is added.
            if (start > 0 || end != text.Length - 1)
            {
                text = start == text.Length ? string.Empty : text.Substring(start, end - start + 1);
                AddWarning(StringTable5.Lookup(-845064095));
            }
        }
        else
        {
            SetRootNode(rootNode);
        }

        // The check is only for these three characters, but the removal loop uses IsLineControl,
        // which decides what is actually dropped.
        if (text.IndexOfAny(new char[] { '\t', '\n', '\r' }) != -1)
        {
            AddWarning(StringTable5.Lookup(-845064095));
            StringBuilder builder = new StringBuilder();
            for (int index = 0; index < text.Length; index++)
            {
                if (!CharClassifier.IsLineControl(text[index]))
                {
                    builder.Append(text[index]);
                }
            }
            text = builder.ToString();
        }

        CharReader2 reader = new CharReader2(text);
        // With a null initialState the machine starts in Data, while the field keeps the null that
        // was passed.
        this.state = initialState ?? CharacterReferenceState.Data;
        SetEncoding(encoding == null ? EncodingFactory.GetDefault() : EncodingFactory.Create(encoding));
        this.buffer = StringBuilderPool.Acquire();
        SetKeepWhitespace(false);
        SetInQuotes(false);
        SetEscaped(false);
        SetInComment(false);
        SetPendingSeparator(false);
        // Every per-parse flag, along with the stop request and result list, is reset here, so one
        // parser instance can run Parse again without leftovers from an earlier run.
        this.stopRequested = false;
        this.results = null;
        reader.Reset();
        try
        {
            // The loop body runs before IsAtEnd is tested, so even empty text gets one MoveNext
            // and one Process call.
            do
            {
                reader.MoveNext();
                this.state.Process(this, reader);
                if (this.stopRequested)
                {
                    return this.results;
                }
            }
            while (!reader.IsAtEnd());
        }
        finally
        {
            // The finally block also runs on the early return and when a state throws, so the
            // pooled buffer is always released.
            StringBuilderPool.Release(this.buffer);
        }
        return new NodeList7<ParseNode2>(GetRootNode());
    }
}
