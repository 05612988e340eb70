/// <summary>
/// A tagged setting holding a float primary value and an optional int secondary value, parsed from
/// a text argument and written back in the same tagged form ending with ';'. A primary value below
/// -32768 marks "unset", and ApplyTo passes that as a flag to the graphics context's DrawLines. A
/// secondary value of -1 means none was given.
/// </summary>
internal sealed class PositionSetting : ValueBase3 {
    /// <summary>
    /// -32769 is the "unset" sentinel tested by ApplyTo. Any parsed value of -32768 or more counts
    /// as set.
    /// </summary>
    private float primaryValue = -32769f;
    private int secondaryValue = -1;

    [global::System.Runtime.CompilerServices.SpecialName]
    public override string GetTag()
    {
        return StringTable5.Lookup(-844203840);
    }

    public float GetPrimaryValue()
    {
        float result = primaryValue;
        return result;
    }

    public void SetPrimaryValue(float value)
    {
        primaryValue = value;
    }

    public int GetSecondaryValue()
    {
        int result = secondaryValue;
        return result;
    }

    public void SetSecondaryValue(int value)
    {
        secondaryValue = value;
    }

    public override int ParseArgument(string argument)
    {
        if (argument.Length > 2)
        {
            // Skips the first two characters of the argument and splits the rest into tokens.
            Tokenizer tokenizer = new Tokenizer(argument.Substring(2), StringTable5.Lookup(-844202225));
            // The primary value uses the shared format provider. The secondary value is parsed
            // with int.Parse, which uses the current culture.
            primaryValue = float.Parse(tokenizer.NextToken(), ValueBase3.FormatProvider);
            if (tokenizer.HasMoreTokens())
            {
                secondaryValue = int.Parse(tokenizer.NextToken());
            }

            hasValue = true;
        }

        // Always returns 0. An argument of two characters or fewer leaves every field and hasValue
        // unchanged.
        return 0;
    }

    public override void ApplyTo(RenderContext2 context)
    {
        if (primaryValue >= -32768f)
        {
            // The final argument is false when a primary value is set and true when it is still at
            // the sentinel.
            context.GetGraphicsContext().DrawLines(primaryValue, secondaryValue, false);
        }
        else
        {
            context.GetGraphicsContext().DrawLines(primaryValue, secondaryValue, true);
        }
    }

    public override string ToString()
    {
        global::System.Text.StringBuilder stringBuilder = new global::System.Text.StringBuilder(StringTable5.Lookup(-844203840));
        if (hasValue)
        {
            stringBuilder.Append(FormatFloat(primaryValue, null));
            // A secondary value of 3 appends ",3". The default -1 appends nothing, so an omitted
            // secondary value does not appear in the output.
            if (secondaryValue > -1)
            {
                stringBuilder.Append(',');
                stringBuilder.Append(secondaryValue);
            }
        }

        stringBuilder.Append(';');
        return stringBuilder.ToString();
    }
}
