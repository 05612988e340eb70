/*
 * Computes one number from a stream as soon as it is constructed. With the Bottom descriptor it
 * measures a size, otherwise an extent, and GetComputedValue returns the stored result.
 */
using System.IO;
using DraneZo;
using DraneZo.Facades;
using DraneZo.Text;

sealed class StreamValueReader : StreamContainer
{
    private double computedValue;
    private FontDescriptor descriptor;

    public StreamValueReader(Stream inputStream, ByteSource2 targetAbsorberOptions, FontDescriptor targetInternalVerticalAlignment)
        : base(inputStream, targetAbsorberOptions)
    {
        descriptor = targetInternalVerticalAlignment;
        // WriteContent reads descriptor, so it must be called after descriptor is assigned.
        WriteContent();
    }

    public override void WriteContent()
    {
        if (descriptor == FontDescriptor.Bottom)
        {
            computedValue = new SizeCalculator(GetStream(), GetContext()).GetSize();
        }
        else
        {
            computedValue = new ExtentCalculator(GetStream(), GetContext()).GetExtent();
        }
    }

    public double GetComputedValue()
    {
        return computedValue;
    }
}
