/*
 * Holds a settings entry keyed "SKR" that carries one or two floats parsed from comma-separated
 * text and writes them back in the same form. -32868 marks a float as not given, and ToString uses
 * it to leave out the second number. Apply changes nothing.
 */
using System.Text;

internal sealed class FloatPairSettings : SettingsBase
{
    private float firstValue;

    private float secondValue;

    public FloatPairSettings()
    {
        // Both fields start at -32868, the value ToString compares against to decide whether a
        // second number exists.
        this.firstValue = -32868f;
        this.secondValue = -32868f;
    }

    public override string Key() => "SKR";

    public float GetFirstValue()
    {
        FloatPairSettings settings = this;
        return settings.firstValue;
    }

    public void SetFirstValue(float firstValue)
    {
        this.firstValue = firstValue;
    }

    public float GetSecondValue()
    {
        FloatPairSettings settings = this;
        return settings.secondValue;
    }

    public void SetSecondValue(float secondValue)
    {
        this.secondValue = secondValue;
    }

    public override int Parse(string text)
    {
        // Text of two characters or fewer is ignored and IsParsed stays false. Otherwise the first
        // two characters are skipped, so "xx1.5,2" yields 1.5 and 2.
        if (text.Length > 2)
        {
            Tokenizer2 tokenizer = new Tokenizer2(text.Substring(2), ",");
            this.firstValue = float.Parse(tokenizer.GetNextParam(), SettingsBase.FormatProvider);
            if (tokenizer.HasMoreParams())
            {
                this.secondValue = float.Parse(tokenizer.GetNextParam(), SettingsBase.FormatProvider);
            }
            base.IsParsed = true;
        }
        // Always returns 0; a malformed number throws from float.Parse instead.
        return 0;
    }

    public override void Apply(IStateMachine machine)
    {
    }

    public override string ToString()
    {
        StringBuilder stringBuilder = new StringBuilder(this.Key());
        // An entry that was never parsed prints only "SKR;".
        if (base.IsParsed)
        {
            stringBuilder.Append(FormatNumber(this.firstValue, null));
            if (this.secondValue != -32868f)
            {
                stringBuilder.Append(',');
                stringBuilder.Append(FormatNumber(this.secondValue, null));
            }
        }
        stringBuilder.Append(';');
        return stringBuilder.ToString();
    }
}
