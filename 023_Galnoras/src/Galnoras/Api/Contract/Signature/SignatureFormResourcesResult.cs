/*
 * Result payload of form resources: documents, dates and tags. XmlSerializer writes each as a
 * wrapper element holding one child per entry.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract.Signature
{
    [DataContract]
    public class SignatureFormResourcesResult : Result
    {
        public SignatureFormResourcesResult()
        {

        }

        [DataMember(Name = "documents")]
        [XmlArrayItem("document")]
        [XmlArray("documents")]
        public SignatureFormDocumentInfo[] Documents { get; set; }

        [DataMember(Name = "dates")]
        [XmlArray("dates")]
        [XmlArrayItem("date")]
        public string[] Dates { get; set; }

        /// <summary>
        /// Here the item and the wrapper both use tags, which gives tags children inside a tags
        /// element.
        /// </summary>
        [XmlArray("tags")]
        [DataMember(Name = "tags")]
        [XmlArrayItem("tags")]
        public string[] Tags { get; set; }
    }
}
