/*
 * Resolves a color name, given with a System.Drawing Color, into an aha value.
 */
using System.Drawing;

[ElementKind(ApiLevel.Level2)]
internal interface IColorMapper
{
    aha ResolveColor(string name, Color color);
}
