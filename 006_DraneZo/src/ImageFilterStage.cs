/*
 * Hands row conversion to the object in exzo, passing exzf and exyx along with the row data. The
 * preparation hook first requires exzo to be set, and passes exzr to kbh.cggm when exzr is
 * present.
 */
using System;

internal sealed class ImageFilterStage : PixelConverterBase
{
    protected override void __n6819ca65d7421619c3ef5424()
    {
        if (this.exzo == null)
        {
            throw new ArgumentNullException("baseImage");
        }

        if (this.exzr != null)
        {
            kbh.cggm(this.exzr);
        }
    }
    protected override void ConvertIccRows(byte[] rasterData, int rowOffsetBytes, int rowLengthBytes, int numPixelsAcross, int numColsDown, byte[] imageBytes, int imageOffset, int numBytesAcross)
    {
        this.exzo.__n901056c0090186c2645a1496(this.exzf, rasterData, rowOffsetBytes, rowLengthBytes, numPixelsAcross, numColsDown, this.exyx, imageBytes, imageOffset);
    }
}
