/*
 * Maps a color name and a Color to an INamedResource.
 */
using System.Drawing;

internal interface IColorMapper
{
    INamedResource MapColor(string name, Color color);
}
