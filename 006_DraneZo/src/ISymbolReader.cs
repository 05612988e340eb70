/*
 * Character cursor: checks for more input, reads the char at an offset and advances by a count.
 */
using System.Resources;
using System.Diagnostics.CodeAnalysis;
using DraneZo;

internal interface ISymbolReader
{
    bool HasNext();
    char CharAt(int offset);
    void Advance(int count);
}
