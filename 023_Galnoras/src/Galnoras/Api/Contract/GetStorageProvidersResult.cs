/*
 * Carries the list of storage providers; in XML the array is written as one providers element
 * holding a provider element per entry.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Api.Contract
{
    public class GetStorageProvidersResult : Result
    {
        /// <summary>
        /// Backing field handed out and replaced by reference, so a null value stays null.
        /// </summary>
        private StorageProviderInfo[] _providers;

        /// <summary>
        /// Gets or sets the storage provider infos.
        /// </summary>
        /// <value>The providers.</value>
        [XmlArray("providers")]
        [DataMember(Name = "providers")]
        [XmlArrayItem("provider")]
        public StorageProviderInfo[] Providers
        {
            get
            {
                return _providers;
            }
            set
            {
                _providers = value;
            }
        }
       
    }
}
