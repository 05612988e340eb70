/*
 * Defines the deldatasource_response envelope, whose result carries a single datasource id as a
 * decimal.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Assembly.Contract
{
    [DataContract(Name = "deldatasource_response")]
    [XmlRoot("deldatasource_response", Namespace = "")]
    public class DeleteDatasourceResponse : Api.Contract.Response<DeleteDatasourceResult>
    {
    }

    [DataContract]
    public class DeleteDatasourceResult : Api.Contract.Result
    {
        /// <summary>
        /// This is a value type, so it reads as 0 if the payload omits it.
        /// </summary>
        [DataMember(Name = "datasource_id")]
        [XmlElement("datasource_id")]
        public decimal DatasourceId { get; set; }
    }
}
