/*
 * Reads a Power Query script from a stream and turns it into formula objects in the supplied
 * collection. Load stores the raw text and then runs three passes in a fixed order. parseInLets
 * splits the text into top-level items at ';', pulling out any leading bracketed item name and
 * leading comments. parseDependItem classifies each item and breaks the body after its let keyword
 * into comma-separated steps plus a result expression. parseValueItemInLets then turns formulas
 * whose result step is a function into function objects. The character scanners share the fields
 * letLenParenthesisCredit and funcStartResult; callers reset them before each scan and read them
 * afterwards, so scans must not overlap.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Aspose.Cells.QueryTables;

/// <summary>
/// Parser tool for weird Power Queries
/// </summary>
internal sealed class PowerQueryReader
{
    /// <summary>
    /// Target collection supplied by the constructor; Load writes the script text into it and
    /// passes each parsed formula to it.
    /// </summary>
    private readonly PowerQueryFormulaCollection formulas;
    /// <summary>
    /// True only while parseInLets runs. While it is set, comments that appear after formula text
    /// has started stay inside the formula text instead of going to the comment buffer.
    /// </summary>
    private bool inOpenCloseControl;
    /// <summary>
    /// Keyword nesting counter shared by the scanners. At -1 (or any other negative value) tracking
    /// is off and 'in' is an ordinary word. At 0 or above it counts standalone 'let' keywords minus
    /// standalone 'in' keywords. -255 marks that a scan started on the closing 'in' and read the
    /// result expression.
    /// </summary>
    private int letLenParenthesisCredit = -1;
    /// <summary>
    /// Length of the formula buffer at the moment the first top-level '=' was appended, or -1 if
    /// none has been seen yet. Callers use it to split a name from its value and to find where a
    /// function body starts.
    /// </summary>
    private int funcStartResult = -1;

    /// <summary>
    /// Only stores the collection; nothing is parsed until Load is called.
    /// </summary>
    internal PowerQueryReader(PowerQueryFormulaCollection c)
    {
        this.formulas = c;
    }

    internal void Load(Stream stream)
    {
        // The true argument turns on byte-order-mark detection, with UTF-8 as the fallback.
        // Disposing the reader also closes the stream it was given.
        using (var sr = new StreamReader(stream, Encoding.UTF8, true))
        {
            var queryContent = sr.ReadToEnd();
            this.formulas.FormulaScript = queryContent;

            // The order of these passes matters: parseDependItem assigns every node's Formula, and
            // parseValueItemInLets reads and may replace those Formula values before they are
            // processed.
            List<FormulaLine> level1 = parseInLets(queryContent);
            List<FormulaLine> level2 = parseDependItem(level1);
            parseValueItemInLets(level2);
            // Formulas reach the collection in the same order their items appear in the script.
            foreach (FormulaLine step in level2)
            {
                this.formulas.ProcessFormula(step.Formula);
            }
        }
    }

    /// <summary>
    /// Returns true only when the trimmed formula starts with a run of at least five letters
    /// followed by a non-letter, and the text begins with the table string. For "abcdef x" the loop
    /// stops at index 6, so the prefix check runs; for "ab x" it stops at 2 and returns false. Text
    /// made only of letters never reaches a non-letter and also returns false.
    /// </summary>
    private static bool removeBauQuery(string formula)
    {
        var formulaTrimWs = formula.TrimStart();
        for (int st = 0; st < formulaTrimWs.Length; st++)
        {
            if (!(char.IsLetter(formulaTrimWs[st])))
            {
                // st is the length of the leading letter run at the first non-letter.
                if (st >= 5 && formulaTrimWs.StartsWith(StringTable.Get(-301241361)))
                {
                    return true;
                }
                else { break; }
            }
        }

        return false;
    }

    /// <summary>
    /// Splits the script into top-level items at ';' while ignoring separators inside brackets,
    /// string literals and comments. For "x = 1; y = (2;3)" the result is two nodes, "x = 1" and "y
    /// = (2;3)": the '(' hands control to the bracket reader, which copies the inner ';' without
    /// treating it as a separator.
    /// </summary>
    private List<FormulaLine> parseInLets(string c)
    {
        // Cleared again at the end of this method, so later passes route every comment to the
        // comment buffer.
        inOpenCloseControl = true;

        char[] chars;

        chars = c.ToCharArray();
        int iStart = 0;

        List<FormulaLine> orderedNodes = new List<FormulaLine>();
        // Only the first non-empty item is tested against removeBauQuery. The flag is cleared once
        // that item has been seen, whether or not it was dropped.
        bool iGotBauFormula = true;
        int loopCounter = 0;
        while (iStart < c.Length)
        {
            // Reset for each item so that nesting counts and the '=' position from the previous
            // item do not leak into this one.
            letLenParenthesisCredit = -1;
            funcStartResult = -1;

            var formulaText = new StringBuilder();
            var itemName = new StringBuilder();
            var comment = new StringBuilder();

            // Item names go to itemName and leading comments go to comment; everything else goes
            // to formulaText.
            int ptr = getInLetValueItem(chars, iStart, ';', formulaText, itemName, comment);

            if (formulaText.Length > 0)
            {
                // The item reader appends the ';' separator it stops on, so a trailing ';' is
                // dropped before trimming.
                var formula = (formulaText[formulaText.Length - 1] == ';' ? formulaText.ToString(0, formulaText.Length - 1) : formulaText.ToString()).Trim();
                // Empty items, such as the gap in ";;", produce no node.
                if (!String.IsNullOrEmpty(formula))
                {
                    if (iGotBauFormula && removeBauQuery(formula) == true)
                    {
                        // nothing to do, it is BAU query
                    }
                    else
                    {
                        FormulaLine node = new FormulaLine();
                        node.FormulaText = formula;
                        // The name is null when the bracket text fails the checks in
                        // extractQuotedText.
                        node.ItemName = itemName.Length > 0 ? extractQuotedText(itemName.ToString()) : null;
                        node.ItemComment = comment.Length > 0 ? comment.ToString() : null;
                        orderedNodes.Add(node);
                    }
                    iGotBauFormula = false;
                }
            }

            // In this pass the reader normally returns the index just past ';'. This skip covers
            // the case where it stops on the separator itself.
            if (ptr < c.Length && chars[ptr] == ';')
            {
                // skip semi colon
                ptr++;
            }

            // The loop ends once the pointer reaches the end of the text after any trailing
            // whitespace.
            iStart = skipWhiteSpaces(chars, ptr);
            loopCounter++;
        }
        inOpenCloseControl = false;
        return orderedNodes;
    }

    /// <summary>
    /// Characters that may border a keyword. The scanner uses them so that 'let' and 'in' are
    /// matched only as whole words: in "letter" the character after "let" is 't', so no keyword is
    /// detected.
    /// </summary>
    private bool isPowerQueryWordBreak(char ch)
    {
        return ch == ' ' || ch == '\t' || ch == '\r' || ch == '\n' ||
               ch == '(' || ch == ')' ||  // a(
               ch == '{' || ch == '}' ||  // a}
               ch == '[' || ch == ']' || // a[
               ch == ',' || ch == ';' || ch == '=';
    }

    /// <summary>
    /// Without a terminal list every token is kept and scanning always runs to the end of the
    /// string.
    /// </summary>
    private List<string> chompPowerQueryFormula(string s)
    {
        return chompPowerQueryFormula(s, null);
    }

    /// <summary>
    /// Splits text into tokens at whitespace and '=' outside double quotes; quoted text stays in
    /// one token, quotes included. A '=' followed (after spaces or tabs) by '&gt;' adds the table
    /// token at -301146459, and any other '=' adds the one at -301352423. When a completed token
    /// matches a terminal, the rest of the string is trimmed, added as one final token, and
    /// returned. With no terminals, "a b = c" gives "a", "b", the '=' token, "c".
    /// </summary>
    private List<string> chompPowerQueryFormula(string s, string[] terminal)
    {
        List<string> tokens = new List<string>();
        if (String.IsNullOrEmpty(s))
        {
            return tokens;
        }

        StringBuilder tokenStr = new StringBuilder();  // temporary space to store extracted string
        bool inQuotes = false;
        for (int i = 0; i < s.Length; i++)
        {
            char currentChar = s[i];
            // A doubled quote inside a literal is copied as two quote characters and does not end
            // the literal.
            if (currentChar == '"')// term = string literal word
            {
                // handle escaped quote
                if (inQuotes == true
                    && i + 1 < s.Length
                    && s[i + 1] == '"')
                {
                    tokenStr.Append(currentChar);
                    tokenStr.Append('"');
                    i++; // skip ahead
                }
                else
                {
                    inQuotes = !inQuotes;
                    tokenStr.Append(currentChar);
                }
            }
            else if (inQuotes == false
                && (currentChar == ' ' || currentChar == '\t' || currentChar == '\r' || currentChar == '\n' || currentChar == '='))
            {
                // Any pending token is flushed first, so "a=b" still yields "a" as its own token.
                if (currentChar == '=')
                {
                    if (tokenStr.Length > 0
                        && checkAndAddTermInFormula(tokens, tokenStr.ToString(), terminal))
                    {
                        var temp = s.Substring(i + 1);
                        tokens.Add(temp.Trim());

                        return tokens;
                    }

                    tokenStr = new StringBuilder();
                    int k = i + 1;
                    while (k < s.Length && (s[k] == ' ' || s[k] == '\t')) { k++; }
                    // Only spaces and tabs may sit between '=' and '>'. The index jumps to the '>'
                    // so it is not read again.
                    if (k < s.Length && s[k] == '>')
                    {
                        tokens.Add(StringTable.Get(-301146459));
                        i = k;
                        continue;
                    }

                    // Reached only when '=' is not followed by '>'. If this '=' token is itself a
                    // terminal, everything after the '=' becomes the last token.
                    if (checkAndAddTermInFormula(tokens, StringTable.Get(-301352423), terminal))
                    {
                        var rest = s.Substring(i + 1);
                        tokens.Add(rest.Trim());
                        return tokens;
                    }
                }
                else if (tokenStr.Length > 0)
                {
                    // A terminal word ended by whitespace makes the text from that whitespace
                    // onward the final token, trimmed.
                    if (checkAndAddTermInFormula(tokens, tokenStr.ToString(), terminal))
                    {
                        string temp = s.Substring(i);
                        tokens.Add(temp.Trim());
                        return tokens;
                    }
                    else
                    {
                        tokenStr = new StringBuilder();
                    }
                }
            }
            else
            {
                tokenStr.Append(currentChar);
            }
        }//for

        // The last token has no delimiter after it, so it is flushed here.
        if (tokenStr.Length > 0)
        {
            tokens.Add(tokenStr.ToString().Trim());
        }

        return tokens;
    }

    /// <summary>
    /// Always appends the candidate. Returns true only when a non-empty terminal list contains an
    /// entry that StringHelper.StringEquals matches against the candidate.
    /// </summary>
    private static bool checkAndAddTermInFormula(List<string> tokens, string candidate, string[] terminal)
    {
        if (terminal == null || terminal.Length == 0)
        {
            tokens.Add(candidate);
            return false;
        }
        else
        {
            foreach (var t in terminal)
            {
                if (StringHelper.StringEquals(candidate, t))
                {
                    tokens.Add(candidate);
                    return true;
                }
            }
            tokens.Add(candidate);
            return false;
        }
    }

    /// <summary>
    /// Main scanner; reads from iStart until bufferSep at its own nesting level. The ';' mode stops
    /// just past the semicolon. The ',' mode stops on a comma only while the nesting counter is 1,
    /// and returns the comma's index without appending it. The 'l' mode returns the index of the
    /// first standalone 'let'. While counting is on, the 'in' that brings the counter to 0 stops
    /// the scan at its 'i'. At end of input the method returns chars.Length.
    /// </summary>
    private int getInLetValueItem(char[] chars, int iStart, char bufferSep, StringBuilder formulaText, StringBuilder itemName, StringBuilder comment)
    {
        int i = iStart;
        while (i < chars.Length)
        {
            var ch = chars[i];
            if (ch == 'l'
                && i + 2 < chars.Length
                && chars[i + 1] == 'e'
                && chars[i + 2] == 't')
            {
                // The 'l' follows a word character, so it belongs to a longer identifier; only
                // that one character is copied.
                if (i > 0 && !isPowerQueryWordBreak(chars[i - 1]))
                {
                    formulaText.Append(ch);
                    i++;
                    continue;
                }
                var next = i + 3;//let
                // The keyword must also end at a word break or at the end of input, so "lets" is
                // not matched.
                if (next >= chars.Length || isPowerQueryWordBreak(chars[next]))
                {
                    if (letLenParenthesisCredit >= 0)
                    {
                        letLenParenthesisCredit++;
                    }
                    if (bufferSep == 'l')
                    {
                        return i;
                    }
                    // The table token is written in place of the three matched characters.
                    formulaText.Append(StringTable.Get(-301146468));
                    i += 3;
                    continue;
                }
            }

            // 'in' is recognised only while counting is on (counter at 0 or more), so the
            // top-level pass treats it as plain letters.
            if (letLenParenthesisCredit >= 0 && ch == 'i' && i + 1 < chars.Length && chars[i + 1] == 'n')
            {
                // As with 'let', an 'in' inside a longer identifier is copied one character at a
                // time.
                if (i > 0 && !isPowerQueryWordBreak(chars[i - 1]))
                {
                    formulaText.Append(ch);
                    i++;
                    continue;
                }

                var next = i + 2;
                if (next >= chars.Length || isPowerQueryWordBreak(chars[next]))
                {
                    letLenParenthesisCredit--;
                    // This 'in' closes the outermost counted 'let'. The scan returns at its 'i'
                    // unless nothing has been collected yet.
                    if (letLenParenthesisCredit == 0)
                    {
                        //if empty, then the formula is a Function with let statement
                        if (String.IsNullOrEmpty(formulaText.ToString().Trim()))
                        {
                            // Empty text means the scan started on the closing 'in'. It skips "in"
                            // and the whitespace after it, then reads the result expression up to
                            // ';'. For "a = 1, b = 2 in b", the first two calls stop at the comma
                            // and at the 'i'; the third starts on the 'i' and reads "b".
                            i = i + 2;
                            while (i < chars.Length && (chars[i] == ' ' || chars[i] == '\t' || chars[i] == '\r' || chars[i] == '\n'))
                            {
                                i++;
                            }
                            // The -255 marker tells parseDependItem that this call returned the
                            // result expression rather than another step.
                            letLenParenthesisCredit = -255;
                            return getInLetValueItem(chars, i, ';', formulaText, itemName, comment);
                        }

                        // Returning on the 'i' lets the caller's next call start exactly at the
                        // 'in'.
                        return i;
                    }
                    else
                    {
                        // An inner 'in' that closes a nested 'let' leaves the counter above zero.
                        // For "x = let y = 1 in y" the counter goes from 1 to 2 and back to 1, and
                        // the table token is written in place of "in".
                        formulaText.Append(StringTable.Get(-301452304));
                        i += 2;
                        continue;
                    }
                }
            }

            // The 'l' mode is excluded because it stops on a keyword, not on a character.
            if (ch == bufferSep && bufferSep != 'l')
            {
                if (bufferSep == ',')
                {
                    // Commas split steps only at the outermost level of the counted body. Commas
                    // inside brackets never reach here because the bracket reader consumes them.
                    if (letLenParenthesisCredit == 1)
                    {
                        return i;
                    }
                    else
                    {
                        formulaText.Append(ch);
                    }
                    i++;
                }
                else
                {
                    // assume single Item

                    if (letLenParenthesisCredit == -255 && bufferSep == ';')
                    {
                        // In result-expression mode the ';' is consumed but not appended, so the
                        // result text carries no trailing separator.
                        return i + 1;
                    }

                    // Otherwise the ';' is kept and the index past it is returned; parseInLets
                    // strips the kept ';'.
                    formulaText.Append(ch);
                    return i + 1;
                }
            }
            else if (ch == '"' || ch == '\'')
            {
                // Both quote characters start a literal here. Separators and brackets inside the
                // literal are copied without being interpreted.
                formulaText.Append(ch);
                i = eatStringLiteral(chars, i, formulaText);
            }
            else if (ch == '(')
            {
                // The opening bracket is appended here; the five-argument reader copies everything
                // through the matching close bracket.
                formulaText.Append(ch);
                i = getInLetValueItem(chars, i, ')', formulaText, comment);
            }
            else if (ch == '{')
            {
                formulaText.Append(ch);
                i = getInLetValueItem(chars, i, '}', formulaText, comment);
            }
            else if (ch == '[')
            {
                // A '[' seen before any formula text is the item's name block and goes to
                // itemName. Once text has started, it is part of the formula itself.
                if (String.IsNullOrEmpty(formulaText.ToString().Trim()))
                {
                    itemName.Append(ch);
                    i = getInLetValueItem(chars, i, ']', itemName, comment);
                }
                else
                {
                    formulaText.Append(ch);
                    i = getInLetValueItem(chars, i, ']', formulaText, comment);
                }
            }
            else if (ch == '/' && i + 1 < chars.Length &&
                    (chars[i + 1] == '/' || chars[i + 1] == '*'))
            {
                // In the top-level pass, a comment before any formula text becomes the item's
                // comment, while a later one stays in the formula text without an inserted
                // newline. In later passes every comment goes to the comment buffer and is kept
                // out of the text to be tokenised.
                if (inOpenCloseControl)
                {
                    if (String.IsNullOrEmpty(formulaText.ToString().Trim()))
                    {
                        i = skipSingleOrMultiLineComments(chars, i, comment, true);
                    }
                    else
                    {
                        i = skipSingleOrMultiLineComments(chars, i, formulaText, false);
                    }
                }
                else
                {
                    i = skipSingleOrMultiLineComments(chars, i, comment, true);
                }

                continue;
            }
            else if (ch == '\n' || ch == '\r' || ch == ' ' || ch == '\t')
            {
                // Leading whitespace is dropped, so the formula text starts at its first
                // significant character; whitespace inside the formula is kept.
                if (!(String.IsNullOrEmpty(formulaText.ToString().Trim())))
                {
                    formulaText.Append(ch);
                }
                i++;
            }
            else
            {
                if (bufferSep == ')' && ch == '(' || bufferSep == '}' && ch == '{' || bufferSep == ']' && ch == '[')
                {
                    formulaText.Append(ch);
                    i++;
                    int j = getInLetValueItem(chars, i, bufferSep, formulaText, itemName, comment);
                    for (int s = i; s <= j; s++)
                    {
                        formulaText.Append(chars[s]);
                    }

                    i = j + 1;
                }
                else
                {
                    if (ch == bufferSep && bufferSep != 'l')
                    {
                        formulaText.Append(ch);
                        return i;
                    }
                    // Records the buffer offset of the first '=' met outside brackets and
                    // literals. Because leading whitespace is dropped, "  x = 1" records 2.
                    if (ch == '=' && funcStartResult == -1)
                    {
                        funcStartResult = formulaText.Length;
                    }
                    formulaText.Append(ch);
                    i++;
                }
            }
        }

        // Input ended without a separator.
        return i;
    }

    /// <summary>
    /// Copies a bracketed group whose opening character, at iStart, has already been appended, up
    /// to and including closeChar. It returns the index after the closer, or chars.Length if the
    /// group is never closed. Nested groups and double-quoted literals are handled by recursion, so
    /// in "(a,(b))" the inner ')' closes only the inner call.
    /// </summary>
    private int getInLetValueItem(char[] chars, int iStart, char closeChar, StringBuilder formulaText, StringBuilder comment)
    {
        int i = iStart + 1;
        while (i < chars.Length)
        {
            char ch = chars[i];
            // The closer is appended before returning, so the group in the buffer is complete.
            if (ch == closeChar)
            {
                formulaText.Append(ch);
                return i + 1;
            }

            if (ch == '/' && i + 1 < chars.Length
                && (chars[i + 1] == '/' || chars[i + 1] == '*'))
            {
                // Inside brackets, top-level-pass comments stay in the formula text; in other
                // passes they go to the comment buffer. A newline separator is inserted only when
                // the comment buffer is a different object from the text buffer.
                i = skipSingleOrMultiLineComments(chars, i, inOpenCloseControl ? formulaText : comment, !inOpenCloseControl && (object)formulaText != (object)comment);
                continue;
            }

            // The character is appended before the branches below, which satisfies the rule that
            // nested calls start with their opener already copied.
            formulaText.Append(ch);
            if (ch == '"')
            {
                i = eatStringLiteral(chars, i, formulaText);
            }
            else if (ch == '(')
            {
                i = getInLetValueItem(chars, i, ')', formulaText, comment);
            }
            else if (ch == '{')
            {
                i = getInLetValueItem(chars, i, '}', formulaText, comment);
            }
            else if (ch == '[')
            {
                i = getInLetValueItem(chars, i, ']', formulaText, comment);
            }
            else
            {
                i++;
            }
        }
        return i;
    }

    /// <summary>
    /// Consumes chars from chars.
    /// </summary>
    /// <param name="chars">The source char array</param>
    /// <param name="iBegin">The index of the opening delimiter</param>
    /// <param name="testBuffer">The buffer to write the content char into.</param>
    private int eatStringLiteral(char[] chars, int iBegin, StringBuilder testBuffer)
    {
        // iBegin is the opening delimiter, which the caller has already appended. Characters are
        // copied through the closing delimiter, and the index after it is returned. If the literal
        // is never closed, the index is chars.Length.
        char openDelim = chars[iBegin];

        int i = iBegin + 1;

        while (i < chars.Length)
        {
            char ch = chars[i];

            // Copying happens before the delimiter test, so the closing quote is included.
            testBuffer.Append(ch);

            // End of string literal
            if (ch == openDelim)
            {
                // eat escaped double quote
                if (openDelim == '"' && (i + 1) < chars.Length
                    && chars[i + 1] == openDelim)
                {
                    // For double quotes, a doubled delimiter is an escape. Two quote characters
                    // are written and scanning continues: "a""b" is copied whole and the index 6
                    // is returned.
                    testBuffer.Append(chars[i]);
                    i += 2;
                    continue;
                }
                // A single closing delimiter ends the literal.
                i++;
                break;
            }
            i++;
        }
        return i;
    }

    private int skipSingleOrMultiLineComments(char[] chars, int i, StringBuilder comment, bool parseComments)
    {
        // A '/' at the very end of input is skipped on its own.
        if (i + 1 >= chars.Length)
        {
            return i + 1;
        }

        char ch = chars[i + 1];
        if (ch == '/')
        {
            int start = i;
            while (i < chars.Length)
            {
                if (chars[i] == '\r' || chars[i] == '\n')
                {
                    break;
                }
                i++;
            }
            // When collecting comments, a newline is inserted if the buffer already has text that
            // does not end in a line break, so separate comments stay on separate lines.
            if (parseComments && comment.Length > 0 && (comment[comment.Length - 1] != '\n' && comment[comment.Length - 1] != '\r'))
            {
                comment.Append('\n');
            }
            comment.Append(new String(chars, start, i - start));

            // The line breaks after a line comment are kept with it and consumed, so the caller
            // resumes on the next line.
            while (i < chars.Length && (chars[i] == '\n' || chars[i] == '\r'))
            {
                comment.Append(chars[i]);
                i++;
            }
            return i;
        }
        else if (ch == '*')
        {
            int start = i;

            i += 2;
            while (i + 1 < chars.Length)
            {
                if (chars[i] == '*' && chars[i + 1] == '/')
                {
                    break;
                }
                i++;
            }

            // The closing pair is skipped only when one was found.
            if (i + 1 < chars.Length)
            {
                i += 2; // skip '*/'
            }

            if (parseComments && comment.Length > 0 && (comment[comment.Length - 1] != '\n' && comment[comment.Length - 1] != '\r'))
            {
                comment.Append('\n');
            }
            comment.Append(new String(chars, start, i - start));
            return i;
        }
        else
        {
            // single slash operator
            return i + 1;
        }
    }

    /// <summary>
    /// Returns the first index at or after i that is not a space, tab, CR or LF, or chars.Length.
    /// </summary>
    private int skipWhiteSpaces(char[] chars, int i)
    {
        while (i < chars.Length && (chars[i] == ' ' || chars[i] == '\t' || chars[i] == '\r' || chars[i] == '\n'))
        {
            i++;
        }
        return i;
    }

    /// <summary>
    /// Determine if the char is a legal name char
    /// </summary>
    private bool isNameChar(char ch)
    {
        return char.IsLetterOrDigit(ch) || ch == '_' || ch == '#';
    }

    /// <summary>
    /// Strips quoting from a name. Empty input returns null. The form #"..." of at least four
    /// characters returns the text between its first two quotes, so #"My Step" gives My Step.
    /// Otherwise, when the trimmed name begins and ends with the table string at -301352431, one
    /// character is removed from each end. When it begins with the string at -301137063 instead,
    /// two characters are removed from the start and one from the end.
    /// </summary>
    private string cleanName(string name)
    {
        if (String.IsNullOrEmpty(name))
        {
            return null;
        }

        name = name.Trim();

        // With fewer than four characters or no second quote, the name falls through to the checks
        // below.
        if (name.Length >= 4
            && name[0] == '#'
            && name[1] == '"')
        {
            int end = -1;
            for (int i = 2; i < name.Length; i++)
            {
                if (name[i] == '"')
                {
                    end = i;
                    break;
                }
            }
            if (end != -1)
            {
                return name.Substring(2, end - 2);
            }
        }

        // After trimmed
        if (name.StartsWith(StringTable.Get(-301352431)) && name.EndsWith(StringTable.Get(-301352431)))
        {
            name = name.Substring(1, name.Length - 2);
        }
        else if (name.StartsWith(StringTable.Get(-301137063)) && name.EndsWith(StringTable.Get(-301352431)))
        {
            name = name.Substring(2, name.Length - 3);
        }
        return name;
    }

    /// <summary>
    /// Builds a parsed formula for each top-level item. It scans to the first standalone 'let'.
    /// Items without one are tokenised whole and become a parameter, or a function if the '='
    /// '&gt;' token appears. Items with one take their name and kind from the text before the
    /// 'let'; each comma step of the body becomes an item, and the expression after 'in' becomes
    /// the result name.
    /// </summary>
    private List<FormulaLine> parseDependItem(List<FormulaLine> steps)
    {
        List<FormulaLine> sortedNodes = new List<FormulaLine>();
        foreach (FormulaLine step in steps)
        {
            // A new node is built, but the source step's comment may still be filled in at 656.
            var node = new FormulaLine();
            node.FormulaText = step.FormulaText;
            node.ItemName = step.ItemName;
            node.ItemComment = step.ItemComment;

            string script = step.FormulaText;
            char[] chars = script.ToCharArray();
            // Reset so this scan reports the 'let' position and '=' offset for this item alone.
            letLenParenthesisCredit = -1;
            funcStartResult = -1;

            var testBuffer = new StringBuilder();
            var metaBuffer = new StringBuilder();

            // The 'l' mode stops at the first standalone 'let'. Any name block is discarded, and
            // comments go to metaBuffer because inOpenCloseControl is false in this pass.
            int ptr = getInLetValueItem(chars, 0, 'l', testBuffer, new StringBuilder(), metaBuffer);
            // Comments found here are used only when the first pass found none. They are written
            // to both the new node and the source step.
            if (metaBuffer.Length > 0 && node.ItemComment == null)
            {
                step.ItemComment = node.ItemComment = metaBuffer.ToString().Trim();
            }

            string formulaTest = testBuffer.ToString();
            // The scanner reached the end without a 'let'.
            if (!(ptr >= 0 && ptr < chars.Length))
            {
                List<string> parts = chompPowerQueryFormula(script, new string[] { StringTable.Get(-301426245), StringTable.Get(-301146459) });
                // The '=' '>' token only appears among the parts when that pair occurred before
                // any terminal word ended the tokenising.
                if (parts.Contains(StringTable.Get(-301146459)))
                {
                    node.Formula = parseParameterFunction(chars, step, parts);
                    node.IsParsed = false;
                }
                else
                {
                    // The name argument is null, so parseParameter derives the name from the
                    // tokens.
                    node.Formula = parseParameter(step, null, parts);
                    node.IsParsed = false;
                }
                sortedNodes.Add(node);
                continue;
            }

            // Only the text before 'let' is tokenised here.
            List<string> tokens = chompPowerQueryFormula(formulaTest);
            string funcName = null;
            PowerQueryFormulaType qType = PowerQueryFormulaType.Formula;

            // Counts the '=' tokens seen. The name is taken only before the first one, and a
            // second one ends the loop.
            int paramCounter = 0; // count params
            StringBuilder multiEqualPart = new StringBuilder();
            bool lambdaFunFlag = false;
            for (int i = 0; i < tokens.Count; i++)
            {
                var word = tokens[i];

                // This table token is skipped entirely.
                if (word == StringTable.Get(-301116638))
                {
                    continue;
                }
                // The '=' '>' token marks a function header, and nothing after it matters here.
                if (word == StringTable.Get(-301146459))
                {
                    qType = PowerQueryFormulaType.Function;
                    break;
                }
                // After the first '=', later tokens are collected into the function's parameter
                // text.
                if (word == StringTable.Get(-301352423))
                {
                    lambdaFunFlag = true;

                    paramCounter++;
                    if (paramCounter > 1) break;
                    continue;
                }
                // Every token before the first '=' overwrites the name, so the last one wins. For
                // "Q = (x) =>" the tokens are Q, the '=' token, "(x)" and the '=' '>' token,
                // giving name Q, a function type, and parameter text "(x)".
                if (paramCounter == 0)
                {
                    funcName = cleanName(word);
                }

                if (lambdaFunFlag)
                {
                    if (multiEqualPart.Length > 0) multiEqualPart.Append(' ');
                    multiEqualPart.Append(word);
                }
            }

            // Functions get a script that starts after the first '='; plain formulas get a script
            // that starts at the 'let'.
            PowerQueryFormula formula;
            if (qType == PowerQueryFormulaType.Function)
            {
                formula = new PowerQueryFormulaFunction(funcName, step.ItemName);
                // With no '=' recorded, the offset is -1, so the script is the whole text after
                // any leading whitespace.
                if (funcStartResult != 0)
                {
                    int index = skipWhiteSpaces(chars, funcStartResult + 1);
                    formula.ItemScript = step.FormulaText.Substring(index);
                }
                else
                {
                    // Only a recorded offset of 0 lands here, and the script then starts at the
                    // 'let' keyword.
                    formula.ItemScript = step.FormulaText.Substring(ptr);
                }

                ((PowerQueryFormulaFunction)formula).funcRunBody = multiEqualPart.ToString();
            }
            else
            {
                // A plain formula's script starts at the 'let' keyword.
                formula = new PowerQueryFormula(funcName, step.ItemName);
                formula.ItemScript = step.FormulaText.Substring(ptr);
            }
            // This may already hold a comment taken from metaBuffer at 656.
            formula.Comment = step.ItemComment;

            // read paramaters
            int k = ptr + 3;
            // Reading starts right after the three characters of 'let'. Each call returns one
            // comma step, or the result expression once the closing 'in' is reached.
            while (k < chars.Length)
            {
                // A counter of 1 makes commas at this level separate steps, while a nested 'let'
                // raises the counter so its commas are kept.
                letLenParenthesisCredit = 1;
                funcStartResult = -1;

                StringBuilder pBuilder = new StringBuilder();
                StringBuilder nameBuilder = new StringBuilder();
                StringBuilder meta = new StringBuilder();
                // The name block and comments of each step go to their own buffers.
                int next = getInLetValueItem(chars, k, ',', pBuilder, nameBuilder, meta);
                string param = pBuilder.ToString().Trim();

                // This call started on the closing 'in', so param holds the result expression
                // instead of a step.
                if (letLenParenthesisCredit == -255)
                {
                    setQueryItem(formula, param);
                    if (meta.Length > 0 && formula.Comment == null)
                    {
                        formula.Comment = meta.ToString().Trim();
                    }
                    break;
                }

                // Each non-empty step is split into a name and a value and stored as an item.
                if (!String.IsNullOrEmpty(param))
                {
                    parseParameter(formula, param, nameBuilder.ToString(), meta.ToString());
                }

                k = next;
                // A comma is skipped. When the scan stopped on 'in', the next call starts on it
                // and reads the result.
                if (next < chars.Length && chars[next] == ',')
                {
                    // skip param separator
                    k++;
                }
            }
            node.Formula = formula;
            node.IsParsed = true;
            sortedNodes.Add(node);
        }
        return sortedNodes;
    }

    /// <summary>
    /// Builds a function from the tokens of an item without a 'let'. Tokens before the first '='
    /// token supply the name, and tokens after it up to the '=' '&gt;' token are joined as
    /// parameter text. For "F = (a, b) =&gt; a + b", provided no token matches a terminal, the name
    /// is F, the parameters are "(a, b)", and the script is "(a, b) =&gt; a + b".
    /// </summary>
    private PowerQueryFormulaFunction parseParameterFunction(char[] cs, FormulaLine cNode, List<string> tokens)
    {
        string funcName0 = null;
        StringBuilder multiEqualPart0 = new StringBuilder();
        bool lambda = false;
        // Joining tokens with single spaces rebuilds "(a, b)" from the tokens "(a," and "b)".
        for (int i = 0; i < tokens.Count; i++)
        {
            var word = tokens[i];
            if (word == StringTable.Get(-301146459))
            {
                break;
            }
            if (word == StringTable.Get(-301352423))
            {
                lambda = true;
            }
            else if (lambda)
            {
                if (multiEqualPart0.Length > 0) multiEqualPart0.Append(' ');
                multiEqualPart0.Append(word);
            }
            else if (word != StringTable.Get(-301116638) && word != StringTable.Get(-301352423) && funcName0 == null)
            {
                // Only the first token that is not skipped becomes the name.
                funcName0 = cleanName(word);
            }
        }//for

        // The second argument is the item name taken from the first pass.
        PowerQueryFormulaFunction result = new PowerQueryFormulaFunction(funcName0, cNode.ItemName);

        // funcStartResult still holds the '=' offset from the scan at 653. Without a positive
        // offset, the script is the item's full text.
        if (funcStartResult > 0)
        {
            int index = skipWhiteSpaces(cs, funcStartResult + 1);
            result.ItemScript = cNode.FormulaText.Substring(index);
        }
        else
        {
            result.ItemScript = cNode.FormulaText;
        }

        // The comment may have been filled in from metaBuffer during parseDependItem.
        result.Comment = cNode.ItemComment;
        result.funcRunBody = multiEqualPart0.ToString().Trim();
        return result;
    }

    /// <summary>
    /// Builds a parameter from tokens. Tokens after a '=' token, up to the terminal at -301426245,
    /// are joined as the type text. That terminal and every token after it are joined as the
    /// default value. For tokens N, the '=' token, T1, T2, the type is "T1 T2" and the default
    /// value is empty.
    /// </summary>
    private PowerQueryFormula parseParameter(FormulaLine line, string name, List<string> tokens)
    {
        StringBuilder sBuilder = null;

        // parse defaultValue
        StringBuilder defaultValuePart = new StringBuilder();
        for (int j = 0; j < tokens.Count; j++)
        {
            // Each '=' token starts this inner read again from the position after it.
            if (tokens[j] == StringTable.Get(-301352423))
            {
                for (int k = j + 1; k < tokens.Count; k++)
                {
                    string prop = tokens[k];

                    // The terminal token itself starts the default value, and the loop then copies
                    // the remaining tokens.
                    if (prop == StringTable.Get(-301426245))
                    {
                        defaultValuePart.Append(prop);
                        k++;
                        for (; k < tokens.Count; k++)
                        {
                            defaultValuePart.Append(' ');
                            defaultValuePart.Append(tokens[k]);
                        }
                        break;
                    }

                    // Type words are joined with single spaces.
                    if (sBuilder == null)
                    {
                        sBuilder = new StringBuilder();
                    }
                    else
                    {
                        sBuilder.Append(' ');
                    }
                    sBuilder.Append(prop);
                }
            }
        }

        // The first token that is none of the three skipped table strings and does not start with
        // the fourth becomes the name.
        if (String.IsNullOrEmpty(name))
        {
            foreach (string word in tokens)
            {
                if (word != StringTable.Get(-301116638)
                    && word != StringTable.Get(-301352423)
                    && word != StringTable.Get(-301426245)
                    && !word.StartsWith(StringTable.Get(-301393983)))
                {
                    name = cleanName(word);
                    break;
                }
            }
        }

        // Read datatype
        string dataType = sBuilder != null ? cleanName(sBuilder.ToString()) : null;
        // The type is cleaned with cleanName and is null when no type words were found.
        return new PowerQueryFormulaParameter(name, line.ItemName)
        {
            DefaultValue = defaultValuePart.ToString(),
            Comment = line.ItemComment,
            ParameterType = dataType
        };
    }

    /// <summary>
    /// Stores the cleaned result expression as the formula's result name, and does nothing for
    /// empty input. A leading two-character table string is removed together with the whitespace
    /// after it. Trailing ';' and whitespace are removed. For example, #"Step 2"; becomes Step 2.
    /// </summary>
    private void setQueryItem(PowerQueryFormula qf, string itemScript)
    {
        if (String.IsNullOrEmpty(itemScript))
        {
            return;
        }

        if (itemScript.StartsWith(StringTable.Get(-301452304)))
        {
            int i = 2;
            for (; i < itemScript.Length && (itemScript[i] == ' ' || itemScript[i] == '\t' || itemScript[i] == '\n' || itemScript[i] == '\r'); i++) { }
            string functionBody = itemScript.Substring(i).Trim();
            // Removes the trailing separator that a top-level item can carry.
            functionBody = functionBody.TrimEnd(';').Trim();
            qf.funcBodyRedundant = cleanName(functionBody);
            return;
        }

        // Without that prefix, the whole expression is cleaned.
        qf.funcBodyRedundant = cleanName(itemScript.Trim().TrimEnd(';').Trim());
    }

    /// <summary>
    /// Splits one let-body step into a name and a value at '=' and adds it as an item, with the
    /// type taken from quoted text in the name block. For #"Added Col" = x + 1 the recorded '='
    /// offset is 13, so the name is Added Col and the value is x + 1.
    /// </summary>
    private void parseParameter(PowerQueryFormula pQueryFomula, string param, string itemName, string comment)
    {
        if (String.IsNullOrEmpty(param))
        {
            return;
        }

        int equalIndex = -1;
        string value;

        // The offset from the scanner is trusted when it falls inside the trimmed step, because
        // the scanner drops leading whitespace and trimming only changes the end.
        if (funcStartResult >= 0 && funcStartResult < param.Length)
        {
            equalIndex = funcStartResult;
            value = param.Substring(equalIndex + 1).Trim();
        }
        else
        {
            // Otherwise the first '=' in the text is used, including one inside brackets or
            // literals.
            for (int i = 0; i < param.Length; i++)
            {
                if (param[i] == '=')
                {
                    equalIndex = i;
                    break;
                }
            }

            // A step with no '=', or one ending in '=', is stored with its whole trimmed text as
            // both name and value.
            if (equalIndex < 0 || equalIndex >= param.Length - 1)
            {
                pQueryFomula.PowerQueryFormulaItems.Add(param.Trim(), param.Trim());
                return;
            }

            value = param.Substring(equalIndex + 1).Trim();
        }

        // The name is cleaned, so #"..." names lose their quoting.
        string name = param.Substring(0, equalIndex).Trim();
        name = cleanName(name);

        // Read datatype
        string dataTypeStr = extractQuotedText(itemName);

        // The type is null when the name block has no quoted text or fails the table check.
        pQueryFomula.PowerQueryFormulaItems.Add(name, value, dataTypeStr, comment);
    }

    /// <summary>
    /// Checks each step's result name against the formula's items. If the matching item is a
    /// function, the step's formula is replaced by a function object. That object copies the name,
    /// SourceSliceType, script, comment, result name and every item, and its parameter text comes
    /// from the item's text.
    /// </summary>
    private void parseValueItemInLets(List<FormulaLine> steps)
    {
        foreach (FormulaLine step in steps)
        {
            PowerQueryFormula rawFormula = step.Formula;
            string resultName = rawFormula.funcBodyRedundant;
            PowerQueryFormulaItem resultItem = null;
            // Steps with no result name, such as those without a 'let', are left unchanged.
            if (!String.IsNullOrEmpty(resultName))
            {
                resultItem = findResultItem(rawFormula, resultName);
                if (resultItem != null && resultItem.ItemType == PowerQueryFormulaItemType.Function)
                {
                    // The second constructor argument here is SourceSliceType, while
                    // parseDependItem passes the item name.
                    PowerQueryFormulaFunction function = new PowerQueryFormulaFunction(rawFormula.Name, rawFormula.SourceSliceType);
                    function.ItemScript = rawFormula.ItemScript;
                    function.Comment = rawFormula.Comment;
                    function.funcBodyRedundant = rawFormula.funcBodyRedundant;
                    // Parameter text is taken from the function item's own text, such as "(x, y)"
                    // from "(x, y) => x + y".
                    function.funcRunBody = getLambdaParameters(resultItem.TextValue);
                    foreach (PowerQueryFormulaItem item in rawFormula.PowerQueryFormulaItems)
                    {
                        function.PowerQueryFormulaItems.Add(item);
                    }
                    step.Formula = function;
                }
            }
        }
    }

    /// <summary>
    /// Looks up the item named by a result expression. When the expression begins with the table
    /// string, the text between the first '(' and the next ',' is used as the name instead: a
    /// result like P(Step1, 2), where P begins with that string, looks up Step1.
    /// </summary>
    private PowerQueryFormulaItem findResultItem(PowerQueryFormula formula, string resultName)
    {
        string itemName = resultName;
        // Without a following comma, the full result name is kept.
        if (resultName.StartsWith(StringTable.Get(-301146486)))
        {
            int start = resultName.IndexOf('(') + 1;
            int end = resultName.IndexOf(',', start);
            if (end > start)
            {
                itemName = resultName.Substring(start, end - start).Trim();
            }
        }

        // Returns whatever the collection indexer gives for the name, or null.
        PowerQueryFormulaItem item = formula.PowerQueryFormulaItems[itemName];
        if (item != null)
        {
            return item;
        }
        return null;
    }

    /// <summary>
    /// Returns the text between the first two double quotes. It returns null for empty input, for
    /// text that lacks the table string, or when there are fewer than two quotes. Once the table
    /// check passes, [a="b"] gives b.
    /// </summary>
    private string extractQuotedText(string text)
    {
        if (String.IsNullOrEmpty(text) || text.IndexOf(StringTable.Get(-301253140)) == -1)
        {
            return null;
        }

        // The table check does not by itself guarantee quotes, so each position is checked.
        int start = text.IndexOf('"');
        if (start < 0)
        {
            return null;
        }
        int end = text.IndexOf('"', start + 1);
        if (end < 0)
        {
            return null;
        }
        return text.Substring(start + 1, end - start - 1);
    }

    /// <summary>
    /// Extracts parameter text from a function body. A '(' before the first '=' '&gt;' pair gives
    /// the text from '(' up to the pair, so "(x, y) =&gt; x + y" becomes "(x, y)". A bare single
    /// parameter, such as "x =&gt; x", is wrapped between two table strings. Anything else is
    /// returned trimmed.
    /// </summary>
    private string getLambdaParameters(string body)
    {
        int openIndex = -1;
        int arrowIndex = -1;
        // The loop stops at the first pair, so only a '(' before it can be recorded.
        for (int i = 0; i < body.Length - 1; i++)
        {
            if (body[i] == '(' && openIndex == -1)
            {
                openIndex = i;
            }
            if (body[i] == '=' && i + 1 < body.Length && body[i + 1] == '>')
            {
                arrowIndex = i;
                break;
            }
        }

        // A '(' found before the pair takes priority over the bare-parameter case.
        if (openIndex != -1 && arrowIndex != -1 && openIndex < arrowIndex)
        {
            return body.Substring(openIndex, arrowIndex - openIndex).Trim();
        }

        // The search is repeated to find the pair when no usable '(' came before it.
        for (int i = 0; i < body.Length - 1; i++)
        {
            if (body[i] == '=' && body[i + 1] == '>')
            {
                arrowIndex = i;
                break;
            }
        }

        // The pair must come after at least one character; a body that starts with it falls
        // through.
        if (arrowIndex > 0)
        {
            string parameters = body.Substring(0, arrowIndex).Trim();
            if (!containsChar(parameters, '(') && !containsChar(parameters, ','))
            {
                // Wrapping happens only for a single bare name: no parentheses and no comma before
                // the pair.
                return StringTable.Get(-301355190) + parameters + StringTable.Get(-301355198);
            }
        }

        // Bodies without the pair, or with parameter text containing ',' but no '(', are returned
        // trimmed.
        return body.Trim();
    }

    /// <summary>
    /// Linear scan that returns true at the first match and false for empty text.
    /// </summary>
    private bool containsChar(string text, char ch)
    {
        for (int i = 0; i < text.Length; i++)
        {
            if (text[i] == ch)
            {
                return true;
            }
        }
        return false;
    }
}
