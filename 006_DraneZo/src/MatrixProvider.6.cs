/*
 * Abstract source of a Drawing2D Matrix transform; being internal abstract, only types in this
 * assembly can override it.
 */
using System.Drawing.Drawing2D;

internal abstract class MatrixProvider
{
    internal abstract Matrix GetTransform();
}
