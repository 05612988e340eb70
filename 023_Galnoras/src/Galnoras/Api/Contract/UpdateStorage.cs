/*
 * Declares the response envelope for updating a storage provider. Its result adds nothing beyond
 * the shared Result base.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// Update storage provider result
    /// </summary>
    [XmlRoot("updstorage_response", Namespace = "")]
    [DataContract(Name = "updstorage_response")]
    public class UpdateStorageProviderResponse : Response<UpdateStorageProviderResult>
    {
    }

    public class UpdateStorageProviderResult : Result
    {

    }
}
