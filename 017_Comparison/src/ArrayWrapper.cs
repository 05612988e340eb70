/*
 * Value holder that keeps a System.Array and an int index array, and calls the base constructor
 * with 11.
 */
using GalnoRas.Comparison.Common.Exceptions;
internal sealed class ArrayWrapper : ValueHolder
{
    private System.Array array;
    private int[] indices;
    public ArrayWrapper() : base(11)
    {
    }
}
