/*
 * Turns one command into a content part and a preview part with a horizontal line between them,
 * and returns all three as one list. ParseGroup reads the argument, and BuildContent scales the
 * font, splits the text into the two parts by group depth and parses each through Parser.
 * CreateBorder spans the line across both parts, and AlignContent centers each part on it and
 * shifts both vertically. The pen then moves past the result and EndIndex is set.
 */
using System;
using System.Collections.Generic;

internal sealed class FormulaParser3 : BaseRenderer
{
    /// <summary>
    /// 	Records the graphics factory used to draw the dividing line
    /// </summary>
    private readonly IGraphicsFactory graphicsFactory = AppContext2.GetCurrent().GetGraphicsFactory();

    public FormulaParser3(FormulaParser box)
        : base(box)
    {
    }

    public override bool IsTerminal()
    {
        return true;
    }

    /// <summary>
    /// 	Determines if the command is handled by this parser
    /// </summary>
    /// <param name="command">the command to examine</param>
    /// <returns>True if the command is the correct command</returns>
    public override bool Matches(string command)
    {
        return StringTable5.Lookup(-843786549).Equals(command);
    }

    public override List<CommandResult> ParseGroup(string fullCommand, FontSpec2 font, FormulaParser.PenPosition bounds, int startIndex)
    {
        var text = new System.Text.StringBuilder();
        int size = TextScanner.ReadArgument(fullCommand.Substring(startIndex), text);

        // Adding size - 1 makes EndIndex the last consumed character, so startIndex 10 and size 5
        // give 14.
        startIndex += size - 1;

        // BuildContent calls SetSize and Refresh on the font it receives, so it gets a new
        // FontSpec2 built from font instead of font itself.
        var content = BuildContent(text.ToString().Trim(), new FontSpec2(font), bounds.X, bounds.Y);

        // The pen ends one unit right of the rightmost extent of content, line and preview
        // together.
        bounds.X = TextUtils.MeasureExtent(content, TextUtils.Direction2.Right) + 1;

        EndIndex = startIndex;

        return content;
    }

    /// <summary>
    /// Changes both lists in place: each part is centered within the border's width, then both are
    /// moved vertically against the border's Down extent.
    /// </summary>
    private static void AlignContent(List<CommandResult> content, List<CommandResult> previewContent, CommandResult border)
    {
        float shift;

        var totalPreviewWidth = TextUtils.GetWidth(border);
        var totalContentWidth = TextUtils.GetWidth(content);

        // Half the width difference, minus how far the part's left edge already sits from the
        // border's: border left 0 width 20 and content left 3 width 10 give 5 - 3 = 2, so the
        // content spans 5 to 15.
        shift = (totalPreviewWidth - totalContentWidth) / 2;
        shift -= TextUtils.MeasureExtent(content, TextUtils.Direction2.Left) - TextUtils.MeasureExtent(border, TextUtils.Direction2.Left);

        TextUtils.ShiftX(content, shift);

        var totalPreviewContentWidth = TextUtils.GetWidth(previewContent);
        shift = (totalPreviewWidth - totalPreviewContentWidth) / 2;
        shift -= TextUtils.MeasureExtent(previewContent, TextUtils.Direction2.Left) - TextUtils.MeasureExtent(border, TextUtils.Direction2.Left);

        TextUtils.ShiftX(previewContent, shift);
        var previewContentBottom = TextUtils.MeasureExtent(border, TextUtils.Direction2.Down);

        // UpLogical 40 and border Down 30 give a shift of 9, applied as -9.
        shift = TextUtils.MeasureExtent(previewContent, TextUtils.Direction2.UpLogical) - previewContentBottom - 1;

        TextUtils.ShiftY(previewContent, -shift);

        var contentBottom = TextUtils.MeasureExtent(content, TextUtils.Direction2.Down);
        shift = TextUtils.MeasureExtent(border, TextUtils.Direction2.Down) - contentBottom;

        // Content moves by the gap between the border's Down extent and its own, plus 0.8: 30 and
        // 26 give 4.8.
        TextUtils.ShiftY(content, shift + 0.8f);
    }

    /// <summary>
    /// The line runs from one unit right of the smaller left extent to two units past the larger
    /// right extent, at height y at both ends: lefts 4 and 6 with rights 30 and 24 give 5 to 32.
    /// </summary>
    private CommandResult CreateBorder(List<CommandResult> content, List<CommandResult> previewContent, float y)
    {
        var oneCharX = TextUtils.MeasureExtent(content, TextUtils.Direction2.Left);
        var previewCharX = TextUtils.MeasureExtent(previewContent, TextUtils.Direction2.Left);

        var leftContentPart = oneCharX < previewCharX ? oneCharX : previewCharX;

        float rightContentPart;
        oneCharX = TextUtils.MeasureExtent(content, TextUtils.Direction2.Right);
        previewCharX = TextUtils.MeasureExtent(previewContent, TextUtils.Direction2.Right);
        rightContentPart = oneCharX > previewCharX ? oneCharX : previewCharX;

        leftContentPart++;
        rightContentPart += 2f;

        float x1 = y;

        Color2 color = Parser.GetCurrentStyle();
        CommandResult line = graphicsFactory.CreateGradient(Parser.GetCurrentStyle(),
            new float[]
            {
                leftContentPart, x1, rightContentPart, x1
            });
        return ElementFactory7.CreateShape(color, new CommandResult[] { line });
    }


    private List<CommandResult> BuildContent(
        string command,
        FontSpec2 font,
        float x,
        float y)
    {
        bool flag;

        GlyphBox textBlock = TextUtils.CreateTextElement(x, y, font);
        var add = font.GetSize() != DefaultMode.FontSize;

        if (add)
        {
            x += 2;
        }

        // The first five characters of the trimmed argument are dropped before the parts are
        // sought.
        command = command.Substring(5).Trim();

        var prevTextFontSize = font.GetSize();
        var newSize = TokenDispatcher.ScaleSize(font.GetSize(), Parser.GetScale());

        font.SetSize(newSize);
        font.Refresh();

        // Baseline 100 and original size 12 put the line at 93.5.
        y = textBlock.GetBaseline() - (prevTextFontSize / 2) - 0.5f;

        List<CommandResult> contentList = null;
        List<CommandResult> previewList = null;

        // Without a leading group, the content is the first character alone, and the preview is
        // the following group or the next single character, so "ab" gives content a and preview b.
        if (command[0] != '{')
        {
            contentList = Parser.ParseSegments(command.Substring(0, 1), font,
                new FormulaParser.PenPosition(x, y), true);

            command = command.Substring(1);

            if (command.Length > 0 && command[0] == '{')
            {
                int depth = 0;
                var acc = new System.Text.StringBuilder();
                var arr = System.Text.RegularExpressions.Regex.Split(
                    command, StringTable5.Lookup(-843788018));

                // find the argument for it 
                foreach (string fragment in arr)
                {
                    // Depth counting keeps only the inside of the outermost group: the opener at
                    // depth 0 and the closer that brings depth back to 0 are not appended.
                    if (StringTable5.Lookup(-844751017).Equals(fragment))
                    {
                        if (depth != 0)
                        {
                            acc.Append(fragment);
                        }

                        depth++;
                    }
                    else if (StringTable5.Lookup(-844751289).Equals(fragment))
                    {
                        depth--;
                        if (depth != 0)
                        {
                            acc.Append(fragment);
                        }
                    }
                    else
                    {
                        if (fragment.Length == 0)
                        {
                            continue;
                        }

                        acc.Append(fragment);
                    }

                    // find the argument  
                    if (depth == 0)
                    {
                        string argument = acc.ToString();
                        float newBounds = y;

                        previewList = Parser.ParseSegments(argument, font,
                            new FormulaParser.PenPosition(x, newBounds), false);

                        break;
                    }
                }
            }
            else if (command.Length > 0)
            {
                previewList = Parser.ParseSegments(command.Substring(0, 1), font,
                    new FormulaParser.PenPosition(x, y), true);
            }
        }
        else
        {
            // flag marks that the first top-level group has opened, and its text is parsed as
            // content once depth returns to 0.
            int depth = 0;
            flag = false;
            bool flagCurlyNotClosed = false;

            var acc = new System.Text.StringBuilder();
            var arr = System.Text.RegularExpressions.Regex.Split(
                command, StringTable5.Lookup(-843788018));

            // find the argument for it 
            foreach (string fragment in arr)
            {
                if (StringTable5.Lookup(-844751017).Equals(fragment))
                {
                    if (depth == 0)
                    {
                        // A second top-level opener sets flagCurlyNotClosed instead, so the next
                        // group to close becomes the preview.
                        if (flag)
                        {
                            flagCurlyNotClosed = true;
                            flag = false;
                        }
                        else
                        {
                            flag = true;
                        }
                    }

                    if (depth != 0)
                    {
                        acc.Append(fragment);
                    }

                    depth++;
                }
                else if (StringTable5.Lookup(-844751289).Equals(fragment))
                {
                    depth--;
                    if (depth != 0)
                    {
                        acc.Append(fragment);
                    }
                }
                else
                {
                    if (fragment.Length == 0)
                    {
                        continue;
                    }

                    // For text after the content group, its first character becomes the preview.
                    if (depth == 0)
                    {
                        if (flag)
                        {
                            previewList = Parser.ParseSegments(fragment.Substring(0, 1), font,
                                new FormulaParser.PenPosition(x, y), false);


                            acc.Remove(0, acc.Length);

                            CollectionExtensions3.AppendFrom(acc, fragment, 1);

                            break;
                        }
                    }


                    acc.Append(fragment);
                }

                // find the argument  
                if (depth == 0)
                {
                    if (flag)
                    {
                        contentList = Parser.ParseSegments(acc.ToString(), font,
                            new FormulaParser.PenPosition(x, y), false);
                    }
                    else
                    {
                        if (flagCurlyNotClosed)
                        {
                            string argument = acc.ToString();
                            float newBounds = y;

                            // A preview containing the text that Matches compares against is
                            // placed one font size further along y.
                            if (argument.IndexOf(StringTable5.Lookup(-843786549)) != -1)
                            {
                                newBounds += font.GetSize();
                            }

                            previewList = Parser.ParseSegments(acc.ToString(), font,
                                new FormulaParser.PenPosition(x, newBounds), false);

                            acc.Remove(0, acc.Length);
                            break;
                        }
                    }



                    acc.Remove(0, acc.Length);
                }
            }
        }

        // Only a missing preview is rejected, and the message ends with the remaining command
        // text.
        if (previewList == null)
        {
            throw new ArgumentException(
                StringTable5.Lookup(-843788016) + command);
        }

        CommandResult border = CreateBorder(contentList, previewList, y);

        AlignContent(contentList, previewList, border);

        var result = new List<CommandResult>();
        result.AddRange(contentList);

        result.Add(border);

        result.AddRange(previewList);
        return result;
    }
}
