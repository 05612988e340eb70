/*
 * A disposable resource type that yields a System.Drawing Color, marked visible to COM.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

[System.Runtime.InteropServices.ComVisibleAttribute(true)]
[ComponentFlags(SpecLevel.Level3)]
interface IColorResource : IResourceType, IDisposable
{
    Color GetColor();
}
