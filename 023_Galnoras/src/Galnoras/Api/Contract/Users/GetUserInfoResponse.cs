/*
 * Pairs the userInfo_response envelope with its result: a numeric id, a guid, a primary email,
 * nested user info and an account status.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Galnoras.Common;

namespace Galnoras.Api.Contract.Users
{
    /// <summary>
    /// Get User Info response
    /// </summary>
 
    [DataContract(Name = "userInfo_response")]
    [XmlRoot("userInfo_response", Namespace = "")]
    public class GetUserInfoResponse : Response<GetUserInfoResult>
    {
    }

    /// <summary>
    /// Get User Info response result
    /// </summary>
    
    [DataContract]
    public class GetUserInfoResult : Result
    {
        /// <summary>
        /// These members have no XmlElement attributes, so XmlSerializer names their elements after
        /// the properties, while the data contract uses the lowercase names.
        /// </summary>
        [DataMember(Name = "id")]
        public decimal Id { get; set; }

        [DataMember(Name = "guid")]
        public string Guid { get; set; }

        [DataMember(Name = "primaryEmail")]
        public string PrimaryEmail { get; set; }

        /// <summary>
        /// This is a nested object, so it stays null when the payload omits it.
        /// </summary>
        [DataMember(Name = "userInfo")]
        public UserInfo UserInfo { get; set; }

        [DataMember(Name = "userStatus")]
        public AccountStatus UserStatus { get; set; }
    }
}
