/*
 * Page width, height and four edge values as public int fields.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
internal sealed class PageDimensions
{
public int Width;
public int Height;
public int Left;
public int Top;
public int Right;
public int Bottom;
}
