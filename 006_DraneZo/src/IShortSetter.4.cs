/*
 * A single setter that takes a 16-bit signed short value.
 */
using System.Resources;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using DraneZo;

internal interface IShortSetter
{
    void SetValue(short value);
}
