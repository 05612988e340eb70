using System.Runtime.Serialization;
using System.Xml.Serialization;
using Galnoras.Common;
using Galnoras.Api.Contract;

namespace Galnoras.Api.Contract
{
	/// <summary>
	/// The result part of the <see cref="AddJobDataSourceResponse">AddJobDataSourceResponse</see>
	/// </summary>
	[DataContract]
	public class AddJobDataSourceResult : Result
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="AddJobDataSourceResult">AddJobDataSourceResult</see> class
		/// </summary>
		public AddJobDataSourceResult()
		{
		}

		/// <summary>
		/// Gets or sets the data source ID
		/// </summary>
		[DataMember(Name = "datasource_id")]
		[XmlElement("datasource_id")]
		public decimal DataSourceId { get; set; }
	}
}
