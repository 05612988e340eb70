/*
 * Exposes to script a factory for document types, XML documents and HTML documents, plus a feature
 * check that takes no arguments.
 */
using System.Runtime.InteropServices;
using System.Security;

// DOMImplementation

/// <exclude />
[ComVisible(true)]
[Exposed]
[DomName("DOMImplementation")]
[ComType(ExposureLevel.Source|ExposureLevel.DependencyAnalyzer)]
internal interface IDomImplementation
{
        [DomName("hasFeature")]
        bool HasFeature();

        [DomName("createDocumentType")]
        IDocumentType CreateDocumentType(string p0,string p1,string p2);

        /// <summary>
        /// ParameterFlag marks the first and third parameters but not the middle string, so the
        /// flags belong to those positions.
        /// </summary>
        [DomName("createDocument")]
        IXmlDocumentNode CreateDocument([ParameterFlag] string p0,string p1,[ParameterFlag] IDocumentType p2);

        [DomName("createHTMLDocument")]
        IXmlDocumentNode CreateHtmlDocument([ParameterFlag] string p0);
}
