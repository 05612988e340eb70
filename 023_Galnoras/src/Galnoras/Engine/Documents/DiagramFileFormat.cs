/*
 * Diagram formats numbered from VDX 0; TIF aliases TIFF and JPG aliases JPEG.
 */
namespace Galnoras.Engine.Documents
{
    public enum DiagramFileFormat
    {
        VDX, VSX, VTX, TIFF, TIF = TIFF, PNG, BMP, EMF, JPEG, JPG = JPEG, PDF, XPS, GIF, HTML, SVG, SWF, XAML, VSD, VSDX, VSS, VST, VDW
    }
}
