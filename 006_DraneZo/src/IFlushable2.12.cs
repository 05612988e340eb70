/*
 * A single parameterless Flush call with no return value.
 */
using System.Resources;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using DraneZo;

internal interface IFlushable2
{
    void Flush();
}
