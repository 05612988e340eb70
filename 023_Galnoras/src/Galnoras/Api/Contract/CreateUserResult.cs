using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract
{
	/// <summary>
	/// The result part of the <see cref="CreateUserResponse">CreateUserResponse</see>
	/// </summary>
	[DataContract]
	public class CreateUserResult : IResult
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="CreateUserResult">CreateUserResult</see> class
		/// </summary>
		public CreateUserResult()
		{
		}

		/// <summary>
		/// Gets or sets the created user information
		/// </summary>
		[XmlElement("user")]
		[DataMember(Name = "user")]
		public UserInfo User { get; set; }
	}
}
