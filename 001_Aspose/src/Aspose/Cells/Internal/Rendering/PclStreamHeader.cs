/*
 * Writes the header line ") HP-PCL XL;2;0" and a newline, built from protocol class 2 and revision
 * 0 and sent as UTF-8 bytes.
 */
using System.Text;

using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.Internal.Rendering
{
    /// <summary>
    /// Represents PCL stream header
    /// </summary>
    internal class PclStreamHeader
    {
        private const int ProtocolClassNumber = 2;
        private const int ProtocolRevision = 0;

        internal PclStreamHeader()
        {

        }

        internal void Write(PclWriter writer)
        {
            StringBuilder streamHeader = new StringBuilder();
            streamHeader.Append(") HP-PCL XL;");
            streamHeader.Append(PalFormatter.IntToStr(ProtocolClassNumber));
            streamHeader.Append(';');
            streamHeader.Append(PalFormatter.IntToStr(ProtocolRevision));
            streamHeader.Append('\n');
            writer.WriteBytes(System.Text.Encoding.UTF8.GetBytes(streamHeader.ToString()));
        }
    }
}
