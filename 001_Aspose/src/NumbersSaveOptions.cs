/*
 * Save options preset to SaveFormat.Numbers; the second constructor then passes an existing
 * SaveOptions to cdfm.
 */
using Aspose.Cells;

internal sealed class NumbersSaveOptions : SaveOptions
{
    public NumbersSaveOptions()
    {
        this.m_SaveFormat = SaveFormat.Numbers;
    }

    internal NumbersSaveOptions(SaveOptions source) : this()
    {
        this.cdfm(source);
    }
}
