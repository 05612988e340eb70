/*
 * Declares the response envelope for updating a user. Its result carries only the user's GUID, as
 * a string written under the user_guid element.
 */
using System.Xml.Serialization;
using Galnoras.Common;
using System.Runtime.Serialization;

namespace Galnoras.Api.Contract
{
    [XmlRoot("updateuser_response", Namespace = "")]
    [DataContract(Name = "updateuser_response")]
    public class UpdateUserResponse : Response<UpdateUserResult>
    { 

    }

    [DataContract]
    public class UpdateUserResult : IResult
    {
        /// <summary>
        /// UserGuid
        /// </summary>
        [XmlElement("user_guid")]
        [DataMember(Name = "user_guid")]
        public string UserGuid { get; set; }

    }
}
