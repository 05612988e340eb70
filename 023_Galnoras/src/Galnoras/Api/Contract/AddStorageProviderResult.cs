using System.Xml.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// The result part of the <see cref="AddStorageProviderResponse">AddStorageProviderResponse</see>
    /// </summary>
    public class AddStorageProviderResult : Result
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AddStorageProviderResult">AddStorageProviderResult</see> class
        /// </summary>
        public AddStorageProviderResult()
        {
        }
    }
}
