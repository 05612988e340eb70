/*
 * EMF root package that supplies only format identity: the Emf file type, the vector facade name
 * and little-endian byte order. It registers no packages of its own.
 */
namespace GalnoRas.Metadata.Formats.Image
{
    /// <summary>
    /// Root EMF image metadata package.
    /// </summary>
    public class EmfRootPackage : ImageRootPackage
    {
        internal override GalnoRas.Metadata.Common.FileFormat GetFileType()
        {
            return GalnoRas.Metadata.Common.FileFormat.Emf;
        }

        internal override string GetImplMethodFacade()
        {
            return "BuildVectorImageMetadataPackage";
        }

        internal override GalnoRas.Metadata.Common.ByteOrder GetByteOrder()
        {
            return GalnoRas.Metadata.Common.ByteOrder.LittleEndian;
        }
    }
}
