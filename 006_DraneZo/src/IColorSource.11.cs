/*
 * COM-visible source that exposes a Color and a separate float alpha.
 */
using System.Drawing;
using System.Runtime.InteropServices;

[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible(CompatibilityLevel.Full)]
internal interface IColorSource
{
    Color GetColor();

    float GetAlpha();
}
