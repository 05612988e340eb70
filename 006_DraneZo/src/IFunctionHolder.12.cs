/*
 * Exposes a single read-only, object-typed Function property.
 */
using DraneZo.Forms;

internal interface IFunctionHolder
{
    object Function { get; }
}
