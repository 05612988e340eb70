/*
 * Defines the adddatasource_response envelope, whose result carries the datasource_id returned
 * after adding a datasource.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Assembly.Contract
{
    [DataContract(Name = "adddatasource_response")]
    [XmlRoot("adddatasource_response", Namespace = "")]
    public class AddDatasourceResponse : Api.Contract.Response<AddDatasourceResult>
    {
    }

    [DataContract]
    public class AddDatasourceResult : Api.Contract.Result
    {
        /// <summary>
        /// This is non-nullable, so a missing value reads as 0.
        /// </summary>
        [DataMember(Name = "datasource_id")]
        [XmlElement("datasource_id")]
        public decimal DatasourceId { get; set; }
    }
}
