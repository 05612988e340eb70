/// <summary>
/// Holds two byte dimensions and lazily built arrays, a kernel and a matrix. Each Get method builds
/// its object on the first call and caches it. The matching Peek method returns that cache, which
/// is null until the first Get. UseWidth decides which dimension sizes the arrays: column and
/// scratch arrays take Width when it is true, and row arrays take the other one.
/// </summary>
internal abstract class PixelBufferBase : vny
{
    protected bool UseWidth = true;

    protected byte Width;

    protected byte Height;

    protected bnh[] RowBuffers;

    protected bnh[] ColumnBuffers;

    protected bnh[] ScratchBuffers;

    private yyk kernel;

    private bic matrix;

    /// <summary>
    /// Both formats stay UnknownData until SetFormats is called.
    /// </summary>
    private ColorSpaceSignature sourceFormat = ColorSpaceSignature.UnknownData;

    private ColorSpaceSignature targetFormat = ColorSpaceSignature.UnknownData;

    protected PixelBufferBase()
    {
    }

    public bnh[] GetRowBuffers()
    {
        // Example: with Width 8, Height 4 and UseWidth true, this array gets length 4 and the
        // column and scratch arrays length 8, all elements null.
        return RowBuffers ?? (RowBuffers = new bnh[!UseWidth ? Width : Height]);
    }

    /// <summary>
    /// first and second matter only on the first call; later calls return the cached kernel
    /// whatever arguments they pass.
    /// </summary>
    public yyk GetKernel(byte first, byte second)
    {
        yyk result = kernel;
        if (result == null)
        {
            yyk created = (kernel = yyk.gkfn(Width, Height, first, second));
            result = created;
        }

        return result;
    }

    public bnh[] GetColumnBuffers()
    {
        return ColumnBuffers ?? (ColumnBuffers = new bnh[UseWidth ? Width : Height]);
    }

    /// <summary>
    /// As with the kernel, values are used only when no matrix exists yet.
    /// </summary>
    public bic GetMatrix(float[] values)
    {
        return matrix ?? (matrix = new bic(values));
    }

    public bnh[] GetScratchBuffers()
    {
        return ScratchBuffers ?? (ScratchBuffers = new bnh[UseWidth ? Width : Height]);
    }

    public virtual void SetFormats(ColorSpaceSignature source, ColorSpaceSignature target)
    {
        sourceFormat = source;
        targetFormat = target;
    }

    public bool GetUseWidth()
    {
        return UseWidth;
    }

    public byte GetWidth()
    {
        return Width;
    }

    public byte GetHeight()
    {
        return Height;
    }

    public bnh[] PeekRowBuffers()
    {
        return RowBuffers;
    }

    public bnh[] PeekColumnBuffers()
    {
        return ColumnBuffers;
    }

    public bnh[] PeekScratchBuffers()
    {
        return ScratchBuffers;
    }

    public yyk PeekKernel()
    {
        return kernel;
    }

    public bic PeekMatrix()
    {
        return matrix;
    }

    public virtual bool SupportsDirectCopy()
    {
        return false;
    }
}
