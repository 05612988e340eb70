/*
 * Stores two flags and a text value and reports a fixed entry kind. CopyFrom overwrites all three
 * fields from another instance.
 */
using System.Runtime.CompilerServices;
using Aspose.Cells;
#pragma warning disable 1591

internal sealed class CopyState2 : ReaderBase
{
    internal bool firstOption;
    internal bool secondOption;
    internal string text;

    public CopyState2()
    {
    }

    [SpecialName]
    internal override EntryKind CreateReader() => EntryKind.namespaceDeclMask;

    /// <summary>
    /// The options argument is not read here. Only the three fields are copied.
    /// </summary>
    internal void CopyFrom(CopyState2 source, CopyOptions options)
    {
        this.firstOption = source.firstOption;
        this.secondOption = source.secondOption;
        this.text = source.text;
    }
}
