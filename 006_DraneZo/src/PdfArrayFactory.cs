/// <summary>
/// Creates a one-dimensional PdfArray whose length equals values.Length and fills it through
/// ArrayBase.bmen.
/// </summary>
internal sealed class PdfArrayFactory : ArrayBase
{
    public PdfArray CreateFromValues(ulong[] values)
    {
        PdfArray array;
        array = (PdfArray)this.__nd43b715c775a4b00be4c9660(new ArrayDimension[]
        {
            (ArrayDimension)values.Length
        }, this);
        PdfArray target;
        target = array;
        ArrayBase.bmen(target, values);
        return array;
    }
}
