/*
 * Named short constants for picture kinds; JFIF and JPEG share one value, and UNKNOWN is 0.
 */
using Aspose.Cells.Drawing;

namespace Aspose.Cells.MsoDrawing
{
    internal abstract class MSOBI
    {
        public const short UNKNOWN = 0;
        public const short WMF = 534;
        public const short EMF = 980;
        public const short PICT = 1346;
        public const short PNG = 1760;
        public const short JFIF = 1130;
        public const short JPEG = 1130;
        public const short DIB = 1960;
        public const short Client = 2048;
    }
}
