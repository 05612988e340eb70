/*
 * Holds the namespace URIs for XML, RDF, Dublin Core, the XMP schemas and the XMP structure types
 * as string constants.
 */
namespace GalnoRas.Metadata.Xmp
{
    /// <summary>
    /// Contains all known namespace URIs.
    /// </summary>
    /// <version>1.0.0.0</version>
    public static class Namespaces
    {
        /// <summary>
        /// The namespace bound to the reserved xml prefix.
        /// </summary>
        public const string XML = "http://www.w3.org/XML/1998/namespace";

        /// <summary>
        /// RDF namespace
        /// </summary>
        public const string Rdf = "http://www.w3.org/1999/02/22-rdf-syntax-ns#";

        /// <summary>
        /// Dublin Core namespace.
        /// </summary>
        public const string DublinCore = "http://purl.org/dc/elements/1.1/";

        /// <summary>
        /// XMP Namespaces
        /// </summary>
        public const string XMP_Basic = "http://ns.adobe.com/xap/1.0/";

        /// <summary>
        /// XMP Rights Management schema namespace.
        /// </summary>
        public const string XMP_Rights = "http://ns.adobe.com/xap/1.0/rights/";

        /// <summary>
        /// XMP Media Management schema namespace.
        /// </summary>
        public const string XMP_MM = "http://ns.adobe.com/xap/1.0/mm/";

        /// <summary>
        /// Dynamic Media namespaces.
        /// </summary>
        public const string XMP_DM = "http://ns.adobe.com/xmp/1.0/DynamicMedia/";

        /// <summary>
        /// PDF namespace.
        /// </summary>
        public const string Pdf = "http://ns.adobe.com/pdf/1.3/";

        /// <summary>
        /// Photoshop namespace.
        /// </summary>
        public const string Photoshop = "http://ns.adobe.com/photoshop/1.0/";

        /// <summary>
        /// Namespace for XMP graphics-related schema values.
        /// </summary>
        public const string XMP_Graphics = "http://ns.adobe.com/xap/1.0/g/";

        /// <summary>
        /// Namespace for XMP thumbnail image values.
        /// </summary>
        public const string XMP_Graphics_Thumbnail = "http://ns.adobe.com/xap/1.0/g/img/";

        /// <summary>
        /// This and the next four URIs name XMP structure types; like the RDF URI, each ends with
        /// '#'.
        /// </summary>
        public const string XMP_Type_Font = "http://ns.adobe.com/xap/1.0/sType/Font#";

        public const string XMP_Type_Dimensions = "http://ns.adobe.com/xap/1.0/sType/Dimensions#";

        public const string XMP_Type_ResourceRef = "http://ns.adobe.com/xap/1.0/sType/ResourceRef#";

        public const string XMP_Type_ResourceEvent = "http://ns.adobe.com/xap/1.0/sType/ResourceEvent#";

        /// <summary>
        /// Structure type namespace for version entries.
        /// </summary>
        public const string XMP_Type_Version = "http://ns.adobe.com/xap/1.0/sType/Version#";
    }
}
