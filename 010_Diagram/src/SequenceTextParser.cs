/*
 * Parses a line-based text description of a sequence diagram into a StyleSource. The result holds
 * participants, messages, notes and nested combined fragments, and the parser also assigns them
 * positions. Parse splits the text into trimmed lines and dispatches each one on a leading keyword
 * or on one of six message marker strings. A running vertical position, the combined margin,
 * advances as titles, fragment boundaries, notes and messages are read. Open fragments live on a
 * stack: a new fragment nests under the top one, an else section replaces the top, and an end line
 * pops it. After all lines are read, participants are spaced left to right and fragment boxes are
 * sized around what they touch.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

/// <summary>
/// Parses a text description of a sequence diagram.
/// </summary>
internal sealed class SequenceTextParser
{
    /// <summary>
    /// Rebuilt on every Parse call; all vertical positions accumulate on its combined margin.
    /// </summary>
    private StyleSource diagram;
    /// <summary>
    /// Open fragments with the innermost on top. Parse throws if any remain open when the text
    /// ends.
    /// </summary>
    private readonly Stack<NodeScope> fragments;
    private string currentLine;
    private int lineNumber;
    private StyleApplier applier;

    public SequenceTextParser()
    {
        diagram = new StyleSource();
        fragments = new Stack<NodeScope>();
    }

    private NodeScope CurrentFragment()
    {
        return fragments.Count > 0 ? fragments.Peek() : null;
    }

    /// <summary>
    /// Parses with a separate parser instance, so this instance's diagram and fragment state stay
    /// unchanged; only applier is stored here.
    /// </summary>
    public StyleApplier Load(TextFormatParser source)
    {
        using (TextReader reader = source.GetReader())
        {
            string text = reader.ReadToEnd();
            SequenceTextParser parser = new SequenceTextParser();
            StyleSource result = parser.Parse(text);
            applier = new StyleApplier();
            applier.SetSource(result);
        }
        return applier;
    }

    public StyleSource Parse(string text)
    {
        if (text == null)
            throw new Aspose.Diagram.DiagramException(StringTable.GetString2(-231366335));

        diagram = new StyleSource();
        fragments.Clear();
        lineNumber = 0;

        // Replaces two table strings with a third before splitting. The split treats both \n and
        // \r as separators and drops empty entries, so empty lines are never counted in
        // lineNumber.
        text = text.Replace(StringTable.GetString2(-231366360), StringTable.GetString2(-231421870)).Replace(StringTable.GetString2(-231366366), StringTable.GetString2(-231421870));

        string[] lines = text.Split(new[] { '\n', '\r' }, System.StringSplitOptions.RemoveEmptyEntries);

        foreach (string line in lines)
        {
            lineNumber++;
            currentLine = line.Trim();
            // Whitespace-only lines and lines starting with this table string are skipped, but
            // they still count toward lineNumber.
            if (currentLine.Length == 0 || currentLine.StartsWith(StringTable.GetString2(-231366072)))
                continue;

            // The checks run in order with StartsWith, so a keyword that is a prefix of another
            // must be tested after it. Only the end line needs an exact match. Message markers are
            // searched anywhere in the line as the last resort, and a line matching nothing is
            // ignored.
            if (currentLine.StartsWith(StringTable.GetString2(-231366341)))
                ParseTitle();
            else if (currentLine.StartsWith(StringTable.GetString2(-231366392)))
                ParseParticipant(ShapeKind.Object);
            else if (currentLine.StartsWith(StringTable.GetString2(-231366371)))
                ParseParticipant(ShapeKind.Role);
            else if (currentLine.StartsWith(StringTable.GetString2(-231366168)))
                ParseParticipant(ShapeKind.RoleLost);
            else if (currentLine.StartsWith(StringTable.GetString2(-231366152)))
                ParseParticipant(ShapeKind.RoleFound);
            else if (currentLine.StartsWith(StringTable.GetString2(-231366193)))
                ParseParticipant(ShapeKind.Component);
            else if (currentLine.StartsWith(StringTable.GetString2(-231366179)))
                ParseParticipant(ShapeKind.Action);
            else if (currentLine.StartsWith(StringTable.GetString2(-231366227)))
                BeginFragment(CombinedFragmentType.Loop);
            else if (currentLine.StartsWith(StringTable.GetString2(-231366239)))
                BeginFragment(CombinedFragmentType.Alt);
            else if (currentLine.StartsWith(StringTable.GetString2(-231366220)))
                BeginElse();
            else if (currentLine.StartsWith(StringTable.GetString2(-231366257)))
                BeginFragment(CombinedFragmentType.Par);
            else if (currentLine.StartsWith(StringTable.GetString2(-231366270)))
                BeginFragment(CombinedFragmentType.Opt);
            else if (currentLine.StartsWith(StringTable.GetString2(-231366251)))
                BeginFragment(CombinedFragmentType.Critical);
            else if (currentLine == StringTable.GetString2(-231344791))
                EndFragment();
            else if (currentLine.StartsWith(StringTable.GetString2(-231366555)))
                ParseNote();
            else if (currentLine.IndexOf(StringTable.GetString2(-231366535)) >= 0 || currentLine.IndexOf(StringTable.GetString2(-231366541)) >= 0 ||
                     currentLine.IndexOf(StringTable.GetString2(-231366586)) >= 0 || currentLine.IndexOf(StringTable.GetString2(-231366561)) >= 0 ||
                     currentLine.IndexOf(StringTable.GetString2(-231366575)) >= 0 || currentLine.IndexOf(StringTable.GetString2(-231366613)) >= 0)
                ParseMessage();
        }

        // Check for unclosed fragments
        if (fragments.Count > 0)
        {
            // The reported number is the last counted line, not the line where the unclosed
            // fragment began.
            throw new Aspose.Diagram.DiagramException(StringTable.GetString2(-231366594) + lineNumber);
        }

        // Participants get their positions first, because fragment widths are computed from
        // participant levels and sizes.
        LayoutParticipants();
        LayoutFragments();

        return diagram;
    }

    private void ParseTitle()
    {
        // Drops the first six characters and trims the rest. A non-empty title pushes everything
        // below it down by the gutter.
        diagram.SetLabel(currentLine.Substring(6).Trim());
        if (!string.IsNullOrEmpty(diagram.GetLabel()))
        {
            diagram.SetCombinedMargin(diagram.GetCombinedMargin() + diagram.GetGutter());
        }
    }

    private void ParseParticipant(ShapeKind kind)
    {
        string keyword = GetKeyword(kind);
        // The matched keyword's own length decides how much to strip, so GetKeyword must return
        // the same string that matched in Parse.
        string rest = currentLine.Substring(keyword.Length).Trim();

        string name = rest;
        string description = rest;

        // A separator found after position 0 splits the name from the description, which starts 4
        // characters past it. Without a separator, name and description are both the whole rest.
        int separator = rest.IndexOf(StringTable.GetString2(-231366409));
        if (separator > 0)
        {
            name = rest.Substring(0, separator).Trim();
            description = rest.Substring(separator + 4).Trim();
        }

        // Spaces become underscores in the name, e.g. 'Web Server' becomes Web_Server; the
        // description keeps its spaces.
        name = NormalizeName(name);

        // A repeated name adds nothing new. It updates the description only when a separator was
        // given, and the first kind stays, so a participant first created by a message remains a
        // Role.
        bool exists = false;
        for (int index = 0; index < diagram.GetItems().Count; index++)
        {
            if (diagram.GetItems()[index].GetName() == name)
            {
                exists = true;
                if (separator > 0) diagram.GetItems()[index].SetDescription(description);
                break;
            }
        }

        if (!exists)
        {
            DrawingSettings participant = new DrawingSettings();
            participant.SetName(name);
            participant.SetDescription(description);
            participant.SetStyle(kind);
            diagram.GetItems().Add(participant);
        }
    }

    private string GetKeyword(ShapeKind kind)
    {
        switch (kind)
        {
            case ShapeKind.Object: return StringTable.GetString2(-231366392);
            case ShapeKind.RoleLost: return StringTable.GetString2(-231366168);
            case ShapeKind.RoleFound: return StringTable.GetString2(-231366152);
            case ShapeKind.Component: return StringTable.GetString2(-231366193);
            case ShapeKind.Action: return StringTable.GetString2(-231366179);
            default: return StringTable.GetString2(-231366371);
        }
    }

    private void BeginFragment(CombinedFragmentType type)
    {
        // Strips as many characters as the enum member name has, e.g. 4 for Loop and 8 for
        // Critical.
        string text = currentLine.Substring(type.ToString().Length).Trim();
        NodeScope fragment = new NodeScope();
        fragment.SetDeclaration(type);
        fragment.SetText(text);
        // The box starts at the current vertical position. Horizontally it spans from 20 left of
        // the first participant's level to 20 past the last participant's level plus size, or from
        // 20 to 300 when there are none yet. LayoutFragment recomputes these bounds after
        // LayoutParticipants has run.
        fragment.SetOrdinal(diagram.GetCombinedMargin());
        if (diagram.GetItems().Count > 0)
        {
            fragment.SetColumn(diagram.GetItems()[0].GetLevel() - 20);
            fragment.SetOffset(diagram.GetItems()[diagram.GetItems().Count - 1].GetLevel() + diagram.GetItems()[diagram.GetItems().Count - 1].GetSize() + 20);
        }
        else
        {
            fragment.SetColumn(20);
            fragment.SetOffset(300);
        }

        // A nested fragment becomes a child of the innermost open one. Only top-level fragments go
        // into the diagram's notes list, which LayoutFragments walks.
        if (fragments.Count > 0)
        {
            fragments.Peek().GetChildren().Add(fragment);
        }
        else
        {
            diagram.GetNotes().Add(fragment);
        }

        fragments.Push(fragment);
        diagram.SetCombinedMargin(diagram.GetCombinedMargin() + diagram.GetSpacing());
    }

    [ConditionalWrite(true)]
    private void BeginElse()
    {
        if (fragments.Count == 0)
        {
            throw new Aspose.Diagram.DiagramException(StringTable.GetString2(-231366454) + lineNumber);
        }

        NodeScope current = fragments.Peek();

        // An else may follow alt, par, critical or a previous else, so one fragment can chain
        // several else sections.
        if (current.GetDeclaration() != CombinedFragmentType.Alt && current.GetDeclaration() != CombinedFragmentType.Par &&
            current.GetDeclaration() != CombinedFragmentType.Critical && current.GetDeclaration() != CombinedFragmentType.Else)
        {
            throw new Aspose.Diagram.DiagramException(StringTable.GetString2(-231383225) + lineNumber);
        }

        // Sets the current section's bottom edge (its level) at the present position.
        current.SetLevel(diagram.GetCombinedMargin());

        NodeScope elseSection = new NodeScope();
        elseSection.SetDeclaration(CombinedFragmentType.Else);
        elseSection.SetText(currentLine.Substring(4).Trim());
        elseSection.SetOrdinal(diagram.GetCombinedMargin());
        elseSection.SetColumn(current.GetColumn());
        elseSection.SetOffset(current.GetOffset());
        // Links the current section forward to the new else section, which is never added to a
        // children list or to the notes and is reached only through this link. The else then
        // replaces the current section on the stack.
        current.SetParent(elseSection);
        fragments.Pop();
        fragments.Push(elseSection);
        diagram.SetCombinedMargin(diagram.GetCombinedMargin() + diagram.GetSpacing());
    }

    [ConditionalWrite(true)]
    private void EndFragment()
    {
        if (fragments.Count == 0)
        {
            throw new Aspose.Diagram.DiagramException(StringTable.GetString2(-231383269) + lineNumber);
        }

        // Pops only the innermost section. After else lines that is the last else section, since
        // each one replaced its predecessor on the stack.
        fragments.Pop();
        diagram.SetCombinedMargin(diagram.GetCombinedMargin() + diagram.GetSpacing());
    }

    [ConditionalWrite(true)]
    private SheetPartData ParseNote()
    {
        // Drops the first five characters. The rest needs a colon after at least one character,
        // e.g. 'A,B: hi' gives targets 'A,B' and text 'hi'; a missing or leading colon throws.
        string body = currentLine.Substring(5).Trim();
        int colon = body.IndexOf(':');
        if (colon <= 0)
        {
            throw new Aspose.Diagram.DiagramException(StringTable.GetString2(-231383082) + lineNumber);
        }

        SheetPartData note = new SheetPartData();
        note.SetLabel(body.Substring(0, colon).Trim());

        string text = body.Substring(colon + 1).Trim();
        ParseTextRuns(text, note.GetItems());

        string targets = note.GetLabel();
        // Splits the target list by two table strings and then by commas. Parts equal, ignoring
        // case, to either of two other table strings are skipped. Each remaining name is linked,
        // and an unknown one becomes a new Role participant.
        foreach (string part in StringHelper.SplitByAny(targets, new[] { StringTable.GetString2(-231383143), StringTable.GetString2(-231383150) }))
        {
            string target = part.Trim();
            if (target.Length > 0 && !target.Equals(StringTable.GetString2(-231431318), System.StringComparison.OrdinalIgnoreCase) &&
                !target.Equals(StringTable.GetString2(-231428952), System.StringComparison.OrdinalIgnoreCase))
            {
                foreach (string id in target.Split(','))
                {
                    string participantName = id.Trim();
                    note.GetLinks().Add(GetOrAddParticipant(participantName));

                    // Inside a fragment, each linked name is added to it and the note is added to
                    // its records once per name.
                    NodeScope fragment = CurrentFragment();
                    if (fragment != null)
                    {
                        fragment.AddName(NormalizeName(participantName));
                        fragment.GetRecords().Add(note);
                    }
                }
            }
        }

        note.SetSequence(diagram.GetCombinedMargin());
        // Height is 15 per line plus 10, with a floor of 40, e.g. one line gives 25 and is raised
        // to 40.
        int lineCount = 1;
        foreach (char character in text)
        {
            if (character == '\n' || character == '\r') lineCount++;
        }
        note.SetHeight(System.Math.Max(40, lineCount * 15 + 10));

        diagram.GetRows().Add(note);
        // The next item starts below the note by its height plus the footer height.
        diagram.SetCombinedMargin(diagram.GetCombinedMargin() + note.GetHeight() + diagram.GetFooterHeight());
        return note;
    }

    [ConditionalWrite(true)]
    private ParseItem ParseMessage()
    {
        // The table pattern must yield the four groups used below: left name, marker, right name
        // and label.
        Match match = Regex.Match(currentLine, StringTable.GetString2(-231383451));
        if (!match.Success)
        {
            throw new Aspose.Diagram.DiagramException(StringTable.GetString2(-231383467) + lineNumber + StringTable.GetString2(-231383530) + currentLine);
        }

        string left = match.Groups[1].Value.Trim();
        string arrow = match.Groups[2].Value;
        string right = match.Groups[3].Value.Trim();
        string label = match.Groups[4].Value.Trim();

        // A marker starting with this table string reverses the direction, so the right-hand name
        // becomes the source.
        bool reversed = arrow.StartsWith(StringTable.GetString2(-231345136));
        string source = reversed ? right : left;
        string target = reversed ? left : right;

        // Unseen ends are created as Role participants, so participants appear in the order they
        // are first used.
        GetOrAddParticipant(source);
        GetOrAddParticipant(target);

        // Six markers map to four patterns, with two pairs sharing SolidArrow and DashedArrow; any
        // other marker keeps Solid.
        LinePattern2 pattern = LinePattern2.Solid;
        if (arrow == StringTable.GetString2(-231366535)) pattern = LinePattern2.SolidArrow;
        else if (arrow == StringTable.GetString2(-231366541)) pattern = LinePattern2.DashedArrow;
        else if (arrow == StringTable.GetString2(-231366586)) pattern = LinePattern2.XSolid;
        else if (arrow == StringTable.GetString2(-231366561)) pattern = LinePattern2.XDashed;
        else if (arrow == StringTable.GetString2(-231366575)) pattern = LinePattern2.SolidArrow;
        else if (arrow == StringTable.GetString2(-231366613)) pattern = LinePattern2.DashedArrow;

        ParseItem message = new ParseItem();
        // Stores the underscored names, which match participant names as FindParticipant looks
        // them up later.
        message.SetSource(source.Replace(' ', '_'));
        message.SetTarget(target.Replace(' ', '_'));
        message.SetLinePattern(pattern);
        message.SetPosition(diagram.GetCombinedMargin());
        ParseTextRuns(label, message.GetLabelParts());

        diagram.GetSections().Add(message);

        // Inside a fragment, the message and both of its ends are recorded so that LayoutFragment
        // can size the box around them.
        NodeScope fragment = CurrentFragment();
        if (fragment != null)
        {
            fragment.GetEntries().Add(message);
            fragment.AddName(message.GetSource());
            fragment.AddName(message.GetTarget());
        }

        // Advances by the same right-margin step that LayoutFragment later adds below each
        // message.
        diagram.SetCombinedMargin(diagram.GetCombinedMargin() + diagram.GetRightMargin());
        return message;
    }

    private DrawingSettings GetOrAddParticipant(string name)
    {
        string normalized = NormalizeName(name);
        foreach (DrawingSettings participant in diagram.GetItems())
        {
            // Matches either the underscored name or a description equal to the raw text, e.g.
            // 'Web Server' finds a participant with that description.
            if (participant.GetName() == normalized || participant.GetDescription() == name)
                return participant;
        }

        DrawingSettings created = new DrawingSettings();
        created.SetName(normalized);
        created.SetDescription(name);
        created.SetStyle(ShapeKind.Role);
        diagram.GetItems().Add(created);
        return created;
    }

    private string NormalizeName(string name)
    {
        return name.Replace(' ', '_');
    }

    /// <summary>
    /// Splits the text into runs at dollar signs not preceded by a backslash, alternating plain and
    /// formula runs. An escaped dollar stays in the text together with its backslash. E.g. 'a $x$
    /// b' gives plain 'a ', formula 'x' and plain ' b'. '$$' adds an empty formula run, and an
    /// unclosed '$y' ends as formula 'y'.
    /// </summary>
    private void ParseTextRuns(string text, List<NamedFlag> runs)
    {
        bool inFormula = false;
        System.Text.StringBuilder buffer = new System.Text.StringBuilder();

        for (int index = 0; index < text.Length; index++)
        {
            if (text[index] == '$' && (index == 0 || text[index - 1] != '\\'))
            {
                if (inFormula)
                {
                    runs.Add(new NamedFlag(buffer.ToString(), true));
                    buffer.Length = 0;
                    inFormula = false;
                }
                else
                {
                    if (buffer.Length > 0)
                    {
                        runs.Add(new NamedFlag(buffer.ToString(), false));
                        buffer.Length = 0;
                    }
                    inFormula = true;
                }
                continue;
            }
            buffer.Append(text[index]);
        }

        if (buffer.Length > 0)
        {
            runs.Add(new NamedFlag(buffer.ToString(), inFormula));
        }
    }

    private void LayoutParticipants()
    {
        // Page width serves as the gap between participants, e.g. a gap of 100 with sizes 80 and
        // 60 gives levels 100 and 280.
        int position = diagram.GetPageWidth();
        for (int index = 0; index < diagram.GetItems().Count; index++)
        {
            DrawingSettings participant = diagram.GetItems()[index];
            participant.SetLevel(position);
            position += participant.GetSize() + diagram.GetPageWidth();
        }
    }

    private void LayoutFragments()
    {
        // Only top-level fragments are walked here; LayoutFragment itself recurses into children
        // and the sections that follow.
        foreach (NodeScope fragment in diagram.GetNotes())
        {
            LayoutFragment(fragment);
        }

        // Second pass: once every box is sized, fragments that have else sections are aligned with
        // them.
        foreach (NodeScope fragment in diagram.GetNotes())
        {
            if (fragment.GetDeclaration() == CombinedFragmentType.Alt || fragment.GetDeclaration() == CombinedFragmentType.Par || fragment.GetDeclaration() == CombinedFragmentType.Critical)
            {
                if (fragment.GetParent() != null)
                    AlignElseSections(fragment);
            }
        }
    }

    private void AlignElseSections(NodeScope fragment)
    {
        // The first walk widens to the outermost column and offset across the chain. It also sets
        // each section's top (ordinal) to the previous section's bottom (level), e.g. head bottom
        // 200 makes the first else start at 200.
        int column = fragment.GetColumn();
        int offset = fragment.GetOffset();
        int level = fragment.GetLevel();

        NodeScope section = fragment.GetParent();
        while (section != null)
        {
            column = System.Math.Min(column, section.GetColumn());
            offset = System.Math.Max(offset, section.GetOffset());
            section.SetOrdinal(level);
            level = section.GetLevel();
            section = section.GetParent();
        }

        // The second walk gives every section, the head included, the same horizontal extent.
        section = fragment;
        while (section != null)
        {
            section.SetColumn(column);
            section.SetOffset(offset);
            section = section.GetParent();
        }
    }

    private void LayoutFragment(NodeScope fragment)
    {
        // int.MaxValue and int.MinValue mean no participant, entry, note or child has widened the
        // bounds yet.
        int top = int.MaxValue;
        int bottom = int.MinValue;
        int left = int.MaxValue;
        int right = int.MinValue;

        if (fragment.GetNames().Count > 0)
        {
            for (int index = 0; index < fragment.GetNames().Count; index++)
            {
                string name = fragment.GetNames()[index];
                DrawingSettings participant = FindParticipant(name);

                if (participant != null)
                {
                    // The box reaches 10 outside each named participant, e.g. level 100 and size
                    // 80 give 90 to 190.
                    left = System.Math.Min(left, participant.GetLevel() - 10);
                    right = System.Math.Max(right, participant.GetLevel() + participant.GetSize() + 10);
                }
            }
        }

        foreach (ParseItem message in fragment.GetEntries())
        {
            // A message occupies from one spacing step above its position to one right-margin step
            // below it.
            top = System.Math.Min(top, message.GetPosition() - diagram.GetSpacing());
            bottom = System.Math.Max(bottom, message.GetPosition() + diagram.GetRightMargin());
        }

        foreach (SheetPartData note in fragment.GetRecords())
        {
            top = System.Math.Min(top, note.GetSequence() - diagram.GetSpacing());
            bottom = System.Math.Max(bottom, note.GetSequence() + note.GetHeight() + diagram.GetFooterHeight());
        }

        // Children are laid out first so their final bounds can be folded into this box.
        foreach (NodeScope child in fragment.GetChildren())
        {
            LayoutFragment(child);
            top = System.Math.Min(top, child.GetOrdinal());
            bottom = System.Math.Max(bottom, child.GetLevel());
            left = System.Math.Min(left, child.GetColumn());
            right = System.Math.Max(right, child.GetOffset());
        }

        // Following sections are laid out as well, but their bounds are not folded into this one.
        if (fragment.GetParent() != null)
        {
            LayoutFragment(fragment.GetParent());
        }

        if (top != int.MaxValue && bottom != int.MinValue)
        {
            fragment.SetOrdinal(top);
            fragment.SetLevel(bottom);
        }
        else
        {
            // With no vertical content the box keeps its start and gets a height of 50.
            fragment.SetOrdinal(fragment.GetOrdinal());
            fragment.SetLevel(fragment.GetOrdinal() + 50);
        }

        if (left != int.MaxValue && right != int.MinValue)
        {
            fragment.SetColumn(left);
            fragment.SetOffset(right);
        }
        else
        {
            // Without any found participant or child, the box falls back to a span from 10 to 400.
            fragment.SetColumn(10);
            fragment.SetOffset(400);
        }
    }

    private DrawingSettings FindParticipant(string name)
    {
        // Tries three matches in order: exact name, name with spaces underscored, then the
        // underscored description against either form; returns null when none match.
        foreach (DrawingSettings participant in diagram.GetItems())
        {
            if (participant.GetName() == name)
                return participant;
        }

        string normalized = name.Replace(' ', '_');
        foreach (DrawingSettings participant in diagram.GetItems())
        {
            if (participant.GetName() == normalized)
                return participant;
        }

        foreach (DrawingSettings participant in diagram.GetItems())
        {
            if (participant.GetDescription().Replace(' ', '_') == name || participant.GetDescription().Replace(' ', '_') == normalized)
                return participant;
        }

        return null;
    }
}
