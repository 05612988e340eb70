/*
 * Read-only character sequence offering its length, a character by index, and a slice returned as
 * another ICharSequence.
 */
using System;
using System.Diagnostics.CodeAnalysis;
internal interface ICharSequence
{
    global::System.Int32 GetLength();
    char GetCharAt(global::System.Int32 p0);
    ICharSequence Slice(global::System.Int32 p0, global::System.Int32 p1);
}
