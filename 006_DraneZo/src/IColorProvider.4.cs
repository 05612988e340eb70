/*
 * COM-visible, disposable IColorBase extension that returns one accent Color.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComponentVersion(AttributeTarget.All)]
internal interface IColorProvider : IColorBase, IDisposable
{
    Color GetAccentColor();
}
