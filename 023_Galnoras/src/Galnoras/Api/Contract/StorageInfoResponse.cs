using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract
{
	/// <summary>
	/// Represents storage info response 
	/// </summary>
	[DataContract(Name = "storageinfo_response")]
	[XmlRootAttribute("storageinfo_response", Namespace="")]
	public class StorageInfoResponse : Response<StorageInfoResult>
	{
	}
}
