/*
 * Result payload holding an array of predefined lists. Under XmlSerializer, each lists item sits
 * inside a lists wrapper element.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract.Signature
{
    
    [DataContract]
    public class SignaturePredefinedListsResult : Result
    {
        public SignaturePredefinedListsResult()
        {
            
        }

        [DataMember(Name = "lists")]
        [XmlArrayItem("lists")]
        [XmlArray("lists")]
        public SignaturePredefinedListInfo[] Lists { get; set; }
    }
}
