/*
 * COM-visible color description giving its space, float components, alpha, pattern and a
 * configurable text form.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Provider(ProviderKind.All)]
internal interface IColorProfile
{
    psh GetColorSpace();
    float[] GetComponents();
    float GetAlpha();
    wpj GetPattern();
    string FormatColor(bool includeAlpha, bool useHex, int precision);
}
