/*
 * Returns one boxed value as an untyped object.
 */
namespace DraneZo
{
    internal interface IValueBox
    {
        object GetValue();
    }
}
