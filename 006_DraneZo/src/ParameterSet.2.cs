/*
 * A settings entry keyed "CW" reads pairs of parameter number and value from comma-separated text:
 * 1 is style, 2 is weight and 3 is limit. Parse stores them through SetParameter, and Apply checks
 * their ranges and pushes them into the format of the machine's tokens. ToString writes the fields
 * back in the same pair form. When nothing was parsed, Apply resets the format instead.
 */
using System.Text;

internal sealed class ParameterSet : SettingsBase
{
    private int style;

    private int weight;

    private float limit;

    public override string Key() => "CW";

    public int GetStyle()
    {
        ParameterSet set = this;
        return set.style;
    }

    public void SetStyle(int value)
    {
        this.style = value;
    }

    public int GetWeight()
    {
        ParameterSet set = this;
        return set.weight;
    }

    public void SetWeight(int value)
    {
        this.weight = value;
    }

    public float GetLimit()
    {
        ParameterSet set = this;
        return set.limit;
    }

    public void SetLimit(float value)
    {
        this.limit = value;
    }

    public override int Parse(string text)
    {
        if (text.Length > 2)
        {
            Tokenizer2 tokenizer = new Tokenizer2(text.Substring(2), ",");
            // Items are read two at a time as key and value, so "xx1,2,3,12.5" sets style 2 and
            // limit 12.5. Keys other than 1, 2 and 3 are dropped by SetParameter.
            while (tokenizer.HasMoreParams())
            {
                int key = int.Parse(tokenizer.GetNextParam());
                float value = float.Parse(tokenizer.GetNextParam(), SettingsBase.FormatProvider);
                this.SetParameter(key, value);
            }
            base.IsParsed = true;
        }
        return 0;
    }

    public override void Apply(IStateMachine machine)
    {
        // Without parsed input the format is reset and no field is applied.
        if (!base.IsParsed)
        {
            machine.GetTokens().GetFormat().Reset();
            return;
        }
        // Style 1 to 4 maps to StyleKind 0 to 3 by subtracting one. Outside that range the
        // format's style is left as it is. When the options are disabled, Normal is applied in
        // place of the parsed kind.
        if (this.style >= 1 && this.style <= 4)
        {
            StyleKind styleKind = (StyleKind)((ushort)(this.style - 1));
            if (machine.GetTokens().GetOptions().IsEnabled())
            {
                machine.GetTokens().GetFormat().SetStyle(styleKind);
            }
            else
            {
                machine.GetTokens().GetFormat().SetStyle(StyleKind.Normal);
            }
        }
        // Weight 1 to 6 maps to WeightKind 0 to 5 in the same way, with Normal used when the
        // options are disabled.
        if (this.weight >= 1 && this.weight <= 6)
        {
            WeightKind weightKind = (WeightKind)((ushort)(this.weight - 1));
            if (machine.GetTokens().GetOptions().IsEnabled())
            {
                machine.GetTokens().GetFormat().SetWeight(weightKind);
            }
            else
            {
                machine.GetTokens().GetFormat().SetWeight(WeightKind.Normal);
            }
        }
        // A limit above 32767 is not applied. Smaller limits are raised to at least 1 in the field
        // itself, so an unset limit of 0 becomes 1 and a later ToString then also writes key 3.
        if ((double)this.limit <= 32767.0)
        {
            if ((double)this.limit < 1.0)
            {
                this.limit = 1f;
            }
            machine.GetTokens().GetFormat().SetLimit(this.limit);
        }
    }

    public override string ToString()
    {
        StringBuilder stringBuilder = new StringBuilder(this.Key());
        if (base.IsParsed)
        {
            // Zero fields are left out, and commas go only between pairs, so style 2 and weight 3
            // give "CW1,2,2,3;".
            if (this.style > 0)
            {
                stringBuilder.Append(1);
                stringBuilder.Append(',');
                stringBuilder.Append(this.style);
            }
            if (this.weight > 0)
            {
                if (this.style > 0)
                {
                    stringBuilder.Append(',');
                }
                stringBuilder.Append(2);
                stringBuilder.Append(',');
                stringBuilder.Append(this.weight);
            }
            if ((double)this.limit > 0.0)
            {
                if (this.style > 0 || this.weight > 0)
                {
                    stringBuilder.Append(',');
                }
                stringBuilder.Append(3);
                stringBuilder.Append(',');
                stringBuilder.Append(FormatNumber(this.limit, null));
            }
        }
        stringBuilder.Append(';');
        return stringBuilder.ToString();
    }

    private void SetParameter(int key, float value)
    {
        int num = key;
        // The int cast truncates toward zero, so a style value of 2.9 is stored as 2.
        if (num == 1)
        {
            this.style = (int)value;
            return;
        }
        if (num == 2)
        {
            this.weight = (int)value;
            return;
        }
        if (num != 3)
        {
            return;
        }
        this.limit = value;
    }
}
