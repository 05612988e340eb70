/*
 * Turns line-oriented graph text into a DiagramContainer of shapes, links and nested groups. Parse
 * resets all per-run state, reads a direction from the first token, then handles each line. Group
 * open and close lines keep a stack whose top is the group receiving new shapes and links. Class
 * lines fill style maps, and the remaining lines become node lists or chains of links. Nodes are
 * cached by label so repeated mentions share one ShapeInfo, and each shape is placed only where it
 * is first mentioned. After reading, arrangeNodes rebuilds group parentage and moves links to the
 * groups that enclose both of their ends.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Parses a text graph description into groups, shapes and links.
/// </summary>
internal sealed partial class GraphParser
{
    /// <summary>
    /// Per-parse state. Parse resets the dictionaries, the group stack and the current group.
    /// </summary>
    private TextFormatParser rdl;
    /// <summary>
    /// Result of the current or last Parse; a new container replaces it at the start of each run.
    /// </summary>
    private DiagramContainer cumulativeContents;
    /// <summary>
    /// Group that receives new shapes and links; it is the top of blockNdcStack, or null at root
    /// level.
    /// </summary>
    private ShapeNode curBlockNode;
    /// <summary>
    /// Open groups with the innermost on top; an open line pushes a group and a close line pops
    /// one.
    /// </summary>
    private Stack<ShapeNode> blockNdcStack = new Stack<ShapeNode>();
    /// <summary>
    /// Class name to style text from class-definition lines; a repeated name keeps the last text.
    /// Parse hands the map to the result at the end.
    /// </summary>
    private Dictionary<string, string> cssClassDefs = new Dictionary<string, string>();
    /// <summary>
    /// Label of each parsed node to its ShapeInfo; parseNode checks here before building a new
    /// object.
    /// </summary>
    private Dictionary<string, ShapeInfo> declaredClassNodes = new Dictionary<string, ShapeInfo>();
    /// <summary>
    /// Label to the group a shape was first placed in, with null for root; addNode uses it to place
    /// each label once.
    /// </summary>
    private Dictionary<string, ShapeNode> createdNodes = new Dictionary<string, ShapeNode>();

    public GraphParser()
    {
    }

    public TextFormatParser GetLineSource()
    {
        return rdl;
    }

    public void SetLineSource(TextFormatParser rdl)
    {
        this.rdl = rdl;
    }

    public DiagramContainer GetParseResult()
    {
        return cumulativeContents;
    }

    public void SetParseResult(DiagramContainer rdl)
    {
        this.cumulativeContents = rdl;
    }

    /// <summary>
    /// Every collection is cleared before reading, so one instance can parse several inputs.
    /// arrangeNodes must run after all lines are read because it regroups the finished tree.
    /// </summary>
    public DiagramContainer Parse(TextFormatParser rdlStream)
    {
        this.rdl = rdlStream;
        this.cumulativeContents = new DiagramContainer();
        blockNdcStack.Clear();
        curBlockNode = null;
        createdNodes.Clear();
        declaredClassNodes.Clear();
        cssClassDefs.Clear();
        buildTextCumulativeContents();
        arrangeNodes();
        cumulativeContents.SetClassStyles(cssClassDefs);
        return cumulativeContents;
    }

    private void buildTextCumulativeContents()
    {
        // The first token is consumed as the direction before the line loop starts.
        parseDirection();
        while (rdl.ReadNextLine())
        {
            parseLine();
        }
    }

    /// <summary>
    /// The token is upper-cased and matched by suffix in a fixed order. The first matching suffix
    /// sets the direction; no match leaves the container's direction unchanged.
    /// </summary>
    private void parseDirection()
    {
        String line = rdl.ReadToken();
        if (line != null)
        {
            line = line.ToUpper();
            if (!String.IsNullOrEmpty(line))
            {
                if (line.EndsWith(StringTable.GetString2(-231366036)))
                {
                    cumulativeContents.SetDirection(BlockKind2.RightToLeft);
                }
                else if (line.EndsWith(StringTable.GetString2(-231366043)) ||
                         line.EndsWith(StringTable.GetString2(-231366018)))
                {
                    cumulativeContents.SetDirection(BlockKind2.TopToBottom);
                }
                else if (line.EndsWith(StringTable.GetString2(-231366025)))
                {
                    cumulativeContents.SetDirection(BlockKind2.LeftToRight);
                }
                else if (line.EndsWith(StringTable.GetString2(-231343738)))
                {
                    cumulativeContents.SetDirection(BlockKind2.BottomToTop);
                }
            }
        }
    }

    /// <summary>
    /// Empty lines and lines starting with the comment marker are skipped. The first token picks
    /// the handler by exact match. If none matches, a line with a usable connector becomes a link
    /// chain and any other line a list of node declarations.
    /// </summary>
    private void parseLine()
    {
        if (String.IsNullOrEmpty(rdl.GetText())) { return; }

        String line = rdl.ReadToken();
        if (rdl.GetText().StartsWith(StringTable.GetString2(-231366072))) { return; }

        if (line.Equals(StringTable.GetString2(-231366079)))
        {
            processClassBlockHead();
        }
        else if (line.Equals(StringTable.GetString2(-231428031)))
        {
            // A direction line only affects the open group and is ignored outside any group.
            // Suffixes are matched as in parseDirection.
            if (curBlockNode != null)
            {
                string line2 = rdl.ReadToken();
                if (line2 != null)
                {
                    line2 = line2.ToUpper();
                    if (line2.EndsWith(StringTable.GetString2(-231366036)))
                    {
                        curBlockNode.SetOwner(BlockKind2.RightToLeft);
                    }
                    else if (line2.EndsWith(StringTable.GetString2(-231366043)) ||
                             line2.EndsWith(StringTable.GetString2(-231366018)))
                    {
                        curBlockNode.SetOwner(BlockKind2.TopToBottom);
                    }
                    else if (line2.EndsWith(StringTable.GetString2(-231366025)))
                    {
                        curBlockNode.SetOwner(BlockKind2.LeftToRight);
                    }
                    else if (line2.EndsWith(StringTable.GetString2(-231343738)))
                    {
                        curBlockNode.SetOwner(BlockKind2.BottomToTop);
                    }
                }
            }
        }
        else if (line.Equals(StringTable.GetString2(-231344791)))
        {
            // A close line with no open group is ignored; otherwise the next outer group, or root,
            // becomes current again.
            if (blockNdcStack.Count > 0)
            {
                blockNdcStack.Pop();
                curBlockNode = blockNdcStack.Count > 0 ? blockNdcStack.Peek() : null;
            }
        }
        else if (line.Equals(StringTable.GetString2(-231366064)))
        {
            // Lines with this keyword are accepted and dropped.
            return;
        }
        else if (line.Equals(StringTable.GetString2(-231366102)))
        {
            string rawClassName = rdl.ReadToken();
            string rawStyle = rdl.ReadRest().Trim();
            // Both a class name and a non-empty style are needed; a later definition of the same
            // name overwrites the earlier one.
            if (!String.IsNullOrEmpty(rawClassName) && !String.IsNullOrEmpty(rawStyle))
            {
                cssClassDefs[rawClassName] = rawStyle;
            }
        }
        else if (line.Equals(StringTable.GetString2(-231471647)))
        {
            parseStyleClassAssignment();
        }
        else if (validateConnectionToken(0))
        {
            parseLinks();
        }
        else
        {
            parseFlow();
        }
    }

    /// <summary>
    /// Assigns the style class named at the end of the line to each listed node.
    /// </summary>
    private void parseStyleClassAssignment()
    {
        // The first five characters of the trimmed line are skipped and one trailing terminator is
        // removed. The last space splits the rest: for "a,b,c hot" the space is at 5, so the class
        // is "hot" and the ids are "a", "b" and "c".
        string line = rdl.GetText().Trim();
        string styleContent = line.Substring(5).Trim();
        if (styleContent.EndsWith(StringTable.GetString2(-231431214)))
            styleContent = styleContent.Substring(0, styleContent.Length - 1).Trim();

        int colonIdx = styleContent.LastIndexOf(' ');
        // With no space, or nothing before it, there is no id list and the line is ignored.
        if (colonIdx <= 0) return;
        string cssClass = styleContent.Substring(colonIdx + 1).Trim();
        string nodeIds = styleContent.Substring(0, colonIdx).Trim();

        string[] ids = nodeIds.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        foreach (string id in ids)
        {
            string trimmedId = id.Trim();
            // Ids that match no shape are skipped; a matching shape has its tag replaced by the
            // class name.
            ShapeInfo node = findNodeByIdGlobal(trimmedId);
            if (node != null)
            {
                node.SetTag(cssClass);
            }
        }
    }

    /// <summary>
    /// Searches the root level and all groups for a node ID.
    /// </summary>
    private ShapeInfo findNodeByIdGlobal(string id)
    {
        // Root shapes are searched first, then groups depth-first in list order; the first match
        // wins.
        ShapeInfo result = cumulativeContents.FindShape(id);
        if (result != null)
            return result;
        foreach (ShapeNode nd in cumulativeContents.GetGroups())
        {
            result = findNodeByIdInPackage(nd, id);
            if (result != null)
                return result;
        }
        return null;
    }

    private ShapeInfo findNodeByIdInPackage(ShapeNode block, string id)
    {
        ShapeInfo result = block.FindElement(id);
        if (result != null) return result;
        foreach (ShapeNode nd in block.GetChildren())
        {
            result = findNodeByIdInPackage(nd, id);
            if (result != null) return result;
        }
        return null;
    }

    /// <summary>
    /// Parses a group header and opens a new group.
    /// </summary>
    private void processClassBlockHead()
    {
        // The first eight characters of the trimmed line are skipped. A quoted id runs to the next
        // '"', and a missing closing quote throws. Otherwise the id ends at the first space or
        // '['; for a rest of "g1" with neither, the whole text is the id and rest becomes empty.
        String headContent = rdl.GetText().Trim();
        String rest = headContent.Substring(8).TrimStart(new char[0]);

        String id = null;
        String title = null;

        if (rest.StartsWith(StringTable.GetString2(-231433990)))
        {
            int closeQuote = rest.IndexOf('"', 1);
            if (closeQuote == -1)
                throw new System.InvalidOperationException(StringTable.GetString2(-231366087));
            id = rest.Substring(1, closeQuote - 1);
            rest = rest.Substring(closeQuote + 1).TrimStart(new char[0]);
        }
        else
        {
            int bracketIdx = rest.IndexOfAny(new char[] { ' ', '[' });
            if (bracketIdx == -1)
            {
                id = rest;
                rest = String.Empty;
            }
            else
            {
                id = rest.Substring(0, bracketIdx);
                rest = rest.Substring(bracketIdx).TrimStart(new char[0]);
            }
        }

        // When the rest starts with the title marker, the text up to the first ']' becomes the
        // title, trimmed of '"'. Without a title, the id doubles as the description.
        if (rest.StartsWith(StringTable.GetString2(-231431801)))
        {
            int closeBracket = rest.IndexOf(']');
            if (closeBracket != -1)
            {
                String bracketContent = rest.Substring(1, closeBracket - 1);
                title = bracketContent.Trim(new char[] { '"' }).Trim();
            }
        }

        ShapeNode o = new ShapeNode();
        o.SetLabel(id);
        o.SetDescription(String.IsNullOrEmpty(title) ? id : title);

        // A nested group goes under the current group and a top-level group into the result. The
        // new group is then pushed and becomes current.
        if (curBlockNode != null)
        {
            curBlockNode.GetChildren().Add(o);
        }
        else
        {
            cumulativeContents.GetGroups().Add(o);
        }

        blockNdcStack.Push(o);
        curBlockNode = o;
    }

    private void parseFlow()
    {
        // A line with no connector only declares nodes; each goes into the current group unless
        // its label was placed before.
        List<ShapeInfo> nodes = parseNodes(rdl.GetText());
        foreach (ShapeInfo node in nodes)
        {
            addNode(node);
        }
    }

    /// <summary>
    /// Parses a chain of connected node lists and links every node of one list to every node of the next.
    /// </summary>
    private void parseLinks()
    {
        // The '-' connector is used whenever it occurs anywhere in the text, otherwise the '='
        // one. The chosen type decides which character processConnection accepts while scanning
        // right.
        char connType = '-';
        int connIdx = rdl.GetText().IndexOf(StringTable.GetString2(-231454292));
        if (connIdx != -1)
        {
            connType = '-';
        }
        else
        {
            connIdx = rdl.GetText().IndexOf(StringTable.GetString2(-231430862));
            if (connIdx != -1)
            {
                connType = '=';
            }
        }

        // Each connector's style is kept in its own snapshot. The links between two node lists are
        // clones of the snapshot for the connector between them.
        StyleSnapshot context = new StyleSnapshot();
        int position = 0;
        int[] segment = processConnection(position, connIdx, connType, context);
        // segment[0] is where the connector and its left heads start, so the text before it is the
        // left node list. Scanning resumes one past segment[1], the last character consumed.
        List<ShapeInfo> fromNodes = parseNodes(rdl.GetText().Substring(position, segment[0] - position));
        position = segment[1] + 1;

        while (validateConnectionToken(position))
        {
            connIdx = rdl.GetText().IndexOf(StringTable.GetString2(-231454292), position);
            if (connIdx != -1)
            {
                connType = '-';
            }
            else
            {
                connIdx = rdl.GetText().IndexOf(StringTable.GetString2(-231430862), position);
                if (connIdx != -1)
                {
                    connType = '=';
                }
            }

            StyleSnapshot nextContext = new StyleSnapshot();
            segment = processConnection(position, connIdx, connType, nextContext);
            List<ShapeInfo> toNodes = parseNodes(rdl.GetText().Substring(position, segment[0] - position));

            // Nodes are placed before their links. Every left-right pair gets a link, so two nodes
            // on the left and three on the right yield 6 links.
            foreach (ShapeInfo node in fromNodes)
            {
                addNode(node);
            }
            foreach (ShapeInfo node in toNodes)
            {
                addNode(node);
            }
            foreach (ShapeInfo fromNode in fromNodes)
            {
                foreach (ShapeInfo toNode in toNodes)
                {
                    StyleSnapshot link = (StyleSnapshot)context.Clone();
                    link.SetPrimary(fromNode);
                    link.SetSecondary(toNode);
                    addLink(link);
                }
            }

            // The right list becomes the left list of the next connector, so a chain of three
            // lists links first to second and second to third, never first to third.
            fromNodes = toNodes;
            context = nextContext;
            position = segment[1] + 1;
        }

        // Text after the last connector is the final node list, linked with that connector's
        // style.
        List<ShapeInfo> lastNodes = parseNodes(rdl.GetText().Substring(position));
        foreach (ShapeInfo node in fromNodes)
        {
            addNode(node);
        }
        foreach (ShapeInfo node in lastNodes)
        {
            addNode(node);
        }
        foreach (ShapeInfo fromNode in fromNodes)
        {
            foreach (ShapeInfo toNode in lastNodes)
            {
                StyleSnapshot link = (StyleSnapshot)context.Clone();
                link.SetPrimary(fromNode);
                link.SetSecondary(toNode);
                addLink(link);
            }
        }
    }

    /// <summary>
    /// Keyed by label: a label already placed is ignored, so a shape stays in the group where it
    /// was first mentioned even if later lines name it inside another group.
    /// </summary>
    private void addNode(ShapeInfo nodeObj)
    {
        ShapeNode owner;
        if (createdNodes.TryGetValue(nodeObj.GetLabel(), out owner))
        {
            return;
        }
        createdNodes[nodeObj.GetLabel()] = curBlockNode;
        if (curBlockNode != null)
        {
            curBlockNode.AddElement(nodeObj);
        }
        else
        {
            cumulativeContents.AddShape(nodeObj);
        }
    }

    /// <summary>
    /// Links go to the group open when they are read; arrangeNodes relocates them later.
    /// </summary>
    private void addLink(StyleSnapshot link)
    {
        if (curBlockNode != null)
        {
            curBlockNode.AddLink(link);
        }
        else
        {
            cumulativeContents.AddLink(link);
        }
    }

    /// <summary>
    /// Splits on every '&amp;', so "A &amp; B" gives two nodes; pieces that parse to null are
    /// dropped.
    /// </summary>
    private List<ShapeInfo> parseNodes(String text)
    {
        List<ShapeInfo> allNodes = new List<ShapeInfo>();
        String text2 = text;
        char[] trimChars = new char[1];
        trimChars[0] = '&';
        string[] connections = text2.Split(trimChars);

        foreach (string connection in connections)
        {
            ShapeInfo nodeObj = parseNode(connection.Trim());
            if (nodeObj != null)
            {
                allNodes.Add(nodeObj);
            }
        }

        return allNodes;
    }

    private ShapeInfo parseNode(String uid)
    {
        // The text three characters after the last tag marker becomes the tag and is cut from the
        // node text before the id is taken.
        String trimmed = uid.Trim();
        String tag = null;

        int firstBracket = trimmed.LastIndexOf(StringTable.GetString2(-231366122));
        if (firstBracket != -1)
        {
            tag = trimmed.Substring(firstBracket + 3).Trim();
            trimmed = trimmed.Substring(0, firstBracket).TrimEnd(new char[0]);
        }

        String nodeId = extractNodeId(trimmed);

        ShapeInfo cachedNode;
        // A known id returns the cached object. A new tag is stored only if the cached object has
        // none, so the first tag given wins.
        if (declaredClassNodes.TryGetValue(nodeId, out cachedNode))
        {
            if (!String.IsNullOrEmpty(tag) && String.IsNullOrEmpty(cachedNode.GetTag()))
            {
                cachedNode.SetTag(tag);
            }
            return cachedNode;
        }

        // A new node takes its label from ParseValue, falling back to the extracted id. Its
        // description falls back to the label and then goes through cleanLinkText.
        ShapeInfo result = new ShapeInfo();
        DiagramBuilder.ParseValue(trimmed, result);
        if (String.IsNullOrEmpty(result.GetLabel()))
        {
            result.SetLabel(nodeId);
        }

        result.SetTag(tag);
        if (String.IsNullOrEmpty(result.GetDescription()))
        {
            result.SetDescription(result.GetLabel());
        }

        result.SetDescription(cleanLinkText(result.GetDescription()));

        declaredClassNodes[result.GetLabel()] = result;
        return result;
    }

    /// <summary>
    /// Extracts node ID from uid by stopping at first special character.
    /// </summary>
    private String extractNodeId(String uid)
    {
        // For "A[Start]" the first of ' ', '[', '(', '{', '>' or '@' is '[' at 1, so the id is
        // "A"; text with none of them is returned whole.
        if (String.IsNullOrEmpty(uid)) return uid;
        int endIdx = uid.IndexOfAny(new char[] { ' ', '[', '(', '{', '>', '@' });
        if (endIdx == -1) return uid;
        return uid.Substring(0, endIdx).Trim();
    }

    /// <summary>
    /// Reads the arrow heads around a connector and its label; returns the start and end of the connector.
    /// </summary>
    private int[] processConnection(int startIdx, int endIdx, char connType, StyleSnapshot ctx)
    {
        // Counts heads on both sides of the connector found at endIdx. Returns the start of the
        // connector including its left heads, and the index of the last consumed character; the
        // caller slices node text around these two.
        int arrowCount = 0;
        int circleCount = 0;
        int crossCount = 0;
        int connStart = endIdx;
        bool dotted = false;

        // Walks left from the connector over '<', 'o' and 'x', counting heads and moving the
        // connector start left, but never past startIdx. An 'o' or 'x' directly after a letter or
        // digit belongs to the node name.
        while (connStart - 1 >= startIdx)
        {
            char headChar = rdl.GetText()[connStart - 1];
            if (headChar == '<')
            {
                arrowCount++;
                connStart--;
            }
            else if (headChar == 'o' && (connStart - 2 < startIdx || !char.IsLetterOrDigit(rdl.GetText()[connStart - 2])))
            {
                circleCount++;
                connStart--;
            }
            else if (headChar == 'x' && (connStart - 2 < startIdx || !char.IsLetterOrDigit(rdl.GetText()[connStart - 2])))
            {
                crossCount++;
                connStart--;
            }
            else
            {
                break;
            }
        }

        // Scanning right starts at the connector's first index and consumes each following
        // connType, '>', 'x', 'o' or '.' character; a '.' makes the link dotted.
        int scanPos = endIdx;
        bool labelFound = false;

        while (scanPos + 1 <= rdl.GetText().Length - 1)
        {
            char headChar = rdl.GetText()[scanPos + 1];
            if (headChar == connType || headChar == '>' || headChar == 'x' || headChar == 'o' || headChar == '.')
            {
                scanPos++;
                if (headChar == '>')
                {
                    arrowCount++;
                }
                else if (headChar == 'o')
                {
                    circleCount++;
                }
                else if (headChar == 'x')
                {
                    crossCount++;
                }
                else if (headChar == '.')
                {
                    dotted = true;
                }
                continue;
            }

            // At the first other character the kind is chosen, checking dotted, then arrows,
            // circles and crosses in that order. One '<' on the left and one '>' on the right make
            // arrowCount 2, so DoubleArrow; counts above 2 set no kind.
            if (dotted && arrowCount > 0)
            {
                ctx.SetKind(ArrowStyle.DottedArrow);
            }
            else if (dotted)
            {
                ctx.SetKind(ArrowStyle.Dotted);
            }
            else if (arrowCount > 0)
            {
                if (arrowCount == 1)
                    ctx.SetKind(ArrowStyle.Arrow);
                else if (arrowCount == 2)
                    ctx.SetKind(ArrowStyle.DoubleArrow);
            }
            else if (circleCount > 0)
            {
                if (circleCount == 1)
                    ctx.SetKind(ArrowStyle.Circle);
                else if (circleCount == 2)
                    ctx.SetKind(ArrowStyle.DoubleCircle);
            }
            else if (crossCount > 0)
            {
                if (crossCount == 1)
                    ctx.SetKind(ArrowStyle.Cross);
                else if (crossCount == 2)
                    ctx.SetKind(ArrowStyle.DoubleCross);
            }

            // A '"' directly after the connector starts a quoted label that ends at the next '"',
            // and the scan stops there. Without a closing quote, the checks below still run.
            if (headChar == '"' && scanPos + 2 <= rdl.GetText().Length - 1)
            {
                int quoteClose = rdl.GetText().IndexOf('"', scanPos + 2);
                if (quoteClose != -1)
                {
                    String rawText = rdl.GetText().Substring(scanPos + 2, quoteClose - scanPos - 2);
                    ctx.SetName(cleanLinkText(rawText));
                    scanPos = quoteClose;
                    labelFound = true;
                    break;
                }
            }

            // A label opened with '|' must be closed by another '|', or the line is rejected with
            // an exception.
            if (headChar == '|' && scanPos + 2 <= rdl.GetText().Length - 1)
            {
                int pipeClose = rdl.GetText().IndexOf('|', scanPos + 2);
                if (pipeClose == -1)
                    throw new System.InvalidOperationException(StringTable.GetString2(-231365912));
                ctx.SetName(rdl.GetText().Substring(scanPos + 2, pipeClose - scanPos - 2).Trim());
                ctx.SetName(cleanLinkText(ctx.GetName()));
                scanPos = pipeClose;
                labelFound = true;
                break;
            }

            // A plain label is read only if the last consumed character is not a head and at least
            // two characters remain; otherwise the connector ends here.
            if (labelFound || rdl.GetText()[scanPos] == '>' ||
                rdl.GetText()[scanPos] == 'o' || rdl.GetText()[scanPos] == 'x' ||
                scanPos + 2 > rdl.GetText().Length - 1)
            {
                break;
            }

            // The plain label runs to the next connType character: with scanPos 9 and the next one
            // at 16, the label is characters 10 to 15, trimmed. The loop then goes on over the
            // rest of the connector, and labelFound stops it at the next other character.
            int labelEnd = rdl.GetText().IndexOf(connType, scanPos + 2);
            if (labelEnd == -1)
            {
                break;
            }
            ctx.SetName(rdl.GetText().Substring(scanPos + 1, labelEnd - scanPos - 1).Trim());
            ctx.SetName(cleanLinkText(ctx.GetName()));
            labelFound = true;
            scanPos = labelEnd;
        }

        return new int[] { connStart, scanPos };
    }

    /// <summary>
    /// True when either connector occurs at or after pos. A line containing the excluded marker is
    /// never a link line.
    /// </summary>
    private bool validateConnectionToken(int pos)
    {
        bool valid = false;
        int dashPos = rdl.GetText().IndexOf(StringTable.GetString2(-231454292), pos);
        if (dashPos != -1)
        {
            valid = true;
        }
        else
        {
            dashPos = rdl.GetText().IndexOf(StringTable.GetString2(-231430862), pos);
            if (dashPos != -1)
            {
                valid = true;
            }
        }

        if (rdl.GetText().Contains(StringTable.GetString2(-231365555)))
        {
            valid = false;
        }

        return valid;
    }

    /// <summary>
    /// Applies four fixed replacements in order; null or empty text is returned as is.
    /// </summary>
    private static String cleanLinkText(String text)
    {
        if (String.IsNullOrEmpty(text)) return text;
        return text.Replace(StringTable.GetString2(-231449718), StringTable.GetString2(-231431227))
                   .Replace(StringTable.GetString2(-231372602), StringTable.GetString2(-231468283))
                   .Replace(StringTable.GetString2(-231372595), StringTable.GetString2(-231468259))
                   .Replace(StringTable.GetString2(-231372566), StringTable.GetString2(-231433990));
    }

    /// <summary>
    /// Moves shapes and links into the groups that own them.
    /// </summary>
    private void arrangeNodes()
    {
        // visited marks group labels and parentMap holds each group's parent group. state.parents
        // also maps each grouped shape's label to its group, and the loop below maps root shapes
        // to null.
        Dictionary<String, ShapeNode> parentMap;
        ParseState state = new ParseState();
        state.visited = new Dictionary<String, bool>();
        parentMap = new Dictionary<String, ShapeNode>();
        state.parents = new Dictionary<String, ShapeNode>();
        buildNodeTree(state.visited, parentMap, state.parents);

        foreach (ShapeInfo shape in cumulativeContents.GetShapes())
        {
            if (!state.parents.ContainsKey(shape.GetLabel()))
            {
                state.parents[shape.GetLabel()] = null;
            }
        }

        // Root shapes for which state.IsNested returns true are removed. pruneNodes then filters
        // each group's elements before links are relocated.
        cumulativeContents.GetShapes().RemoveAll(new Predicate<ShapeInfo>(state.IsNested));
        pruneNodes(state.parents, state.visited);
        moveRootLinksToEnclosing(state.parents, parentMap);
    }

    private void buildNodeTree(Dictionary<String, bool> visitMap, Dictionary<String, ShapeNode> parentMap, Dictionary<String, ShapeNode> originalParentMap)
    {
        foreach (ShapeNode nodeObj in cumulativeContents.GetGroups())
        {
            buildNodeTree(visitMap, parentMap, originalParentMap, nodeObj, null);
        }
    }

    /// <summary>
    /// Works depth-first. Each group is marked visited and mapped to its parent, or null at top
    /// level, and each element's label is mapped to the group holding it. A label met twice keeps
    /// the last mapping written.
    /// </summary>
    private void buildNodeTree(Dictionary<String, bool> visitMap, Dictionary<String, ShapeNode> parentMap, Dictionary<String, ShapeNode> originalParentMap, ShapeNode curNode, ShapeNode toNode)
    {
        visitMap[curNode.GetLabel()] = true;
        parentMap[curNode.GetLabel()] = toNode;
        originalParentMap[curNode.GetLabel()] = toNode;

        foreach (ShapeInfo element in curNode.GetElements())
        {
            originalParentMap[element.GetLabel()] = curNode;
        }

        foreach (ShapeNode childNode in curNode.GetChildren())
        {
            buildNodeTree(visitMap, parentMap, originalParentMap, childNode, curNode);
        }
    }

    private void pruneNodes(Dictionary<String, ShapeNode> originalParentMap, Dictionary<String, bool> visitMap)
    {
        foreach (ShapeNode o in cumulativeContents.GetGroups())
        {
            pruneNodes(o, originalParentMap, visitMap);
        }
    }

    /// <summary>
    /// Elements for which walker.IsForeign returns true are removed from this group; the same maps
    /// are passed down to every child group.
    /// </summary>
    private void pruneNodes(ShapeNode curNode, Dictionary<String, ShapeNode> originalParentMap, Dictionary<String, bool> visitMap)
    {
        SubtreeWalker walker = new SubtreeWalker();
        walker.node = curNode;
        walker.parents = originalParentMap;
        walker.visited = visitMap;
        walker.node.GetElements().RemoveAll(new Predicate<ShapeInfo>(walker.IsForeign));
        foreach (ShapeNode childNode in walker.node.GetChildren())
        {
            pruneNodes(childNode, walker.parents, walker.visited);
        }
    }

    private ShapeNode findPackage(IEnumerable<ShapeNode> nodes, String id)
    {
        foreach (ShapeNode node in nodes)
        {
            if (node.GetLabel() == id)
            {
                return node;
            }

            ShapeNode childNode = findPackage(node.GetChildren(), id);
            if (childNode != null)
            {
                return childNode;
            }
        }

        return null;
    }

    /// <summary>
    /// A label found in the map yields its stored group, even when that is null. Only unknown
    /// labels fall back to a depth-first search for a group with that label.
    /// </summary>
    private ShapeNode findNode(String id, Dictionary<String, ShapeNode> parentMap)
    {
        ShapeNode curNode;
        if (parentMap.TryGetValue(id, out curNode))
        {
            return curNode;
        }

        return findPackage(cumulativeContents.GetGroups(), id);
    }

    /// <summary>
    /// Records every group from fromNode up to the top, then walks up from toNode; the first
    /// recorded group is the nearest shared ancestor. For fromNode G2 and toNode G3, both under G1,
    /// G3 is not recorded but G1 is, so G1 is returned. Null means there is no shared group.
    /// </summary>
    private ShapeNode findCommonParent(ShapeNode fromNode, ShapeNode toNode, Dictionary<String, ShapeNode> parentMap)
    {
        if (fromNode == null || toNode == null) { return null; }
        Dictionary<ShapeNode, bool> nodeIdMap = new Dictionary<ShapeNode, bool>();
        ShapeNode fromNodeParent = fromNode;
        while (fromNodeParent != null)
        {
            nodeIdMap[fromNodeParent] = true;
            ShapeNode tempNode;
            fromNodeParent = parentMap.TryGetValue(fromNodeParent.GetLabel(), out tempNode) ? tempNode : null;
        }

        ShapeNode toNodeParent = toNode;
        while (toNodeParent != null)
        {
            if (nodeIdMap.ContainsKey(toNodeParent))
            {
                return toNodeParent;
            }

            ShapeNode tempNode;
            toNodeParent = parentMap.TryGetValue(toNodeParent.GetLabel(), out tempNode) ? tempNode : null;
        }

        return null;
    }

    /// <summary>
    /// Each link's end groups are resolved first. If both ends are in the same group, that group
    /// owns the link; otherwise their nearest common ancestor does, and null means root level.
    /// </summary>
    private void moveRootLinksToEnclosing(Dictionary<String, ShapeNode> originalParentMap, Dictionary<String, ShapeNode> parentMap)
    {
        List<PendingLink> pending = new List<PendingLink>();
        foreach (StyleSnapshot link in cumulativeContents.GetLinks())
        {
            ShapeNode fromEnclosingNode = findNode(link.GetPrimary().GetLabel(), originalParentMap);
            ShapeNode toEnclosingNode = findNode(link.GetSecondary().GetLabel(), originalParentMap);
            ShapeNode outerEnclosingNode = null;
            if (fromEnclosingNode != null && fromEnclosingNode == toEnclosingNode)
            {
                outerEnclosingNode = fromEnclosingNode;
            }
            else
            {
                outerEnclosingNode = findCommonParent(fromEnclosingNode, toEnclosingNode, parentMap);
            }
            pending.Add(new PendingLink(link, outerEnclosingNode));
        }

        // Moves happen after the scan because removing from a list while enumerating it throws. A
        // link that stays at root is removed and appended again, so it moves to the end.
        foreach (PendingLink item in pending)
        {
            cumulativeContents.GetLinks().Remove(item.GetLink());
            if (item.GetOwner() == null)
            {
                cumulativeContents.AddLink(item.GetLink());
            }
            else
            {
                item.GetOwner().AddLink(item.GetLink());
            }
        }

        // Links already inside groups are checked again by the recursive overload, which may move
        // them up to a common ancestor or out to the root.
        foreach (ShapeNode node in cumulativeContents.GetGroups())
        {
            moveRootLinksToEnclosing(node, originalParentMap, parentMap);
        }
    }

    /// <summary>
    /// Does the same relocation for one group's links, then for each child group. Links whose ends
    /// share no group go to the root container.
    /// </summary>
    private void moveRootLinksToEnclosing(ShapeNode curNode, Dictionary<String, ShapeNode> originalParentMap, Dictionary<String, ShapeNode> parentMap)
    {
        List<PendingLink> pending = new List<PendingLink>();
        foreach (StyleSnapshot link in curNode.GetLinks())
        {
            ShapeNode fromEnclosingNode = findNode(link.GetPrimary().GetLabel(), originalParentMap);
            ShapeNode toEnclosingNode = findNode(link.GetSecondary().GetLabel(), originalParentMap);
            ShapeNode outerEnclosingNode = null;
            if (fromEnclosingNode != null && fromEnclosingNode == toEnclosingNode)
            {
                outerEnclosingNode = fromEnclosingNode;
            }
            else
            {
                outerEnclosingNode = findCommonParent(fromEnclosingNode, toEnclosingNode, parentMap);
            }
            pending.Add(new PendingLink(link, outerEnclosingNode));
        }

        foreach (PendingLink item in pending)
        {
            curNode.GetLinks().Remove(item.GetLink());
            if (item.GetOwner() == null)
            {
                cumulativeContents.AddLink(item.GetLink());
            }
            else
            {
                item.GetOwner().AddLink(item.GetLink());
            }
        }

        foreach (ShapeNode childNode in curNode.GetChildren())
        {
            moveRootLinksToEnclosing(childNode, originalParentMap, parentMap);
        }
    }
}
