/*
 * Lays out a stored character buffer across a chain of text builders supplied by a layout context.
 * On its first call, Process reads the font, depth, flags and mode from the source's properties.
 * It then draws from the saved position and keeps in ChildIndex the index where drawing stopped,
 * so a later call can resume, or -1 once everything is placed. DrawChars treats a font size of 103
 * specially: it splits the text into runs of lowercase and other characters, uppercases the
 * lowercase runs and draws them in a smaller font. DrawRun passes a character range through
 * successive builders until one takes the rest or none is left.
 */
using System;
using System.Linq;

internal sealed class TextRunRenderer : TreeNode2
{
    /// <summary>
    /// Offset x.
    /// </summary>
    private float offsetX;

    /// <summary>
    /// Line height
    /// </summary>
    private float lineHeight;

    /// <summary>
    /// Context
    /// </summary>
    private LayoutOptions2 context;

    /// <summary>
    /// Text
    /// </summary>
    private char[] textChars;

    /// <summary>
    /// Offset y.
    /// </summary>
    private float offsetY;

    /// <summary>
    /// Depth
    /// </summary>
    private int depth;

    /// <summary>
    /// Mode
    /// </summary>
    private int mode;

    /// <summary>
    /// Flags
    /// </summary>
    private int flags;

    /// <summary>
    /// Found font
    /// </summary>
    private StyleOptions2 font;

    /// <summary>
    /// Last evaluated arguments
    /// </summary>
    private ChangeArgs lastArgs;

    public TextRunRenderer(System.Text.StringBuilder text, ActionBase3 orig) : base(orig)
    {
        textChars = StreamCopier.ToCharArray(text);
    }

    public override void Finish()
    {
        return;
    }

    public static int DrawRun(TextLayoutContext contentEditor, StyleOptions2 font, float x, float y, float lineHeight, int flags, LayoutListener listener, int mode, char[] chars, int charsStart, int charsEnd, LayoutOptions2 context, int depth)
    {
        var tb = contentEditor.GetFirstBuilder();
        if (tb == null)
        {
            // With no builder at all, nothing is drawn and the unchanged start index is returned,
            // so the caller keeps its position.
            return charsStart;
        }
        tb.SetFont(font);
        tb.SetMetrics(x, y, lineHeight);
        tb.SetFlags(flags);
        tb.SetMode(mode);
        tb.SetDepth(depth);

        contentEditor.SetListener(listener);
        // WrapText returns -1 when every character up to charsEnd was placed; otherwise it returns
        // the index of the first character left over, which becomes the next start.
        charsStart = tb.WrapText(chars, charsStart, charsEnd, listener, context);
        while (charsStart != -1)
        {
            // Overflow continues in the next builder from where the previous one stopped, and each
            // builder is configured identically first. Running out of builders returns the resume
            // index.
            tb = contentEditor.GetNextBuilder();
            if (tb == null)
            {
                return charsStart;
            }
            tb.SetFont(font);
            tb.SetMetrics(x, y, lineHeight);
            tb.SetFlags(flags);
            tb.SetMode(mode);
            tb.SetDepth(depth);
            contentEditor.SetListener(listener);
            charsStart = tb.WrapText(chars, charsStart, charsEnd, listener, context);
        }
        return -1;
    }

    public static int DrawChars(TextLayoutContext contentEditor, StyleOptions2 font, float x, float y, float lineHeight, int flags, LayoutListener listener, int mode, char[] chars, int charsStart, int charsEnd, LayoutOptions2 context, int depth)
    {
        // Only a font size of 103 takes the mixed-case path; every other size draws the whole
        // range as one run.
        if (font.size == 103)
        {
            StyleOptions2 smallerFont = new StyleOptions2();
            try
            {
                // The reduced size is 80% rounded to the nearest integer, so 103 * 0.8 = 82.4
                // becomes 82. If building the smaller font throws, the original font is used for
                // both kinds of run.
                int newFontSize = System.Convert.ToInt32(font.size * 0.8);
                smallerFont = new StyleOptions2(newFontSize, font.name, font.style, font.suffix);
            }
            catch (Exception)
            {
                smallerFont = font;
            }
            int charsPosition = charsEnd;
            // The buffer is sized to charsEnd so its indexes line up with the source array; only
            // positions from charsStart onward are filled.
            var lowerCaseText = new char[charsPosition];
            int charIndex = charsStart;
            while (charIndex < charsEnd)
            {
                int inspectedCharIndex = charIndex;
                char currentChar = chars[charIndex];
                // The run's case class is fixed by its first character, and the run ends when a
                // later character's class differs. For example, "aB" draws "A" in the smaller
                // font, then "B" in the normal font.
                bool letterIsSmall = char.IsLetter(currentChar) && char.IsLower(currentChar);
                // This is a small state machine. State 3 tests whether the current character
                // belongs to the run's class, 2 copies it (uppercasing lowercase letters) and
                // advances, 4 draws the finished run, and 5 ends the run.
                int charActionType = 3;
                do
                {
                    switch (charActionType)
                    {
                        case 2:
                            if (letterIsSmall)
                            {
                                lowerCaseText[charIndex] = char.ToUpper(currentChar);
                            }
                            else
                            {
                                lowerCaseText[charIndex] = currentChar;
                            }
                            charIndex++;
                            if (charIndex == charsEnd) // reached end of string
                            {
                                charActionType = 4;
                            }
                            else
                            {
                                currentChar = chars[charIndex];
                                charActionType = 3;
                            }
                            break;
                        case 3:
                            bool charIsLower = char.IsLetter(currentChar) && char.IsLower(currentChar);
                            if (letterIsSmall == charIsLower) // same font, continue processing
                            {
                                charActionType = 2;
                            }
                            else
                            {
                                charActionType = 4;
                            }
                            break;
                        case 4:
                            StyleOptions2 lambdaFont;
                            lambdaFont = letterIsSmall ? smallerFont : font;
                            int lambdaIndex = DrawRun(contentEditor, lambdaFont, x, y, lineHeight, flags, listener, mode, lowerCaseText, inspectedCharIndex, charIndex, context, depth);
                            // When a run does not fit, its resume index is returned at once and
                            // the remaining runs are left for a later call.
                            if (lambdaIndex != -1)
                            {
                                return lambdaIndex;
                            }
                            charActionType = 5;
                            break;
                        default:
                            break;
                    }
                } while (charActionType != 5);
            }
            return -1;
        }
        else
        {
            return DrawRun(contentEditor, font, x, y, lineHeight, flags, listener, mode, chars, charsStart, charsEnd, context, depth);
        }
    }

    public override void Process(ChangeArgs actionInput)
    {
        TextLayoutContext tb = actionInput as TextLayoutContext;
        if (tb == null)
        {
            return;
        }
        // A ChildIndex of -1 marks a fresh start: the style values are read from the source
        // properties and drawing begins at index 0. DrawChars also returns -1 after drawing
        // everything, so a call after completion starts over from the beginning.
        if (ChildIndex == -1)
        {
            string newName = Source.Properties[StringTable5.Lookup(-844736801)] as string;
            string newTitle = Source.Properties[StringTable5.Lookup(-844736771)] as string;
            string newBase = Source.Properties[StringTable5.Lookup(-844736871)] as string;
            int newSize = System.Convert.ToInt32(Source.Properties[StringTable5.Lookup(-844736787)]);
            font = new StyleOptions2(newSize, newName, newTitle, newBase);
            depth = System.Convert.ToInt32(Source.Properties[StringTable5.Lookup(-844738339)]);
            flags = Convert.ToInt32(Source.Properties[StringTable5.Lookup(-844673636)]);
            mode = Convert.ToInt32(Source.Properties[StringTable5.Lookup(-844714603)]);
            ChildIndex = 0;
        }
        // The returned index is stored so the next Process call resumes where the builders ran
        // out.
        ChildIndex = DrawChars(tb, font, offsetX, offsetY, lineHeight, flags, GetContext(), mode, textChars, ChildIndex, textChars.Length, context, depth);
    }

    public override void Evaluate(ChangeArgs actionInput)
    {
        lastArgs = actionInput;
    }

    public bool HasVisibleText()
    {
        // Space, newline, carriage return and tab count as invisible; any other character,
        // including other whitespace, makes the text visible.
        for (int i = 0; i < textChars.Length; i++)
        {
            char ch = textChars[i];
            if (ch != ' ' && ch != '\n' && ch != '\r' && ch != '\t')
            {
                return true;
            }
        }

        return false;
    }

    public void SetLayoutOptions(LayoutOptions2 context)
    {
        this.context = context;
    }

    ///<summary>
    /// Checks whether the text has characters that must be drawn.
    ///</summary>
    /// <returns>True if must be drawn.</returns>
    public bool NeedsDrawing()
    {
        if (Source != null)
        {
            // When a source exists, the mode is re-read from its properties on every call,
            // overwriting the value Process stored.
            mode = Convert.ToInt32(Source.Properties[StringTable5.Lookup(-844714603)]);
        }

        // In mode 36, any non-empty text must be drawn, even if it is all blanks; otherwise this
        // check skips the same four characters as HasVisibleText.
        if (mode == 36 && textChars.Length > 0)
        {
            return true;
        }

        for (int charCounter = 0; charCounter < textChars.Length; charCounter++)
        {
            char oneChar = textChars[charCounter];
            if (oneChar != ' ')
            {
                switch (oneChar)
                {
                    case '\n':
                        continue;
                    case '\r':
                        continue;
                }

                if (oneChar != '\t')
                {
                    return true;
                }
            }
        }
        return false;
    }
}
