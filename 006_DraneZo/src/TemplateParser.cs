/*
 * Parses text into a FieldInstruction tree by running a state machine. Each step advances a
 * CharCursor3 and hands the parser and cursor to the current CommandBase4 state, which reads and
 * changes the parser's flags and buffer and moves on through SetCurrentState. Parse trims
 * surrounding whitespace when no root is given, filters out line-break characters, resets the
 * per-run state, then loops until the cursor ends or a state marks the run finished. The shorter
 * Parse overloads pass null for each argument left out.
 */
#nullable disable
using System;
using System.Text;

internal sealed class TemplateParser : RequestSenderBase2
{
    private CommandBase4 initialState;
    private FieldInstruction parentToken;
    private FieldInstruction rootToken;
    private Encoding encoding;
    private bool atStart;
    private bool atEnd;
    private bool inEntity;
    private bool inAttribute;
    private bool escaped;
    private CommandBase4 currentState;
    private StringBuilder buffer;
    private bool finished;
    /// <summary>
    /// Returned in place of the root when a state ends the run early; Parse sets it to null at the
    /// start of each run.
    /// </summary>
    private Maybe<FieldInstruction> result;

    internal CommandBase4 GetInitialState()
    {
        return initialState;
    }

    private void SetInitialState(CommandBase4 state)
    {
        initialState = state;
    }

    internal FieldInstruction GetParentToken()
    {
        return parentToken;
    }

    private void SetParentToken(FieldInstruction token)
    {
        parentToken = token;
    }

    internal FieldInstruction GetRootToken()
    {
        return rootToken;
    }

    private void SetRootToken(FieldInstruction token)
    {
        rootToken = token;
    }

    internal Encoding GetEncoding()
    {
        return encoding;
    }

    internal void SetEncoding(Encoding value)
    {
        encoding = value;
    }

    internal bool IsAtStart()
    {
        return atStart;
    }

    internal void SetAtStart(bool value)
    {
        atStart = value;
    }

    internal bool IsAtEnd()
    {
        return atEnd;
    }

    internal void SetAtEnd(bool value)
    {
        atEnd = value;
    }

    internal bool IsInEntity()
    {
        return inEntity;
    }

    internal void SetInEntity(bool value)
    {
        inEntity = value;
    }

    internal bool IsInAttribute()
    {
        return inAttribute;
    }

    internal void SetInAttribute(bool value)
    {
        inAttribute = value;
    }

    internal bool IsEscaped()
    {
        return escaped;
    }

    internal void SetEscaped(bool value)
    {
        escaped = value;
    }

    internal void SetCurrentState(CommandBase4 state)
    {
        currentState = state;
    }

    internal bool IsBufferEmpty()
    {
        return buffer.Length == 0;
    }

    /// <summary>
    /// Inserts at index 0, so the text already buffered ends up after the new text.
    /// </summary>
    internal void PrependText(string text)
    {
        buffer.Insert(0, text);
    }

    internal void WriteToken(CharCursor3 cursor)
    {
        WriteToken(cursor, false);
    }

    internal void WriteToken(CharCursor3 cursor, bool flag)
    {
        cursor.AppendCurrent(buffer, flag);
    }

    internal void AppendText(string text)
    {
        buffer.Append(text);
    }

    /// <summary>
    /// Setting Length to 0 empties the builder but keeps its capacity.
    /// </summary>
    internal void ClearBuffer()
    {
        buffer.Length = 0;
    }

    internal string GetBufferText()
    {
        return buffer.ToString();
    }

    /// <summary>
    /// The index must be below the current buffer length, or StringBuilder throws.
    /// </summary>
    internal void SetCharAt(int index, char value)
    {
        buffer[index] = value;
    }

    /// <summary>
    /// Ends the run with an empty Maybe as the result; SetFinished ends it too but leaves result
    /// null, as Parse set it, so Parse then returns null.
    /// </summary>
    internal void InitializeTokens()
    {
        result = new Maybe<FieldInstruction>();
        finished = true;
    }

    internal void SetFinished()
    {
        finished = true;
    }

    public Maybe<FieldInstruction> Parse(string text)
    {
        return Parse(text, null);
    }

    public Maybe<FieldInstruction> Parse(string text, FieldInstruction parent)
    {
        return Parse(text, parent, null);
    }

    public Maybe<FieldInstruction> Parse(string text, FieldInstruction parent, Encoding textEncoding)
    {
        return Parse(text, parent, textEncoding, null);
    }

    public Maybe<FieldInstruction> Parse(string text, FieldInstruction parent, Encoding textEncoding, FieldInstruction root)
    {
        return Parse(text, parent, textEncoding, root, null);
    }

    public Maybe<FieldInstruction> Parse(string text, FieldInstruction parent, Encoding textEncoding, FieldInstruction root, CommandBase4 state)
    {
        SetInitialState(state);
        SetParentToken(parent);
        int first;
        int last;
        // A new root is made and the text trimmed only when the caller gives no root; with a root,
        // surrounding whitespace stays.
        if (root == null)
        {
            SetRootToken(new FieldInstruction());
            first = 0;
            last = text.Length - 1;
            while (first < text.Length && CharClass.IsSpace(text[first]))
            {
                first++;
            }
            // For all-whitespace text, first equals the length and the backward scan is skipped,
            // giving an empty string. For "  ab ", first is 2 and last is 3, so Substring(2, 2)
            // gives "ab".
            if (first != text.Length)
            {
                while (last > -1 && CharClass.IsSpace(text[last]))
                {
                    last--;
                }
            }
            if (first > 0 || last != text.Length - 1)
            {
                text = first == text.Length ? string.Empty : text.Substring(first, last - first + 1);
                // The message is sent only when trimming actually changed the text.
                Send("xhm.gddh(1580254441)");
            }
        }
        else
        {
            SetRootToken(root);
        }
        // A tab, line feed or carriage return triggers a rebuild that drops every character
        // IsLineBreak accepts.
        if (text.IndexOfAny(new char[3] { '\t', '\n', '\r' }) != -1)
        {
            Send("xhm.gddh(1580254441)");
            StringBuilder stringBuilder = new StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                if (!CharClass.IsLineBreak(text[i]))
                {
                    stringBuilder.Append(text[i]);
                }
            }
            text = stringBuilder.ToString();
        }
        CharCursor3 cursor = new CharCursor3(text);
        // Without a given state, the machine starts at CommandBase4.Default.
        currentState = state ?? CommandBase4.Default;
        // A null encoding falls back to EncodingLookup.Utf8NoBomEncoding; any other is passed
        // through NormalizeEncoding.
        SetEncoding(textEncoding == null ? EncodingLookup.Utf8NoBomEncoding() : EncodingLookup.NormalizeEncoding(textEncoding));
        // Rented for each run and handed back to the pool once the loop reaches the cursor's end.
        buffer = StringBuilderPool.Rent();
        // The start, end and entity flags, finished and result are reset for each run, because one
        // parser object may parse several texts.
        SetAtStart(false);
        SetAtEnd(false);
        SetInEntity(false);
        finished = false;
        result = null;
        _ = cursor.Reset();
        // The do-while always runs at least one step, so even empty text gets one Advance and one
        // state call.
        do
        {
            _ = cursor.Advance();
            currentState.Apply(this, cursor);
            // A state that sets finished ends parsing at once, and Parse returns result instead of
            // the root.
            if (finished)
            {
                return result;
            }
        } while (!cursor.AtEnd());
        StringBuilderPool.Return(buffer);
        // Normal completion returns the root token wrapped in a Maybe.
        return new Maybe<FieldInstruction>(GetRootToken());
    }
}
