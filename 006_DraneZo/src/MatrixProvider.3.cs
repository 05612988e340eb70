/*
 * Base class whose subclasses compute a GDI+ Matrix on request.
 */
using System.Drawing.Drawing2D;
internal abstract class MatrixProvider {
    internal abstract Matrix ComputeMatrix();
}
