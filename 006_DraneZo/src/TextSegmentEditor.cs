/*
 * Records text edits while the base editor walks a document, then writes a rewritten copy with
 * those edits spliced in, plus a report of names found during the walk. The base class drives the
 * protected callbacks. They note pending positions, resolve command and character names through
 * fixed maps, a cache and the context's resolver, and add edits keyed by line and then column.
 * BuildOutputStream copies the source into memory and locates a brace pair after a marker.
 * ApplyEdits then adds a line for each used but unloaded name and streams the copy to the target,
 * splicing at each recorded key. The classes after the editor are small standalone helpers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;

internal sealed partial class TextSegmentEditor : EditorBase
{
    private readonly ProjectContext context;
    /// <summary>
    /// Zero for the file-name constructor. Pass 2 takes over the parent's edits and tag position,
    /// and pass 3 makes the post-processing callback call dlbq(false).
    /// </summary>
    private readonly int pass;
    /// <summary>
    /// Set by the first callback for one status value and cleared by OnFileOpened once it has taken
    /// the next opened file's name as the main file.
    /// </summary>
    private bool expectingMainFile;
    private string mainFileName;
    private string globalTagValue;
    private string lastCommand;
    private string lastCharacter;
    /// <summary>
    /// Set by BuildOutputStream to the line of the closing brace and the column just past it.
    /// ApplyEdits appends missing-name lines here when there is no header edit.
    /// </summary>
    private PositionedEdit tagEdit;
    /// <summary>
    /// Outer key is the 1-based source line and inner key the column. int.MinValue holds text
    /// written before the first line and int.MaxValue text written after the last. Both use column
    /// 0.
    /// </summary>
    private IntKeyedMap<int, IntKeyedMap<int, EditSegment>> edits = new IntKeyedMap<int, IntKeyedMap<int, EditSegment>>();
    /// <summary>
    /// Base names of files opened at nesting depth 1 while awaitingStart is true, without
    /// duplicates and excluding the main file. topLevelNames holds the subset opened with topLevel
    /// true.
    /// </summary>
    private List<string> loadedNames = new List<string>();
    private List<string> usedNames = new List<string>();
    private List<string> topLevelNames = new List<string>();
    /// <summary>
    /// Caches what the context resolver returned for command and character names, empty results
    /// included, so each name is looked up once. Passes other than 2 reuse the parent's cache.
    /// </summary>
    private Dictionary<string, string> resolvedNames = new Dictionary<string, string>();
    private List<string> reportLines = new List<string>();

    /// <summary>
    /// Fixed lookups filled by InitializeMaps and consulted before resolvedNames. Several keys map
    /// to the same value.
    /// </summary>
    private readonly Dictionary<string, string> globalTags = new Dictionary<string, string>();
    private readonly Dictionary<string, string> commandNames = new Dictionary<string, string>();
    private readonly Dictionary<string, string> characterNames = new Dictionary<string, string>();
    /// <summary>
    /// Sentinel for no pending position. It cannot collide with a real position as long as
    /// coordinates are non-negative.
    /// </summary>
    private static readonly Point NoPosition = new Point(-1, -1);

    /// <summary>
    /// Stays true until the start text has been placed or the first matching character is seen.
    /// While true, OnFileOpened collects loaded names.
    /// </summary>
    private bool awaitingStart = true;
    private Point pendingCharPosition = NoPosition;
    private Point pendingCommandPosition = NoPosition;

    internal TextSegmentEditor(string inputFileName, ProjectContext dispatcher)
        : base(inputFileName, new PlainTextFormat(), dispatcher.bkad())
    {
        context = dispatcher;
        InitializeMaps();
    }

    internal TextSegmentEditor(Stream inputStream, ProjectContext dispatcher, TextSegmentEditor parent, int normalPass)
        : base(inputStream, new PlainTextFormat(), dispatcher.bkad())
    {
        context = dispatcher;
        pass = normalPass;
        // Pass 2 continues with the parent's edit map and tag position, while other passes start a
        // fresh map and share only the name cache.
        if (pass == 2)
        {
            edits = parent.edits;
            tagEdit = parent.tagEdit;
        }
        else
        {
            resolvedNames = parent.resolvedNames;
        }
        // Runs after the pass-specific assignments and fills this instance's own lookup maps.
        InitializeMaps();
    }

    internal void ApplySelection(SelectionRange bbox)
    {
        dpdh().dkua(bbox);
    }

    /// <summary>
    /// Also true when the only entry is the header edit that BuildOutputStream adds when no brace
    /// pair was found.
    /// </summary>
    internal bool HasEdits()
    {
        return edits.Count > 0;
    }

    private void InitializeMaps()
    {
        globalTags.Add(StringTable2.ezih(935636085), StringTable2.ezih(935635975));
        commandNames.Add(StringTable2.ezih(935635996), StringTable2.ezih(935636006));
        commandNames.Add(StringTable2.ezih(935636023), StringTable2.ezih(935636006));
        commandNames.Add(StringTable2.ezih(935636416), StringTable2.ezih(935636006));
        commandNames.Add(StringTable2.ezih(935636432), StringTable2.ezih(935636006));
        commandNames.Add(StringTable2.ezih(935636448), StringTable2.ezih(935636470));
        commandNames.Add(StringTable2.ezih(936692077), StringTable2.ezih(935636359));
        commandNames.Add(StringTable2.ezih(935636368), StringTable2.ezih(935636368));
        characterNames.Add(StringTable2.ezih(935636385), StringTable2.ezih(935636403));
        characterNames.Add(StringTable2.ezih(935636301), StringTable2.ezih(935636403));
        characterNames.Add(StringTable2.ezih(935636319), StringTable2.ezih(935636403));
        characterNames.Add(StringTable2.ezih(935636329), StringTable2.ezih(935636403));
        characterNames.Add(StringTable2.ezih(936991783), StringTable2.ezih(935636347));
        characterNames.Add(StringTable2.ezih(935636342), StringTable2.ezih(935636342));
    }

    protected override void __nd8cf43dbd244e061f801cfed()
    {
        // Ignored when dpdi() is true or below nesting depth 1, like the other callbacks.
        if (dpdi() || dpdh().dkzv() > 1)
            return;

        // The status picks one of three outcomes: expect the main file name, remember where a
        // character starts, or remember where a command starts. The status is also kept as
        // lastCommand for OnCaretMoved.
        var status = EditorStatus.dpfq;
        if (status == StringTable2.ezih(935636227))
            expectingMainFile = true;
        else if (status == StringTable2.ezih(936556292))
            pendingCharPosition = new Point(dpdh().dktf, dpdh().dkzn());
        else
            pendingCommandPosition = new Point(dpdh().dktf, dpdh().dkzn());

        lastCommand = EditorStatus.dpfq;
    }

    protected override void OnLineCommitted(int fontSize)
    {
        // fontSize is used as a 1-based index into ehyn, so zero is skipped rather than read as
        // index -1.
        if (dpdi() || dpdh().dkzg() > 1 || fontSize == 0)
            return;

        if (pendingCharPosition != NoPosition)
        {
            var runSize = ehyn[fontSize - 1];
            // Switches the parse mode to EditMode.dmxt just long enough to feed one run into a
            // cleared buffer, then restores the previous mode. The buffer is cleared again
            // afterwards so only this run's text is captured as the character.
            var oldDesiredStringParserModeValue = dpdh().dkso;
            dpdh().dkso = EditMode.dmxt;
            dpdh().dktx().hawc().Length = 0;
            dpdh().dktx().haxm(runSize);
            dpdh().dkso = oldDesiredStringParserModeValue;
            var character = dpdh().dktx().hawc().ToString();
            dpdh().dktx().hawc().Length = 0;
            HandleCharacter(character);
            // Reset only after HandleCharacter, because that method reads the pending position.
            pendingCharPosition = NoPosition;
            lastCharacter = character;
        }
    }

    /// <summary>
    /// Only one specific character matters. The first occurrence only ends awaitingStart. Each
    /// later one adds a PositionedEdit keyed at the pending position and pointing at the current
    /// position, so ApplyEdits drops the source text between the two.
    /// </summary>
    private void HandleCharacter(string character)
    {
        if (character != StringTable2.ezih(936643217))
            return;

        if (awaitingStart)
        {
            awaitingStart = false;
        }
        else
        {
            AddEdit(pendingCharPosition.X, pendingCharPosition.Y, new PositionedEdit(new Point(dpdh().dktf, dpdh().dkzl())));
            reportLines.Add(string.Format(StringTable2.ezih(935636247), pendingCharPosition.X, pendingCharPosition.Y));
        }
    }

    protected override void OnCaretMoved()
    {
        if (dpdi() || dpdh().dkzv() > 1)
            return;

        var content = dpdh().dktx().hauw();
        // Uses the last entry of the content list for the position. With an empty list the
        // callback does nothing.
        var lastChar = content.dskj().Count > 0 ? content.dskj()[content.dskj().Count - 1] : null;
        if (lastChar is null)
            return;

        // The first caret move while awaitingStart places the start text at that entry's position.
        // If no main file was seen, it also picks the header tag value from globalTags, or the
        // default when lastCommand has no entry.
        if (awaitingStart)
        {
            AddEdit(lastChar.fdeh(), lastChar.fdel(), new TextEdit(StringTable2.ezih(936661175)));
            reportLines.Add(string.Format(StringTable2.ezih(935636722), lastChar.fdeh(), lastChar.fdel()));
            awaitingStart = false;

            if (mainFileName is null)
                globalTagValue = globalTags.TryGetValue(lastCommand, out var c) ? c : StringTable2.ezih(936461746);
        }

        // Resolution order is commandNames, then the cache, then the context resolver with false
        // as the flag. A resolver answer is cached before the empty-string check, so an empty
        // answer is remembered as unresolved.
        commandNames.TryGetValue(lastCommand, out var d);
        if (d is null)
            resolvedNames.TryGetValue(lastCommand, out d);

        if (d is null && context.bkab() is not null)
        {
            d = context.bkab().__n584647ffd6c51d5eb0c54dfc(lastCommand, false);
            resolvedNames.Add(lastCommand, d);
        }
        if (d == string.Empty)
            d = null;

        // Unresolved names are reported and not counted as used. Resolved names are reported in
        // one of three forms. Example: the resolver returns a top-level loaded name and caches
        // that same name, so the top-level form is used.
        if (d is null)
        {
            reportLines.Add(string.Format(StringTable2.ezih(935636568), lastCommand, lastChar.fdeh(), lastChar.fdel()) + StringTable2.ezih(935636484));
            return;
        }
        else if (!loadedNames.Contains(d))
        {
            reportLines.Add(string.Format(StringTable2.ezih(935636568), lastCommand, lastChar.fdeh(), lastChar.fdel()) + string.Format(StringTable2.ezih(935636907), d, StringTable2.ezih(936651221)));
        }
        else
        {
            reportLines.Add(string.Format(StringTable2.ezih(935636568), lastCommand, lastChar.fdeh(), lastChar.fdel()) + (topLevelNames.Contains(d) && resolvedNames.ContainsKey(lastCommand) && resolvedNames[lastCommand] == d ? string.Format(StringTable2.ezih(935628933), d, StringTable2.ezih(936651221)) : string.Format(StringTable2.ezih(935636741), d)));
        }

        if (!usedNames.Contains(d))
            usedNames.Add(d);
    }

    /// <summary>
    /// The trailer goes at line int.MaxValue, column 0, which ApplyEdits writes after the last
    /// source line.
    /// </summary>
    protected override void OnEndOfInput()
    {
        AddEdit(int.MaxValue, 0, new TextEdit(StringTable2.ezih(936661080)));
        reportLines.Add(StringTable2.ezih(935628897));
    }

    protected override void OnTextTyped()
    {
        if (dpdi() || dpdh().dkzv() > 1)
            return;

        var content = dpdh().dktx().hauw();
        var lastChar = content.dskj().Count > 0 ? content.dskj()[content.dskj().Count - 1] : null;
        if (lastChar is null)
            return;

        // The trimmed buffer text is tested for two prefixes. The second is tested only when the
        // first case does not apply.
        var text = dpdh().dktx().hawc().ToString().Trim();

        if (awaitingStart && text.StartsWith(StringTable2.ezih(935628862)))
        {
            // A command position pending from the first callback takes precedence over the last
            // content entry and is consumed here.
            if (pendingCommandPosition != NoPosition)
            {
                AddEdit(pendingCommandPosition.X, pendingCommandPosition.Y, new TextEdit(StringTable2.ezih(936661175)));
                reportLines.Add(string.Format(StringTable2.ezih(935636722), pendingCommandPosition.X, pendingCommandPosition.Y));
                pendingCommandPosition = NoPosition;
            }
            else
            {
                AddEdit(lastChar.fdeh(), lastChar.fdel(), new TextEdit(StringTable2.ezih(936661175)));
                reportLines.Add(string.Format(StringTable2.ezih(935636722), lastChar.fdeh(), lastChar.fdel()));
            }
            awaitingStart = false;
        }
        else if (text.StartsWith(StringTable2.ezih(935629289)))
        {
            // Same resolution and reporting as for commands, but keyed by lastCharacter, with
            // characterNames and true as the resolver flag.
            characterNames.TryGetValue(lastCharacter, out var c);
            if (c is null)
                resolvedNames.TryGetValue(lastCharacter, out c);

            if (c is null && context.bkab() is not null)
            {
                c = context.bkab().__n584647ffd6c51d5eb0c54dfc(lastCharacter, true);
                resolvedNames.Add(lastCharacter, c);
            }
            if (c == string.Empty)
                c = null;

            if (c is null)
            {
                reportLines.Add(string.Format(StringTable2.ezih(935629194), lastCharacter, lastChar.fdeh(), lastChar.fdel()) + StringTable2.ezih(935636484));
                return;
            }
            else if (!loadedNames.Contains(c))
            {
                reportLines.Add(string.Format(StringTable2.ezih(935629194), lastCharacter, lastChar.fdeh(), lastChar.fdel()) + string.Format(StringTable2.ezih(935636907), c, StringTable2.ezih(935629130)));
            }
            else
            {
                reportLines.Add(string.Format(StringTable2.ezih(935629194), lastCharacter, lastChar.fdeh(), lastChar.fdel()) + (topLevelNames.Contains(c) && resolvedNames.ContainsKey(lastCharacter) && resolvedNames[lastCharacter] == c ? string.Format(StringTable2.ezih(935628933), c, StringTable2.ezih(935629130)) : string.Format(StringTable2.ezih(935636741), c)));
            }

            if (!usedNames.Contains(c))
                usedNames.Add(c);
        }
    }

    protected override void OnFileOpened(bool topLevel)
    {
        if (dpdi())
            return;

        // The file opened right after the main-file status becomes the main file. Its name is
        // reported only when the file is not top level.
        if (expectingMainFile)
        {
            mainFileName = Path.GetFileNameWithoutExtension(dpeb().bugx());
            if (!topLevel)
                reportLines.Add(string.Format(StringTable2.ezih(935629144), mainFileName));

            expectingMainFile = false;
        }
        else if (awaitingStart && dpdh().dkzv() == 1)
        {
            var img = Path.GetFileNameWithoutExtension(PathResolver.cpvp(dpeb().bugx()));
            if (loadedNames.Contains(img) || img == mainFileName)
                return;

            loadedNames.Add(img);
            if (topLevel)
                topLevelNames.Add(img);
            else
                reportLines.Add(string.Format(StringTable2.ezih(935629466), img));
        }
    }

    protected override void __n3abaf053d62928aafb40890f()
    {
        // Hands the header edit's text to dlej with 0 when one exists.
        if (edits.Count > 0 && GetGlobalEdit() != null)
        {
            dpdh().dlej(GetGlobalEdit().GetText(), 0);
        }
        if (pass == 3)
            dpdh().dlbq(false);
    }

    internal MemoryStream BuildOutputStream()
    {
        int lineNo;
        string ln;
        var mem = new MemoryStream();
        var w = new StreamWriter(mem);
        var noTags = true;
        var sr = OpenSourceReader();
        try
        {
            lineNo = 0;
            while ((ln = sr.ReadLine()) != null)
            {
                lineNo++;
                w.WriteLine(ln);

                // Searches each copied line for the marker and skips 14 characters past the match,
                // then skips any spaces. Example: a match at index 3 starts the scan at index 17.
                int i = ln.IndexOf(StringTable2.ezih(935629331));
                if (i >= 0)
                {
                    i += 14;
                    for (; i < ln.Length && ln[i] == ' '; i++) { }

                    // When the marker ends the line, the opening brace may be on the next line.
                    // That line is copied too, and a blank one ends the search with noTags still
                    // true.
                    if (i == ln.Length)
                    {
                        ln = sr.ReadLine();
                        if (ln is null)
                            break;
                        lineNo++;
                        w.WriteLine(ln);

                        i = 0;
                        for (; i < ln.Length && ln[i] == ' '; i++) { }

                        if (i == ln.Length)
                            break;
                    }

                    // A character other than '{' where the brace should be stops the search and
                    // leaves noTags true.
                    if (ln[i++] != '{')
                    {
                        noTags = true;
                        break;
                    }

                    for (; i < ln.Length && ln[i] != '}'; i++)
                    { }

                    if (i < ln.Length)
                    {
                        noTags = false;
                        tagEdit = new PositionedEdit(new Point(lineNo, i + 1));
                        break;
                    }
                }
            }

            // Copies whatever follows the stopping point so the memory stream always holds the
            // whole source.
            while ((ln = sr.ReadLine()) != null)
            {
                lineNo++;
                w.WriteLine(ln);
            }
        }
        finally
        {
            sr.Dispose();
        }

        // Without a brace pair, a default header edit at int.MinValue takes the place of tagEdit.
        if (noTags)
            AddEdit(int.MinValue, 0, new TextEdit(string.Format(StringTable2.ezih(935629350), StringTable2.ezih(936461746))));

        // The writer is flushed but not disposed, because disposing a StreamWriter closes the
        // MemoryStream. The stream is rewound so callers read it from the start.
        w.Flush();
        mem.Position = 0;
        return mem;
    }

    private StreamReader OpenSourceReader()
    {
        // Points the base at the file reference taken from dkzt(). When that reference has no
        // value for bugy(), a fixed suffix is appended to bugv(). Failure to open throws
        // IOException, and the caller disposes the reader.
        dpec(new FileReference(dpdh().dkzt().gzbg(), true));
        dpdh().dkzu(null);
        if (string.IsNullOrEmpty(dpeb().bugy()))
        {
            dpec(new FileReference(dpeb().bugv() + StringTable2.ezih(936568233), true));
        }

        if (!dpfe(out var reader))
            throw new IOException(string.Format(StringTable2.ezih(935629762), dpeb().bugv()));

        return reader;
    }

    /// <summary>
    /// Creates the line's column map on first use. A second edit at the same line and column
    /// replaces the first.
    /// </summary>
    private void AddEdit(int i, int j, EditSegment g)
    {
        if (!edits.TryGetValue(i, out var t))
            edits.eqlc(i, t = new IntKeyedMap<int, EditSegment>());

        t[j] = g;
    }

    internal void WriteReport(StreamWriter w)
    {
        // A missing main file adds a leading line, so the empty-report line is written only when a
        // main file was found and nothing else was recorded.
        if (mainFileName is null)
        {
            reportLines.Insert(0, StringTable2.ezih(935629806));
        }

        if (reportLines.Count == 0)
        {
            w.WriteLine(StringTable2.ezih(935629757));
            return;
        }

        foreach (var ln in reportLines)
            w.WriteLine(ln);
    }

    private EditSegment GetGlobalEdit()
    {
        // The header is the entry at line int.MinValue, column 0.
        if (edits.TryGetValue(int.MinValue, out var t) && t.TryGetValue(0, out var g))
            return g;

        return null;
    }

    /// <summary>
    /// Keeps the order of usedNames, which holds no duplicates, so neither does the result.
    /// </summary>
    private List<string> GetMissingNames()
    {
        var inames = new List<string>();
        foreach (var iname in usedNames)
        {
            if (!loadedNames.Contains(iname))
                inames.Add(iname);
        }
        return inames;
    }

    internal void ApplyEdits(MemoryStream s, string name, IPrefixMap g)
    {
        Point p;
        EditSegment target;

        var globalTag = GetGlobalEdit();
        var inamesOTAG = GetMissingNames();
        // When a header exists, it receives the missing-name lines. When the tag value is set and
        // not the default, the header is first replaced with that value. Otherwise tagEdit
        // receives them, and it is added to the edit map only when there are lines to insert.
        if (globalTag != null)
        {
            if (globalTagValue != null && globalTagValue != StringTable2.ezih(936461746))
                edits[int.MinValue][0] = new PositionedEdit(new Point(int.MinValue, globalTag.GetText().Length), string.Format(StringTable2.ezih(935629350), globalTagValue));
            target = edits[int.MinValue][0];
        }
        else
        {
            if (inamesOTAG.Count > 0)
            {
                p = tagEdit.GetPosition();
                AddEdit(p.X, p.Y, tagEdit);
            }
            target = tagEdit;
        }

        if (inamesOTAG.Count > 0)
        {
            var sb = new StringBuilder();
            sb.Append(target.GetText());
            // A separating newline is added only when the target already has text. Trailing
            // whitespace from the last AppendLine is trimmed.
            if (target.GetText() != string.Empty)
                sb.AppendLine();

            foreach (var i in inamesOTAG)
                sb.AppendLine(string.Format(StringTable2.ezih(935629671), i));

            target.SetText(sb.ToString().TrimEnd());
        }

        // Nothing is written when no edits remain that change the output.
        if (!HasMeaningfulEdits())
            return;

        var page = g.GetNamespace(name);
        if (page.gbdq() is null)
            throw new IOException(string.Format(StringTable2.ezih(935635803), page.gbdp()));

        var sr = new StreamReader(s);
        string ln;
        int i2;
        try
        {
            var w = new StreamWriter(page.gbdq());
            try
            {
                // The header's text is written as its own line before the first source line.
                if (edits.TryGetValue(int.MinValue, out var lt))
                    w.WriteLine(lt[0].GetText());

                i2 = 1;
                while ((ln = sr.ReadLine()) != null)
                {
                    if (!edits.TryGetValue(i2, out var lt2))
                    {
                        w.WriteLine(ln);
                        i2++;
                        continue;
                    }

                    var pos = 0;
                    var sb = new StringBuilder();
                    // Splices the line's edits in map order. Source text from the last column to
                    // the edit's column goes on its own line. A TextEdit's text follows on its own
                    // line. A PositionedEdit reads and discards lines up to its target line,
                    // appends its text without a newline and continues from its target column.
                    // Edits keyed on the discarded lines are not applied.
                    foreach (var j in lt2)
                    {
                        if (j.Key - pos > 0)
                            sb.Append(ln, pos, j.Key - pos).AppendLine();

                        if (j.Value is TextEdit)
                        {
                            if (j.Value.GetText() != string.Empty)
                                sb.AppendLine(j.Value.GetText());

                            pos = j.Key;
                        }
                        else
                        {
                            var tg = (PositionedEdit)j.Value;

                            while (i2 < (p = tg.GetPosition()).X)
                            {
                                ln = sr.ReadLine();
                                i2++;
                            }

                            if (tg.GetText() != string.Empty)
                                sb.Append(tg.GetText());

                            pos = (p = tg.GetPosition()).Y;
                        }
                    }
                    // TeXTextInserter.bzwf receives the builder, the current line and the column
                    // reached, and finishes the line.
                    TeXTextInserter.bzwf(sb, ln, pos);
                    w.WriteLine(sb.ToString());

                    i2++;
                }

                if (edits.TryGetValue(int.MaxValue, out var lt3))
                    w.WriteLine(lt3[0].GetText());
            }
            finally
            {
                w.Dispose();
            }
        }
        finally
        {
            sr.Dispose();
        }
    }

    private bool HasMeaningfulEdits()
    {
        // Counts as meaningful when there is more than one edited line or more than one edit on
        // the single line. The only other case, tagEdit alone with empty text, clears the map and
        // reports nothing to write.
        if (edits.Count == 0)
            return false;
        if (edits.Count > 1)
            return true;

        var y = -1;
        var x = -1;
        foreach (var t in edits)
        {
            y = t.Key;
            if (t.Value.Values.Count > 1)
                return true;

            foreach (var j in t.Value)
            {
                if (j.Value != tagEdit)
                    break;
                if (j.Value.GetText() != string.Empty)
                    break;

                x = j.Key;
            }
        }
        if (y == -1 || x == -1)
            return true;

        edits.eqld();
        return false;
    }

    /// <summary>
    /// Holds replaceable text. ApplyEdits tells PositionedEdit apart by type and treats every other
    /// subclass as inline text at its key.
    /// </summary>
    private abstract class EditSegment
    {
        private string text;
        internal EditSegment(string text) => this.text = text;
        internal string GetText() => text;
        internal void SetText(string text) => this.text = text;
    }
    /// <summary>
    /// Carries a target point as (line, column). The one-argument constructor starts with empty
    /// text.
    /// </summary>
    private sealed class PositionedEdit : EditSegment
    {
        private Point position;
        internal PositionedEdit(Point p) : base(string.Empty) => position = p;
        internal PositionedEdit(Point p, string text) : base(text) => position = p;
        internal Point GetPosition() => position;
    }
}

internal sealed class CharPairKey
{
    public char First;
    public char Second;
    /// <summary>
    /// Puts First in the high 16 bits and Second in the low 16, so distinct pairs give distinct
    /// values. Example: 'A','B' gives 0x00410042. The fields are public, so changing one after
    /// using the key in a hash table breaks lookup.
    /// </summary>
    public uint ToUInt() => (uint)((First << 16) + Second);
    public override int GetHashCode() => (int)ToUInt();
    public override bool Equals(object obj) => obj is CharPairKey s && s.First == First && s.Second == Second;
}

internal sealed class SignSelector : ITriangleFunction
{
    /// <summary>
    /// Zero and NaN both fail the check, so they select negative.
    /// </summary>
    public double SelectBySign(double check, double positive, double negative) => (check > 0) ? positive : negative;
}

internal sealed class Counter
{
    private int value;
    public Counter(int num) => value = num;
    public int GetValue() => value;
    /// <summary>
    /// Returns the decremented value, or 0 without changing anything when the value is already zero
    /// or below. Example: Counter(-3).Decrement() returns 0 while GetValue() stays -3.
    /// </summary>
    public int Decrement() => (value > 0) ? --value : 0;
}

internal sealed class NameProvider2 : BaseProvider
{
    /// <summary>
    /// Returns a fixed entry from the string table.
    /// </summary>
    protected override string GetDisplayName() => StringTable2.ezih(936649239);
}
