/*
 * Detects the encoding of a document by running ZenbeMex.FileFormatUtil.DetectFileFormat over the
 * given stream. Only the encoding it reports is kept.
 */
using System.IO;
using System.Text;

using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Contracts
{
    public class WebDocumentInfo : DocumentInfo
    {
        private Encoding _encoding;

        internal WebDocumentInfo(Stream stream, FileType fileType, long fileSize) : base(fileType, fileSize)
        {
            ZenbeMex.FileFormatInfo fileFormatInfo = ZenbeMex.FileFormatUtil.DetectFileFormat(stream);

            // Any other details in the detection result are discarded.
            Encoding = fileFormatInfo.Encoding;
        }

        public Encoding Encoding
        {
            get
            {
                return _encoding;
            }

            private set
            {
                _encoding = value;
            }
        }
    }
}
