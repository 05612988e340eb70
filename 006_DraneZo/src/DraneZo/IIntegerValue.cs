/*
 * Getter and setter pair wrapping one integer value for implementers.
 */
namespace DraneZo
{
    internal interface IIntegerValue
    {
        int GetValue();
        void SetValue(int value);
    }
}
