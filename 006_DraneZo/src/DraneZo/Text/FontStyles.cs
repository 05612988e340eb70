/*
 * Flags that combine, so Bold | Italic is 3, and Regular (0) means none are set.
 */
using System;

namespace DraneZo.Text
{
    [Flags]
    public enum FontStyles
    {
        Regular = 0, Bold = 1, Italic = 2
    }
}
