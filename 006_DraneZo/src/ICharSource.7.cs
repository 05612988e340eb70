/*
 * Read-only character source giving the current char, position, length and an int-returning Peek.
 */
using System;

interface ICharSource
{
    char GetCurrent();
    Int32 GetPosition();
    Int32 GetLength();
    Int32 Peek();
}
