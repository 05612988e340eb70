/*
 * Returns an ITextBrush for a given name and color.
 */
using System;

[ComInterfaceType(ComponentPriority.Medium)]
internal interface IColorProvider
{
    ITextBrush GetBrush(String name, System.Drawing.Color color);
}
