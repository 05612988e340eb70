/*
 * Read-only character sequence with length, indexed access and start-to-end slicing.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
internal interface ICharSequence
{
int GetLength();
char CharAt(int index);
ICharSequence Slice(int start, int end);
}
