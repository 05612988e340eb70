/*
 * Wraps a nested XMP structure as a value, serializing through it, or as an empty string when none
 * is held.
 */
namespace GalnoRas.Metadata.Standards.Xmp
{
    public class XmpComplexTypeValue : XmpValueBase
    {
        ///<exclude />
        public override string GetXmpRepresentation()
        {
            var complexType = ToClass<XmpComplexType>();
            return complexType == null ? string.Empty : complexType.GetXmpRepresentation();
        }
    }
}
