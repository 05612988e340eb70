/*
 * Maps a color name and Color value to a color entry.
 */
using System.Drawing;

[ComponentFlags(SpecLevel.Level2)]
internal interface IColorLookup
{
    ColorEntry MapColor(string name, Color color);
}
