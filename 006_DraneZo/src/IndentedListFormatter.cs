/*
 * Formats a text value with leading space padding whose width comes from the EmitContext column.
 * In inline mode it first emits padded rows that end in markers and advances the context's line
 * count; it then re-indents the markers inside the value.
 */
using System;
using System.Collections.Generic;

internal sealed class IndentedListFormatter : FormatterBase
{

    // -------------------------------------------------------------------------

    public override string Format(string value, EmitContext state)
    {
        // Column 0 is treated as width 1, so at least one space of padding is produced.
        int width = state.GetColumn() == 0 ? 1 : state.GetColumn();
        string space = string.Empty;
        string chars = string.Empty;

        if (state.GetIsInline())
        {
            // One padded row is emitted for each counter value up to width - 2. Each marker adds 3
            // to the line with the flag set and 2 without it. The counter then becomes width.
            for (int i = state.GetCounter(); i < width - 1; i++)
            {
                for (int j = 0; j < i; j++)
                    chars += " ";
                // Add <\\> to end of line.
                if (state.PeekFlag())
                {
                    chars += @" $\\$ ";
                    state.SetLine(state.GetLine() + 3);
                }
                else
                {
                    chars += @" \\ ";
                    state.SetLine(state.GetLine() + 2);
                }
            }
            for (int j = 0; j < width - 1; j++) chars += " ";
            // Do not add <\\> to end of line.
            if (state.PeekFlag())
            {
                chars += "$ ";
                state.SetLine(state.GetLine() + 3);
            }
            else
            {
                chars += " ";
                state.SetLine(state.GetLine() + 2);
            }
            state.SetCounter(width);
        }

        for (int i = 0; i < width; i++)
            space += " ";

        if (state.GetIsInline())
        {
            state.SetIsInline(false);
        }
        else if (state.GetIsTopLevel())
        {
            chars = space;
        }

        // Each marker inside the value is followed by width spaces so continuation rows line up; a
        // trailing marker's padding is trimmed again below.
        string search = @" $\\$ " + space;
        chars += value.Replace(@" $\\$ ", search);

        if (value.EndsWith(@" $\\$ ", StringComparison.Ordinal))
        {
            chars = chars.Remove(chars.Length - space.Length);
        }
        return chars;
    }
}
