/*
 * Base class for types that supply a System.Drawing transform matrix.
 */
using System.Drawing.Drawing2D;

internal abstract class MatrixProvider
{
    internal abstract Matrix GetTransform();
}
