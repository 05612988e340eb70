/// <summary>
/// Keeps the combo box fill transparent and sends an option to one of two paths depending on
/// whether it has a character above 255.
/// </summary>
internal sealed class UnicodeComboBoxField : DraneZo.Forms.ComboBoxField
{
    public override void AddOption(string option)
    {
        bool hasUnicode = false;

        if (!string.IsNullOrEmpty(option))
        {
            for (int c = 0; c < option.Length; c++)
            {
                // A single character above byte.MaxValue is enough to choose the fucf path. Null
                // or empty options go to base.AddOption.
                if (option[c] > byte.MaxValue)
                {
                    hasUnicode = true;
                    break;
                }
            }
        }

        if (hasUnicode)
        {
            Options.fucf(option, true);
            __n23f4a32fea61deb1b01f0eb0();
        }
        else
            base.AddOption(option);
    }

    internal override System.Drawing.Color GetFillColor()
    {
        return System.Drawing.Color.Transparent;
    }
}
