/*
 * Holds an int array of indices and exposes a decoded label.
 */
using System.Diagnostics;

internal sealed class IndexHolder2 : StreamRegistry
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int[] indices;

    [System.Runtime.CompilerServices.SpecialName]
    public override string Label()
    {
        return StringDecoder2.DecodeString(1581225590);
    }

    public int[] GetIndices()
    {
        return indices;
    }

    /// <summary>
    /// Stores the caller's array reference, so later changes to that array show through.
    /// </summary>
    public void SetIndices(int[] a)
    {
        indices = a;
    }
}
