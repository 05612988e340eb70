/*
 * Exposes one untyped Function object through a read-only property.
 */
namespace DraneZo
{
    internal interface IFunctionHolder
    {
        object Function { get; }
    }
}
