/*
 * Getter and setter pairs for the four page boundaries named media, crop, bleed and trim; media
 * and crop use RenderTarget, while bleed and trim use EdgeValue.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposure(ExposureLevel.Full)]
internal interface IBoxCollection
{
    RenderTarget GetMediaBox();

    void SetMediaBox(RenderTarget box);

    RenderTarget GetCropBox();

    void SetCropBox(RenderTarget box);

    EdgeValue GetBleedBox();

    void SetBleedBox(EdgeValue box);

    EdgeValue GetTrimBox();

    void SetTrimBox(EdgeValue box);
}
