/*
 * Declares an iterator in which MoveNext advances, GetCurrent reads the element and Reset starts
 * over.
 */
using DraneZo;

internal interface IIterator<T0>
{
    bool MoveNext();
    T0 GetCurrent();
    void Reset();
}
