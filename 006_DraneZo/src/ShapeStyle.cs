/*
 * Holds a shape style made of three values, an int kind, an int pattern and a float width, read
 * from and written to a compact text form. The text form is a prefix followed by comma-separated
 * key/value pairs, where key 1 is kind, key 2 is pattern and key 3 is width. The parse method
 * fills the fields through SetValue and sets IsEnabled. Accept then pushes the values into the
 * graphics context, and ToString rebuilds the text form from the current fields.
 */
using System.Text;

internal sealed class ShapeStyle : NumberFormatterBase
{
    private int kind;
    private int pattern;
    private float width;

    public override string GetKey()
    {
        return StringDecoder2.GetString(1581196434);
    }

    public int GetKind()
    {
        return kind;
    }

    public void SetKind(int value)
    {
        kind = value;
    }

    public int GetPattern()
    {
        return pattern;
    }

    public void SetPattern(int value)
    {
        pattern = value;
    }

    public float GetWidth()
    {
        return width;
    }

    public void SetWidth(float value)
    {
        width = value;
    }

    /// <summary>
    /// Skips the first two characters and reads the rest as alternating key and value tokens, so
    /// "1,2,3,1.5" after the prefix sets kind to 2 and width to 1.5. Input of two characters or
    /// fewer leaves IsEnabled unchanged. A non-numeric token throws from int.Parse or float.Parse.
    /// The return value is 0 in every case.
    /// </summary>
    public override int __nffe9dc188f2578eaab895e81(string value)
    {
        if (value.Length > 2)
        {
            Tokenizer tokenizer = new Tokenizer(value.Substring(2), StringDecoder2.GetString(1581196675));
            while (tokenizer.HasNext())
            {
                int key = int.Parse(tokenizer.NextToken());
                // Values are parsed as float even for kind and pattern, and SetValue truncates
                // them, so a kind of 2.9 becomes 2.
                float number = float.Parse(tokenizer.NextToken(), bbsu);
                SetValue(key, number);
            }
            IsEnabled = true;
        }
        return 0;
    }

    public override void Accept(IGraphicsContext3 context)
    {
        // A disabled style makes only this one call on the context and applies none of the three
        // values.
        if (!IsEnabled)
        {
            context.__na319ac8a7cbbde6d27a2be11().__nb4421d753fdb66e1cd392729().__n64fc0e8b2b1192a0fdcda07b();
            return;
        }

        // Only kinds 1 to 4 are applied, mapped to BrushRef 0 to 3. The same context condition
        // decides between that brush and the default one.
        if (kind >= 1 && kind <= 4)
        {
            BrushRef brush = (BrushRef)(kind - 1);
            if (context.__na319ac8a7cbbde6d27a2be11().__n6de1f39f9ae31b128a00197a().__n1fda90a736ef03643178fc40())
            {
                context.__na319ac8a7cbbde6d27a2be11().__nb4421d753fdb66e1cd392729().__nbbf9536ef23b9f1af66e13c8(brush);
            }
            else
            {
                context.__na319ac8a7cbbde6d27a2be11().__nb4421d753fdb66e1cd392729().__nbbf9536ef23b9f1af66e13c8(default(BrushRef));
            }
        }

        // Patterns 1 to 6 map to CodeIndex 0 to 5. Other values, including 0, skip this step.
        if (pattern >= 1 && pattern <= 6)
        {
            CodeIndex code = (CodeIndex)(pattern - 1);
            if (context.__na319ac8a7cbbde6d27a2be11().__n6de1f39f9ae31b128a00197a().__n1fda90a736ef03643178fc40())
            {
                context.__na319ac8a7cbbde6d27a2be11().__nb4421d753fdb66e1cd392729().__nb9f3e6e2368a0fc8ca97bf14(code);
            }
            else
            {
                context.__na319ac8a7cbbde6d27a2be11().__nb4421d753fdb66e1cd392729().__nb9f3e6e2368a0fc8ca97bf14(default(CodeIndex));
            }
        }

        // Widths above 32767 are not applied. Widths below 1 are raised to 1 in the field itself,
        // so a stored width of 0 later prints as 1.
        if (width <= 32767f)
        {
            if (width < 1f)
            {
                width = 1f;
            }
            context.__na319ac8a7cbbde6d27a2be11().__nb4421d753fdb66e1cd392729().__n9604429d6632815fb1a4ecb1(width);
        }
    }

    public override string ToString()
    {
        // The prefix is the same string that GetKey returns.
        StringBuilder builder = new StringBuilder(StringDecoder2.GetString(1581196434));
        if (IsEnabled)
        {
            // Only positive values are written, and a comma goes before a pair only when an
            // earlier pair was written. For example, kind 0, pattern 3 and width 0 gives the
            // prefix, then "2,3;".
            if (kind > 0)
            {
                builder.Append(1);
                builder.Append(',');
                builder.Append(kind);
            }
            if (pattern > 0)
            {
                if (kind > 0)
                {
                    builder.Append(',');
                }
                builder.Append(2);
                builder.Append(',');
                builder.Append(pattern);
            }
            if (width > 0f)
            {
                if (kind > 0 || pattern > 0)
                {
                    builder.Append(',');
                }
                builder.Append(3);
                builder.Append(',');
                builder.Append(FormatNumber(width, null));
            }
        }
        builder.Append(';');
        return builder.ToString();
    }

    /// <summary>
    /// Unknown keys are ignored, so extra pairs in the input do no harm.
    /// </summary>
    private void SetValue(int key, float value)
    {
        switch (key)
        {
            case 1:
                kind = (int)value;
                return;
            case 2:
                pattern = (int)value;
                return;
            case 3:
                width = value;
                return;
            default:
                return;
        }
    }
}
