/*
 * DjVu root package that supplies only format identity: the DjVu file type, the facade name and
 * big-endian byte order. It registers no packages of its own.
 */
namespace GalnoRas.Metadata.Formats.Image
{
    /// <summary>
    /// Root DjVu image metadata package.
    /// </summary>
    public class DjVuRootPackage : ImageRootPackage
    {
        internal override GalnoRas.Metadata.Common.FileFormat GetFileType()
        {
            return GalnoRas.Metadata.Common.FileFormat.DjVu;
        }

        internal override string GetImplMethodFacade()
        {
            return "BuildExportImageMetadataPackage";
        }

        internal override GalnoRas.Metadata.Common.ByteOrder GetByteOrder()
        {
            return GalnoRas.Metadata.Common.ByteOrder.BigEndian;
        }
    }
}
