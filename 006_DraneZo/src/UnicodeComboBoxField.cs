/*
 * A combo box with a transparent background. Values holding any character above 255 go to
 * Options.AddItem with true and are refreshed here, skipping base.AddOption. All other values,
 * including null or empty ones, go to the base method.
 */
using System;

class UnicodeComboBoxField:DraneZo.Forms.ComboBoxField
{
    public override void AddOption(string value)
    {
        bool dynamicFontNeeded = false;
        if (!String.IsNullOrEmpty(value))
        {
            for (int i=0; i < value.Length; i++)
            {
                // For example, 'é' (233) stays on the base path, while 'Ω' (937) takes this one.
                if (value[i]>255)
                {
                    dynamicFontNeeded = true;
                    break;
                }
            }
        }
        if (dynamicFontNeeded)
        {
            Options.AddItem(value, true);
            UpdateOptions();
            return;
        }
        base.AddOption(value);
    }

    internal override System.Drawing.Color GetBackColor()
    {
        return System.Drawing.Color.Transparent;
    }
}
