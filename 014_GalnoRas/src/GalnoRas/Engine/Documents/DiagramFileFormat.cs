namespace Galnoras.Engine.Documents
{
#region DiagramFileFormat

    /// <summary>
    /// Save formats that are supported when diagrams are saved into other
    /// file formats. 
    /// </summary>
    internal enum DiagramFileFormat
    {
        VDX     = 0x0000,
        VSX     = 0x0001,
        VTX     = 0x0002,
        TIFF    = 0x0003,
        /// <summary>
        /// TIF is an alias of TIFF, both 0x0003.
        /// </summary>
        TIF     = 0x0003,
        PNG     = 0x0004,
        BMP     = 0x0005,
        EMF     = 0x0006,
        JPEG    = 0x0007,
        /// <summary>
        /// JPG is an alias of JPEG, both 0x0007; later members keep counting from 0x0008.
        /// </summary>
        JPG     = 0x0007,
        PDF     = 0x0008,
        XPS     = 0x0009,
        GIF     = 0x000a,
        HTML    = 0x000b,
        SVG     = 0x000c,
        SWF     = 0x000d,
        XAML    = 0x000e,
        VSD     = 0x000f,
        VSDX    = 0x0010,
        VSS     = 0x0011,
        VST     = 0x0012,
        VDW     = 0x0013
    }

#endregion
}
