/*
 * Lists submission formats, with and without comments, as the values 0 to 5.
 */
using System;

namespace DraneZo.Facades
{
    [Flags]
    public enum SubmitFormFlag
    {
        Fdf = 0,
        Html = 1,
        Xfdf = 2,
        FdfWithComments = 3,
        XfdfWithComments = 4,
        Pdf = 5
    }
}
