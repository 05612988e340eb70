/*
 * Defines the response envelope for updating an account user, whose result reuses the user
 * identity fields.
 */
using Galnoras.Common;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract
{
    [XmlRoot("updaccountuser_response", Namespace = "")]
    [DataContract(Name = "updaccountuser_response")]
    public class UpdateAccountUserResponse : Response<UpdateAccountUserResult>
    { 

    }

    [DataContract]
    public class UpdateAccountUserResult : UserIdentity, IResult
    {

    }
}
