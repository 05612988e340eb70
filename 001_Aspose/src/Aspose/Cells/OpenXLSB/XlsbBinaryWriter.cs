/*
 * Holds a private MemoryStream, created empty when the writer is constructed.
 */
using System.IO;

namespace Aspose.Cells.OpenXLSB
{
    class XlsbBinaryWriter
    {
        private MemoryStream m_stream;

        internal XlsbBinaryWriter()
        {
            this.m_stream = new MemoryStream();
        }
    }
}
