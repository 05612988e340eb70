/*
 * Recognises and builds a pipe-delimited table from a header row and a delimiter row of dashes,
 * optional colons and pipes. CanHandle only checks: it counts the header's cells, runs the
 * delimiter row through a state machine, and accepts when both give the same count, seeking the
 * cursor back to its start either way. BuildStyle pushes a table node and calls ParseRow once per
 * row. ParseRow splits a row into cell nodes, separator tokens and whitespace items on the
 * renderer's row container. ApplyToTarget picks a normalising method by the types of the tree and
 * the host's frame, falling back to the base handler.
 */
using System;
using System.Text;

internal sealed partial class DelimitedRangeParser : PageElementHandler
{
    /// <summary>
    /// Returns true only when the delimiter row passes every state check, its column count equals
    /// the header's cell count, and it held a dash run plus a pipe or colon. Every return goes
    /// through Reject or Accept, which seek back to stateTableStart, so the caller sees the same
    /// position whatever the answer.
    /// </summary>
    public override bool CanHandle(IDocumentModel2 model)
    {
        TextCursor tableBuffer_kesvm7 = model.GetCursor();

        // Count the cells of the header row
        int tableCursor_m3ntvk;
        int stateTableStart = tableBuffer_kesvm7.GetPosition();
        {
            char tableChar;
            // The first non-whitespace character opens cell one, and each non-whitespace character
            // after a pipe opens another, so a leading pipe starts the first cell rather than
            // adding one. For "| a | b |": '|' counts 1, the pipe after 'a' switches state, 'b'
            // counts 2, and the final pipe adds nothing, giving 2, the same as "a | b".
            var tableState = EscapeState.TableStart;
            tableCursor_m3ntvk = 0;
            var tableBuffer_txhna2 = tableBuffer_kesvm7.Mark();

            try
            {
                while ((tableChar = tableBuffer_txhna2.NextChar()) != '\0')
                {
                    switch (tableState)
                    {
                        case EscapeState.TableStart:
                            if (!CharClass.IsWhitespace(tableChar)) // Ignore leading whitespace
                            {
                                tableCursor_m3ntvk++; // first cell
                                tableState = EscapeState.TableTerminator;
                            }

                            break;
                        case EscapeState.TableTerminator:
                            // A backslash before a pipe consumes both characters, so an escaped
                            // pipe stays inside the cell and never ends it.
                            if (tableChar == '\\' && tableBuffer_txhna2.PeekChar() == '|')
                            {
                                // Escaped pipe: skip over next char
                                tableBuffer_txhna2.NextChar();
                            }
                            else if (tableChar == '|')
                            {
                                tableState = EscapeState.FinalLoopOrSeparatorSpace;
                            }

                            break;
                        case EscapeState.FinalLoopOrSeparatorSpace:
                            if (!CharClass.IsWhitespace(tableChar))
                            {
                                tableCursor_m3ntvk++; // next cell
                                // A pipe straight after a pipe still counts a cell but keeps the
                                // state, so each empty cell is counted: "a||b" gives 3.
                                if (tableChar != '|')
                                    tableState = EscapeState.TableTerminator;
                            }

                            break;
                    }
                }
            }
            finally { if (tableBuffer_txhna2 != null) ((System.IDisposable)tableBuffer_txhna2).Dispose(); }
        }

        // Validate the delimiter row
        int headerCursor_jyz7ug = 0;
        // HeaderStart and TestTableEnd expect a new column (':' or '-'), TestHeaderEnd needs
        // dashes right after a leading colon, TableDivider follows a dash run, and TestConfirmEnd
        // follows whitespace or a trailing colon. headerCursor gains one per opening colon or dash
        // run; any unexpected character rejects at once.
        SpecState headerState = SpecState.HeaderStart;
        bool dataEndTable_csaah7 = false;
        // Set by any pipe or any colon; with the dash flag it makes a bare "---" fail after the
        // loop.
        bool hasOpenPipe_c6ya7o = false;
        TextCursor headerBuffer_gift96 = tableBuffer_kesvm7.Mark();
        try
        {
            char headerChar;
            while ((headerChar = headerBuffer_gift96.NextChar()) != '\0')
            {
                switch (headerState)
                {
                    case SpecState.HeaderStart:
                        if (CharClass.IsWhitespace(headerChar))
                            break;
                        if (headerChar == '|')
                        {
                            hasOpenPipe_c6ya7o = true;
                            headerState = SpecState.TestTableEnd;
                            break;
                        }

                        if (headerChar == ':')
                        {
                            hasOpenPipe_c6ya7o = true;
                            headerState = SpecState.TestHeaderEnd;
                            headerCursor_jyz7ug++;
                            break;
                        }

                        if (headerChar == '-')
                        {
                            // ReadWhileAny consumes the rest of the dash run, so the next NextChar
                            // returns the character after it.
                            ReaderExtensions.ReadWhileAny(headerBuffer_gift96, new[] { '-' });
                            dataEndTable_csaah7 = true;
                            headerState = SpecState.TableDivider;
                            headerCursor_jyz7ug++;
                            break;
                        }

                        // Invalid
                        return Reject(tableBuffer_kesvm7, stateTableStart);
                    // Reached after a pipe. A second pipe rejects, so the delimiter row allows no
                    // empty column, while input ending here allows a trailing pipe.
                    case SpecState.TestTableEnd:
                        if (CharClass.IsWhitespace(headerChar))
                            break;
                        if (headerChar == ':')
                        {
                            hasOpenPipe_c6ya7o = true;
                            headerState = SpecState.TestHeaderEnd;
                            headerCursor_jyz7ug++;
                            break;
                        }
                        else if (headerChar == '-')
                        {
                            ReaderExtensions.ReadWhileAny(headerBuffer_gift96, new[] { '-' });
                            dataEndTable_csaah7 = true;
                            headerState = SpecState.TableDivider;
                            headerCursor_jyz7ug++;
                            break;
                        }

                        // Invalid
                        return Reject(tableBuffer_kesvm7, stateTableStart);
                    // A leading colon must be followed directly by a dash: ":-" passes, ": -" and
                    // "::" reject. The column was already counted at the colon.
                    case SpecState.TestHeaderEnd:
                        if (headerChar == '-')
                        {
                            ReaderExtensions.ReadWhileAny(headerBuffer_gift96, new[] { '-' });
                            dataEndTable_csaah7 = true;
                            headerState = SpecState.TableDivider;
                            break;
                        }

                        // Invalid
                        return Reject(tableBuffer_kesvm7, stateTableStart);
                    case SpecState.TableDivider:
                        if (CharClass.IsWhitespace(headerChar))
                        {
                            headerState = SpecState.TestConfirmEnd;
                            break;
                        }

                        // A trailing colon closes the column; after it only whitespace or a pipe
                        // may follow, so "-:-" rejects.
                        if (headerChar == ':')
                        {
                            hasOpenPipe_c6ya7o = true;
                            headerState = SpecState.TestConfirmEnd;
                            break;
                        }

                        if (headerChar == '|')
                        {
                            hasOpenPipe_c6ya7o = true;
                            headerState = SpecState.TestTableEnd;
                            break;
                        }

                        // Invalid
                        return Reject(tableBuffer_kesvm7, stateTableStart);
                    case SpecState.TestConfirmEnd:
                        if (CharClass.IsWhitespace(headerChar))
                            break;
                        if (headerChar == '|')
                        {
                            hasOpenPipe_c6ya7o = true;
                            headerState = SpecState.TestTableEnd;
                            break;
                        }

                        // Invalid
                        return Reject(tableBuffer_kesvm7, stateTableStart);
                }
            }
        }
        finally { if (headerBuffer_gift96 != null) ((System.IDisposable)headerBuffer_gift96).Dispose(); }

        // Header "a | b" counts 2 and delimiter "--- | :---:" counts 2 (the first dash run, then
        // the colon), so this passes; a header "a | b | c" counts 3 and is rejected.
        if (tableCursor_m3ntvk != headerCursor_jyz7ug)
        {
            return Reject(tableBuffer_kesvm7, stateTableStart);
        }

        // The delimiter row needs dashes and a pipe or colon
        if (!dataEndTable_csaah7 || !hasOpenPipe_c6ya7o)
        {
            return Reject(tableBuffer_kesvm7, stateTableStart);
        }

        return Accept(tableBuffer_kesvm7, stateTableStart);
    }

    /// <summary>
    /// Shared exits of CanHandle: both seek back to the saved start and differ only in the result.
    /// </summary>
    private bool Reject(TextCursor cursor, int position)
    {
        cursor.Seek(position);
        return false;
    }

    private bool Accept(TextCursor cursor, int position)
    {
        // Valid end
        cursor.Seek(position);
        return true;
    }

    /// <summary>
    /// Pushes the table node, then parses the header row and the delimiter row in that order; the
    /// header's count is discarded and the delimiter row's count is stored. Returns
    /// SlotKey.KindFive on every call.
    /// </summary>
    public override SlotKey BuildStyle(IDocumentModel2 model)
    {
        HostObject tableNode_qzj2qf = model.PushNode(model.GetRenderer().CreateTable());
        // Parse the header row
        ParseRow(model);
        // Parse the delimiter row
        int columnCount = ParseRow(model);
        // The key comes from StringDecoder2; the value is what the second ParseRow call returned.
        tableNode_qzj2qf.SetProperty(StringDecoder2.GetString(1580484018), columnCount);
        return SlotKey.KindFive;
    }

    /// <summary>
    /// Checks run in order: a MetadataBlock tree with an ExpressionConverter frame comes first; an
    /// ExpressionConverter tree then goes to NormalizeTarget for a ChannelHandler frame or
    /// NormalizeQuery for an ExpressionFormatter frame. Any other pairing reaches the base handler.
    /// </summary>
    public override void ApplyToTarget(HostObject host, TreeNode18 tree, IDocumentModel2 model)
    {
        if (tree is MetadataBlock htmlWriter && host.GetFrame() is ExpressionConverter htmlWriterNode)
        {
            htmlWriter.Normalize(htmlWriterNode);
            return;
        }

        var markdownWriter = tree as ExpressionConverter;
        if (markdownWriter != null)
        {
            if (host.GetFrame() is ChannelHandler node)
            {
                markdownWriter.NormalizeTarget(node);
                return;
            }

            if (host.GetFrame() is ExpressionFormatter element)
            {
                markdownWriter.NormalizeQuery(element);
                return;
            }
        }

        // Fall back to the base handler
        base.ApplyToTarget(host, tree, model);
    }

    /// <summary>
    /// A targetCount of -1 sets no cell limit, so the row is read until input ends.
    /// </summary>
    private int ParseRow(IDocumentModel2 model)
    {
        return ParseRow(model, -1);
    }

    /// <summary>
    /// Pushes a row container and walks the text, adding whitespace as leading or trailing items,
    /// each pipe as a separator token and each cell as a pushed and released cell node with its
    /// text slice. Returns the number of cells, or -1 for an empty unterminated last cell.
    /// </summary>
    private int ParseRow(IDocumentModel2 model, int targetCount)
    {
        var cursor = 0;
        // Start of the open cell's text; -1 means no cell is open, which the code after the loop
        // relies on.
        var hookStart = -1;
        ExpressionConverter tableContainer = model.GetRenderer().CreateRow();
        HostObject rowNode = model.PushNode(tableContainer);
        EscapeState parseTableState = EscapeState.TableStart;
        bool done = false;
        TextCursor tableBuffer_orvz3u = model.GetCursor();
        int tableOffset_qrwrcp = tableBuffer_orvz3u.GetPosition();
        // Whitespace before a cell's text, held until that cell's node exists and then added as
        // its leading item.
        IndexRange attachmentRange = IndexRange.Empty();
        TextCursor cells = tableBuffer_orvz3u.Mark();
        try
        {
            TextBuffer lang = cells.GetSource();
            while (!done && cells.PeekChar() != '\0')
            {
                switch (parseTableState)
                {
                    // Skip the leading whitespace and an optional leading pipe
                    case EscapeState.TableStart:
                        // Skip leading whitespace
                        IndexRange leadingSpace = ReaderExtensions.ReadWhile(cells, CharClass.IsWhitespace);
                        tableContainer.LeadingItems().Add(model.GetRenderer().CreateWhitespace(lang, leadingSpace));
                        parseTableState = EscapeState.TableTerminator;

                        // Leading pipe
                        if (cells.PeekChar() == '|')
                        {
                            // Make a node to represent the marker
                            tableContainer.NormalizeTarget(model.GetRenderer().CreateSeparator(model.GetRenderer().CreateToken(lang, new IndexRange(cells.GetPosition(), 1))));
                            cells.Advance();

                            // Skip leading whitespace after marker
                            attachmentRange = ReaderExtensions.ReadWhile(cells, CharClass.IsWhitespace);
                        }

                        hookStart = cells.GetPosition();
                        break;
                    // Read the cell content up to the next unescaped pipe
                    case EscapeState.TableTerminator:
                        var current = cells.NextChar();
                        if (current == '\\' && cells.PeekChar() == '|')
                        {
                            // Escaped pipe: skip over next char
                            cells.NextChar();
                        }
                        else if (current == '|')
                        {
                            // End of cell
                            var alignmentRange = new IndexRange(hookStart, cells.GetPosition() - hookStart - 1);
                            hookStart = -1;
                            var alignmentContainer = model.GetRenderer().CreateCell();
                            HostObject alignment = model.PushNode(alignmentContainer);
                            cursor++;
                            if (!attachmentRange.IsEmpty())
                            {
                                alignmentContainer.LeadingItems().Add(model.GetRenderer().CreateWhitespace(lang, attachmentRange));
                                attachmentRange = IndexRange.Empty();
                            }

                            if (!alignmentRange.IsEmpty())
                                // The cell text
                                alignment.AddChild(lang.Slice(alignmentRange));
                            alignment.Release();
                            tableContainer.NormalizeTarget(model.GetRenderer().CreateSeparator(model.GetRenderer().CreateToken(lang, new IndexRange(cells.GetPosition() - 1, 1))));
                            // With a positive targetCount the row stops after that many closed
                            // cells: the rest of the source becomes one trailing whitespace item
                            // and the cursor jumps to the end. hookStart is already -1, so no last
                            // cell is built.
                            if (targetCount != -1 && targetCount == cursor)
                            {
                                // This is the target the caller asked for; we're done

                                // Make the rest of the line trailing whitespace of the row
                                if (cells.GetPosition() != cells.GetSource().Length())
                                {
                                    tableContainer.TrailingItems().Add(model.GetRenderer().CreateWhitespace(lang, new IndexRange(cells.GetPosition(), cells.GetSource().Length() - cells.GetPosition())));
                                }

                                done = true;
                                cells.Seek(cells.GetSource().Length());
                            }

                            parseTableState = EscapeState.FinalLoopOrSeparatorSpace;
                            break;
                        }

                        break;
                    // After a pipe: whitespace, end of line, another pipe or the next cell
                    case EscapeState.FinalLoopOrSeparatorSpace:
                        // Whitespace after a pipe is read first; the next character then selects
                        // end of input, an empty cell, or the next cell's text.
                        var alignRight = ReaderExtensions.ReadWhile(cells, CharClass.IsWhitespace);
                        switch (cells.PeekChar())
                        {
                            // Don't bother to do an empty node; next time through we'll catch end of string and clean it up
                            case '\0' when alignRight.IsEmpty():
                                // These continue statements restart the while loop, whose PeekChar
                                // test sees the end and exits with no cell open.
                                continue;
                            case '\0':
                                tableContainer.TrailingItems().Add(model.GetRenderer().CreateWhitespace(lang, alignRight));
                                continue;
                            // Empty cell: its whitespace becomes the cell's leading item and the
                            // state is kept, so "a | | b" yields an empty middle cell and 3 cells
                            // in all.
                            case '|':
                                // Empty cell (with whitespace)
                                var rightNode = model.GetRenderer().CreateCell();
                                if (!alignRight.IsEmpty())
                                    rightNode.LeadingItems().Add(model.GetRenderer().CreateWhitespace(lang, alignRight));

                                model.PushNode(rightNode).Release();

                                tableContainer.NormalizeTarget(model.GetRenderer().CreateSeparator(model.GetRenderer().CreateToken(lang, new IndexRange(cells.GetPosition(), 1))));
                                cells.Advance();
                                cursor++;
                                continue;
                        }

                        // Any other character opens the next cell; the whitespace just read waits
                        // in attachmentRange.
                        hookStart = cells.GetPosition();
                        attachmentRange = alignRight;

                        parseTableState = EscapeState.TableTerminator;
                        break;
                }
            }

            // A cell still open here had no closing pipe, like "b" in "a | b"; its text runs to
            // the current position.
            if (hookStart != -1)
            {
                var startHeader = new IndexRange(hookStart, cells.GetPosition() - hookStart);
                var lastCell = model.GetRenderer().CreateCell();
                var headerElement = model.PushNode(lastCell);
                cursor++;
                if (!attachmentRange.IsEmpty())
                    lastCell.LeadingItems().Add(model.GetRenderer().CreateWhitespace(lang, attachmentRange));

                // The range is empty only when input ended right after the TableStart step, as
                // with a row of just "|" or whitespace; the row is then attached instead of
                // released, the cursor from model.GetCursor is sought back to where this call
                // began, and -1 is returned.
                if (startHeader.IsEmpty())
                {
                    // Special case for an empty last cell
                    rowNode.Attach();
                    tableBuffer_orvz3u.Seek(tableOffset_qrwrcp); // Reset locator
                    return -1; // Return failure
                }

                headerElement.AddChild(lang.Slice(startHeader));
                headerElement.Release();
            }

            rowNode.Release(); // Row

            return cursor;
        }
        finally { if (cells != null) ((System.IDisposable)cells).Dispose(); }
    }
}
