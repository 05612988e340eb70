/*
 * Pairs a PointF position with a text string.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
internal sealed class TextPosition
{
public System.Drawing.PointF Position;
public string Text;
}
