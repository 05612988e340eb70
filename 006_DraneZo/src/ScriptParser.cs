/*
 * Reads a script source and turns it into a list of ParseResult items by sending each command to a
 * handler chosen by longest prefix. ReadAll opens the input with OpenSource and fills lineBuffer
 * one chunk at a time through ReadLines. It then sends every line through ProcessLine, which runs
 * UnescapePercent, HandleGroupBoundaries, the pending-text steps and ProcessText. ProcessText
 * expands aliases with SplitWords and hands each piece to DispatchCommand, which uses FindHandler.
 * The steps share lineBuffer, pendingText, items, context and the mode flags. WriteOpen,
 * WriteClose and WriteMarker work only before ReadAll sets reading, and CloseInput releases a
 * stream only if OpenSource opened it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// Holds all the state of one read: the handler table, the lookup trie, collected items, and the
/// flags that steer dispatch.
/// </summary>
internal sealed class ScriptParser : ITextProcessor
{
    /// <summary>
    /// DispatchCommand appends the text of each command it handles here, so the list grows over the
    /// whole read and is never cleared by this class.
    /// </summary>
    public List<string> ProcessedCommands;
    /// <summary>
    /// Two slots, filled in the constructor (index 0 and index 1) and handed together to
    /// deferredBinder. Both dispatchers share the same group context.
    /// </summary>
    private readonly IKeyValueStore2[] dispatchers = new IKeyValueStore2[2];
    private readonly HandlerRegistry handlerRegistry;

    /// <summary>
    /// Cursor over the lines of the current chunk. SplitArguments pulls further lines from it when
    /// a delimiter is still open at the end of a line. ExpandLines swaps it out for a while and
    /// then puts it back.
    /// </summary>
    private StringCursor2 lineBuffer = new StringCursor2();
    private System.DateTime lastUpdated = System.DateTime.MinValue;

    /// <summary>
    /// Maps alias tokens to replacement text for SplitWords when byUpper is false. Two entries
    /// share one replacement. The static constructor loads the keys into aliasTrie.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<string, string> commandAliases = new System.Collections.Generic.Dictionary<string, string> {
        {StringDecoder2.GetString(1580704890), StringDecoder2.GetString(1579507183)},
        {StringDecoder2.GetString(1580711858), StringDecoder2.GetString(1579507189)},
        {StringDecoder2.GetString(1580700880), StringDecoder2.GetString(1579507072)},
        {StringDecoder2.GetString(1579507115), StringDecoder2.GetString(1579507072)},
        {StringDecoder2.GetString(1579507106), StringDecoder2.GetString(1579507125)},
        {StringDecoder2.GetString(1580423844), StringDecoder2.GetString(1579506781)},
        {StringDecoder2.GetString(1579506799), StringDecoder2.GetString(1579506785)}};

    /// <summary>
    /// Variant used when byUpper is true. Every key here is also a key of commandAliases, but the
    /// first entry maps to a different replacement.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<string, string> upperCommandAliases = new System.Collections.Generic.Dictionary<string, string> {
        {StringDecoder2.GetString(1580704890), StringDecoder2.GetString(1579506803)},
        {StringDecoder2.GetString(1580711858), StringDecoder2.GetString(1579507189)},
        {StringDecoder2.GetString(1580700880), StringDecoder2.GetString(1579507072)},
        {StringDecoder2.GetString(1579507106), StringDecoder2.GetString(1579507125)}
    };
    /// <summary>
    /// Tag-to-parser table filled by MergeAll in the constructor and in LoadResource. FindHandler
    /// finds tags only through handlerTrie, which holds the keys present at the last
    /// RegisterNodeKeys call.
    /// </summary>
    private readonly System.Collections.Generic.Dictionary<string, LocalizedParser> handlers = new System.Collections.Generic.Dictionary<string, LocalizedParser>();
    private readonly PrefixTrieNode handlerTrie = new PrefixTrieNode(string.Empty);
    private static readonly PrefixTrieNode aliasTrie = new PrefixTrieNode(string.Empty);
    private static readonly PrefixTrieNode upperAliasTrie = new PrefixTrieNode(string.Empty);
    private readonly System.Collections.Generic.IList<ParseResult> items;
    private readonly AttributeNamespace context;
    /// <summary>
    /// Set only when OpenSource opens the file itself. A stream passed in through SetInputStream is
    /// never stored here, so CloseInput never disposes it.
    /// </summary>
    private Stream ownedStream = null;
    private readonly string sourcePath;
    /// <summary>
    /// Gathers text across lines once a known prefix starts it, until the gathered text forms a
    /// delimited literal (see CollectPendingText and FlushPendingText).
    /// </summary>
    private readonly StringBuilder pendingText;
    private readonly StringBuilder secondaryText;
    private readonly System.Collections.Generic.Dictionary<string, ResourceScope4> resolvers = new System.Collections.Generic.Dictionary<string, ResourceScope4>();
    private readonly DeferredValueBinder deferredBinder;
    private readonly PropertyForwarder renderer;
    private readonly PathResolver pathResolver;
    private readonly PathResolver5 fallbackHandler;
    /// <summary>
    /// Set by Advance and cleared by LeaveGroup once ContextLevel drops back to zero. IsAtTopLevel
    /// returns this flag.
    /// </summary>
    private bool groupOpen = false;
    private bool skipUnresolved = false;
    private bool reading = false;
    private bool emitNodes = false;
    private bool emitLinks = false;
    private bool linked = false;
    private IResultConverter filter = null;
    private IObjectFactory formatter = null;
    /// <summary>
    /// Set by ApplyFilter when the filter answers Stop. It ends the loops in ReadAll and ReadLines
    /// and makes any later ReadAll call throw.
    /// </summary>
    private bool stopped = false;
    /// <summary>
    /// When true, the next Advance leaves ContextLevel unchanged. Advance clears the flag either
    /// way.
    /// </summary>
    private bool skipping = false;
    private string name = string.Empty;
    private LocalizedParser defaultHandler;
    private System.IO.Stream inputStream = null;
    private bool busy = false;
    private bool flagged = false;

    /// <summary>
    /// Builds both alias tries once, from the static dictionaries declared above. The dictionaries
    /// are initialised first because their declarations come before this body runs.
    /// </summary>
    static ScriptParser()
    {
        aliasTrie.Build(commandAliases.Keys);
        upperAliasTrie.Build(upperCommandAliases.Keys);
    }

    /// <summary>
    /// The order of steps matters. Handlers must be merged before RegisterNodeKeys builds
    /// handlerTrie, or the trie would start empty. A null fileName leaves sourcePath null, so
    /// ReadAll then depends on a non-empty stream set through SetInputStream.
    /// </summary>
    public ScriptParser(string fileName)
    {
        items = new System.Collections.Generic.List<ParseResult>();
        pendingText = new System.Text.StringBuilder();
        secondaryText = new System.Text.StringBuilder();
        ProcessedCommands = new System.Collections.Generic.List<string>();

        if (fileName != null)
        {
            FileInfo fileInfo = new System.IO.FileInfo(fileName);
            sourcePath = fileInfo.FullName;
        }

        name = string.Empty;

        Context5 groupContext = new Context5(this);
        this.context = groupContext;
        handlerRegistry = new HandlerRegistry(this, context);
        // Resolves the default tag with no arguments and merges its handlers and resolvers into
        // this parser's tables.
        handlerRegistry.Resolve(StringDecoder2.GetString(1579506717), null).MergeAll(handlers, resolvers);

        RegisterNodeKeys();

        defaultHandler = new CompoundHandler(this, context);
        fallbackHandler = new PathResolver5(this, context);

        dispatchers[0] = new ActionDispatcher2(groupContext);
        dispatchers[1] = new ActionDispatcher(groupContext);
        deferredBinder = new DeferredValueBinder(this, dispatchers);

        renderer = new PropertyForwarder(this, context, new LengthStyleSetter());
        pathResolver = new PathResolver(context);
    }

    public ElementFactory GetCurrentConfig()
    {
        return SharedState.GetInstance().GetProvider();
    }

    public string GetSourceText()
    {
        return this.context.FontName;
    }

    public string GetSourceName()
    {
        return this.context.Text;
    }

    public AttributeNamespace GetContext()
    {
        return this.context;
    }

    /// <summary>
    /// Returns groupOpen. It is true from the first Advance until LeaveGroup brings the level back
    /// to zero.
    /// </summary>
    public bool IsAtTopLevel()
    {
        return this.groupOpen;
    }

    /// <summary>
    /// Scans a and tracks the nesting depth in c, which is passed by ref so the depth carries over
    /// to the next line. When the open and close characters differ, open adds one and close
    /// subtracts one. When they are the same character, any occurrence sets depth to zero. Returns
    /// the index where depth becomes zero, or -1 with the depth kept. Example: c=1, a="x(y))z"
    /// gives 2 at '(' and 1 at the first ')', then returns 4. Because c is a byte, depth wraps
    /// modulo 256.
    /// </summary>
    private int FindClosingIndex(string a, LayoutUtils.DelimiterPair b, ref byte c)
    {
        for (int d = 0; d < a.Length; d++)
        {
            char e = a[d];
            if (b.GetOpenChar() != b.GetCloseChar())
            {
                if (e == b.GetOpenChar())
                {
                    c = (byte)(c + 1);
                }
                else if (e == b.GetCloseChar())
                {
                    c = (byte)(c - 1);
                }
            }
            else if (e == b.GetCloseChar())
            {
                c = 0;
            }
            // The check runs after each character, so a call that starts with c already at zero
            // returns 0 at once.
            if (c == 0)
            {
                return d;
            }
        }
        return -1;
    }

    /// <summary>
    /// Takes one argument from the front of a and writes the rest back through ref. It reads more
    /// lines from lineBuffer when the delimiter stays open. The result is an empty list when
    /// nothing is found or the argument never closes.
    /// </summary>
    public System.Collections.Generic.List<string> SplitArguments(ref string a, LayoutUtils.DelimiterPair b = null)
    {
        System.Collections.Generic.List<string> c = new System.Collections.Generic.List<string>();
        a = a.TrimStart();
        int d;
        string f;
        byte e;
        int g;
        string h, i;
        if (b != null)
        {
            // With an explicit pair and text that does not start with its open char, a missing '['
            // or '(' argument yields an empty list. Any other pair takes the single next character
            // as the argument.
            if (!string.IsNullOrEmpty(a) && a[0] != b.GetOpenChar())
            {
                if (b.GetOpenChar() == '[' || b.GetOpenChar() == '(')
                {
                    return c;
                }
                c.Add(a.Substring(0, 1));
                a = a.Substring(1);
                return c;
            }
            // An empty line moves on to the next buffered line. Only a control word at its start
            // is returned, and the rest of that line becomes the new a.
            if (string.IsNullOrEmpty(a))
            {
                string j = lineBuffer.Next();
                if (string.IsNullOrEmpty(j))
                {
                    c.Clear();
                    return c;
                }
                string l = RtfParser.ReadControlWord(j);
                if (!string.IsNullOrEmpty(l))
                {
                    c.Add(l);
                }
                a = j.Substring(l.Length).TrimStart();
                return c;
            }
        }
        // With no explicit pair, the delimiter is detected at position 0. When none is found, one
        // character is taken, as in the branch above.
        LayoutUtils.DelimiterPair k = b != null ? b : RtfParser.FindDelimiter(a, 0);
        if (k == null)
        {
            if (!string.IsNullOrEmpty(a))
            {
                c.Add(a.Substring(0, 1));
                a = a.Substring(1);
            }
            return c;
        }
        // Depth starts at 1 because the opening character is dropped on the next line. Example:
        // a="{ab}cd" becomes "ab}cd", the close is found at index 2, the result is ["ab"] and a
        // becomes "cd".
        e = 1;
        a = a.Substring(1);
        g = FindClosingIndex(a, k, ref e);
        if (e == 0)
        {
            c.Add(a.Substring(0, g));
            a = a.Substring(g + 1);
            return c;
        }
        // The argument runs past this line. The rest of the line becomes the first piece and later
        // lines are added until depth returns to zero.
        if (!string.IsNullOrEmpty(a))
        {
            c.Add(a);
        }
        while (true)
        {
            h = lineBuffer.Next();
            // The buffer ran out while the delimiter was still open, so every piece collected so
            // far is dropped.
            if (string.IsNullOrEmpty(h))
            {
                c.Clear();
                break;
            }
            g = FindClosingIndex(h, k, ref e);
            if (e == 0)
            {
                if (!string.IsNullOrEmpty(h.Substring(0, g)))
                {
                    c.Add(h.Substring(0, g));
                }
                // Whatever follows the closing character on that line becomes the new remainder in
                // a.
                a = h.Substring(g + 1);
                lineBuffer.RemoveLast();
                break;
            }
            c.Add(h);
            lineBuffer.RemoveLast();
        }
        // Second pass over the pieces. A piece that starts with one of two marker strings opens a
        // span, and the pieces after it are merged into it. A later piece that starts with the
        // same marker closes the span: the marker is moved onto the merged piece, and the rest of
        // that piece is checked again. Pieces that are delimited literals are left alone, and Busy
        // stops the pass.
        d = 0;
        e = 0;
        f = null;
        while (d < c.Count && !Busy)
        {
            i = c[d];
            if (!LayoutUtils.IsDelimitedLiteral(i))
            {
                if (f == null)
                {
                    if (i.StartsWith(StringDecoder2.GetString(1580838770)))
                    {
                        f = StringDecoder2.GetString(1580838770);
                    }
                    else if (i.StartsWith(StringDecoder2.GetString(1580711834)))
                    {
                        f = StringDecoder2.GetString(1580711834);
                    }
                }
                if (f != null && i.StartsWith(f) && e == 0)
                {
                    e++;
                }
                else if (f != null && e > 0)
                {
                    if (i.StartsWith(f))
                    {
                        c[d - 1] += f;
                        string l = c[d].Substring(f.Length);
                        if (!string.IsNullOrEmpty(l))
                        {
                            // Decrementing d here, with the d++ below, means the shortened piece
                            // is examined again at the same index.
                            c[d--] = l;
                        }
                        else
                        {
                            c.RemoveAt(d--);
                        }
                        e--;
                        f = null;
                    }
                    else
                    {
                        c[d - 1] += c[d];
                        c.RemoveAt(d--);
                    }
                }
            }
            d++;
        }
        // A span was still open when the pieces ran out, so the whole argument is rejected.
        if (e > 0)
        {
            c.Clear();
        }
        return c;
    }

    /// <summary>
    /// Refuses to run after a filter has stopped the read. It sets reading, which locks the Write*
    /// setters. It then handles chunks until the last processed line starts with the end marker or
    /// the read is stopped. Finally it closes the top group and returns the live items list.
    /// </summary>
    public System.Collections.Generic.ICollection<ParseResult> ReadAll()
    {
        if (stopped)
        {
            throw new System.InvalidOperationException(StringDecoder2.GetString(1579506705));
        }
        LayoutUtils.SetLayoutDirection(TextAlignment2.LeftToRight);
        NodeCursor a = OpenSource(sourcePath, GetInputStream());
        this.reading = true;

        // d carries the text that followed a chunk terminator into the next ReadLines call, so no
        // input is lost between chunks.
        string b = null, d = null;
        do
        {
            lineBuffer.Attach(ReadLines(a, ref d));
            int c = 0;
            while (c < lineBuffer.GetCount())
            {
                b = lineBuffer.Next();
                // Empty lines are not processed but become string.Empty, so the loop condition can
                // call StartsWith on b.
                if (string.IsNullOrEmpty(b))
                {
                    b = string.Empty;
                }
                else
                {
                    b = ProcessLine(b);
                }
                c++;
            }
        } while (!b.StartsWith(StringDecoder2.GetString(1580697054)) && !stopped);
        CloseTopGroup();
        return this.items;
    }

    /// <summary>
    /// Builds one chunk of lines from the cursor. It stops after a line that contains the
    /// terminator token or the end marker, or when stopped is set. The text after the terminator
    /// goes back through b. Lines that start with one of two continuation prefixes lose that prefix
    /// and are joined onto the previous line.
    /// </summary>
    private System.Collections.Generic.List<string> ReadLines(NodeCursor a, ref string b)
    {
        System.Collections.Generic.List<string> c = new System.Collections.Generic.List<string>();
        string d = b, f = null, g;
        b = null;
        int e, h = -1;
        for (e = 0; ; e++)
        {
            if (string.IsNullOrEmpty(d))
            {
                d = a.Advance().ToString();
            }
            // A piece that is only the command token gets the next piece appended, so the token
            // never stands alone as a line.
            if (d.Equals(StringDecoder2.GetString(1580711810)))
            {
                d += a.Advance().ToString();
            }
            // f remembers the continuation prefix last seen in this chunk. The post-processing
            // below re-inserts it.
            if (d.StartsWith(StringDecoder2.GetString(1579506918)))
            {
                f = StringDecoder2.GetString(1579506918);
            }
            else if (d.StartsWith(StringDecoder2.GetString(1579506931)))
            {
                f = StringDecoder2.GetString(1579506931);
            }
            bool i = false;
            if (d.StartsWith(StringDecoder2.GetString(1579506918)) || d.StartsWith(StringDecoder2.GetString(1579506931)))
            {
                // After the prefix, one more character is dropped unless the terminator follows at
                // once.
                d = d.Substring(f.Length);
                if (!string.IsNullOrEmpty(d) && !d.StartsWith(StringDecoder2.GetString(1579506847)))
                {
                    d = d.Substring(1);
                }
                i = true;
            }
            int j = d.IndexOf(StringDecoder2.GetString(1579506847));
            // b receives the text from three characters past the terminator's start, and d keeps
            // everything up to that point. So the rest of the line is held over for the next
            // chunk.
            if (j >= 0)
            {
                b = d.Substring(d.IndexOf(StringDecoder2.GetString(1579506847)) + 3);
                d = d.Substring(0, j + 3);
            }
            // h records the index of the last line that starts with this marker. The block below
            // uses it to decide where the continuation prefix goes back.
            if (d.StartsWith(StringDecoder2.GetString(1580696881)))
            {
                h = c.Count;
            }
            if (!string.IsNullOrEmpty(d))
            {
                if (i && c.Count > 0)
                {
                    // The text is appended to the last line in the list, which does not grow.
                    c[c.Count - 1] += d;
                }
                else
                {
                    c.Add(d);
                }
            }
            if (j >= 0 || d.Contains(StringDecoder2.GetString(1580697054)) || stopped)
            {
                break;
            }
            d = string.Empty;
        }
        // Puts the remembered prefix back. With no marked line it goes first, and with the marked
        // line last it goes at the end. Otherwise the marked line is cut down to the marker, and
        // the text past its first 16 characters moves to a new line after it, led by the prefix
        // and a separator unless the text already starts with that separator.
        if (c.Count > 0 && !string.IsNullOrEmpty(f))
        {
            e = h == -1 ? 0 : h;
            if (h == -1)
            {
                c.Insert(0, f);
            }
            else if (e == c.Count - 1)
            {
                c.Add(f);
            }
            else
            {
                string abot = c[e].Substring(16);
                c[e] = StringDecoder2.GetString(1580696881);

                if (e == c.Count - 1)
                {
                    c.Add(f + (abot.StartsWith(StringDecoder2.GetString(1580706615)) ? string.Empty : StringDecoder2.GetString(1580706615)) + c[e]);
                }
                else
                {
                    c.Insert(e + 1, f + (abot.StartsWith(StringDecoder2.GetString(1580706615)) ? string.Empty : StringDecoder2.GetString(1580706615)) + abot);
                }
            }
        }
        // Trims leading whitespace from the first line. If that line starts with the one-character
        // marker, any whitespace right after the marker is also removed.
        if (c.Count > 0 && !string.IsNullOrEmpty(c[0]))
        {
            string abom = c[0];
            abom = abom.TrimStart();
            if (abom.StartsWith(StringDecoder2.GetString(1580711842)))
            {
                abom = StringDecoder2.GetString(1580711842) + abom.Substring(1).TrimStart();
            }
            c[0] = abom;
        }
        // For a last line that ends with the terminator, whitespace before the terminator is
        // removed. Whitespace before a trailing marker character is also removed, and then the
        // terminator is put back.
        if (c.Count > 0 && !string.IsNullOrEmpty(c[c.Count - 1]) && c[c.Count - 1].EndsWith(StringDecoder2.GetString(1579506847)))
        {
            g = c[c.Count - 1];
            g = g.Substring(0, g.Length - 3);
            g = g.TrimEnd();
            if (g.EndsWith(StringDecoder2.GetString(1580711058)))
            {
                g = g.Substring(0, g.Length - 1).TrimEnd() + StringDecoder2.GetString(1580711058);
            }
            c[c.Count - 1] = g + StringDecoder2.GetString(1579506847);
        }
        return c;
    }

    private void CloseTopGroup()
    {
        // Builds a group from the items LayoutUtils returns after the last break and appends that
        // group to items.
        System.Collections.Generic.IList<ParseResult> a = LayoutUtils.TakeItemsAfterBreak(items);
        this.items.Add(context.CreateGroup(a));
    }

    public void ApplySettings(ElementFactory a)
    {
        SharedState.GetInstance().SetProvider(a);
    }

    public void SetSkipUnresolved(bool a)
    {
        skipUnresolved = a;
    }

    /// <summary>
    /// Like WriteClose and WriteMarker, this may only run before ReadAll sets reading. Once reading
    /// is set it throws.
    /// </summary>
    public void WriteOpen(string a)
    {
        if (reading)
        {
            throw new System.InvalidOperationException(StringDecoder2.GetString(1579506833));
        }
        this.context.SetOpenText(a);
    }

    public void WriteClose(string a)
    {
        if (reading)
        {
            throw new System.InvalidOperationException(StringDecoder2.GetString(1579507546));
        }
        this.context.Text = a;
    }

    public void WriteMarker(string a)
    {
        if (reading)
        {
            throw new System.InvalidOperationException(StringDecoder2.GetString(1579507487));
        }
        this.context.SetMarkerText(a);
    }
    public void SetEmitNodes(bool a)
    {
        emitNodes = a;
    }
    public void SetEmitLinks(bool a)
    {
        emitLinks = a;
    }
    public void SetLinked(bool a)
    {
        linked = a;
    }

    public void SetFilter(IResultConverter a)
    {
        filter = a;
    }
    public void SetFormatter(IObjectFactory a)
    {
        formatter = a;
    }

    public IObjectFactory GetFormatter()
    {
        return formatter;
    }

    /// <summary>
    /// Resolves a resource tag with its arguments and merges its handlers and resolvers. A null
    /// result is ignored. handlerTrie is not rebuilt here.
    /// </summary>
    public void LoadResource(string tag, System.Collections.Generic.List<string> args)
    {
        CallNodeBase rec = this.handlerRegistry.Resolve(tag, args);
        if (rec != null)
        { rec.MergeAll(handlers, resolvers); }
    }

    /// <summary>
    /// Without a filter this does nothing. A Stop answer sets stopped, which ends the current
    /// ReadLines and ReadAll loops.
    /// </summary>
    public void ApplyFilter(SourceReference2 a)
    {
        if (filter != null)
        {
            if (filter.Convert(a) == FilterResult2.Stop)
            {
                stopped = true;
            }
        }
    }

    public void ClearItems()
    {
        items.Clear();
    }

    public System.Collections.Generic.IList<ParseResult> GetItems()
    {
        return items;
    }

    /// <summary>
    /// Returns the part of the full path before the last separator, so "/a/b/c.txt" gives "/a/b". A
    /// path with no separator is returned whole, and a null path returns null.
    /// </summary>
    public string GetDirectory()
    {
        if (sourcePath == null)
        {
            return null;
        }
        int a = sourcePath.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
        return sourcePath.Substring(0, a == -1 ? sourcePath.Length : a);
    }
    /// <summary>
    /// Removes comments. An unescaped '%' starts a comment that runs to the next newline, and the
    /// newline itself is kept. A '%' already inside a comment is ignored. A comment still open at
    /// the end is cut to the end. Example: "ab%cd\nef" becomes "ab\nef". The index moves back by
    /// the removed length, so scanning resumes at the newline.
    /// </summary>
    internal static string UnescapePercent(string documentTextToCorrect)
    {
        string r = documentTextToCorrect;
        if (documentTextToCorrect.IndexOf('%') != -1)
        {
            System.Text.StringBuilder bpb = new System.Text.StringBuilder(documentTextToCorrect);
            bool bpd = false;
            int bpc = -1;
            int bpa;
            for (bpa = 0; bpa < bpb.Length; bpa++)
            {
                char bpf = bpb[bpa];
                if (bpf == '%')
                {
                    if ((bpa - 1 < 0 || bpb[bpa - 1] != '\\') && !bpd)
                    {
                        bpd = true;
                        bpc = bpa;
                    }
                }
                else if (bpd && bpf == '\n')
                {
                    bpb.Remove(bpc, bpa - bpc);
                    bpa -= bpa - bpc;
                    bpd = false;
                    bpc = -1;
                }
            }
            if (bpd)
            {
                bpb.Remove(bpc, bpb.Length - bpc);
            }
            r = bpb.ToString();
        }
        return r;
    }

    public bool IsEmittingNodes()
    {
        return emitNodes;
    }

    public bool IsLinked()
    {
        return linked;
    }

    public bool IsEmittingLinks()
    {
        return emitLinks;
    }

    /// <summary>
    /// Raises ContextLevel by one unless SetSkipping(true) came first. In either case it clears
    /// skipping and marks a group as open.
    /// </summary>
    public void Advance()
    {
        if (!skipping)
        {
            int a;
            a = context.ContextLevel;
            context.ContextLevel = a + 1;
        }
        skipping = false;
        groupOpen = true;
    }
    /// <summary>
    /// Lowers ContextLevel by one. groupOpen is cleared only when the level is exactly zero.
    /// </summary>
    private void LeaveGroup()
    {
        int a;
        a = context.ContextLevel;
        context.ContextLevel = a - 1;
        if (context.ContextLevel == 0)
        {
            groupOpen = false;
        }
    }

    public void SetSkipping(bool a)
    {
        skipping = a;
    }

    internal Stream GetInputStream()
    {
        return inputStream;
    }

    internal void SetInputStream(Stream a)
    {
        inputStream = a;
    }

    /// <summary>
    /// Processes a list of extra lines through the same group and dispatch steps, and saves a clone
    /// of the current cursor before it starts. Any leftover text from a line is inserted into a
    /// just after that line's index. The saved cursor is restored at the end, so the caller's
    /// position in its own chunk is unchanged.
    /// </summary>
    public void ExpandLines(System.Collections.Generic.List<string> a)
    {
        StringCursor2 am = LineBuffer.Clone();
        LineBuffer.Attach(a);
        int d = 0;
        string s;
        while ((s = LineBuffer.Next()) != null)
        {
            string c = HandleGroupBoundaries(s);
            c = ProcessText(c, string.Empty);
            if (!string.IsNullOrEmpty(c))
            {
                a.Insert(d + 1, c);
            }
            d++;
        }
        LineBuffer = am;
    }

    /// <summary>
    /// Text that is not a delimited literal is dispatched as one piece. Otherwise SplitWords
    /// expands the upper aliases, though Busy turns that off. Every piece but the last is
    /// dispatched with an empty tail, and the last gets bcjl. Its result is returned, and hta
    /// itself is used if the split produced nothing.
    /// </summary>
    public string ProcessText(string hta, string bcjl = "")
    {
        System.Collections.Generic.List<string> coiq;
        if (!LayoutUtils.IsDelimitedLiteral(hta))
        {
            coiq = new System.Collections.Generic.List<string>();
            coiq.Add(hta);
        }
        else
        {
            coiq = SplitWords(hta, Busy, true);
        }
        System.Collections.Generic.List<string> coiu = coiq;
        for (int coix = 0; coix < coiu.Count - 1; coix++)
        {
            DispatchCommand(coiu[coix], string.Empty);
        }
        return DispatchCommand(coiu.Count == 0 ? hta : coiu[coiu.Count - 1], bcjl);
    }

    /// <summary>
    /// Dispatches command a with trailing text b and returns the handler's display name, the
    /// resolved path, or b when nothing is handled. A null, empty or special-token a returns b
    /// unchanged.
    /// </summary>
    private string DispatchCommand(string a, string b)
    {
        if (a == null || a.Length == 0 || StringDecoder2.GetString(1580706464).Equals(a))
        {
            return b;
        }
        LocalizedParser d;
        // For the two special prefixes, the lookup uses a+b. If that only finds the fallback, the
        // handler registered under the bare prefix is used instead, and the indexer throws
        // KeyNotFoundException if that prefix is missing.
        if (a.StartsWith(StringDecoder2.GetString(1579507675)) || a.StartsWith(StringDecoder2.GetString(1579507694)))
        {
            d = FindHandler(a + b);
            if (d is PathResolver5)
            {
                d = a.StartsWith(StringDecoder2.GetString(1579507675)) ? handlers[StringDecoder2.GetString(1579507675)] : handlers[StringDecoder2.GetString(1579507694)];
            }
        }
        else
        {
            // Other commands are looked up by themselves first. Only when that gives the fallback
            // is the lookup tried again with b appended.
            d = FindHandler(a);
            if (d is PathResolver5)
            {
                d = FindHandler(a + b);
            }
        }
        // With skipUnresolved on, only commands whose combined text starts with the one allowed
        // prefix get past this point. All others return b untouched.
        if (d == null || this.skipUnresolved && !(a + b).StartsWith(StringDecoder2.GetString(1579507683)))
        {
            return b;
        }
        string f;
        // Node mode parses only a and gives the result to deferredBinder instead of items. It
        // records a without the display-name suffix: with a 10 characters long and a 3-character
        // name, the first 7 are recorded, and a null name keeps all of a.
        if (!(d is SetDirectiveHandler) && emitNodes)
        {
            ParseResult g = d.ParseChecked(a);
            f = d.GetDisplayName();
            string abot = a.Substring(0, a.Length - (f == null ? 0 : f.Length));
            ProcessedCommands.Add(abot);
            deferredBinder.ResolveDeferredBinding(g, a);
        }
        else if (!(d is FontStyleHandler) && emitLinks)
        {
            ParseResult g = pathResolver.ResolveFirst(a);
            f = pathResolver.GetCurrentPath();
            ParseResult i = ShapeOps.WrapSingle(g);
            AddItem(i);
            SetEmitLinks(false);
        }
        else
        {
            // Default mode parses the command together with its tail, records it and adds the
            // result to items. AddItem ignores a null result.
            ParseResult g = d.ParseChecked(a + b);
            f = d.GetDisplayName();
            ProcessedCommands.Add(a + b);
            AddItem(g);
        }
        return f;
    }

    /// <summary>
    /// Splits source into plain text and alias replacements by walking the alias trie one character
    /// at a time. With bypassParsing the source comes back as a single piece.
    /// </summary>
    internal static System.Collections.Generic.List<string> SplitWords(string source, bool bypassParsing, bool byUpper)
    {
        PrefixTrieNode sourceChars;
        System.Collections.Generic.List<string> newSource = new System.Collections.Generic.List<string>();  

        if (bypassParsing)
        {
            newSource.Add(source);
            return newSource;
        }

        sourceChars = byUpper ? upperAliasTrie : aliasTrie;
        System.Text.StringBuilder potentialReplacement = new System.Text.StringBuilder();
        string prefixText = null;
        int position = 0;
        while (position < source.Length)
        {
            char chr = source[position];
            System.ReadOnlySpan<char> prefixTextSpan = prefixText;
            System.ReadOnlySpan<char> eumgTextSpan = sourceChars.GetPrefix();
            // The character continues a path in the trie. Plain text gathered before the path
            // starts is moved to prefixText, so it can be emitted ahead of a replacement.
            if (sourceChars.GetChildren().ContainsKey(chr))
            {
                if (potentialReplacement.Length > 0)
                {
                    prefixText = potentialReplacement.ToString();
                    potentialReplacement.Length = 0;
                }
                sourceChars = sourceChars.GetChildren()[chr];
                position++;
            }
            else if (sourceChars != (byUpper ? upperAliasTrie : aliasTrie))
            {
                System.Collections.Generic.Dictionary<string, string> chars = byUpper ? upperCommandAliases : commandAliases;
                if (chars.ContainsKey(sourceChars.GetPrefix()))
                {
                    if (prefixText != null)
                    {
                        newSource.Add(prefixText);
                    }
                    newSource.Add(chars[sourceChars.GetPrefix()]);
                }
                else
                {
                    // A partial match that is not a key falls back to plain text, and that
                    // includes the character that ended it. That character is not tried again as
                    // the start of an alias.
                    potentialReplacement.Append(string.Concat(prefixTextSpan, eumgTextSpan, new System.ReadOnlySpan<char>(in chr)));
                    position++;
                }
                prefixText = null;
                sourceChars = byUpper ? upperAliasTrie : aliasTrie;
            }
            else
            {
                potentialReplacement.Append(chr);
                position++;
            }
        }
        // Input ended partway through a trie path. The path is resolved the same way: a full key
        // emits its replacement and anything else is kept as plain text.
        if (sourceChars != (byUpper ? upperAliasTrie : aliasTrie))
        {
            System.Collections.Generic.Dictionary<string, string> chars = byUpper ? upperCommandAliases : commandAliases;
            if (chars.ContainsKey(sourceChars.GetPrefix()))
            {
                if (prefixText != null)
                {
                    newSource.Add(prefixText);
                }
                newSource.Add(chars[sourceChars.GetPrefix()]);
            }
            else
            {
                potentialReplacement.Append(prefixText + sourceChars.GetPrefix());
            }
        }
        if (potentialReplacement.Length > 0)
        {
            newSource.Add(potentialReplacement.ToString());
        }

        // For the upper table, all pieces are joined into one string. A separator follows each
        // piece that starts with the command token, and trailing spaces are trimmed.
        if (byUpper)
        {
            string nextChunk = string.Empty;
            foreach (string resultString in newSource)
            {
                nextChunk += resultString + (resultString.StartsWith(StringDecoder2.GetString(1580711810)) ? StringDecoder2.GetString(1580706615) : string.Empty);
            }
            newSource.Clear();
            newSource.Add(nextChunk.TrimEnd(' '));
        }

        return newSource;
    }

    public void AddItem(ParseResult a)
    {
        if (a != null)
        {
            this.items.Add(a);
        }
    }

    /// <summary>
    /// Returns null at once when Busy. Text with no known prefix and nothing pending passes through
    /// untouched. When a prefix is found and text is already pending, only the prefix is added and
    /// the rest of a is returned. In the other cases all of a is added to the pending text and null
    /// is returned.
    /// </summary>
    private string CollectPendingText(string a)
    {
        if (Busy)
        {
            return null;
        }
        string b = null;
        string c = TextLayoutEngine.FindKnownPrefix(a);
        if (c != null || this.pendingText.Length != 0)
        {
            if (c != null && this.pendingText.Length != 0)
            {
                this.pendingText.Append(c);
                b = a.Substring(c.Length);
            }
            else
            {
                this.pendingText.Append(a);
            }
        }
        return b;
    }

    /// <summary>
    /// Busy text, or text that neither starts with the command token nor is a delimited literal,
    /// goes to defaultHandler. Otherwise the longest handler key that prefixes a decides. A match
    /// that is only the bare token, or a key with no handler, gives fallbackHandler.
    /// </summary>
    private LocalizedParser FindHandler(string a)
    {
        if (Busy || !a.StartsWith(StringDecoder2.GetString(1580711810)) && !LayoutUtils.IsDelimitedLiteral(a))
        {
            return this.defaultHandler;
        }
        string b = handlerTrie.LongestPrefix(a);
        if (b.Equals(StringDecoder2.GetString(1580711810)))
        {
            return this.fallbackHandler;
        }
        return handlers.TryGetValue(b, out LocalizedParser value) ? value : this.fallbackHandler;
    }

    /// <summary>
    /// Once the pending text forms a delimited literal, it is returned trimmed and cleared. Until
    /// then a is returned unchanged.
    /// </summary>
    private string FlushPendingText(string a)
    {
        string b = this.pendingText.ToString();
        if (LayoutUtils.IsDelimitedLiteral(b))
        {
            a = b.Trim();
            this.pendingText.Remove(0, this.pendingText.Length);
        }
        return a;
    }

    /// <summary>
    /// A caller stream that is not empty is rewound and used as is, which needs a seekable stream
    /// because Length and Seek are called. Otherwise the file at a is opened, and ownedStream keeps
    /// it so CloseInput can dispose it later.
    /// </summary>
    private NodeCursor OpenSource(string a, System.IO.Stream b)
    {
        bool c = b != null && b.Length > 0;
        if (c)
        {
            b.Seek(0, System.IO.SeekOrigin.Begin);
        }
        else
        {
            this.ownedStream = System.IO.File.OpenRead(a);
        }
        return new NodeCursor(c ? b : this.ownedStream);
    }

    /// <summary>
    /// Can be called more than once. After the first call ownedStream is null and later calls do
    /// nothing.
    /// </summary>
    internal void CloseInput()
    {
        if (this.ownedStream == null)
        {
            return;
        }
        this.ownedStream.Dispose();
        this.ownedStream = null;
    }

    /// <summary>
    /// Differs from FindBrace only in passing false as the last argument. HandleGroupBoundaries
    /// uses this variant to find where a group closes and FindBrace to find where one opens.
    /// </summary>
    private static int FindBraceStrict(string a)
    {
        return LayoutUtils.FindMatchingDelimiter(a, LayoutUtils.DelimiterPair.Braces, false);
    }

    private static int FindBrace(string a)
    {
        return LayoutUtils.FindMatchingDelimiter(a, LayoutUtils.DelimiterPair.Braces, true);
    }

    /// <summary>
    /// Splits a line at group braces, and only when nothing is pending and the line is not a
    /// delimited literal. Text before an opening brace is processed as its own line. Advance then
    /// enters the group, the rest is processed, and an empty string is returned because the line is
    /// used up. Inside a group, text before a closing brace is processed and LeaveGroup follows.
    /// The remainder is returned, and the method recurses while the remainder still holds a brace.
    /// </summary>
    private string HandleGroupBoundaries(string a)
    {
        if (a == null || a.Length == 0)
        {
            return a;
        }
        string e = a;
        int d;
        if (this.pendingText.Length == 0)
        {
            if (!LayoutUtils.IsDelimitedLiteral(a))
            {
                if (!a.StartsWith(StringDecoder2.GetString(1580711834)) || Busy)
                {
                    if (!a.StartsWith(StringDecoder2.GetString(1580711810)) && !Busy)
                    {
                        d = FindBrace(a);
                        if (d != -1)
                        {
                            string j = a.Substring(0, d);
                            ProcessLine(j);
                            Advance();
                            if (d + 1 < a.Length)
                            {
                                e = a.Substring(d + 1);
                                // Leading whitespace after an opening brace is dropped only when
                                // the current page asks for it.
                                if (this.context.Page.TrimsLeadingWhitespace())
                                {
                                    e = e.TrimStart();
                                }
                                ProcessText(e, string.Empty);
                            }
                            return string.Empty;
                        }
                    }
                    if (IsAtTopLevel())
                    {
                        d = FindBraceStrict(a);
                        if (d != -1)
                        {
                            string j = a.Substring(0, d);
                            ProcessLine(j);
                            LeaveGroup();
                            if (d + 1 < a.Length)
                            {
                                e = a.Substring(d + 1);
                            }
                            else
                            {
                                e = string.Empty;
                            }
                            if (FindBrace(e) != -1)
                            {
                                e = HandleGroupBoundaries(e);
                            }
                        }
                    }
                }
            }
        }
        return e;
    }

    /// <summary>
    /// Runs a raw line through comment removal (skipped when Busy), brace splitting and the
    /// pending-text steps. It dispatches only when nothing is pending or the pending text is
    /// complete. It returns the text after flushing, and ReadAll checks that text for the end
    /// marker.
    /// </summary>
    private string ProcessLine(string a)
    {
        string b = Busy ? a : UnescapePercent(a);
        b = HandleGroupBoundaries(b);
        string d = string.Empty;
        string c;
        d = CollectPendingText(b);
        if (this.pendingText.Length == 0 || LayoutUtils.IsDelimitedLiteral(this.pendingText.ToString()))
        {
            c = FlushPendingText(b);
            b = c;
            // Lines that start with this token, when not Busy, are kept for the end check but are
            // not dispatched.
            if (!(c.StartsWith(StringDecoder2.GetString(1580711229)) && !Busy))
            {
                if (c.Length != 0)
                {
                    int e = 0;
                    string g = null, f = string.Empty;
                    if (!LayoutUtils.IsDelimitedLiteral(c))
                    {
                        if (!Busy)
                        {
                            // Outside Busy, the line is split into a control word g and its
                            // remainder f, and then dispatched as a command with a tail.
                            e = RtfParser.SplitControlWord(c, out g, out f);
                        }
                        f = ProcessText(g, f);
                    }
                    else
                    {
                        f = ProcessText(c.Substring(e), string.Empty);
                    }
                    // The text held back by CollectPendingText is placed before the dispatch
                    // result, passed through brace handling again and dispatched too.
                    d = HandleGroupBoundaries(d + f);
                    ProcessText(d, string.Empty);
                }
            }
        }
        return b;
    }

    /// <summary>
    /// Rebuilds the lookup trie from the current handler keys. Call it after the handlers table
    /// changes, or FindHandler will not see the new tags.
    /// </summary>
    public void RegisterNodeKeys()
    {
        handlerTrie.Build(handlers.Keys);
    }

    /// <summary>
    /// Dictionary.Add throws ArgumentException if a resolver is already registered under this key.
    /// </summary>
    public void RegisterResolver(string a, ResourceScope4 b)
    {
        resolvers.Add(a, b);
    }

    /// <summary>
    /// With no resolver for a, b is returned unchanged. Otherwise the resolver's BeginElement
    /// produces the result from both values.
    /// </summary>
    public string ResolveString(string a, string b)
    {
        if (!resolvers.TryGetValue(a, out ResourceScope4 c))
        {
            return b;
        }
        return c.BeginElement(a, b);
    }

    /// <summary>
    /// Same lookup as ResolveString, but the resolver's EndElement gets only b.
    /// </summary>
    public string ResolveName(string a, string b)
    {
        if (!resolvers.TryGetValue(a, out ResourceScope4 c))
        {
            return b;
        }
        return c.EndElement(b);
    }

    public string Name
    {
        get { return name; }
        set { name = value; }
    }

    public StringCursor2 LineBuffer
    {
        get { return lineBuffer; }
        set { lineBuffer = value; }
    }

    /// <summary>
    /// When true, the parser skips comment removal, alias splitting, pending-text collection and
    /// handler lookup, so defaultHandler is used. It also stops the merge pass in SplitArguments.
    /// </summary>
    public bool Busy
    {
        get { return busy; }
        set { busy = value; }
    }

    public bool Flagged
    {
        get { return flagged; }
        set { flagged = value; }
    }

    public System.DateTime LastUpdated
    {
        get { return lastUpdated; }
        set { lastUpdated = value; }
    }

    public PropertyForwarder Renderer
    {
        get { return renderer; }
    }
}
