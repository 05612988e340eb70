/*
 * Defines the response for adding a collector style: the result returns the style id together with
 * the collector id and guid.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Assembly.Contract
{
    /// <summary>
    /// Shares the addcollector_response root name with the collector response, so the target type,
    /// not the payload, decides which result is read.
    /// </summary>
    [DataContract(Name = "addcollector_response")]
    [XmlRoot("addcollector_response", Namespace = "")]
    public class AddQuestionnaireCollectorStyleResponse : Api.Contract.Response<AddQuestionnaireCollectorStyleResult>
    {
    }

    [DataContract]
    public class AddQuestionnaireCollectorStyleResult : Api.Contract.Result
    {
        [DataMember(Name = "collector_style_id")]
        [XmlElement("collector_style_id")]
        public decimal CollectorStyleId { get; set; }

        [DataMember(Name = "collector_id")]
        [XmlElement("collector_id")]
        public decimal CollectorId { get; set; }

        [DataMember(Name = "collector_guid")]
        [XmlElement("collector_guid")]
        public string CollectorGuid { get; set; }
    }
}
