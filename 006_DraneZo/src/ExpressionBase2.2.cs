/*
 * Abstract expression node deriving from ItemRef that reports whether it is constant and yields a
 * qhc when evaluated.
 */
using System.Drawing.Drawing2D;

internal abstract class ExpressionBase2 : ItemRef
{
    public abstract bool IsConstant();

    public abstract qhc Evaluate();
}
