/*
 * Lays out a \left ... \right delimiter pair in a formula. ParseGroup finds the balancing \right
 * with FindMatchingRightIndex and lays out the enclosed text. It then swaps the opening symbol for
 * strokes from BuildLeftDelimiter and appends strokes from BuildRightDelimiter, both sized to the
 * height of the enclosed content. The private Create* helpers draw bars, double bars, square
 * brackets and parentheses as line or path glyphs. AppendDelimiterByKind reuses those helpers,
 * while the two public vertical-bar methods place "|" symbols. ParseGroup hands back its results
 * through the shared position object and through int_0, which holds the last consumed index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ns0;
using ns10;

namespace FormulaLayout
{
    internal sealed partial class DelimiterFormulaParser : DecoratorCommandBase
    {
        static DelimiterFormulaParser()
        {
            // FindDelimiter scans this table in order and the first entry the text starts with
            // wins. No entry here is a prefix of another, so the order does not change which entry
            // matches.
            string_0 = new string[] { @"\rmoustache", @"\lmoustache", @"\rgroup", @"\lgroup", @"\arrowvert", @"\Arrowvert", @"\bracevert", "(", ")", "[", "]", "|", @"\|", @"\lceil", @"\rceil", @"\lfloor", @"\rfloor", @"\langle", @"\rangle", "/", @"\backslash" };
        }

        /// <summary>
        /// Returns the laid-out elements of the group that starts at index. Example: for
        /// "\left(x\right)" at index 0, index is 5 after \left, 6 after "(", 7 at \right and 13
        /// after \right. The closing ")" adds 0, so int_0 ends as 13, the position of ")" itself.
        /// </summary>
        public override IList ParseGroup(string formula, ParseContext context, BoxFactory.Position position, int index)
        {
            // Kept so position.float_1 can be reset to its entry value before returning.
            float startY = position.float_1;

            // Skip the command itself; CanParse has already checked that \left is the command
            // here.
            index += @"\left".Length;
            string rest = formula.Substring(index);
            // Bracket element placed at the front of result. The backwards scan below locates the
            // group's start by finding a DelimiterElement, and for ( and \lgroup
            // BuildLeftDelimiter reshapes this same object into the drawn curve.
            DelimiterElement leftBracket = (DelimiterElement)interface1_0.imethod_13(typeof(DelimiterElement));
            // Trimmed so spaces between \left and the delimiter are skipped; CanParse made sure a
            // known delimiter is there.
            string delimiter = FindDelimiter(rest.Trim());
            // The opening delimiter is first placed as an ordinary symbol at the current position.
            // BuildLeftDelimiter later reads its left edge and, when it is a DelimiterSymbol,
            // replaces it with drawn strokes.
            FormulaElement leftSymbol = interface1_0.imethod_7(delimiter, class125_0.method_2(), position.float_0, position.float_1, context.vmethod_1(), context.vmethod_5(), context.vmethod_3(), GlyphKinds.AlignmentMode.const_1);
            // IndexOf runs on the untrimmed text, so any spaces before the delimiter are included
            // in the offset.
            int offset = rest.IndexOf(delimiter) + delimiter.Length;
            index += offset;
            rest = rest.Substring(offset);
            // Start of the balancing \right relative to rest; nested \left ... \right pairs inside
            // are stepped over.
            int rightIndex = FindMatchingRightIndex(rest);

            if (rightIndex == -1)
            {
                throw new InvalidOperationException("Formula " + formula + " should has paired " + @"\right" + " bracket!");
            }

            index += rightIndex;
            IList result = new ArrayList();
            // Order matters: the wrapped bracket comes first and the opening symbol second,
            // because BuildLeftDelimiter removes the element just before the symbol.
            result.Add(ns10.BoxFactory.smethod_0(leftBracket.method_2(), new FormulaElement[] { leftBracket }));
            result.Add(leftSymbol);
            string innerText = rest.Substring(0, rightIndex);
            // position is passed on here, and the closing delimiter is later drawn from
            // position.float_0 as it stands after this call.
            IList innerElements = class125_0.method_6(innerText, context, position);
            BoxMeasure.smethod_2(result, innerElements);
            // rest now begins right after \right, at the closing delimiter or the spaces before
            // it.
            rest = rest.Substring(rightIndex + @"\right".Length);

            // index now points just past \right in formula.
            index += @"\right".Length;
            DelimiterElement openingBracket = null;
            IList content = new ArrayList();
            FormulaElement[] elements = (FormulaElement[])BoxMeasure.smethod_0(result, typeof(FormulaElement));

            // Walks back from the end and collects every element after the last one that unwraps
            // to a DelimiterElement. That element marks where this group's content begins.
            for (int i = elements.Length - 1; i >= 0; i--)
            {
                FormulaElement element = elements[i];
                // smethod_1 may return null, which the test below allows for; such elements are
                // collected as content.
                FormulaElement unwrapped = ns10.BoxFactory.smethod_1(element);

                if ((unwrapped != null) && interface1_0.imethod_14(unwrapped, typeof(DelimiterElement)))
                {
                    openingBracket = (DelimiterElement)unwrapped;
                    break;
                }

                // Collected from the end backwards, so content is in reverse order at this point.
                content.Add(element);
            }

            if (openingBracket == null)
            {
                throw new InvalidOperationException("Formula " + formula + " should has paired " + @"\left" + " bracket!");
            }

            // After smethod_1 the first entry is taken as the opening symbol and removed. That
            // leaves content with just the enclosed elements used for measuring and shifting.
            content = BoxMeasure.smethod_1(content);
            FormulaElement opening = (FormulaElement)content[0];
            content.Remove(opening);
            // Absolute distance between the const_1 and const_0 extents of the content; e.g.
            // extents 40 and 12 give 28. The angle, slash and backslash branches compute their own
            // height instead.
            float height = Math.Abs(BoxMeasure.smethod_14(content, BoxMeasure.Alignment.const_1) - BoxMeasure.smethod_14(content, BoxMeasure.Alignment.const_0));
            // Runs before the closing delimiter is read; it puts drawn parts into result at the
            // slot the opening symbol and bracket held.
            IList leftParts = BuildLeftDelimiter(result, position, openingBracket, content, opening, height, context);
            // Now the delimiter that follows \right.
            delimiter = FindDelimiter(rest.Trim());
            IList rightParts = BuildRightDelimiter(position, delimiter, content, height, context);
            BoxMeasure.smethod_2(result, rightParts);
            // The -1 leaves index on the last character of the closing delimiter rather than one
            // past it.
            offset = (rest.IndexOf(delimiter) + delimiter.Length) - 1;
            index += offset;
            // The right parts join content before the shift, so they move with the enclosed
            // elements. The left parts are added afterwards and keep their place. Vertical-bar
            // closers get 3 extra units of shift.
            BoxMeasure.smethod_2(content, rightParts);
            float shift = BoxMeasure.smethod_12(leftParts) + (IsVerticalBar(delimiter) ? 3 : 0);
            BoxMeasure.smethod_24(content, shift);
            BoxMeasure.smethod_2(content, leftParts);
            // The new x comes from the const_3 extent of the right parts. For every closer except
            // \rangle, / and \backslash, the smethod_12 value of the right parts is added.
            position.float_0 = BoxMeasure.smethod_14(rightParts, BoxMeasure.Alignment.const_3) + (AdvancesPastDelimiter(delimiter) ? BoxMeasure.smethod_12(rightParts) : 0);
            // Restores the vertical position saved on entry, whatever the inner layout or drawing
            // did to it.
            position.float_1 = startY;
            // int_0 reports the consumed index to the caller.
            int_0 = index;
            return result;
        }

        /// <summary>
        /// Takes the text after the opening delimiter and returns the index of the balancing
        /// \right. Each nested \left adds one level of depth. Returns -1 when no balancing \right
        /// exists or no known delimiter follows it. Example: for "x\left(y\right)z\right]" depth
        /// goes 1 to 2 at index 1, back to 1 at the \right at 8 and to 0 at the \right at 16; "]"
        /// follows, so 16 is returned.
        /// </summary>
        public static int FindMatchingRightIndex(string text)
        {
            int depth = 1;
            int searchFrom = 0;

            for (; ; )
            {
                int nextRight = IndexOfCommand(text, @"\right", searchFrom);
                int nextLeft = IndexOfCommand(text, @"\left", searchFrom);

                // A \right comes first, or no \left remains, so one level closes. When no \right
                // remains but a \left does, nextLeft >= -1 still lands here, searchFrom becomes -1
                // and the check below returns -1.
                if (nextLeft >= nextRight || nextLeft == -1)
                {
                    // Searches again from the same point, so this equals nextRight.
                    searchFrom = IndexOfCommand(text, @"\right", searchFrom);

                    if (searchFrom != -1)
                    {
                        depth--;
                        // Step past the match so the next search does not find the same \right;
                        // the decrement after the loop undoes this.
                        searchFrom++;
                    }

                    if (depth == 0)
                    {
                        break;
                    }
                }
                else
                {
                    depth++;
                    // Resume just past this \left so it is not counted twice.
                    searchFrom = nextLeft + 1;
                }

                // Nothing is left to search, so no balancing \right exists.
                if (searchFrom >= text.Length)
                {
                    return -1;
                }

                if (searchFrom == -1)
                {
                    return -1;
                }
            }

            // Undo the +1 so searchFrom is the start of the balancing \right.
            searchFrom--;
            string rest = text.Substring(searchFrom + @"\right".Length);

            // A \right with no recognised delimiter after it gives -1, which ParseGroup reports by
            // throwing.
            if (FindDelimiter(rest.Trim()) != null)
            {
                return searchFrom;
            }

            return -1;
        }

        /// <summary>
        /// Like IndexOf, but skips matches followed by a letter, so \right is not found inside
        /// \rightarrow and \left is not found inside \leftarrow. A match at the very end of text is
        /// accepted.
        /// </summary>
        private static int IndexOfCommand(string text, string command, int start)
        {
            int found = text.IndexOf(command, start);

            while (found != -1 && found + command.Length < text.Length && char.IsLetter(text[found + command.Length]))
            {
                found = text.IndexOf(command, found + 1);
            }

            return found;
        }

        /// <summary>
        /// Closers for which ParseGroup does not add the smethod_12 value of the right parts to the
        /// final x.
        /// </summary>
        private static bool AdvancesPastDelimiter(string delimiter)
        {
            return !@"\rangle".Equals(delimiter) && !"/".Equals(delimiter) && !@"\backslash".Equals(delimiter);
        }

        /// <summary>
        /// Closers that make ParseGroup shift the content 3 extra units; \| is not among them.
        /// </summary>
        private static bool IsVerticalBar(string delimiter)
        {
            return "|".Equals(delimiter) || @"\Arrowvert".Equals(delimiter) || @"\bracevert".Equals(delimiter);
        }

        /// <summary>
        /// Draws the closing delimiter, wrapping each glyph in a box, and some branches advance
        /// position.float_0. Most vertical strokes start at the const_0 extent of content and run
        /// toward start - height. A delimiter that matches none of the branches gives an empty
        /// list.
        /// </summary>
        private IList BuildRightDelimiter(BoxFactory.Position position, string delimiter, IList content, float height, ParseContext context)
        {
            Glyph glyph;
            FontKey font = class125_0.method_2();
            IList parts = new ArrayList();

            // ")" and \rgroup are drawn as a curved parenthesis in the final else; every other
            // closer is compared in turn.
            if (!")".Equals(delimiter) && !@"\rgroup".Equals(delimiter))
            {
                if ("]".Equals(delimiter))
                {
                    float start = BoxMeasure.smethod_14(content, BoxMeasure.Alignment.const_0);
                    // The bracket is drawn 3 units right of x, and x then moves by the same 3.
                    IList lines = CreateRightSquareBracket(position.float_0, start, height, font);
                    position.float_0 += 3;
                    BoxMeasure.smethod_2(parts, lines);
                }
                else
                {
                    if ("|".Equals(delimiter) || @"\bracevert".Equals(delimiter))
                    {
                        float start = BoxMeasure.smethod_14(content, BoxMeasure.Alignment.const_0);
                        glyph = CreateRightBar(position.float_0, start, height, font);
                        position.float_0 += 2;
                        // The bar is drawn at the old x + 2, and x moves by 2.
                        parts.Add(ns10.BoxFactory.smethod_0(glyph.method_3(), new FormulaElement[] { glyph }));
                    }
                    else if (@"\Arrowvert".Equals(delimiter))
                    {
                        float start = BoxMeasure.smethod_14(content, BoxMeasure.Alignment.const_0);
                        IList lines = CreateRightDoubleBar(position.float_0, start, height, font);
                        position.float_0 += 2;
                        BoxMeasure.smethod_2(parts, lines);
                    }
                    else if (@"\|".Equals(delimiter))
                    {
                        // Both lines are inset by 2 at the start end and stop at extent - height.
                        // E.g. extent 50 and height 20 give lines from 48 to 30, drawn at x+4 and
                        // x+6 after x moves by 4.
                        float start = BoxMeasure.smethod_14(content, BoxMeasure.Alignment.const_0) - 2;
                        float end = (start - height) + 2;
                        position.float_0 += 4;
                        float lineX = position.float_0;
                        glyph = interface1_0.imethod_3(font, new float[] { lineX, start, lineX, end });
                        parts.Add(ns10.BoxFactory.smethod_0(glyph.method_3(), new FormulaElement[] { glyph }));
                        glyph = interface1_0.imethod_3(font, new float[] { lineX + 2, start, lineX + 2, end });
                        parts.Add(ns10.BoxFactory.smethod_0(glyph.method_3(), new FormulaElement[] { glyph }));
                    }
                    else if (@"\rceil".Equals(delimiter))
                    {
                        // A vertical line at x+2 plus a 3-unit serif toward -x at the start end.
                        float start = BoxMeasure.smethod_14(content, BoxMeasure.Alignment.const_0) - 2;
                        float end = (start - height) + 2;
                        position.float_0 += 2;
                        float lineX = position.float_0;
                        glyph = interface1_0.imethod_3(font, new float[] { lineX, start, lineX, end });
                        parts.Add(ns10.BoxFactory.smethod_0(glyph.method_3(), new FormulaElement[] { glyph }));
                        glyph = interface1_0.imethod_3(font, new float[] { lineX, start, lineX - 3, start });
                        parts.Add(ns10.BoxFactory.smethod_0(glyph.method_3(), new FormulaElement[] { glyph }));
                    }
                    else if (@"\rfloor".Equals(delimiter))
                    {
                        // Same vertical line as \rceil, with the serif at the end point instead.
                        float start = BoxMeasure.smethod_14(content, BoxMeasure.Alignment.const_0) - 2;
                        float end = (start - height) + 2;
                        position.float_0 += 2;
                        float lineX = position.float_0;
                        glyph = interface1_0.imethod_3(font, new float[] { lineX, start, lineX, end });
                        parts.Add(ns10.BoxFactory.smethod_0(glyph.method_3(), new FormulaElement[] { glyph }));
                        glyph = interface1_0.imethod_3(font, new float[] { lineX, end, lineX - 3, end });
                        parts.Add(ns10.BoxFactory.smethod_0(glyph.method_3(), new FormulaElement[] { glyph }));
                    }
                    else if (@"\rangle".Equals(delimiter))
                    {
                        // The middle is a quarter of vmethod_3() from position.float_1. height
                        // becomes the larger distance from that middle to either content extent,
                        // so the strokes reach both extents.
                        float middle = position.float_1 + (context.vmethod_3() / 4);
                        float lineX = position.float_0 + 3;
                        float firstSpan = Math.Abs(BoxMeasure.smethod_14(content, BoxMeasure.Alignment.const_1) - middle);
                        float secondSpan = Math.Abs(BoxMeasure.smethod_14(content, BoxMeasure.Alignment.const_0) - middle);
                        height = Math.Max(secondSpan, firstSpan);
                        // E.g. height 10 puts the tip 2.588 right of x+3, with each stroke ending
                        // 9.659 above or below the middle.
                        float tipX = lineX + (height * 0.2588f);
                        float dy = height * 0.9659f;
                        glyph = interface1_0.imethod_3(font, new float[] { lineX, middle + dy, tipX, middle });
                        parts.Add(ns10.BoxFactory.smethod_0(glyph.method_3(), new FormulaElement[] { glyph }));
                        glyph = interface1_0.imethod_3(font, new float[] { lineX, middle - dy, tipX, middle });
                        parts.Add(ns10.BoxFactory.smethod_0(glyph.method_3(), new FormulaElement[] { glyph }));
                    }
                    else if ("/".Equals(delimiter))
                    {
                        // The middle uses half of vmethod_3(). One stroke spans twice the
                        // horizontal offset; e.g. height 10 makes it 5.176 wide and 19.318 tall.
                        float middle = position.float_1 + (context.vmethod_3() / 2);
                        float lineX = position.float_0 + 3;
                        float firstSpan = Math.Abs(BoxMeasure.smethod_14(content, BoxMeasure.Alignment.const_1) - middle);
                        float secondSpan = Math.Abs(BoxMeasure.smethod_14(content, BoxMeasure.Alignment.const_0) - middle);
                        height = Math.Max(secondSpan, firstSpan);
                        float dx = height * 0.2588f;
                        float dy = height * 0.9659f;
                        glyph = interface1_0.imethod_3(font, new float[] { lineX, middle - dy, lineX + (2f * dx), middle + dy });
                        parts.Add(ns10.BoxFactory.smethod_0(glyph.method_3(), new FormulaElement[] { glyph }));
                    }
                    else if (@"\backslash".Equals(delimiter))
                    {
                        // Runs the opposite way to "/", from middle + dy to middle - dy, and
                        // starts at x without the 3-unit inset used for "/".
                        float middle = position.float_1 + (context.vmethod_3() / 2);
                        float lineX = position.float_0;
                        float firstSpan = Math.Abs(BoxMeasure.smethod_14(content, BoxMeasure.Alignment.const_1) - middle);
                        float secondSpan = Math.Abs(BoxMeasure.smethod_14(content, BoxMeasure.Alignment.const_0) - middle);
                        height = Math.Max(secondSpan, firstSpan);
                        float dx = height * 0.2588f;
                        float dy = height * 0.9659f;
                        glyph = interface1_0.imethod_3(font, new float[] { lineX, middle + dy, lineX + (2f * dx), middle - dy });
                        parts.Add(ns10.BoxFactory.smethod_0(glyph.method_3(), new FormulaElement[] { glyph }));
                    }
                }
            }
            else
            {
                // The parenthesis starts at the const_1 extent and runs to start + height, the
                // opposite direction from the bars. The parts are then shifted by smethod_13 of
                // the parenthesis.
                float start = BoxMeasure.smethod_14(content, BoxMeasure.Alignment.const_1);
                DelimiterElement parenthesis = CreateRightParenthesis(position.float_0, start, height, class125_0.method_2());
                parts.Add(ns10.BoxFactory.smethod_0(parenthesis.method_2(), new FormulaElement[] { parenthesis }));
                float width = BoxMeasure.smethod_13(parenthesis);
                BoxMeasure.smethod_24(parts, width);
            }

            return parts;
        }

        /// <summary>
        /// Replaces the opening symbol in elements with drawn strokes and returns them. If opening
        /// is a DelimiterSymbol, the symbol and the element just before it (the wrapped bracket
        /// ParseGroup put first) are removed. The parts then go in at that earlier index. Otherwise
        /// nothing is removed and an empty list is inserted at the symbol's index.
        /// </summary>
        private IList BuildLeftDelimiter(IList elements, BoxFactory.Position position, DelimiterElement bracket, IList content, FormulaElement opening, float height, ParseContext context)
        {
            Glyph glyph;
            FontKey font = class125_0.method_2();
            int openingIndex = elements.IndexOf(opening);
            IList parts = new ArrayList();

            if (opening is DelimiterSymbol)
            {
                DelimiterSymbol symbol = (DelimiterSymbol)opening;
                elements.Remove(opening);
                // The symbol has just been removed, so openingIndex - 1 still addresses the
                // element that stood before it.
                elements.RemoveAt(openingIndex - 1);
                openingIndex--;
                // Strokes start at the symbol's const_2 extent, so they take the place the symbol
                // had.
                float left = BoxMeasure.smethod_15(opening, BoxMeasure.Alignment.const_2);
                string delimiter = symbol.method_6();

                if (!"(".Equals(delimiter) && !@"\lgroup".Equals(delimiter))
                {
                    // A full-height vertical line with 3-unit serifs toward +x at both ends;
                    // unlike the bars it is not inset by 2.
                    if ("[".Equals(delimiter))
                    {
                        float start = BoxMeasure.smethod_14(content, BoxMeasure.Alignment.const_0);
                        IList lines = CreateLeftSquareBracket(left, start, height, font);
                        BoxMeasure.smethod_2(parts, lines);
                    }
                    else
                    {
                        if ("|".Equals(delimiter) || @"\bracevert".Equals(delimiter))
                        {
                            float start = BoxMeasure.smethod_14(content, BoxMeasure.Alignment.const_0);
                            glyph = CreateLeftBar(left, start, height, font);
                            // The only left branch that advances position.float_0.
                            position.float_0 += 2;
                            parts.Add(ns10.BoxFactory.smethod_0(glyph.method_3(), new FormulaElement[] { glyph }));
                        }
                        else if (@"\Arrowvert".Equals(delimiter))
                        {
                            float start = BoxMeasure.smethod_14(content, BoxMeasure.Alignment.const_0);
                            IList lines = CreateLeftDoubleBar(left, start, height, font);
                            BoxMeasure.smethod_2(parts, lines);
                        }
                        else if (@"\|".Equals(delimiter))
                        {
                            float start = BoxMeasure.smethod_14(content, BoxMeasure.Alignment.const_0) - 2;
                            float end = (start - height) + 2;
                            float lineX = left;
                            glyph = interface1_0.imethod_3(font, new float[] { lineX, start, lineX, end });
                            parts.Add(ns10.BoxFactory.smethod_0(glyph.method_3(), new FormulaElement[] { glyph }));
                            glyph = interface1_0.imethod_3(font, new float[] { lineX + 2, start, lineX + 2, end });
                            parts.Add(ns10.BoxFactory.smethod_0(glyph.method_3(), new FormulaElement[] { glyph }));
                        }
                        else if (@"\lceil".Equals(delimiter))
                        {
                            // Mirrors \rceil: the line sits at left with no offset and the serif
                            // points toward +x by 3.
                            float start = BoxMeasure.smethod_14(content, BoxMeasure.Alignment.const_0) - 2;
                            float end = (start - height) + 2;
                            float lineX = left;
                            glyph = interface1_0.imethod_3(font, new float[] { lineX, start, lineX, end });
                            parts.Add(ns10.BoxFactory.smethod_0(glyph.method_3(), new FormulaElement[] { glyph }));
                            glyph = interface1_0.imethod_3(font, new float[] { lineX, start, lineX + 3, start });
                            parts.Add(ns10.BoxFactory.smethod_0(glyph.method_3(), new FormulaElement[] { glyph }));
                        }
                        else if (@"\lfloor".Equals(delimiter))
                        {
                            float start = BoxMeasure.smethod_14(content, BoxMeasure.Alignment.const_0) - 2;
                            float end = (start - height) + 2;
                            float lineX = left;
                            glyph = interface1_0.imethod_3(font, new float[] { lineX, start, lineX, end });
                            parts.Add(ns10.BoxFactory.smethod_0(glyph.method_3(), new FormulaElement[] { glyph }));
                            glyph = interface1_0.imethod_3(font, new float[] { lineX, end, lineX + 3, end });
                            parts.Add(ns10.BoxFactory.smethod_0(glyph.method_3(), new FormulaElement[] { glyph }));
                        }
                        else if (@"\langle".Equals(delimiter))
                        {
                            // Same middle and height rule as \rangle, but both strokes meet at
                            // left on the middle line and open toward +x.
                            float middle = position.float_1 + (context.vmethod_3() / 4);
                            float lineX = left;
                            float firstSpan = Math.Abs(BoxMeasure.smethod_14(content, BoxMeasure.Alignment.const_1) - middle);
                            float secondSpan = Math.Abs(BoxMeasure.smethod_14(content, BoxMeasure.Alignment.const_0) - middle);
                            height = Math.Max(secondSpan, firstSpan);
                            float dx = height * 0.2588f;
                            float tipX = lineX + dx;
                            float dy = height * 0.9659f;
                            glyph = interface1_0.imethod_3(font, new float[] { lineX, middle, tipX, middle + dy });
                            parts.Add(ns10.BoxFactory.smethod_0(glyph.method_3(), new FormulaElement[] { glyph }));
                            glyph = interface1_0.imethod_3(font, new float[] { lineX, middle, tipX, middle - dy });
                            parts.Add(ns10.BoxFactory.smethod_0(glyph.method_3(), new FormulaElement[] { glyph }));
                        }
                        else if ("/".Equals(delimiter))
                        {
                            float middle = position.float_1 + (context.vmethod_3() / 2);
                            float lineX = left;
                            float firstSpan = Math.Abs(BoxMeasure.smethod_14(content, BoxMeasure.Alignment.const_1) - middle);
                            float secondSpan = Math.Abs(BoxMeasure.smethod_14(content, BoxMeasure.Alignment.const_0) - middle);
                            height = Math.Max(secondSpan, firstSpan);
                            float dx = height * 0.2588f;
                            float dy = height * 0.9659f;
                            // lineX moves by 2*dx and the first point subtracts it again, so the
                            // stroke runs from left to left + 2*dx, from middle - dy to middle +
                            // dy, the same shape as the closing "/".
                            lineX += 2f * dx;
                            glyph = interface1_0.imethod_3(font, new float[] { lineX - (2f * dx), middle - dy, lineX, middle + dy });
                            parts.Add(ns10.BoxFactory.smethod_0(glyph.method_3(), new FormulaElement[] { glyph }));
                        }
                        else if (@"\backslash".Equals(delimiter))
                        {
                            float middle = position.float_1 + (context.vmethod_3() / 2);
                            float lineX = left;
                            float firstSpan = Math.Abs(BoxMeasure.smethod_14(content, BoxMeasure.Alignment.const_1) - middle);
                            float secondSpan = Math.Abs(BoxMeasure.smethod_14(content, BoxMeasure.Alignment.const_0) - middle);
                            height = Math.Max(secondSpan, firstSpan);
                            float dx = height * 0.2588f;
                            float dy = height * 0.9659f;
                            glyph = interface1_0.imethod_3(font, new float[] { lineX, middle + dy, lineX + (2f * dx), middle - dy });
                            parts.Add(ns10.BoxFactory.smethod_0(glyph.method_3(), new FormulaElement[] { glyph }));
                        }
                    }
                }
                else
                {
                    // Reuses the bracket that ParseGroup's backward scan found and reshapes it
                    // into a curve at left, instead of creating a new element.
                    float start = BoxMeasure.smethod_14(content, BoxMeasure.Alignment.const_1);
                    bracket = ShapeLeftParenthesis(bracket, left, start, height, class125_0.method_2());
                    FormulaElement box = ns10.BoxFactory.smethod_0(bracket.method_2(), new FormulaElement[] { bracket });
                    parts.Add(box);
                }
            }

            // Inserts the parts at openingIndex, the slot the removed bracket held.
            BoxMeasure.smethod_3(elements, parts, openingIndex);
            return parts;
        }

        private static IList CreateLeftDoubleBar(float x, float start, float height, FontKey font)
        {
            IList lines = new ArrayList();
            start -= 2;
            float end = (start - height) + 2;
            float lineX = x;
            Glyph glyph = interface1_0.imethod_3(font, new float[] { lineX, start, lineX, end });
            lines.Add(ns10.BoxFactory.smethod_0(glyph.method_3(), new FormulaElement[] { glyph }));
            lineX += 2;
            glyph = interface1_0.imethod_3(font, new float[] { lineX, start, lineX, end });
            lines.Add(ns10.BoxFactory.smethod_0(glyph.method_3(), new FormulaElement[] { glyph }));
            return lines;
        }

        /// <summary>
        /// As CreateLeftDoubleBar but shifted 2 toward +x, with lines at x+2 and x+4.
        /// </summary>
        private static IList CreateRightDoubleBar(float x, float start, float height, FontKey font)
        {
            IList lines = new ArrayList();
            start -= 2;
            float end = (start - height) + 2;
            x += 2;
            float lineX = x;
            Glyph glyph = interface1_0.imethod_3(font, new float[] { lineX, start, lineX, end });
            lines.Add(ns10.BoxFactory.smethod_0(glyph.method_3(), new FormulaElement[] { glyph }));
            lineX += 2;
            glyph = interface1_0.imethod_3(font, new float[] { lineX, start, lineX, end });
            lines.Add(ns10.BoxFactory.smethod_0(glyph.method_3(), new FormulaElement[] { glyph }));
            return lines;
        }

        /// <summary>
        /// One line at x from start - 2 to start - height.
        /// </summary>
        private static Glyph CreateLeftBar(float x, float start, float height, FontKey font)
        {
            start -= 2;
            float end = (start - height) + 2;
            float lineX = x;
            Glyph glyph = interface1_0.imethod_3(font, new float[] { lineX, start, lineX, end });
            return glyph;
        }

        /// <summary>
        /// As CreateLeftBar but at x + 2.
        /// </summary>
        private static Glyph CreateRightBar(float x, float start, float height, FontKey font)
        {
            start -= 2;
            float end = (start - height) + 2;
            x += 2;
            float lineX = x;
            Glyph glyph = interface1_0.imethod_3(font, new float[] { lineX, start, lineX, end });
            return glyph;
        }

        /// <summary>
        /// A full vertical line at x from start to start - height, with 3-unit serifs toward +x at
        /// both ends.
        /// </summary>
        private static IList CreateLeftSquareBracket(float x, float start, float height, FontKey font)
        {
            IList lines = new ArrayList();
            float end = start - height;
            float lineX = x;
            Glyph glyph = interface1_0.imethod_3(font, new float[] { lineX, start, lineX, end });
            lines.Add(ns10.BoxFactory.smethod_0(glyph.method_3(), new FormulaElement[] { glyph }));
            glyph = interface1_0.imethod_3(font, new float[] { lineX, start, lineX + 3, start });
            lines.Add(ns10.BoxFactory.smethod_0(glyph.method_3(), new FormulaElement[] { glyph }));
            glyph = interface1_0.imethod_3(font, new float[] { lineX, end, lineX + 3, end });
            lines.Add(ns10.BoxFactory.smethod_0(glyph.method_3(), new FormulaElement[] { glyph }));
            return lines;
        }

        /// <summary>
        /// Mirror of CreateLeftSquareBracket: the line is at x + 3 with serifs back to x, so the
        /// bracket spans x to x+3.
        /// </summary>
        private static IList CreateRightSquareBracket(float x, float start, float height, FontKey font)
        {
            IList lines = new ArrayList();
            float end = start - height;
            x += 3;
            Glyph glyph = interface1_0.imethod_3(font, new float[] { x, start, x, end });
            lines.Add(ns10.BoxFactory.smethod_0(glyph.method_3(), new FormulaElement[] { glyph }));
            glyph = interface1_0.imethod_3(font, new float[] { x, start, x - 3, start });
            lines.Add(ns10.BoxFactory.smethod_0(glyph.method_3(), new FormulaElement[] { glyph }));
            glyph = interface1_0.imethod_3(font, new float[] { x, end, x - 3, end });
            lines.Add(ns10.BoxFactory.smethod_0(glyph.method_3(), new FormulaElement[] { glyph }));
            return lines;
        }

        /// <summary>
        /// Sets a new path on the bracket it is given and returns that same object, shaped as a
        /// left parenthesis spanning height from y. The ends sit height/5 right of x, with an inner
        /// anchor back at x, mirroring CreateRightParenthesis. E.g. height 20 gives bulge 4 and
        /// half 10.
        /// </summary>
        private static DelimiterElement ShapeLeftParenthesis(DelimiterElement bracket, float x, float y, float height, FontKey font)
        {
            float half = height / 2;
            float bulge = height / 5;
            PathGeometry path = bracket.method_5();
            bracket.method_3(font);
            path.method_7(new Anchor(x + bulge, y));
            // Later anchors are read back from the path through method_6 and method_1, so these
            // calls must stay in this order.
            path.method_4(new Anchor(path.method_6().float_0, path.method_6().float_1 + height));
            path.method_0(new Anchor(x, path.method_6().float_1 + half));
            path.method_2(new Anchor(path.method_1().float_0, path.method_1().float_1));
            bracket.method_4(path);
            return bracket;
        }

        /// <summary>
        /// End points (x, y) and (x, y + height) with both inner points at (x + height/5, y +
        /// height/2). E.g. x 0, y 10 and height 20 give ends at (0,10) and (0,30) with inner points
        /// at (4,20).
        /// </summary>
        private static DelimiterElement CreateRightParenthesis(float x, float y, float height, FontKey font)
        {
            float half = height / 2;
            float bulge = height / 5;
            DelimiterElement parenthesis = interface1_0.imethod_1(x, y, x + bulge, y + half, x + bulge, y + half, x, y + height, font);
            return parenthesis;
        }

        /// <summary>
        /// Appends one delimiter of the given kind to elements; x and y give the position, y being
        /// the start end the strokes are drawn from. Only the eight kinds const_6 to const_13 are
        /// handled; any other throws ArgumentException.
        /// </summary>
        public static void AppendDelimiterByKind(IList elements, float x, float y, DelimiterKind kind, FontKey font)
        {
            ArrayHelper.smethod_0(elements, "formula");
            // Measured before anything is appended, so the new delimiter does not count toward its
            // own height.
            float height = BoxMeasure.smethod_10(elements, true);

            switch (kind)
            {
                case DelimiterKind.const_6:
                    {
                        Glyph leftBar = CreateLeftBar(x, y, height, font);
                        elements.Add(ns10.BoxFactory.smethod_0(leftBar.method_3(), new FormulaElement[] { leftBar }));
                        break;
                    }
                case DelimiterKind.const_7:
                    {
                        Glyph rightBar = CreateRightBar(x, y, height, font);
                        elements.Add(ns10.BoxFactory.smethod_0(rightBar.method_3(), new FormulaElement[] { rightBar }));
                        break;
                    }
                case DelimiterKind.const_8:
                    {
                        IList leftDoubleBar = CreateLeftDoubleBar(x, y, height, font);
                        BoxMeasure.smethod_2(elements, leftDoubleBar);
                        break;
                    }
                case DelimiterKind.const_9:
                    {
                        IList rightDoubleBar = CreateRightDoubleBar(x, y, height, font);
                        BoxMeasure.smethod_2(elements, rightDoubleBar);
                        break;
                    }
                case DelimiterKind.const_10:
                    {
                        DelimiterElement leftParenthesis = (DelimiterElement)interface1_0.imethod_13(typeof(DelimiterElement));
                        leftParenthesis = ShapeLeftParenthesis(leftParenthesis, x, y, height, font);
                        // Unlike the other cases, both parenthesis boxes pass font as the first
                        // argument of smethod_0.
                        FormulaElement leftBox = ns10.BoxFactory.smethod_0(font, new FormulaElement[] { leftParenthesis });

                        elements.Add(leftBox);
                        break;
                    }
                case DelimiterKind.const_11:
                    {
                        DelimiterElement rightParenthesis = CreateRightParenthesis(x, y, height, font);
                        FormulaElement rightBox = ns10.BoxFactory.smethod_0(font, new FormulaElement[] { rightParenthesis });
                        elements.Add(rightBox);
                        break;
                    }
                case DelimiterKind.const_12:
                    {
                        IList leftSquare = CreateLeftSquareBracket(x, y, height, font);
                        BoxMeasure.smethod_2(elements, leftSquare);
                        break;
                    }
                case DelimiterKind.const_13:
                    {
                        IList rightSquare = CreateRightSquareBracket(x, y, height, font);
                        BoxMeasure.smethod_2(elements, rightSquare);
                        break;
                    }
                default:
                    {
                        throw new ArgumentException("Specified type " + kind + " doesn't supported");
                    }
            }
        }

        /// <summary>
        /// Returns the first table entry that text starts with, or null when none does; callers
        /// trim the text first.
        /// </summary>
        private static string FindDelimiter(string text)
        {
            string[] delimiters = string_0;

            foreach (string candidate in delimiters)
            {
                if (text.StartsWith(candidate))
                {
                    return candidate;
                }
            }

            return null;
        }

        /// <summary>
        /// One "|" symbol at the current position; x then advances by smethod_32 of vmethod_0().
        /// </summary>
        public static IList CreateVerticalBarDelimiter(BoxFactory.Position position, ParseContext context, FontKey font)
        {
            IList parts = new ArrayList();
            FormulaElement bar = interface1_0.imethod_7("|", font, position.float_0, position.float_1, context.vmethod_1(), context.vmethod_5(), context.vmethod_3(), GlyphKinds.AlignmentMode.const_1);
            position.float_0 += BoxMeasure.smethod_32(context.vmethod_0());
            parts.Add(bar);
            return parts;
        }

        public static IList CreateDoubleVerticalBar(BoxFactory.Position position, ParseContext context, FontKey font)
        {
            // The gap is a third of smethod_10 for "k". E.g. 9 gives 3, placing bars at x and x+3
            // and leaving x advanced by 6.
            float gap = GlyphKinds.smethod_10("k", context.vmethod_0()) / 3;
            IList parts = new ArrayList();
            FormulaElement bar = interface1_0.imethod_7("|", font, position.float_0, position.float_1, context.vmethod_1(), context.vmethod_5(), context.vmethod_3(), GlyphKinds.AlignmentMode.const_1);
            position.float_0 += gap;
            parts.Add(bar);
            bar = interface1_0.imethod_7("|", font, position.float_0, position.float_1, context.vmethod_1(), context.vmethod_5(), context.vmethod_3(), GlyphKinds.AlignmentMode.const_1);
            position.float_0 += gap;
            parts.Add(bar);
            return parts;
        }

        /// <summary>
        /// True only when the command read by LatexTextUtils.smethod_8 is \left and a known
        /// delimiter follows it after trimming. ParseGroup relies on this check, since it reads the
        /// opening delimiter again without testing for null.
        /// </summary>
        public override bool CanParse(string text)
        {
            string command = LatexTextUtils.smethod_8(text);

            if (@"\left".Equals(command))
            {
                string rest = text.Substring(@"\left".Length).Trim();
                return !(FindDelimiter(rest) == null);
            }

            return false;
        }

        public override bool IsDelimiterGroup()
        {
            return true;
        }
    }
}
