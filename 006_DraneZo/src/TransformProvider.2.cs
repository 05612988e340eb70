/*
 * Abstract source of a System.Drawing.Drawing2D Matrix.
 */
using System.Drawing.Drawing2D;

internal abstract class TransformProvider
{
	internal abstract Matrix GetTransform();
}
