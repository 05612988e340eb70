namespace Aspose.Cells.MsoDrawing
{
    /// <summary>
    /// Blip type codes held in the FBSE platform fields. A new FBSE uses JPEG for both.
    /// </summary>
    internal abstract class MSOBlipType
    {
        internal const byte ERR = 0x00; // Error, unable to display
        internal const byte UNKNOWN = 0x01; // Unknown - either unknownor a UserDef
        internal const byte EMF = 2; // Windows Enhanced Metafile
        internal const byte WMF = 3; // Windows Metafile
        internal const byte PICT = 4; // Macintosh PICT
        internal const byte JPEG = 5; // JPEG file
        internal const byte PNG = 6; // PNG file
        internal const byte DIB = 0x07; // Windows DIB file
        internal const byte FIRST_CLIENT = 0x20; // First client defined blip type
        internal const byte LAST_CLIENT = 0xFF; // Last client defined blip type

        // The following blip types are defined as being client specific
        internal const byte BMP = 0x40;
        internal const byte GIF = 0x41;
        internal const byte WBMP = 0x42;

    }
}
