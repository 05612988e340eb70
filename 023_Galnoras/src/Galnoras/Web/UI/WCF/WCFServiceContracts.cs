/*
 * Serialisable result shapes returned by the web service: a list of image URLs, and a page of tree
 * nodes together with a count.
 */
using System.Runtime.Serialization;
using Galnoras.Web.Helpers;

// ReSharper disable once CheckNamespace
namespace Galnoras.Web.UI.WCF
{
    [DataContract]
    public class GetImageUrlsResult
    {
        public GetImageUrlsResult()
        {
        }

        /// <summary>
        /// The same name is given to the data contract and the XML serializer, so JSON and XML
        /// output use one key.
        /// </summary>
        [DataMember(Name = "image_urls")]
        [System.Xml.Serialization.XmlElement(ElementName = "image_urls")]
        public string[] ImageUrls { get; set; }
    }

    [DataContract]
    public class LoadFileBrowserTreeDataResult
    {
        public LoadFileBrowserTreeDataResult()
        {
        }


        [DataMember(Name = "nodes")]
        [System.Xml.Serialization.XmlElement(ElementName = "nodes")]
        public JsTreeNode[] Nodes { get; set; }

        [DataMember(Name = "count")]
        [System.Xml.Serialization.XmlElement(ElementName = "count")]
        public int Count { get; set; }
    }
}
