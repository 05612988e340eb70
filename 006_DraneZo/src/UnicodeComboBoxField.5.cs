/*
 * Combo box field that sends option values containing any character above 0x00FF to a separate add
 * path followed by FixOptionFonts, and reports a transparent background.
 */
using System.Drawing;
using DraneZo.Forms;

internal sealed class UnicodeComboBoxField : ComboBoxField
{
    public UnicodeComboBoxField(DraneZo.Page page, DraneZo.Rectangle rect)
        : base(page, rect)
    {
    }

    /// <summary>
    /// Adds a new value to the list of options.
    /// </summary>
    /// <param name="value">The option to add.</param>
    public override void AddOption(string value)
    {
        bool needUnicode = false;

        if (!string.IsNullOrEmpty(value))
        {
            // Stops at the first char above 0x00FF, so "é" (0x00E9) leaves the flag false and "Ж"
            // (0x0416) sets it; null or empty values skip the scan and go to the base method.
            for (var i = 0; i < value.Length; i++)
            {
                if (value[i] > 0x00FF)
                {
                    needUnicode = true;
                    break;
                }
            }
        }

        if (needUnicode)
        {
            Options.Add(value, true);
            FixOptionFonts();
        }
        else
        {
            base.AddOption(value);
        }
    }

    internal override Color GetBackgroundColor()
    {
        return System.Drawing.Color.Transparent;
    }
}
