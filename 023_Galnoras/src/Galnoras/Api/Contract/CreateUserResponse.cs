using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract
{
	/// <summary>
	/// Represents the API response for the 'createuser' method
	/// </summary>
	[XmlRoot ("createuser_response", Namespace = "")]
    [DataContract(Name= "createuser_response")]
    public class CreateUserResponse : Response<CreateUserResult>
	{
	    /// <summary>
        /// Initializes a new instance of the <see cref="CreateUserResponse"/> class
        /// </summary>
        public CreateUserResponse()
        {
        }
	}
}
