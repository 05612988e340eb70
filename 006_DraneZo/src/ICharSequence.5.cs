/// <summary>
/// Read-only character sequence with a length, indexed access and slicing by start and end.
/// </summary>
internal interface ICharSequence {
int GetLength();
char CharAt(int index);
ICharSequence Slice(int start, int end);
}
