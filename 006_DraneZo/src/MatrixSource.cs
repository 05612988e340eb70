/*
 * Abstract source of a System.Drawing.Drawing2D Matrix, supplied by subclasses.
 */
using System.Drawing.Drawing2D;

abstract class MatrixSource
{
    internal abstract Matrix GetMatrix();
}
