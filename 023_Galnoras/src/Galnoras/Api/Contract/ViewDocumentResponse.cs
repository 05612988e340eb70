/*
 * Describes the docview_response payload for viewing a document. It pairs the envelope with a
 * result that holds the name, version, page count and size, type, view and print URLs, per-page
 * images, HTML and CSS, and access data. Each member uses the same wire name for both the data
 * contract and the XML serializers.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using Galnoras.Common;

namespace Galnoras.Api.Contract
{
    [DataContract(Name = "docview_response")]
    [XmlRoot("docview_response", Namespace = "")]
    public class ViewDocumentResponse : Response<ViewDocumentResult>
    {
    }

    /// <summary>
    /// Derives from DocumentIdentity rather than Result, so it implements IResult itself.
    /// </summary>
    [DataContract]
    public class ViewDocumentResult : DocumentIdentity, IResult
    {
        [DataMember(Name = "name")]
        [XmlElement("name")]
        public string Name { get; set; }

        /// <summary>
        /// Version, page count and the lic flag are value types, so a payload that omits them
        /// yields 0 or false rather than null.
        /// </summary>
        [DataMember(Name = "version")]
        [XmlElement("version")]
        public int Version { get; set; }

        [XmlElement("page_count")]
        [DataMember(Name = "page_count")]
        public int PageCount { get; set; }

        [DataMember(Name = "page_size")]
        [XmlElement("page_size")]
        public Dimension PageSize { get; set; }

        [DataMember(Name = "url")]
        [XmlElement("url")]
        public string Url { get; set; }

        [XmlElement("doc_type")]
        [DataMember(Name = "doc_type")]
        public DocumentType DocType { get; set; }

        /// <summary>
        /// XmlElement on an array writes each URL as its own image_urls element, with no wrapping
        /// element.
        /// </summary>
        [DataMember(Name = "image_urls")]
        [XmlElement("image_urls")]
        public string[] ImageUrls { get; set; }

        [XmlElement("token")]
        [DataMember(Name = "token")]
        public string Token { get; set; }

        [DataMember(Name = "pageHtml")]
        [XmlElement("pageHtml")]
        public string PageHtml { get; set; }

        [XmlElement("pageCss")]
        [DataMember(Name = "pageCss")]
        public string PageCss { get; set; }

        [DataMember(Name = "password")]
        [XmlElement("password")]
        public string Password { get; set; }

        [DataMember(Name = "lic")]
        [XmlElement("lic")]
        public bool Licensed { get; set; }

        [XmlElement("pdfPrintUrl")]
        [DataMember(Name = "pdfPrintUrl")]
        public string PdfPrintUrl { get; set; }

        [XmlElement("htmlPrintUrl")]
        [DataMember(Name = "htmlPrintUrl")]
        public string HtmlPrintUrl { get; set; }

        [DataMember(Name = "documentDescription")]
        [XmlElement("documentDescription")]
        public string DocumentDescription { get; set; }
    }
}
