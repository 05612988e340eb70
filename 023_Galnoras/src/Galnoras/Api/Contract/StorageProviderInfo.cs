using System.Runtime.Serialization;
using System.Xml.Serialization;
using Galnoras.Common;

namespace Galnoras.Api.Contract
{
	/// <summary>
	/// Represents storage provider info 
	/// </summary>
	[DataContract(Name = "storage")]
	public class StorageProviderInfo
	{
		/// <summary>
		/// Storage constructor 
		/// </summary>
		public StorageProviderInfo()
		{
		}

		/// <summary>
		/// Id 
		/// </summary>
		[DataMember(Name = "id")]
		[XmlElement(ElementName="id")]
		public decimal Id { get; set; }

		/// <summary>
		/// Provider
		/// </summary>
		[DataMember(Name = "provider")]
		[XmlElement(ElementName="provider")]
		public StorageProvider Provider { get; set; }

		/// <summary>
		/// Type
		/// </summary>
		[DataMember(Name = "type")]
		[XmlElement(ElementName="type")]
		public StorageType Type { get; set; }

		/// <summary>
		/// Token
		/// </summary>
		[DataMember(Name = "token")]
		[XmlElement(ElementName="token")]
		public byte[] Token { get; set; }

		/// <summary>
		/// Public key 
		/// </summary>
		[DataMember(Name = "publicKey")]
		[XmlElement(ElementName="publicKey")]
		public string PublicKey { get; set; }

		/// <summary>
		/// Private key
		/// </summary>
		[DataMember(Name = "privateKey")]
		[XmlElement(ElementName="privateKey")]
		public string PrivateKey { get; set; }

		/// <summary>
		/// Root folder
		/// </summary>
		[DataMember(Name = "rootFolder")]
		[XmlElement(ElementName="rootFolder")]
		public string RootFolder { get; set; }

		/// <summary>
		/// Is primary storage
		/// </summary>
		[DataMember(Name = "isPrimary")]
		[XmlElement(ElementName="isPrimary")]
		public bool IsPrimary { get; set; }

		/// <summary>
		/// Service host
		/// </summary>
		[DataMember(Name = "serviceHost")]
		[XmlElement(ElementName="serviceHost")]
		public string ServiceHost { get; set; }

		/// <summary>
		/// Sync options 
		/// </summary>
		[DataMember(Name = "syncOptions")]
		[XmlElement(ElementName="syncOptions")]
		public StorageSyncOptions SyncOptions { get; set; }

        /// <summary>
        /// Alternate Public key 
        /// </summary>
        [DataMember(Name = "altPublicKey")]
        [XmlElement(ElementName="altPublicKey")]
        public string AlternatePublicKey { get; set; }
        
		/// <summary>
        /// Alternate Private key
        /// </summary>
        [DataMember(Name = "altPrivateKey")]
        [XmlElement(ElementName="altPrivateKey")]
        public string AlternatePrivateKey { get; set; }

        /// <summary>
        /// Interoperable flag
        /// </summary>
        [DataMember(Name = "interoperable")]
        [XmlElement(ElementName="interoperable")]
        public bool? Interoperable { get; set; }
	}
}
