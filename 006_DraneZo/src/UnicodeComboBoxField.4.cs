/*
 * A combo box field that routes any option containing a character above code 255 through
 * Options.dsaj and then dqhd, leaving other options to the base AddOption.
 */
using DraneZo.Forms;using System;using System.Collections.Generic;using System.Text;using System.Drawing;using DraneZo;using System.Text.RegularExpressions;
internal sealed class UnicodeComboBoxField : ComboBoxField
{

    public UnicodeComboBoxField(Page page, DraneZo.Rectangle rect)
        : base(page, rect)
    { 
    }

    public override void AddOption(string option)
    {
        bool hasUnicode = false;
        // A null or empty option leaves hasUnicode false, so it goes to the base path.
        if (!String.IsNullOrEmpty(option))
        {
            for (int i = 0; i < option.Length; i++)
            {
                // "é" (233) passes this test, while "Ω" (937) flags the option.
                if (option[i] > 255)
                {
                    hasUnicode = true;
                    break;
                }
            }
        }

        if (hasUnicode)
        {
            this.Options.dsaj(option, true);
            this.dqhd();
            return;
        }

        base.AddOption(option);
    }

    internal override System.Drawing.Color abie()
    {
        return System.Drawing.Color.Transparent;
    }
}
