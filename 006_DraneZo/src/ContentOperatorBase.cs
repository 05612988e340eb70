/*
 * Base for operators whose Execute receives a BDC from the DraneZo.Operators namespace.
 */
using DraneZo.Operators;

internal abstract class ContentOperatorBase
{
    internal abstract void Execute(BDC op);
}
