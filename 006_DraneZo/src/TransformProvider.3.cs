/*
 * Abstract source of a System.Drawing.Drawing2D Matrix through GetMatrix.
 */
using System.Drawing.Drawing2D;

internal abstract class TransformProvider
{
    internal abstract System.Drawing.Drawing2D.Matrix GetMatrix();
}
