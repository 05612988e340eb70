/*
 * Pixel converter that hands each conversion to cqql, adding cqqc and cqpu. agle throws
 * ArgumentNullException when cqql is unset and passes cqqo to jcp.cpet when it is set.
 */
using System;
using DraneZo;

internal sealed class ChainedConverter : PixelConverter
{
    protected override void agle()
    {
        if (cqql == null)
        {
            throw new ArgumentNullException(StringTable.xmn(-75468181));
        }
        if (cqqo != null)
        {
            jcp.cpet(cqqo);
        }
    }

    protected override void aciu(byte[] src, int srcOffset, int startX, int width, int height, byte[] dst, int dstOffset, int dstStride)
    {
        cqql.aciu(cqqc, src, srcOffset, startX, width, height, cqpu, dst, dstOffset);
    }
}
