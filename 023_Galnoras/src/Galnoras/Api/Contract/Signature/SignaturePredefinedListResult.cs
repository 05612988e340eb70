/*
 * Result payload carrying one predefined list, written as a list element by both serializers.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract.Signature
{
    [DataContract]
    public class SignaturePredefinedListResult : Result
    {
        public SignaturePredefinedListResult()
        {
            
        }

        [XmlElement("list")]
        [DataMember(Name = "list")]
        public SignaturePredefinedListInfo List { get; set; }

    }
}
