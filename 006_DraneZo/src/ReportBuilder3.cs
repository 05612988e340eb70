/*
 * Watches parse events for a source document and turns them into two results: a list of report
 * messages and a set of text edits keyed by source line and column. The event overrides are
 * skipped when IsNested() is true or the scanner depth counters exceed 1. Otherwise they track
 * tags, commands, typed text and opened files, resolve a font name for each tag or command, and
 * record which fonts are used and which are loaded. BuildRewrittenText must run before ApplyEdits,
 * because it finds the header insertion point that ApplyEdits relies on. ApplyEdits then writes
 * the source copy, with the edits spliced in, into an archive entry, and WriteMessages writes the
 * collected messages.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;

internal sealed class ReportBuilder3 : ContentStreamInterpreter
{
    /// <summary>
    /// Sentinel meaning "no position recorded"; Point equality compares both coordinates, so a real
    /// position is never mistaken for it unless it is exactly (-1, -1).
    /// </summary>
    private static readonly Point Unset = new Point(-1, -1);
    private readonly Dictionary<string, string> defaultCharSets = new Dictionary<string, string>();
    /// <summary>
    /// Fixed tag-to-font table consulted before the resolvedFonts cache and the options resolver;
    /// several keys share one value, and Dictionary.Add throws if a key repeats.
    /// </summary>
    private readonly Dictionary<string, string> tagFonts = new Dictionary<string, string>();
    /// <summary>
    /// Same role as tagFonts, but looked up by the text of the last executed command in
    /// HandleTyping.
    /// </summary>
    private readonly Dictionary<string, string> commandFonts = new Dictionary<string, string>();
    private readonly rzi options;
    /// <summary>
    /// Set only by the nested-instance constructor: 2 shares the parent's edits and headerEdit, any
    /// other value shares its font cache, and 3 also triggers dnkk(false) in OnParseEnd.
    /// </summary>
    private readonly int mode;

    /// <summary>
    /// Set when the tag seen is the one that introduces a document name; the next HandleFileOpened
    /// consumes it and clears it.
    /// </summary>
    private bool expectingName;
    private string documentName;
    private string charSet;
    private string lastTag;
    private string lastCommand;
    /// <summary>
    /// True until the first qualifying block, typed text or command has been seen; several handlers
    /// insert their first-position edit only while it is set, and loaded files are recorded only
    /// while it holds.
    /// </summary>
    private bool awaitingFirst = true;
    /// <summary>
    /// Where the current command began (source line, column); HandleCommandExecuted resets it to
    /// Unset once the command text has been handled.
    /// </summary>
    private Point commandStart = Unset;
    private Point blockStart = Unset;
    /// <summary>
    /// Insertion point just after the closing brace found by BuildRewrittenText; stays null when no
    /// such brace was found.
    /// </summary>
    private PositionedEdit headerEdit;
    /// <summary>
    /// Outer key is the source line, counted from 1, and inner key is the column at which the edit
    /// applies. Row int.MinValue holds a header line written before the text, and row int.MaxValue
    /// holds a trailer written after it.
    /// </summary>
    private OrderedDictionary2<int, OrderedDictionary2<int, EditBase>> edits = new OrderedDictionary2<int, OrderedDictionary2<int, EditBase>>();
    private List<string> loadedFiles = new List<string>();
    private List<string> usedFonts = new List<string>();
    private List<string> silentFiles = new List<string>();
    /// <summary>
    /// Cache of fonts obtained from the options resolver, keyed by tag or command text; it can be
    /// shared with a parent instance, so lookups made by nested parses are reused.
    /// </summary>
    private Dictionary<string, string> resolvedFonts = new Dictionary<string, string>();
    private List<string> messages = new List<string>();

    internal ReportBuilder3(string path, rzi options)
        : base(path, new dxk(), options.euoi())
    {
        this.options = options;
        InitializeMaps();
    }

    /// <summary>
    /// Builds a nested interpreter over a stream. In mode 2, edits land in the parent's edit map
    /// and use its header position; otherwise only the font cache is shared and edits stay local.
    /// </summary>
    internal ReportBuilder3(Stream stream, rzi options, ReportBuilder3 parent, int mode)
        : base(stream, new dxk(), options.euoi())
    {
        this.options = options;
        this.mode = mode;

        if (this.mode == 2)
        {
            this.edits = parent.edits;
            this.headerEdit = parent.headerEdit;
        }
        else
        {
            this.resolvedFonts = parent.resolvedFonts;
        }

        InitializeMaps();
    }

    internal void ApplyDocument(OutputKind kind)
    {
        // Forwards the output kind to the scanner's sink; it does not touch the edits or messages
        // gathered here.
        GetScanner().SetSink(kind);
    }

    internal bool HasEdits()
    {
        return edits.Count > 0;
    }

    private void InitializeMaps()
    {
        // Fills the three lookup tables from the string table; runs from both constructors, so
        // each instance starts with the same fixed entries.
        defaultCharSets.Add(StringTable5.Lookup(-843653966), StringTable5.Lookup(-843653820));
        tagFonts.Add(StringTable5.Lookup(-843653815), StringTable5.Lookup(-843653789));
        tagFonts.Add(StringTable5.Lookup(-843653772), StringTable5.Lookup(-843653789));
        tagFonts.Add(StringTable5.Lookup(-843653883), StringTable5.Lookup(-843653789));
        tagFonts.Add(StringTable5.Lookup(-843653867), StringTable5.Lookup(-843653789));
        tagFonts.Add(StringTable5.Lookup(-843653851), StringTable5.Lookup(-843653837));
        tagFonts.Add(StringTable5.Lookup(-844710528), StringTable5.Lookup(-843653692));
        tagFonts.Add(StringTable5.Lookup(-843653675), StringTable5.Lookup(-843653675));
        commandFonts.Add(StringTable5.Lookup(-843653658), StringTable5.Lookup(-843653656));
        commandFonts.Add(StringTable5.Lookup(-843653638), StringTable5.Lookup(-843653656));
        commandFonts.Add(StringTable5.Lookup(-843653748), StringTable5.Lookup(-843653656));
        commandFonts.Add(StringTable5.Lookup(-843653730), StringTable5.Lookup(-843653656));
        commandFonts.Add(StringTable5.Lookup(-844419740), StringTable5.Lookup(-843653728));
        commandFonts.Add(StringTable5.Lookup(-843653709), StringTable5.Lookup(-843653709));
    }

    /// <summary>
    /// Called when a top-level tag is read: it either arms name capture for the next opened file or
    /// records where a command or block begins, and it remembers the tag for the font lookup in
    /// OnBlockEnd.
    /// </summary>
    protected override void __ncbf9cb184c0d1ff35ccde63b()
    {
        if (IsNested() || GetScanner().dnip() > 1)
        {
            return;
        }

        string tag = Token.ggyu;

        if (tag == StringTable5.Lookup(-843653704))
        {
            expectingName = true;
        }
        else if (tag == StringTable5.Lookup(-845102153))
        {
            commandStart = new Point(GetScanner().lineNumber, GetScanner().dnih());
        }
        else
        {
            blockStart = new Point(GetScanner().lineNumber, GetScanner().dnih());
        }

        lastTag = Token.ggyu;
    }

    protected override void HandleCommandExecuted(int code)
    {
        if (IsNested() || GetScanner().dnia() > 1 || code == 0)
        {
            return;
        }

        // Only commands whose start was recorded by the tag handler are processed; others are
        // ignored.
        if (this.commandStart != Unset)
        {
            // The code is 1-based, so code 1 reads indexesByCode[0]; code 0 was already rejected
            // above.
            List<int> list = indexesByCode[code - 1];
            PrintMode blockProcessingMode = GetScanner().dnbi;
            // The print mode is switched temporarily and restored right after rendering, so the
            // writer's buffer receives this command's text without changing how the rest of the
            // document is printed.
            GetScanner().dnbi = PrintMode.dnav;
            // The buffer is cleared before and after rendering so the captured text holds only
            // this command and leaves nothing behind for HandleTyping.
            GetScanner().GetWriter().aodb().Length = 0;
            GetScanner().GetWriter().aoel(list);
            GetScanner().dnbi = blockProcessingMode;
            string text = GetScanner().GetWriter().aodb().ToString();
            GetScanner().GetWriter().aodb().Length = 0;
            // Must run before commandStart is reset, because HandleCommandText uses commandStart
            // as the start of its edit.
            HandleCommandText(text);
            this.commandStart = Unset;
            lastCommand = text;
        }
    }

    private void HandleCommandText(string text)
    {
        // The first matching command only clears awaitingFirst. Each later one records a
        // PositionedEdit from commandStart to the current position, which ApplyEdits uses to drop
        // the command's span from the output.
        if (text == StringTable5.Lookup(-844726724))
        {
            if (awaitingFirst)
            {
                awaitingFirst = false;
                return;
            }

            AddEdit(commandStart.X, commandStart.Y, new PositionedEdit(new Point(GetScanner().lineNumber, GetScanner().dnif())));
            messages.Add(string.Format(StringTable5.Lookup(-843653548), (object)commandStart.X, (object)commandStart.Y));
        }
    }

    /// <summary>
    /// At the end of a top-level block, adds the first-position edit if none exists yet and reports
    /// the font resolved for the last tag.
    /// </summary>
    protected override void OnBlockEnd()
    {
        if (IsNested() || GetScanner().dnip() > 1)
        {
            return;
        }

        HeaderNode rootBlock = GetScanner().GetWriter().aobv();
        // Uses the most recent child of the writer's root node; with no children there is nothing
        // to report.
        LineSink block = rootBlock.dhct().Count > 0 ? rootBlock.dhct()[rootBlock.dhct().Count - 1] : null;

        if (block == null)
        {
            return;
        }

        if (awaitingFirst)
        {
            AddEdit(block.fzcv(), block.fzcz(), new MessageEdit(StringTable5.Lookup(-844749606)));
            messages.Add(string.Format(StringTable5.Lookup(-843653577), (object)block.fzcv(), (object)block.fzcz()));
            awaitingFirst = false;

            if (documentName == null)
            {
                // Only when no document name was captured: the char set comes from defaultCharSets
                // by tag, or else falls back to the same value that ApplyEdits treats as "no
                // change".
                charSet = defaultCharSets.TryGetValue(lastTag, out string defaultCharSet) ? defaultCharSet : StringTable5.Lookup(-844942883);
            }
        }

        string fontName;
        // Resolution order: fixed table, then cached result, then the options resolver (false
        // marks a tag lookup), whose answer is cached even when empty.
        tagFonts.TryGetValue(lastTag, out fontName);

        if (fontName == null)
        {
            resolvedFonts.TryGetValue(lastTag, out fontName);
        }

        if (fontName == null && options.euog() != null)
        {
            fontName = options.euog().__nee71376274f8d1a5d5fe47bd(lastTag, false);
            resolvedFonts.Add(lastTag, fontName);
        }

        // An empty answer from the resolver is treated the same as no font.
        if (fontName == string.Empty)
        {
            fontName = null;
        }

        if (fontName == null)
        {
            messages.Add(string.Format(StringTable5.Lookup(-843653491), (object)lastTag, (object)block.fzcv(), (object)block.fzcz()) + StringTable5.Lookup(-843653311));
        }
        else
        {
            // Three message forms: font not among the loaded files; loaded silently and matching
            // the resolver's answer; or loaded normally.
            if (!loadedFiles.Contains(fontName))
            {
                messages.Add(string.Format(StringTable5.Lookup(-843653491), (object)lastTag, (object)block.fzcv(), (object)block.fzcz()) + string.Format(StringTable5.Lookup(-843653168), (object)fontName, (object)StringTable5.Lookup(-844735112)));
            }
            else
            {
                messages.Add(string.Format(StringTable5.Lookup(-843653491), (object)lastTag, (object)block.fzcv(), (object)block.fzcz()) + (silentFiles.Contains(fontName) && resolvedFonts.ContainsKey(lastTag) && resolvedFonts[lastTag] == fontName ? string.Format(StringTable5.Lookup(-843654974), (object)fontName, (object)StringTable5.Lookup(-844735112)) : string.Format(StringTable5.Lookup(-843655102), (object)fontName)));
            }

            // usedFonts keeps each font once; GetMissingFonts later subtracts loadedFiles from it.
            if (!usedFonts.Contains(fontName))
            {
                usedFonts.Add(fontName);
            }
        }
    }

    protected override void __n3b22aaa62ba2bdd98e3efeec()
    {
        // Row int.MaxValue makes ApplyEdits write this text after the last source line; a second
        // call replaces the same entry.
        AddEdit(int.MaxValue, 0, new MessageEdit(StringTable5.Lookup(-844749581)));
        messages.Add(StringTable5.Lookup(-843655002));
    }

    protected override void HandleTyping()
    {
        if (IsNested() || GetScanner().dnip() > 1)
        {
            return;
        }

        HeaderNode rootBlock = GetScanner().GetWriter().aobv();
        LineSink block = rootBlock.dhct().Count > 0 ? rootBlock.dhct()[rootBlock.dhct().Count - 1] : null;

        if (block == null)
        {
            return;
        }

        // Reads the writer's buffer as it stands, trimmed, to test which prefix the typed text
        // starts with.
        string text = GetScanner().GetWriter().aodb().ToString().Trim();

        if (awaitingFirst)
        {
            if (text.StartsWith(StringTable5.Lookup(-843654805)))
            {
                // Prefers the position recorded by the tag handler, so the edit goes where the
                // block began rather than where the current child node reports; the sentinel is
                // reset so it is used once.
                if (blockStart != Unset)
                {
                    AddEdit(blockStart.X, blockStart.Y, new MessageEdit(StringTable5.Lookup(-844749606)));
                    messages.Add(string.Format(StringTable5.Lookup(-843653577), (object)blockStart.X, (object)blockStart.Y));
                    blockStart = Unset;
                }
                else
                {
                    AddEdit(block.fzcv(), block.fzcz(), new MessageEdit(StringTable5.Lookup(-844749606)));
                    messages.Add(string.Format(StringTable5.Lookup(-843653577), (object)block.fzcv(), (object)block.fzcz()));
                }

                awaitingFirst = false;
                return;
            }
        }

        // Like OnBlockEnd, but keyed by the last executed command, using commandFonts and passing
        // true to the resolver.
        if (text.StartsWith(StringTable5.Lookup(-843654882)))
        {
            string fontName;

            commandFonts.TryGetValue(lastCommand, out fontName);

            if (fontName == null)
            {
                resolvedFonts.TryGetValue(lastCommand, out fontName);
            }

            if (fontName == null && options.euog() != null)
            {
                fontName = options.euog().__nee71376274f8d1a5d5fe47bd(lastCommand, true);
                resolvedFonts.Add(lastCommand, fontName);
            }

            if (fontName == string.Empty)
            {
                fontName = null;
            }

            if (fontName == null)
            {
                messages.Add(string.Format(StringTable5.Lookup(-843654849), (object)lastCommand, (object)block.fzcv(), (object)block.fzcz()) + StringTable5.Lookup(-843653311));
            }
            else
            {
                if (!loadedFiles.Contains(fontName))
                {
                    messages.Add(string.Format(StringTable5.Lookup(-843654849), (object)lastCommand, (object)block.fzcv(), (object)block.fzcz()) + string.Format(StringTable5.Lookup(-843653168), (object)fontName, (object)StringTable5.Lookup(-843654657)));
                }
                else
                {
                    messages.Add(string.Format(StringTable5.Lookup(-843654849), (object)lastCommand, (object)block.fzcv(), (object)block.fzcz()) + (silentFiles.Contains(fontName) && resolvedFonts.ContainsKey(lastCommand) && resolvedFonts[lastCommand] == fontName ? string.Format(StringTable5.Lookup(-843654974), (object)fontName, (object)StringTable5.Lookup(-843654657)) : string.Format(StringTable5.Lookup(-843655102), (object)fontName)));
                }

                if (!usedFonts.Contains(fontName))
                {
                    usedFonts.Add(fontName);
                }
            }
        }
    }

    protected override void HandleFileOpened(bool silent)
    {
        if (IsNested())
        {
            return;
        }

        if (expectingName)
        {
            // The name is taken without its extension and is later excluded from loadedFiles, so
            // the document is never listed as one of its own loaded files.
            documentName = Path.GetFileNameWithoutExtension(GetCurrentSource().GetFileName());

            if (!silent)
            {
                messages.Add(string.Format(StringTable5.Lookup(-843654771), (object)documentName));
            }

            expectingName = false;
            return;
        }

        // Only files opened before the first-position edit, and at depth 1, count as loaded. Each
        // name is stored once, after translating it back through TranslationTable.
        if (awaitingFirst && GetScanner().dnip() == 1)
        {
            string fileName = Path.GetFileNameWithoutExtension(TranslationTable.TranslateBack(GetCurrentSource().GetFileName()));

            if (!loadedFiles.Contains(fileName) && fileName != documentName)
            {
                loadedFiles.Add(fileName);

                if (silent)
                {
                    // Silent loads produce no message but are remembered so OnBlockEnd and
                    // HandleTyping can pick the matching message form.
                    silentFiles.Add(fileName);
                }
                else
                {
                    messages.Add(string.Format(StringTable5.Lookup(-843654449), (object)fileName));
                }
            }
        }
    }

    protected override void OnParseEnd()
    {
        EditBase header = this.GetHeaderEdit();

        if (this.edits.Count > 0 && header != null)
        {
            // When edits exist and a header edit is stored at (int.MinValue, 0), its text is fed
            // back to the scanner as split input from offset 0.
            GetScanner().BeginSplitInput(header.GetText(), 0);
        }

        if (mode == 3)
        {
            GetScanner().dnkk(false);
        }
    }

    /// <summary>
    /// Copies the source line for line into a memory stream and, while copying, looks for the
    /// marker string followed by a brace group. The copy itself is unchanged; the scan only decides
    /// where header text will go.
    /// </summary>
    internal MemoryStream BuildRewrittenText()
    {
        MemoryStream stream = new MemoryStream();
        StreamWriter writer = new StreamWriter(stream);
        // Stays true unless a closing brace is found; when true, a header MessageEdit is added so
        // ApplyEdits has somewhere to put the char set line.
        bool flag = true;

        using (StreamReader reader = OpenSourceReader())
        {
            int offset, line = 0;
            bool copyRest = false;
            string text;

            while (!copyRest && (text = reader.ReadLine()) != null)
            {
                line++;
                writer.WriteLine(text);
                offset = text.IndexOf(StringTable5.Lookup(-843654328));

                if (offset < 0)
                {
                    continue;
                }

                // Scanning resumes 14 characters after the match start, then skips spaces; if the
                // line ends there, the next line is read and scanned from its start.
                offset += 14;

                for (; offset < text.Length && text[offset] == ' '; ++offset) { }

                if (offset == text.Length)
                {
                    text = reader.ReadLine();

                    if (text == null)
                    {
                        break;
                    }

                    line++;
                    writer.WriteLine(text);

                    for (offset = 0; offset < text.Length && text[offset] == ' '; ++offset) { }

                    // A blank continuation line stops the search without setting headerEdit, so
                    // flag keeps the default header path.
                    if (offset == text.Length)
                    {
                        copyRest = true;
                        continue;
                    }
                }

                // Reached only with offset inside the line, since both end-of-line cases were
                // handled above; anything other than '{' ends the search.
                if (text[offset++] != '{')
                {
                    flag = true;
                    copyRest = true;
                    continue;
                }

                while (offset < text.Length && text[offset] != '}')
                {
                    offset++;
                }

                if (offset < text.Length)
                {
                    flag = false;
                    headerEdit = new PositionedEdit(new Point(line, offset + 1));
                    copyRest = true;
                }
            }

            // After the search ends, the remaining lines are still copied so the stream always
            // holds the whole source.
            if (copyRest)
            {
                while ((text = reader.ReadLine()) != null)
                {
                    line++;
                    writer.WriteLine(text);
                }
            }
        }

        if (flag)
        {
            AddEdit(int.MinValue, 0, new MessageEdit(string.Format(StringTable5.Lookup(-843654301), (object)StringTable5.Lookup(-844942883))));
        }

        // The writer is flushed but not disposed, so the MemoryStream stays open; Position is
        // reset so the caller reads from the start.
        writer.Flush();
        stream.Position = 0L;

        return stream;
    }

    private StreamReader OpenSourceReader()
    {
        // Points the current source at the scanner's file. If it has no extension, a default one
        // from the string table is appended before opening; failure raises IOException with the
        // full path.
        SetCurrentSource(new SourceFile(GetScanner().dnin().fglc(), true));
        GetScanner().dnio(null);

        if (string.IsNullOrEmpty(GetCurrentSource().GetExtension()))
        {
            SetCurrentSource(new SourceFile(GetCurrentSource().GetFullPath() + StringTable5.Lookup(-845114940), true));
        }

        StreamReader reader;

        if (!TryOpenSource(out reader))
        {
            throw new IOException(string.Format(StringTable5.Lookup(-843654393), (object)GetCurrentSource().GetFullPath()));
        }

        return reader;
    }

    /// <summary>
    /// A second edit at the same line and column replaces the first, so each position holds at most
    /// one edit.
    /// </summary>
    private void AddEdit(int line, int column, EditBase edit)
    {
        OrderedDictionary2<int, EditBase> block;

        if (!this.edits.TryGetValue(line, out block))
        {
            this.edits.Add(line, block = new OrderedDictionary2<int, EditBase>());
        }

        block[column] = edit;
    }

    internal void WriteMessages(StreamWriter writer)
    {
        if (documentName == null)
        {
            // Inserted at the front on every call while no document name was captured.
            messages.Insert(0, StringTable5.Lookup(-843654373));
        }

        if (messages.Count == 0)
        {
            writer.WriteLine(StringTable5.Lookup(-843654166));
        }
        else
        {
            foreach (string message in messages)
            {
                writer.WriteLine(message);
            }
        }
    }

    private EditBase GetHeaderEdit()
    {
        OrderedDictionary2<int, EditBase> list;

        if (this.edits.TryGetValue(int.MinValue, out list) && list.TryGetValue(0, out EditBase value))
        {
            return value;
        }

        return null;
    }

    private List<string> GetMissingFonts()
    {
        List<string> charSetsFonts = new List<string>();

        foreach (string font in usedFonts)
        {
            if (loadedFiles.Contains(font))
            {
                continue;
            }

            charSetsFonts.Add(font);
        }

        return charSetsFonts;
    }

    /// <summary>
    /// Finalises the header, then, unless the only edit is an empty headerEdit, writes the source
    /// copy into the named archive entry with each edit applied.
    /// </summary>
    internal void ApplyEdits(MemoryStream source, string entryName, ArchiveBase archive)
    {
        EditBase header = this.GetHeaderEdit();
        List<string> charSetsFonts = GetMissingFonts();

        if (header != null)
        {
            // The header here is the one BuildRewrittenText added; it is rebuilt with the captured
            // char set only when that differs from the fallback value.
            if (charSet != null && charSet != StringTable5.Lookup(-844942883))
            {
                this.edits[int.MinValue][0] = new PositionedEdit(new Point(int.MinValue, header.GetText().Length), string.Format(StringTable5.Lookup(-843654301), (object)charSet));
            }

            header = this.edits[int.MinValue][0];
        }
        else
        {
            // With a brace header, headerEdit is placed in the edit map only when there are fonts
            // to add.
            if (charSetsFonts.Count > 0)
            {
                Point point = this.headerEdit.GetPosition();
                this.AddEdit(point.X, point.Y, this.headerEdit);
            }

            header = this.headerEdit;
        }

        // Each font that was used but never loaded becomes one formatted line appended to the
        // header text; TrimEnd drops the final line break.
        if (charSetsFonts.Count > 0)
        {
            StringBuilder builder = new StringBuilder();

            builder.Append(header.GetText());

            if (header.GetText() != string.Empty)
            {
                builder.AppendLine();
            }

            foreach (string token in charSetsFonts)
            {
                builder.AppendLine(string.Format(StringTable5.Lookup(-843654236), (object)token));
            }

            header.SetText(builder.ToString().TrimEnd());
        }

        // Returns without touching the archive when the edits amount to nothing; HasRealEdits also
        // clears them in that case.
        if (!this.HasRealEdits())
        {
            return;
        }

        ArchiveEntry resource = archive.__nea3a0a0a01009782b8506884(entryName);

        if (resource.gugq() == null)
        {
            throw new IOException(string.Format(StringTable5.Lookup(-843656320), (object)resource.gugp()));
        }

        using (System.IO.StreamReader reader = new System.IO.StreamReader(source))
        using (System.IO.StreamWriter writer = new System.IO.StreamWriter(resource.gugq()))
        {
            // The header row is written before any source line.
            if (this.edits.TryGetValue(int.MinValue, out OrderedDictionary2<int, EditBase> row))
            {
                writer.WriteLine(row[0].GetText());
            }

            int line = 1;
            string text;

            while ((text = reader.ReadLine()) != null)
            {
                if (!this.edits.TryGetValue(line, out row))
                {
                    writer.WriteLine(text);
                    line++;
                    continue;
                }

                int offset = 0;
                StringBuilder builder = new StringBuilder();

                // For each edit on a line, the text from the current offset up to the edit's
                // column is copied and ended with a line break. A MessageEdit then adds its text
                // as a separate line and keeps reading from the same column.
                foreach (KeyValuePair<int, EditBase> entry in row)
                {
                    if (entry.Key - offset > 0)
                    {
                        builder.Append(text, offset, entry.Key - offset).AppendLine();
                    }

                    if (entry.Value is MessageEdit)
                    {
                        if (entry.Value.GetText() != string.Empty)
                        {
                            builder.AppendLine(entry.Value.GetText());
                        }

                        offset = entry.Key;
                        continue;
                    }

                    PositionedEdit range = (PositionedEdit)entry.Value;

                    // A PositionedEdit consumes source lines up to its end line without writing
                    // them, adds its text, and resumes at its end column.
                    for (; line < range.GetPosition().X; line++)
                    {
                        text = reader.ReadLine();
                    }

                    if (range.GetText() != string.Empty)
                    {
                        builder.Append(range.GetText());
                    }

                    offset = range.GetPosition().Y;
                }

                // Whatever follows the last edit on the line is appended, and the edited line is
                // written once.
                CollectionExtensions3.AppendFrom(builder, text, offset);
                writer.WriteLine(builder.ToString());
                line++;
            }

            if (this.edits.TryGetValue(int.MaxValue, out row))
            {
                writer.WriteLine(row[0].GetText());
            }
        }
    }

    /// <summary>
    /// True when there is more than one row, or a row with more than one edit. It is false only
    /// when the single edit is headerEdit with empty text, and in that case the map is emptied
    /// first.
    /// </summary>
    private bool HasRealEdits()
    {
        if (this.edits.Count == 0)
        {
            return false;
        }

        if (this.edits.Count > 1)
        {
            return true;
        }

        int primaryKey = -1;
        int secondaryKey = -1;

        foreach (KeyValuePair<int, OrderedDictionary2<int, EditBase>> entry in this.edits)
        {
            primaryKey = entry.Key;

            if (entry.Value.Values.Count > 1)
            {
                return true;
            }

            foreach (KeyValuePair<int, EditBase> item in entry.Value)
            {
                if (item.Value != this.headerEdit)
                {
                    break;
                }

                if (item.Value.GetText() != string.Empty)
                {
                    break;
                }

                secondaryKey = item.Key;
            }
        }

        // Either key left at -1 means the loop broke on a real edit, so the edits count.
        if (primaryKey == -1 || secondaryKey == -1)
        {
            return true;
        }

        this.edits.ClearAll();
        return false;
    }

    /// <summary>
    /// Edit that spans from its key in the edit map to Position (line, column); the text replaces
    /// that span, and empty text simply removes it.
    /// </summary>
    private sealed class PositionedEdit : EditBase
    {
        private Point position;

        internal PositionedEdit(Point position)
            : base(string.Empty)
        {
            this.position = position;
        }

        internal PositionedEdit(Point position, string text)
            : base(text)
        {
            this.position = position;
        }

        internal Point GetPosition()
        {
            return position;
        }
    }

    /// <summary>
    /// Edit that inserts its text as a whole line at its key without removing anything.
    /// </summary>
    private sealed class MessageEdit : EditBase
    {
        internal MessageEdit(string text)
            : base(text)
        {
        }
    }

    /// <summary>
    /// Shared holder for the text an edit inserts; SetText lets ApplyEdits extend the header after
    /// it was created.
    /// </summary>
    private abstract class EditBase
    {
        private string text;

        internal EditBase(string text)
        {
            this.text = text;
        }

        internal string GetText()
        {
            return text;
        }

        internal void SetText(string text)
        {
            this.text = text;
        }
    };
};
