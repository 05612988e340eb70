/// <summary>
/// Character sequence with a length, indexed access and a substring taken by start and end.
/// </summary>
interface ICharSequence
{
    int GetLength();
    char CharAt(int index);
    ICharSequence Substring(int start, int end);
}
