/*
 * Holds a jagged array of byte rows, so rows may differ in length.
 */
using System.Resources;
using DraneZo;

internal sealed class ByteTable
{
    internal byte[][] Rows;
}
